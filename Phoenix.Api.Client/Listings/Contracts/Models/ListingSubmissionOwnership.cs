using Phoenix.Base.Contracts.Models;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models;

/// <summary>
/// Status is free text here rather than an enum, and every field starts non-null or at its default
/// value.
/// </summary>
public class ListingSubmissionOwnership
{
    // Where you live    
    public Address ItemAddress { get; set; } = new();
    // Title details
    public string NameOnTitle { get; set; } = "";
    // Title details
    public string Status { get; set; } = "";
    // Title details
    public CountryCode IssueCountry { get; set; }
    // Title details
    public string IssueStateName { get; set; } = "";
    // Title / ownership documents
    public List<FileReference> Documents { get; set; } = new();
}

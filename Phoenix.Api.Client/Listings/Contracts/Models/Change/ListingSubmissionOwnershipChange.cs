/*
 * Change payload for ownership details: the item's location, the name on the title, a free-text
 * status, the issuing country and state, and documents. ItemAddress uses the full Address model
 * rather than AddressChange.
 */
using Phoenix.Base.Contracts.Models;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingSubmissionOwnershipChange
{
    public Address ItemAddress { get; set; }
    public string NameOnTitle { get; set; }
    public string Status { get; set; }
    public CountryCode? IssueCountry { get; set; }
    public string IssueStateName { get; set; }
    public List<FileReference> Documents { get; set; }
}

using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models;

public class ListingDocumentation
{
    /// <summary>
    /// Special notes about documents, for internal use
    /// </summary>
    public string Notes { get; set; } = "";
    /// <summary>
    /// Starts as an empty list, never null by default.
    /// </summary>
    public List<FileReference> Documents { get; set; } = new();
}

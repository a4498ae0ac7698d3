using Phoenix.Common.Types;

namespace Phoenix.Listings.Contracts.Models;

/// <summary>
/// Every reference and list property starts non-null, so File and Tags need no null checks after
/// construction.
/// </summary>
public class ListingImage
{
    public FileReference File { get; set; } = new();
    public string FileName { get; set; } = "";
    /// <summary>
    /// Indicates that this image was uploaded by the seller (true) or imported from a third party spreadsheet (false)
    /// </summary>
    public bool HasAutomaticMetadata { get; set; }
    public string AltText { get; set; } = "";
    public int Width { get; set; }
    public int Height { get; set; }
    public int OrderIndex { get; set; }
    public bool IsActive { get; set; }
    public List<string> Tags { get; set; } = new();
}

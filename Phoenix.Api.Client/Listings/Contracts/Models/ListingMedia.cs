using Phoenix.Listings.Contracts.Enums;

namespace Phoenix.Listings.Contracts.Models;

/// <summary>
/// Seller and external images are kept in separate lists; the summaries below state the
/// HasAutomaticMetadata value each list must hold. Notes stays out of the public view.
/// </summary>
public class ListingMedia
{
    public ListingMediaSource Source { get; set; }
    public Timed<ListingMediaShootingStatus> ShootingStatus { get; set; } = new();
    public Timed<CompletionStatus> Status { get; set; } = new();

    /// <summary>
    /// Images that were uploaded by the seller
    /// All images in this list have HasAutomaticMetadata = true
    /// </summary>
    public List<ListingImage> SellerProvidedImages { get; set; } = new();
    /// <summary>
    /// Images from other sources (import), not uploaded by the seller
    /// All images in this list have HasAutomaticMetadata = false
    /// </summary>
    public List<ListingImage> ExternallyProvidedImages { get; set; } = new();

    /// <summary>
    /// Notes on media (not shown publicly)
    /// </summary>
    public string Notes { get; set; } = "";
}

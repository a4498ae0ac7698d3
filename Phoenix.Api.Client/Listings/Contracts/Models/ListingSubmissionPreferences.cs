/*
 * Seller price expectations and currency, plus flags paired with URL lists for other listings and
 * past auctions.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Listings.Contracts.Models;


public class ListingSubmissionPreferences
{
    public decimal ExpectedPrice { get; set; }
    public bool HasReservePrice { get; set; }
    /// <summary>
    /// Paired with HasReservePrice; these default to false and zero.
    /// </summary>
    public decimal ExpectedReservePrice { get; set; }
    // AssetCurrency
    public CurrencyCode CurrencyCode { get; set; }
    // Has Other for Sale
    public bool HasOtherListings { get; set; }
    public List<string> OtherListingURLs { get; set; } = new();
    // Has Past Auctions
    public bool HasPastAuctions { get; set; }
    public List<string> PastAuctionURLs { get; set; } = new();
}

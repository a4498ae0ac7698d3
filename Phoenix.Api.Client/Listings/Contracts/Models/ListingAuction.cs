/*
 * Auction settings: status, sale and reserve prices held with a currency code, a reserve price
 * history, bid bands, a tier and four timestamps.
 */
using Phoenix.Common.Enums;
using Phoenix.Contracts.Currencies.Models;

namespace Phoenix.Listings.Contracts.Models;

public class ListingAuction
{
    public ListingAuctionStatus Status { get; set; }
    public decimal SalePrice { get; set; } // Planned asking price
    public decimal ReservePrice { get; set; }
    public CurrencyCode CurrencyCode { get; set; }
    public List<ReservePriceEntry> ReservePriceHistory { get; set; } = new();
    public List<BidBand> BidBands { get; set; } = new();
    public DateTime PreviewTime { get; set; }
    public DateTime StartTime { get; set; }
    /// <summary>
    /// Actual and original end times are stored as separate values.
    /// </summary>
    public DateTime ActualEndTime { get; set; }
    public DateTime OriginalEndTime { get; set; }
    public AuctionTierType AuctionTier { get; set; }
}

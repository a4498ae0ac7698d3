/*
 * Change payload for a listing's auction: status, sale and reserve prices with a currency,
 * preview, start and end times, and tier. Every property is nullable, so any of them can be left
 * unset.
 */
using Phoenix.Common.Enums;
using System;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingAuctionChange
{
    public ListingAuctionStatus? Status { get; set; }

    public decimal? SalePrice { get; set; }
    public decimal? ReservePrice { get; set; }
    public CurrencyCode? CurrencyCode { get; set; }

    public DateTime? PreviewTime { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? ActualEndTime { get; set; }
    public DateTime? OriginalEndTime { get; set; }

    public AuctionTierType? AuctionTier { get; set; }
}

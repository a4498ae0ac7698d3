/*
 * Snapshot of one listing's auction state; every member except ListingId is nullable and so may be
 * absent, while ListingId is zero until set.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Types;

#nullable enable

public class ListingRtm
{
    public long ListingId { get; set; }
    public long? HighestBidderUserProfileId { get; set; }
    public string? HighestBidderUsername { get; set; }
    public string? HighestBidderAvatarPath { get; set; }
    public decimal? HighestBid { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? ActualEndTime { get; set; }
    public ReserveStatus? ReserveStatus { get; set; }
    public ListingAuctionStatus? AuctionStatus { get; set; }
}

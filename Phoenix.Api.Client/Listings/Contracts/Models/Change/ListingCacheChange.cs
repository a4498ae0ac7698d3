/*
 * Change payload for a listing's stored counters and highest-bid details: bidder profile id, name
 * and avatar path, bid amount, and the bid, view, comment and favorite counts. All of them are
 * nullable.
 */
namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingCacheChange
{
    public long? HighestBidderUserProfileId { get; set; }
    public string HighestBidderUsername { get; set; }
    public string HighestBidderAvatarPath { get; set; }

    public decimal? HighestBid { get; set; }

    public int? BidCount { get; set; }

    public int? ViewCount { get; set; }

    public int? CommentCount { get; set; }

    public int? FavoriteCount { get; set; }
}

/*
 * Counters and display values for a listing: bid, view, comment and favorite counts, the highest
 * bid and the highest bidder's id, username and avatar path, and buyer and owner usernames.
 */
namespace Phoenix.Listings.Contracts.Models;

public class ListingCache
{
    public long HighestBidderUserProfileId { get; set; }

    public decimal HighestBid { get; set; }

    public int BidCount { get; set; }

    public string HighestBidderUsername { get; set; } = "";

    public int ViewCount { get; set; }

    public string BuyerUsername { get; set; } = "";

    public string OwnerUsername { get; set; } = "";

    public int CommentCount { get; set; }

    public int FavoriteCount { get; set; }

    public string HighestBidderAvatarPath { get; set; } = "";
}

/*
 * Holds cached figures for a listing: bidder, buyer and owner usernames, the highest bid and its
 * bidder, and bid, view, comment and favorite counts. Strings start empty and numbers start at
 * zero.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ListingCacheDto
    {
        public string HighestBidderUsername { get; set; } = "";
        public string HighestBidderAvatarPath { get; set; } = "";
        public string BuyerUsername { get; set; } = "";
        public string OwnerUsername { get; set; } = "";
        public long HighestBidderUserProfileId { get; set; }
        public decimal HighestBid { get; set; }
        public int BidCount { get; set; }
        public long ViewCount { get; set; }
        public int CommentCount { get; set; }
        public int FavoriteCount { get; set; }
    }
}

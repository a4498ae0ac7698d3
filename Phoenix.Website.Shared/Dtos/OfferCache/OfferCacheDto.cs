/*
 * Cached offer figures: highest bid, bid count, view count and avatar paths of the top bidders.
 */
namespace Phoenix.Website.Shared.Dtos.OfferCache;

public class OfferCacheDto
{
    public decimal HighestBid { get; set; }
    public int BidCount { get; set; }
    public long ViewCount { get; set; }
    public List<string> HighestBiddersAvatarPaths { get; set; } = [];
}

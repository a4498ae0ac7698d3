/*
 * Pairs a minimum threshold with a minimum increment; ListingAuctionDto holds a list of these
 * bands.
 */
namespace Phoenix.Website.Shared.Dtos.Bidding
{
    public class BidBandDto
    {
        public decimal MinimumThreshold { get; set; }
        public decimal MinimumIncrement { get; set; }
    }
}

/*
 * A review decision: approval flag, feedback text and an auction key.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ListingReviewDto
    {
        public bool IsApproved { get; set; }
        public string Feedback { get; set; } = "";
        public string AuctionKey { get; set; } = "";
    }
}

/*
 * Reports a failed hold for a bid amount on a listing; Error may be null.
 */
namespace Phoenix.Website.Shared.Dtos.Bidding
{
    public class BidHoldFailedDto
    {
        public long ListingId { get; set; }
        public decimal Amount { get; set; }
        public string? Error { get; set; }
    }
}

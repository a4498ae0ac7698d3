/*
 * Wraps a bid action with a client secret and a transaction id, all three nullable.
 */
namespace Phoenix.Website.Shared.Dtos.Bidding
{
    public class CreateBidActionResponseDto
    {
        public BidActionResponseDto? BidAction { get; set; }
        public string? ClientSecret { get; set; }
        public string? TransactionId { get; set; }
    }
}

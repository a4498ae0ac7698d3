/*
 * Carries one bid for a listing: amount, increment, maximum amount, two flags and an optional
 * transaction id that may be null.
 */
namespace Phoenix.Website.Shared.Dtos.Bidding
{
    public class BidActionDto
    {
        public long ListingId { get; set; }

        public decimal Amount { get; set; }

        public decimal Increment { get; set; }

        public decimal MaxAmount { get; set; }

        public bool AllowReserveJump { get; set; }

        public bool AgreeToTerms { get; set; }

        public string? TransactionId { get; set; }
    }
}

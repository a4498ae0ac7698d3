namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class BidListingDto : IProfileListingDto
    {
        public decimal UserBid { get; set; } //this is on purpose to distinguish that this is individual user bid amount, not the public listing bid amount
        public DateTime BidTime { get; set; }

        public int BidCount { get; set; }

        public long ListingId { get; set; }
        /// <summary>
        /// Public has no default, so it stays null until assigned.
        /// </summary>
        public ListingPublicDto Public { get; set; }
    }
}

/*
 * Describes a bid action as stored: its own Id, the listing and user profile ids, creation time,
 * three decimal amounts, a nullable cached avatar and username, and the listing's updated end
 * time.
 */
namespace Phoenix.Website.Shared.Dtos.Bidding
{
    public class BidActionResponseDto
    {
        public long Id { get; set; }
        public long ListingId { get; set; }
        public long UserProfileId { get; set; }
        public DateTime CreatedAt { get; set; }

        public decimal Increment { get; set; }
        public decimal MaxAmount { get; set; }
        public decimal Amount { get; set; }

        public string? CachedAvatar { get; set; }
        public string? CachedUsername { get; set; }

        public DateTime UpdatedEndTime { get; set; }
        public bool AllowReserveJump { get; set; }
    }
}

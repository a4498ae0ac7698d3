/*
 * Describes one bid for display: bidder username, profile id and image, the three amounts, time
 * and an absentee flag; strings start empty, not null.
 */
namespace Phoenix.Website.Shared.Dtos.Bidding
{
    public class BidDto
    {
        public long ListingId { get; set; }
        public string Username { get; set; } = "";
        public decimal Increment { get; set; }
        public decimal Amount { get; set; }
        public decimal MaxAmount { get; set; }
        public DateTime CreatedAt { get; set; }
        public string ProfileImage { get; set; } = "";
        public bool IsAbsentee { get; set; }
        public long UserProfileId { get; set; }
    }
}

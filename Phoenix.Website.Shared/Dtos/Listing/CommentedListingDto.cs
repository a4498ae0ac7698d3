/*
 * Pairs a listing's public data with a user's comment on it, the comment time and a total count;
 * Public starts as a new instance.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class CommentedListingDto : IProfileListingDto
    {
        public DateTime CommentTime { get; set; }
        public int TotalCount { get; set; }
        public string ListingComment { get; set; } = "";
        public long ListingId { get; set; }
        public ListingPublicDto Public { get; set; } = new ListingPublicDto();
    }
}

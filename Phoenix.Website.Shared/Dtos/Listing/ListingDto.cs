/*
 * Joins a listing's id, owner, submission and auction keys with its catalog, public and submission
 * parts and its category ids. Each part starts as a new instance, so none of them is null by
 * default.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{

    public class ListingDto
    {
        public long Id { get; set; }
        public long OwnerUserProfileId { get; set; }
        public string SubmissionKey { get; set; } = "";
        public string AuctionKey { get; set; } = "";

        public ListingCatalogDto Catalog { get; set; } = new ListingCatalogDto();
        public ListingPublicDto Public { get; set; } = new ListingPublicDto();
        public ListingSubmissionDto Submission { get; set; } = new ListingSubmissionDto();
        public List<long> CategoryIds { get; set; } = new List<long>();

        public bool IsCommentingEnabled { get; set; }
    }
}

/*
 * Holds a submission's current status and its feedback entries, which start as an empty list.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ListingSubmissionDto
    {
        public ListingSubmissionStatus Status { get; set; }
        public List<ListingFeedbackDto> Feedbacks { get; set; } = new List<ListingFeedbackDto>();
    }
}

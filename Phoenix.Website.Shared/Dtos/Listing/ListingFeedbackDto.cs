/*
 * One feedback entry: a submission status, its text and its time.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ListingFeedbackDto
    {
        public ListingSubmissionStatus Status { get; set; }
        public string Feedback { get; set; } = "";
        public DateTime Time { get; set; }
    }
}

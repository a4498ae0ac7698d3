/*
 * One review result: approval flag, time and feedback, used by ListingCatalog.Reviews.
 */
namespace Phoenix.Listings.Contracts.Requests;

public class ListingReview
{
    public bool IsApproved { get; set; }
    public DateTime Time { get; set; }
    public string Feedback { get; set; } = "";
}

/*
 * One feedback entry for a submission: a status, its time and the feedback text.
 */
using Phoenix.Listings.Contracts.Enums;

namespace Phoenix.Listings.Contracts.Models;

public class ListingFeedback
{
    public ListingSubmissionStatus Status { get; set; }
    public DateTime Time { get; set; }
    public string Feedback { get; set; } = "";
}

/*
 * Change payload for a seller's submission: status, step number and plan, plus nested contact,
 * ownership, vehicle, media, preferences and feedback parts. Status, step and plan are nullable,
 * and the nested parts start null.
 */
using Phoenix.Listings.Contracts.Enums;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingSubmissionChange
{
    public ListingSubmissionStatus? Status { get; set; }

    public int? Step { get; set; }

    public ListingSubmissionPlan? Plan { get; set; }

    public ListingSubmissionContact Contact { get; set; }
    public ListingSubmissionOwnership Ownership { get; set; }
    public ListingSubmissionVehicle Vehicle { get; set; }
    public ListingSubmissionMedia Media { get; set; }
    public ListingSubmissionPreferences Preferences { get; set; }
    public ListingFeedback Feedback { get; set; }
}

/*
 * Holds an optional set of values for a listing submission: status, step and plan as nullable
 * values, plus nested objects for contact, ownership, vehicle, media, preferences and feedback.
 */
using Phoenix.Listings.Contracts.Enums;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingSubmissionChange
{
    /// <summary>
    /// Nullable, so an unset status can be told apart from the enum's default value; Step and Plan
    /// work the same way.
    /// </summary>
    public ListingSubmissionStatus? Status { get; set; }

    public int? Step { get; set; }

    public ListingSubmissionPlan? Plan { get; set; }

    public ListingSubmissionContactChange Contact { get; set; }
    public ListingSubmissionOwnershipChange Ownership { get; set; }
    public ListingSubmissionVehicleChange Vehicle { get; set; }
    public ListingSubmissionMediaChange Media { get; set; }
    public ListingSubmissionPreferencesChange Preferences { get; set; }
    public ListingFeedback Feedback { get; set; }
}

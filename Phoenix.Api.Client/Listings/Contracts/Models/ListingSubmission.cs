using Phoenix.Listings.Contracts.Enums;

namespace Phoenix.Listings.Contracts.Models;

/// <summary>
/// All section objects start non-null, so a partly filled submission serializes without null
/// checks.
/// </summary>
public class ListingSubmission
{
    public ListingSubmissionStatus Status { get; set; }
    public int Step { get; set; }
    public ListingSubmissionPlan Plan { get; set; } // Only used if Phase = FreePreview
    public DateTime ModifiedAt { get; set; }
    public DateTime SubmittedAt { get; set; }

    public ListingSubmissionContact Contact { get; set; } = new();
    public ListingSubmissionOwnership Ownership { get; set; } = new();
    public ListingSubmissionVehicle Vehicle { get; set; } = new();
    public ListingSubmissionMedia Media { get; set; } = new();
    public ListingSubmissionPreferences Preferences { get; set; } = new();

    /// <summary>
    /// Each entry keeps its own status and time alongside the submission's current Status.
    /// </summary>
    public List<ListingFeedback> Feedbacks { get; set; } = new();

    /// <summary>
    /// Indicator of whether the submitter uploaded documents in order to address Carfax vehicle risks concerns (optional)
    /// </summary>
    public bool? CarfaxVehicleRisk { get; set; }
}

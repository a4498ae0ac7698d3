/*
 * Whole sell-your-car submission held across form steps: the current step number, chosen plan,
 * contact, ownership, vehicle, media and pricing preferences, and last modification time.
 */
using Phoenix.Common.Extensions;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Shared.Dtos.SellYourCar;

public class SubmissionDto
{
    public int Step { get; set; }
    public ListingSubmissionPlan Plan { get; set; }
    /// <summary>
    /// Declared nullable yet initialised, so a fresh instance has contact and ownership objects,
    /// but callers must still allow for null.
    /// </summary>
    public SubmissionContactDto? Contact { get; set; } = new();
    public SubmissionOwnershipDto? Ownership { get; set; } = new();
    public SubmissionVehicleDto Vehicle { get; set; } = new();
    public SubmissionMediaDto Media { get; set; } = new();
    public SubmissionPreferencesDto Preferences { get; set; } = new();
    public DateTime ModifiedAt { get; set; }
}

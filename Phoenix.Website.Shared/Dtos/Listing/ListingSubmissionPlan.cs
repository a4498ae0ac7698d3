/*
 * Three submission plans; Standard is 0 and so the enum's default value.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public enum ListingSubmissionPlan
    {
        Standard,
        Lux,
        OMG,
    }
}

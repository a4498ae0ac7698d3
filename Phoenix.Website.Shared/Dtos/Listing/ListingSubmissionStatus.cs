/*
 * Six submission states; Draft is 0, so an unset value reads as Draft.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public enum ListingSubmissionStatus
    {
        Draft,
        Pending,
        NeedsMoreInformation,
        Rejected,
        Approved,
        Inquiry
    }
}

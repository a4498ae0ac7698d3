/*
 * Submission states with implicit values from Draft at 0 to Inquiry at 5.
 */
namespace Phoenix.Listings.Contracts.Enums;

public enum ListingSubmissionStatus
{
    Draft,
    Pending,
    NeedsMoreInformation,
    Rejected,
    Approved,
    Inquiry
}

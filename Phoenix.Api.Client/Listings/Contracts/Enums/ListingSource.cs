/*
 * Listing origins counted from CustomerSubmission at 0 to Imported at 2.
 */
namespace Phoenix.Listings.Contracts.Enums;

public enum ListingSource
{
    CustomerSubmission,
    ManualSubmission,
    Imported,
}

/*
 * Listing payment states from Pending at 0 through FullyPaid at 3.
 */
namespace Phoenix.Listings.Contracts.Enums;

public enum ListingPaymentStatus
{
    Pending,
    Failed,
    PartiallyPaid,
    FullyPaid
}

/*
 * Offer states: Pending is 0 and the default, then Accepted and Rejected.
 */
namespace Phoenix.Listings.Contracts.Models;

public enum OfferStatus
{
    Pending,
    Accepted,
    Rejected
}

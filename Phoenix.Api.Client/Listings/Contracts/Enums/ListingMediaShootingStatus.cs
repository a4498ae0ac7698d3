/*
 * Media shoot states in order: Unscheduled 0, Scheduled 1, Shot 2.
 */
namespace Phoenix.Listings.Contracts.Enums;

public enum ListingMediaShootingStatus
{
    Unscheduled,
    Scheduled,
    Shot
}

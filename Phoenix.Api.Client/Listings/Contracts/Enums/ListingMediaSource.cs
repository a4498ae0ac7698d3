/*
 * Two media origins: ConsignorProvided is 0, ExternallyArranged is 1.
 */
namespace Phoenix.Listings.Contracts.Enums;

public enum ListingMediaSource
{
    ConsignorProvided,
    ExternallyArranged
}

/*
 * Same members as the Enums ListingMediaSource, but a separate type, so values need a cast between
 * the two.
 */
namespace Phoenix.Listings.Contracts.Models;

public enum ListingMediaSource
{
    ConsignorProvided,
    ExternallyArranged
}

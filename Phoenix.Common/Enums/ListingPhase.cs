/*
 * Listing phase, whose only member is Unspecified (0).
 */
namespace Phoenix.Common.Enums
{
    public enum ListingPhase
    {
        Unspecified,
    }
}

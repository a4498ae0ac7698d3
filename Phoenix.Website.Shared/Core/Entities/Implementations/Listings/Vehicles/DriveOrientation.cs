/*
 * Lists drive orientations for a vehicle listing; Left is value zero, so it is the default when
 * unset.
 */
namespace Phoenix.Core.Entities.Implementations.Listings.Vehicles
{
    public enum DriveOrientation
    {
        Left,
        Right,
        Other
    }
}

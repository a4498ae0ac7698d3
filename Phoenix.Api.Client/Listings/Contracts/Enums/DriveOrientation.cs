/*
 * Drive side: Left is 0 and the default, then Right and Other.
 */
namespace Phoenix.Listings.Contracts.Enums;

public enum DriveOrientation
{
    Left,
    Right,
    Other
}

/*
 * Drivetrains; Unspecified is last (3), so the default is RearWheel.
 */
namespace Phoenix.Website.Shared.Enums;
public enum VehicleDrivetrain
{
    RearWheel,
    FrontWheel,
    AllWheel,
    Unspecified
}

/*
 * Vehicle conditions; Unspecified is last (4), so the default is New.
 */
namespace Phoenix.Website.Shared.Enums;
public enum VehicleState
{
    New,
    AccidentFree,
    LightlyUsed,
    Damaged,
    Unspecified
}

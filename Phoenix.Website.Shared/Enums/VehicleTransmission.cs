/*
 * Transmissions; Unspecified comes first, so it is 0 and the default value.
 */
namespace Phoenix.Website.Shared.Enums;
public enum VehicleTransmission
{
    Unspecified,
    Automatic,
    Manual
}

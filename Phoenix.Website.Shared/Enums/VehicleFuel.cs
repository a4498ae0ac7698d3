/*
 * Fuel kinds; Unspecified is last (2), so the default is Petrol.
 */
namespace Phoenix.Website.Shared.Enums;
public enum VehicleFuel
{
    Petrol,
    Diesel,
    Unspecified
}

/*
 * Identifier kinds: ChassisNumber is 0 and the default, VINNumber is 1.
 */
namespace Phoenix.Listings.Contracts.Enums;

public enum VehicleIdentificationType
{
    ChassisNumber,
    VINNumber
}

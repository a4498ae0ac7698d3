/*
 * Same member names and order as DrivetrainType, but a distinct type, so values need a cast
 * between them.
 */
namespace Phoenix.Listings.Contracts.Enums;

public enum VehicleTransmissionType
{
    Transmission,
    Transaxle
}

namespace Phoenix.Listings.Contracts.Enums;

/// <summary>
/// Transmission = 0 and Transaxle = 1, the same numbers as VehicleTransmissionType, but they are
/// separate types, so moving a value between them needs a cast.
/// </summary>
public enum DrivetrainType
{
    /// <summary>
    /// The drive unit combines the engine and transmission, either in a vertical (front-in-front) or horizontal layout (north-south or east-west orientation).
    /// </summary>
    Transmission,

    /// <summary>
    /// The transmission is a separate unit from the engine and connected via a driveshaft, either in the form of a transaxle in combination with a shaft or a transaxle in combination with a chain or belt for power transmission.
    /// </summary>
    Transaxle
}

namespace Phoenix.Listings.Contracts.Enums;

/// <summary>
/// Defines the coachbuilder availability for the vehicle.
/// </summary>
public enum VehicleCoachbuilderType
{
    /// <summary>
    /// The vehicle's Coachbuilder and/or Body style is Original.
    /// </summary>
    Original,

    /// <summary>
    /// The vehicle's Coachbuilder and/or Body style is Not Original.
    /// </summary>
    NotOriginal,

    /// <summary>
    /// The vehicle's Coachbuilder and/or Body style is Not Applicable.
    /// </summary>
    NotApplicable
}

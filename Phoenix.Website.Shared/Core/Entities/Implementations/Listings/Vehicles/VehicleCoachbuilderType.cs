/*
 * Gives three coachbuilder states; Original is value zero, so an unset field reads Original.
 */
namespace Phoenix.Core.Entities.Implementations.Listings.Vehicles
{
    public enum VehicleCoachbuilderType
    {
        Original,
        NotOriginal,
        NotApplicable
    }
}

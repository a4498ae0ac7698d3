/*
 * Body types; Unspecified is last (7), so the default is SUV.
 */
namespace Phoenix.Website.Shared.Enums
{
    public enum VehicleBodyType
    {
        SUV,
        Muscle,
        Hatchback,
        FourByFour,
        Truck,
        Coupe,
        Cabrio,
        Unspecified,
    }
}

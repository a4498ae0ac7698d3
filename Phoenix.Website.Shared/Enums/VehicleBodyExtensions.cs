/*
 * Maps VehicleBodyType to display labels: FourByFour becomes "4x4" and the other listed values
 * keep their names. Anything else becomes "Unspecified".
 */
namespace Phoenix.Website.Shared.Enums;

public static class VehicleBodyExtensions
{
    public static string ToFriendlyName(this VehicleBodyType self)
    {
        return self switch
        {
            VehicleBodyType.FourByFour => "4x4",
            VehicleBodyType.Muscle => "Muscle",
            VehicleBodyType.Hatchback => "Hatchback",
            VehicleBodyType.SUV => "SUV",
            VehicleBodyType.Truck => "Truck",
            VehicleBodyType.Coupe => "Coupe",
            VehicleBodyType.Cabrio => "Cabrio",
            _ => "Unspecified"
        };
    }
}

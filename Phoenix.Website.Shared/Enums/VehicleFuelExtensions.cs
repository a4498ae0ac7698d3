/*
 * Labels Petrol and Diesel; every other VehicleFuel value shows as "Unspecified".
 */
namespace Phoenix.Website.Shared.Enums;

public static class VehicleFuelExtensions
{
    public static string ToFriendlyName(this VehicleFuel self)
    {
        return self switch
        {
            VehicleFuel.Petrol => "Petrol",
            VehicleFuel.Diesel => "Diesel",
            _ => "Unspecified"
        };
    }
}

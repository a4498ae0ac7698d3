/*
 * Labels Automatic and Manual; any other VehicleTransmission value returns "Unspecified".
 */
namespace Phoenix.Website.Shared.Enums;

public static class VehicleTransmissionExtensions
{
    public static string ToFriendlyName(this VehicleTransmission self)
    {
        return self switch
        {
            VehicleTransmission.Automatic => "Automatic",
            VehicleTransmission.Manual => "Manual",
            _ => "Unspecified"
        };
    }
}

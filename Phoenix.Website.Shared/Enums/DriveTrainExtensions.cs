/*
 * Maps each VehicleDrivetrain value to a display label. Any unlisted value, including an undefined
 * cast, yields "Unspecified".
 */
namespace Phoenix.Website.Shared.Enums;

public static class DriveTrainExtensions
{
    public static string ToFriendlyName(this VehicleDrivetrain self)
    {
        return self switch
        {
            VehicleDrivetrain.RearWheel => "Rear wheel",
            VehicleDrivetrain.FrontWheel => "Front wheel",
            VehicleDrivetrain.AllWheel => "All wheel",
            _ => "Unspecified"
        };
    }
}

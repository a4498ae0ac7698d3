/*
 * Maps VehicleState to sentence-case labels such as "Accident free". Values outside the four
 * listed cases give "Unspecified".
 */
namespace Phoenix.Website.Shared.Enums;

public static class VehicleStateExtensions
{
    public static string ToFriendlyName(this VehicleState self)
    {
        return self switch
        {
            VehicleState.AccidentFree => "Accident free",
            VehicleState.LightlyUsed => "Lightly used",
            VehicleState.Damaged => "Damaged",
            VehicleState.New => "New",
            _ => "Unspecified"
        };
    }
}

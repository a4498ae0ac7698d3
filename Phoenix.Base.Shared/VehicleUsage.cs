using Phoenix.Common.Enums;

namespace Phoenix.Base.Shared;

/// <summary>
/// How much a vehicle has been used: a distance (km, mi) or engine hours.
/// </summary>
public class VehicleUsage
{
    public VehicleUsage()
    {
    }

    public VehicleUsage(decimal value, VehicleUsageUnit unit)
    {
        Value = value;
        Unit = unit;
    }

    public decimal Value { get; set; }
    public VehicleUsageUnit Unit { get; set; }
}

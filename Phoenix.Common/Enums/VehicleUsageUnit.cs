/*
 * Unit of a vehicle's usage: kilometres, miles or engine hours.
 */
namespace Phoenix.Common.Enums
{
    public enum VehicleUsageUnit
    {
        Km,
        Mi,
        Hrs,
    }
}

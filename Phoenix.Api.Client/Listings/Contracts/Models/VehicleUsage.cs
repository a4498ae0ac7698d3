/*
 * A usage reading made of a decimal amount and the unit it is measured in.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Listings.Contracts.Models;

public class VehicleUsage
{
    public decimal Value { get; set; }
    public VehicleUsageUnit Unit { get; set; }
}

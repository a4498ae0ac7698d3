/*
 * Lists title statuses for a vehicle, each tagged with a DescriptionAttribute holding readable
 * text such as "Not actual mileage".
 */
using System.ComponentModel;

namespace Phoenix.Website.Frontend.Utilities
{
    public enum VehicleTitleStatus
    {
        [Description("Clear")]
        Clear,
        [Description("Rebuild")]
        Rebuild,
        [Description("Salvage")]
        Salvage,
        [Description("Not actual mileage")]
        NotActualMileage
    }
}

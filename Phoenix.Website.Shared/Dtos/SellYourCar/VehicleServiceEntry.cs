/*
 * One service record: a description and its supporting files.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.SellYourCar;

public class VehicleServiceEntry
{
    public string Description { get; set; } = "";
    public List<FileReference> Documents { get; set; } = [];
}

/*
 * Pairs a brand name with a logo path, both empty by default.
 */
namespace Phoenix.Website.Shared.Types;

#nullable enable

public class VehicleBrand
{
    public string Name { get; set; } = "";
    public string LogoPath { get; set; } = "";
}

/*
 * Pairs a color name with a hex code string, both defaulting to empty.
 */
namespace Phoenix.Website.Shared.Types;

#nullable enable

public class VehicleColor
{
    public string Name { get; set; } = "";
    public string HexCode { get; set; } = "";
}

/*
 * Holds display-only values for a country tile: a flag, the country name, three car entries, a car
 * counter and an empty-state flag, with no logic of its own.
 */
using Microsoft.AspNetCore.Components;
namespace Phoenix.Website.Frontend.Components.Countries;

public partial class CountryBox : ComponentBase
{
	[Parameter] public string Flag { get; set; } = null!;
	[Parameter] public string Country { get; set; } = null!;
	[Parameter] public string Car1 { get; set; } = null!;
	[Parameter] public string Car2 { get; set; } = null!;
	[Parameter] public string Car3 { get; set; } = null!;
	[Parameter] public string CarCounter { get; set; } = null!;
	[Parameter] public bool IsEmpty { get; set; }
}

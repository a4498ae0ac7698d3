/*
 * Receives three image strings from a parent; each stays null unless the parent sets it.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Cars;

public partial class CarImageHead
{

	[Parameter]
	public string Image1 { get; set; }
	[Parameter]
	public string Image2 { get; set; }
	[Parameter]
	public string Image3 { get; set; }
}

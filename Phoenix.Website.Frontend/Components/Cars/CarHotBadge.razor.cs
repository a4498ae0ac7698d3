/*
 * Parameters for a badge component: an optional class name and a Hidden flag.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Cars;

public partial class CarHotBadge
{
	[Parameter]
	public string? ClassName { get; set; }
	[Parameter]
	public bool Hidden {get;set;}
}

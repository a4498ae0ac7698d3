/*
 * Wraps child content in a list item with an optional CSS class.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Base;

public partial class Li : ComponentBase
{
	[Parameter] public RenderFragment? ChildContent { get; set; }
	[Parameter] public string? ClassName { get; set; }
}

/*
 * Lets a parent pass an optional CSS class to the icon.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Common;

public partial class FavoriteIcon : ComponentBase
{
	[Parameter]
	public string? ClassName { get; set; }
}

/*
 * Carousel component whose only parameter is its child content.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Carousels;

public partial class UsersBidCarousel : ComponentBase
{
	[Parameter]
	public RenderFragment? ChildContent { get; set; }
}

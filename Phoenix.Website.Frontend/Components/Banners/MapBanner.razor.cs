/*
 * Defines the parameters of a banner component: a click callback plus an optional title and
 * subtitle.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Banners;

public partial class MapBanner : ComponentBase
{
	[Parameter]
	public EventCallback OnClick { get; set; }
	
	[Parameter]
    public string? Title { get; set; }

    [Parameter]
    public string? SubTitle { get; set; }
}

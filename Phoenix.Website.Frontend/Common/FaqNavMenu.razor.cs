/*
 * Declares what a parent passes to the FAQ navigation menu: an optional CSS class and five event
 * callbacks, one per FAQ category.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Common;

public partial class FaqNavMenu:ComponentBase
{
	[Parameter]
	public string? ClassName { get; set; }
	/// <summary>
	/// A callback the parent leaves unset does nothing when invoked.
	/// </summary>
	[Parameter]
	public EventCallback OnGeneralClick { get; set; }
	[Parameter]
	public EventCallback OnBuyerClick { get; set; }
	[Parameter]
	public EventCallback OnSellerClick { get; set; }
	[Parameter]
	public EventCallback OnFeesClick { get; set; }
	[Parameter]
	public EventCallback OnSupportClick { get; set; }

}

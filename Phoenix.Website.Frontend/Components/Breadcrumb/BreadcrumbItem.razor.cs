/*
 * Breadcrumb entry with an optional class name, image, text and link. AddClass inverts the private
 * IsActive flag on each call.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Breadcrumb;

public partial class BreadcrumbItem : ComponentBase
{
	[Parameter]
	public string? ClassName { get; set; }

	[Parameter]
	public string? Image { get; set; }
		
	[Parameter]
	public string? Text { get; set; }

	[Parameter]
	public string? HRef { get; set; }

	private bool IsActive { set; get; }
	private void AddClass()
	{
		IsActive = !IsActive;
	}
}

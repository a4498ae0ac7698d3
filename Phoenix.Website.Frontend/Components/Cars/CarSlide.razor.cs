/*
 * Renders a slide as a div holding a scaled image followed by any child content, with ClassName
 * appended to the fixed car-gallery class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Shared.Utility;

namespace Phoenix.Website.Frontend.Components.Cars;

public class CarSlide : ComponentBase
{
	[Parameter]
	public string? Path { get; set; }
	
	[Parameter]
	public string? Image { get; set; }
	
	[Parameter]
	public string? Alt { get; set; } = "";
	
	[Parameter]
	public RenderFragment? ChildContent { get; set; }
	
	[Parameter]
	public string? ClassName { get; set; } = "";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "car-gallery " + ClassName);
		builder.AddAttribute(2, "href", Path);
		builder.AddAttribute(3, "b-ae1joepjik");

		builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.Image>(4);
		builder.AddComponentParameter(5, "Alt", Alt);
		// A null Image becomes an empty string before scaling, and the source is requested at 900
		// by 1352, twice the 450 by 676 display size passed below, so the aspect ratio stays the
		// same.
		builder.AddComponentParameter(6, "Src", ImageUtility.GetScaledImage(Image ?? "", 900, 1352, 80, ""));
		builder.AddComponentParameter(7, "Width", "450");
		builder.AddComponentParameter(8, "Height", "676");
		builder.CloseComponent();

		builder.AddMarkupContent(9, "\n\t");
		builder.AddContent(10, ChildContent);

		builder.CloseElement();
	}
}

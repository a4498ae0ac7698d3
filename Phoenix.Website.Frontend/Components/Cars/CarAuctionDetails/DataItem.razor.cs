/*
 * Renders one labelled row made of a title block and a value block. The value block can start with
 * a small icon and raises the OnClick callback when clicked. The parent controls the row's look
 * through ClassName and what a click does through OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
public class DataItem : ComponentBase
{
	[Parameter]
	public string? ClassName { get; set; }

	[Parameter]
	public string? Title { get; set; }

	[Parameter]
	public string? Icon { get; set; }

	[Parameter]
	public string? Value { get; set; }

	[Parameter]
	public EventCallback OnClick { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "data-item " + ClassName);
		__builder.AddAttribute(2, "b-g5cvg5acqq");

		__builder.OpenElement(3, "div");
		__builder.AddAttribute(4, "class", "title");
		__builder.AddAttribute(5, "b-g5cvg5acqq");
		__builder.AddContent(6, Title);
		__builder.CloseElement();

		__builder.AddMarkupContent(7, "\n\t");
		__builder.OpenElement(8, "div");
		__builder.AddAttribute(9, "class", "value");
		// Attached only to the value block, so a click on the title does not run the parent's
		// OnClick; when no OnClick is set, the click does nothing.
		__builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
		__builder.AddAttribute(11, "b-g5cvg5acqq");
		// Only null skips the icon; an empty string still renders a 40 by 20 Image with an empty
		// source.
		if (Icon != null)
		{
			__builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.Image>(12);
			__builder.AddComponentParameter(13, "ClassName", "icon");
			__builder.AddComponentParameter(14, "Src", Icon);
			__builder.AddComponentParameter(15, "Alt", "Icon");
			__builder.AddComponentParameter(16, "Width", "40");
			__builder.AddComponentParameter(17, "Height", "20");
			__builder.CloseComponent();
		}
		__builder.AddContent(18, Value);
		__builder.CloseElement();

		__builder.CloseElement();
	}
}

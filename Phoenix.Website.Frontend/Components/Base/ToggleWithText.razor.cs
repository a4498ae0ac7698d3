/*
 * Lays out a labelled toggle group. A label pointing at the For id shows Text and an optional
 * SubText span with the off class, and the caller's ChildContent sits inside a toggle-grid div.
 * ClassName is appended to toggle-group, so a null value leaves only the base class followed by a
 * space.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Base;

public class ToggleWithText : ComponentBase
{
	[Parameter]
	public string? ClassName { get; set; }
	[Parameter]
	public string? For { get; set; }
	
	[Parameter]
	public RenderFragment ChildContent { get; set; } = default!;
	[Parameter]
	public string? Text { get; set; }
	[Parameter]
	public string? SubText { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "toggle-group " + ClassName);

		builder.OpenElement(2, "label");
		builder.AddAttribute(3, "class", "label-content");
		builder.AddAttribute(4, "for", For);
		builder.AddContent(5, Text);
		if(SubText is not null)
		{
			builder.OpenElement(6, "span");
			builder.AddAttribute(7, "class", "off");
			builder.AddContent(8, SubText);
			builder.CloseElement();
		}
		builder.CloseElement();

		builder.AddMarkupContent(9, "\n\t");

		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "toggle-grid");
		builder.AddContent(12, ChildContent);
		builder.CloseElement();

		builder.CloseElement();
	}
}

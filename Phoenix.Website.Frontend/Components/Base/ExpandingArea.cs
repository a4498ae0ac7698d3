/*
 * Renders a title button that toggles a private isExpanded flag and passes the flag to ExpandArea.
 * ExpandArea receives the optional Text as raw markup, followed by ChildContent. The flag also
 * sets the outer element's expanded class and the button's aria-expanded.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Effects;

namespace Phoenix.Website.Frontend.Components.Base
{
	/// <summary>
	/// A title that opens and closes, on click, the area below it (the base library's ExpandArea) holding a text
	/// (markup) and the child content.
	/// </summary>
	public class ExpandingArea : ComponentBase
	{
		private bool isExpanded;

		[Parameter] public string? Title { get; set; }
		[Parameter] public string? Text { get; set; }
		[Parameter] public RenderFragment? ChildContent { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", isExpanded ? "expanding-area expanded" : "expanding-area");
			builder.OpenElement(2, "button");
			builder.AddAttribute(3, "type", "button");
			builder.AddAttribute(4, "class", "expanding-area-title");
			builder.AddAttribute(5, "aria-expanded", isExpanded ? "true" : "false");
			// The toggle lives only in this component; a parent has no parameter to open or close
			// the area.
			builder.AddAttribute(6, "onclick", EventCallback.Factory.Create(this, () => isExpanded = !isExpanded));
			builder.AddContent(7, Title);
			builder.CloseElement();
			builder.OpenComponent<ExpandArea>(8);
			builder.AddComponentParameter(9, "IsExpanded", isExpanded);
			builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(content =>
			{
				// Without Text, no text wrapper is rendered and only ChildContent remains.
				if (!string.IsNullOrEmpty(Text))
				{
					content.OpenElement(11, "div");
					content.AddAttribute(12, "class", "expanding-area-text");
					// MarkupString renders Text unescaped, so Text must already be HTML.
					content.AddContent(13, new MarkupString(Text));
					content.CloseElement();
				}
				content.AddContent(14, ChildContent);
			}));
			builder.CloseComponent();
			builder.CloseElement();
		}
	}
}

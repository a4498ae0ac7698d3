/*
 * Renders a tooltip div containing Text followed by a span with SubText; both go through
 * AddContent, so they appear as text rather than markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Base
{
	public class Tooltip : ComponentBase
	{
		[Parameter]
		public string Text { get; set; }

		[Parameter]
		public string SubText { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "tooltip-wrapper");
			builder.AddContent(2, Text);
			builder.AddMarkupContent(3, "\n\t");
			builder.OpenElement(4, "span");
			builder.AddContent(5, SubText);
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}

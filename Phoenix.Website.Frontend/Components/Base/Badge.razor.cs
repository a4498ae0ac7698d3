/*
 * Renders a single div that shows Text, with "badge-wrapper" plus ClassName as its class and a
 * hidden attribute driven by IsHidden.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Base
{
	public class Badge : ComponentBase
	{
		[Parameter]
		public string Text { get; set; }

		[Parameter]
		public string ClassName { get; set; }

		[Parameter]
		public bool IsHidden { get; set; }

		[Parameter]
		public string TestId { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "badge-wrapper " + ClassName);
			// Blazor omits a boolean attribute whose value is false, so the badge stays visible
			// unless IsHidden is true.
			builder.AddAttribute(2, "hidden", IsHidden);
			builder.AddAttribute(3, "data-testid", TestId);
			builder.AddContent(5, Text);
			builder.CloseElement();
		}
	}
}

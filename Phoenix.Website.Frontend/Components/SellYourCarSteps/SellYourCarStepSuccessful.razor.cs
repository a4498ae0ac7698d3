/*
 * Renders a fixed confirmation message shown once a sell-your-car application has been received,
 * with no parameters, state or interaction.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps
{
	public class SellYourCarStepSuccessful : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The whole view is one static markup frame at sequence 0.
			builder.AddMarkupContent(0,
				"<article class=\"congratulations-wrapper\"><div class=\"container\"><div class=\"head\">" +
				"<h1 data-testid=\"congratulations\">Thank you,</h1>\n        \t\t" +
				"<p>Your application has been successfully received.</p>" +
				"</div></div></article>");
		}
	}
}

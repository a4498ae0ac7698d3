/*
 * A fixed prompt box showing an optional bold Title and an invitation to a survey that opens in a
 * new tab. When Title is null the strong element renders empty, while the icon and the survey text
 * still appear.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Common;

public class SurveyPrompt : ComponentBase
{
	[Parameter] public string? Title { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "alert alert-secondary mt-4");
		builder.AddMarkupContent(2, "<span class=\"oi oi-pencil me-2\" aria-hidden=\"true\"></span> ");
		builder.OpenElement(3, "strong");
		builder.AddContent(4, Title);
		builder.CloseElement();
		builder.AddMarkupContent(5,
			" <span class=\"text-nowrap\">Please take our " +
			"<a target=\"_blank\" class=\"font-weight-bold link-dark\" href=\"https://go.microsoft.com/fwlink/?linkid=2186157\">brief survey</a></span>" +
			" and tell us what you think.");
		builder.CloseElement();
	}
}

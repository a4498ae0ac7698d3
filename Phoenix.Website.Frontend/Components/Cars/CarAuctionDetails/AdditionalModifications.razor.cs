/*
 * Renders an "Additional Modifications" heading and one ImageWithText with an archive icon per
 * modification, showing each entry's en-gb text. A null or empty list renders nothing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class AdditionalModifications : ComponentBase
{
	private const string ScopeId = "b-rgnrifyjp0";

	[Parameter]
	public List<Localized<string>> Modifications { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (Modifications == null || Modifications.Count == 0)
			return;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "additional-modifications-container");
		builder.AddAttribute(2, ScopeId);
		builder.AddMarkupContent(3, "<div class=\"header\" b-rgnrifyjp0><h2 class=\"heading-2\" b-rgnrifyjp0>Additional Modifications</h2></div>\n\t\t");

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "data-list icon-and-text");
		builder.AddAttribute(6, ScopeId);

		foreach (var modification in Modifications)
		{
			builder.OpenComponent<ImageWithText>(7);
			builder.AddComponentParameter(8, "Image", "/Assets/Icons/archive-add.svg");
			// Each Localized value is cast to a string dictionary, and only its "en-gb" entry is
			// read. A modification without that key makes the dictionary indexer throw
			// KeyNotFoundException, which aborts the render.
			builder.AddComponentParameter(9, "SubText", ((Dictionary<string, string>)modification)["en-gb"]);
			builder.CloseComponent();
		}

		builder.CloseElement();
		builder.CloseElement();
	}
}

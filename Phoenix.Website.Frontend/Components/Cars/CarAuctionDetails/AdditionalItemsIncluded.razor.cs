/*
 * Renders an "Additional Items Included" section: a header, then one DataItem with a tick icon for
 * each item that has text. Nothing is rendered when no item has text. LightGallerySlide is a plain
 * data class whose members default to empty strings and an empty array, so a new instance has no
 * nulls.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class LightGallerySlide
{
	public string src { get; set; } = "";
	public string thumb { get; set; } = "";
	public string subHtml { get; set; } = "";
	public string[] tags { get; set; } = [];
	public string poster { get; set; } = "";
}

public class AdditionalItemsIncluded : ComponentBase
{
	private const string ScopeId = "b-jbyl6yy33m";

	[Parameter]
	public List<string> IncludedItems { get; set; } = new List<string>();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Returning before any element is opened means an empty or all-blank list, such as ["", "
		// "], produces no markup, not even the header.
		if (!IncludedItems.Any(item => !string.IsNullOrWhiteSpace(item)))
			return;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "features-equipment-container additional-items-included-container mt-5");
		builder.AddAttribute(2, ScopeId);
		builder.AddMarkupContent(3, "<div class=\"header\" b-jbyl6yy33m><h2 class=\"heading-2\" b-jbyl6yy33m>Additional Items Included</h2></div>\n\t\t");

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "data-list three-column even-row-grey");
		builder.AddAttribute(6, ScopeId);

		// This uses the same filter as the guard, so ["Spare key", "", "Manual"] yields two
		// DataItems. Sequence numbers 7–9 repeat on each pass, which Blazor's diffing expects
		// inside a loop.
		foreach (var item in IncludedItems.Where(i => !string.IsNullOrWhiteSpace(i)))
		{
			builder.OpenComponent<DataItem>(7);
			builder.AddComponentParameter(8, "Title", item);
			builder.AddComponentParameter(9, "Icon", "/Assets/Icons/tick-gold.svg");
			builder.CloseComponent();
		}

		builder.CloseElement();
		builder.CloseElement();
	}
}

/*
 * Lists a listing's comfort, exterior and safety features as one grid of ticked DataItem rows
 * under a "Features & Equipment" heading. Blank entries are dropped. When nothing is left in any
 * of the three lists, the component renders nothing at all, heading included.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
public class FeaturesAndEquipment : ComponentBase
{
	[Parameter] public required ListingDto Listing { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// Treats null, empty and whitespace-only entries as missing, e.g. ["Heated seats", " "]
		// keeps one row.
		static bool HasText(string feature) => !string.IsNullOrWhiteSpace(feature);

		var listing = Listing.Public;
		// The early return comes before any element is opened, so no empty container or heading is
		// left behind.
		if (!(listing.ComfortFeatures.Any(HasText) || listing.ExteriorFeatures.Any(HasText) || listing.SafetyFeatures.Any(HasText)))
			return;

		// Every row gets the same classes and tick icon and no Value, so each row shows the
		// feature name as its title and only the tick in its value block.
		const string itemClass = "features-and-equipment value-flex-0 flex-row-reverse";
		const string tickIcon = "/Assets/Icons/tick-gold.svg";

		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "features-equipment-container");
		__builder.AddAttribute(2, "b-vv1h72b82u");
		__builder.AddMarkupContent(3, "<div class=\"header\" b-vv1h72b82u><h2 class=\"heading-2\" b-vv1h72b82u>Features & Equipment</h2></div>\n\t\t");
		__builder.OpenElement(4, "div");
		__builder.AddAttribute(5, "class", "data-list three-column even-row-grey");
		__builder.AddAttribute(6, "b-vv1h72b82u");

		// The categories follow each other in the fixed order comfort, exterior, safety, with no
		// sub-headings, so the grid does not show which list a feature came from.
		foreach (var comfort in listing.ComfortFeatures.Where(HasText))
		{
			__builder.OpenComponent<DataItem>(7);
			__builder.AddComponentParameter(8, "ClassName", itemClass);
			__builder.AddComponentParameter(9, "Title", comfort);
			__builder.AddComponentParameter(10, "Icon", tickIcon);
			__builder.CloseComponent();
		}

		foreach (var exterior in listing.ExteriorFeatures.Where(HasText))
		{
			__builder.OpenComponent<DataItem>(11);
			__builder.AddComponentParameter(12, "ClassName", itemClass);
			__builder.AddComponentParameter(13, "Title", exterior);
			__builder.AddComponentParameter(14, "Icon", tickIcon);
			__builder.CloseComponent();
		}

		foreach (var safety in listing.SafetyFeatures.Where(HasText))
		{
			__builder.OpenComponent<DataItem>(15);
			__builder.AddComponentParameter(16, "ClassName", itemClass);
			__builder.AddComponentParameter(17, "Title", safety);
			__builder.AddComponentParameter(18, "Icon", tickIcon);
			__builder.CloseComponent();
		}

		__builder.CloseElement();
		__builder.CloseElement();
	}
}

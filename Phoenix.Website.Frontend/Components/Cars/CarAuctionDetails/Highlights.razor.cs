/*
 * Renders a highlights section for a listing: a heading made of the listing title plus "
 * Highlights", and one icon-and-text entry for each string in Listing.Public.Highlights, in list
 * order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Shared.Dtos.Listing;
namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
public class Highlights : ComponentBase
{
	[Parameter] public required ListingDto Listing { get; set; }
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "highlights-container");
		__builder.AddAttribute(2, "b-nwdkx5ehkr");
		__builder.OpenElement(3, "div");
		__builder.AddAttribute(4, "class", "header");
		__builder.AddAttribute(5, "b-nwdkx5ehkr");
		__builder.OpenElement(6, "h2");
		__builder.AddAttribute(7, "class", "heading-2");
		__builder.AddAttribute(8, "b-nwdkx5ehkr");
		// Title and suffix are added as two text pieces, e.g. "Roadster" gives "Roadster
		// Highlights"; a null Title leaves just " Highlights".
		__builder.AddContent(9, Listing.Public.Title);
		__builder.AddContent(10, " Highlights");
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.AddMarkupContent(11, "\n	");
		__builder.OpenElement(12, "div");
		__builder.AddAttribute(13, "class", "data-list icon-and-text");
		__builder.AddAttribute(14, "b-nwdkx5ehkr");
		if (Listing != null)
		{
			// Every highlight gets the same clipboard icon. An empty list leaves the heading above
			// an empty grid, and duplicate strings are each shown.
			foreach (var highlight in Listing.Public.Highlights)
			{
				__builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.ImageWithText>(15);
				__builder.AddComponentParameter(16, "Image", (object)"/Assets/Icons/clipboard-tick.svg");
				__builder.AddComponentParameter(17, "SubText", (object)RuntimeHelpers.TypeCheck<string>(highlight));
				__builder.CloseComponent();
			}
		}
		__builder.CloseElement();
		__builder.CloseElement();
	}
}

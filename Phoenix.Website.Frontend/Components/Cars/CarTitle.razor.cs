/*
 * Renders a listing's heading block with year, brand and model from the required ListingPublicDto,
 * optionally followed by a ListingLocationView for the listing's address. The data-testid
 * attributes give tests fixed hooks on the title, brand and model elements.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Cars;

public class CarTitle : ComponentBase
{
	[Parameter, EditorRequired]
	public required ListingPublicDto Listing { get; set; }

	[Parameter]
	public string? ClassName { get; set; }
	
	[Parameter]
	public bool IsLocation { get; set; } = true;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "car-title-wrapper " + ClassName);
		builder.AddAttribute(2, "b-aetmca62vm");

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "title");
		builder.AddAttribute(5, "data-testid", "auction-title-in-vertical-ending-soon");
		builder.AddAttribute(6, "b-aetmca62vm");

		builder.OpenElement(7, "span");
		builder.AddAttribute(8, "b-aetmca62vm");
		builder.AddContent(9, Listing.Year);
		builder.CloseElement();

		builder.AddMarkupContent(10, "\n\t\t");

		builder.OpenElement(11, "h3");
		builder.AddAttribute(12, "class", "heading-2");
		builder.AddAttribute(13, "data-testid", "title-wrapper");
		builder.AddAttribute(14, "b-aetmca62vm");
		builder.AddContent(15, Listing.BrandName);
		builder.CloseElement();

		builder.AddMarkupContent(16, "\n\t\t");

		builder.OpenElement(17, "span");
		builder.AddAttribute(18, "data-testid", "subtitle-wrapper");
		builder.AddAttribute(19, "b-aetmca62vm");
		builder.AddContent(20, Listing.ModelName);
		builder.CloseElement();

		// Closing the title div here places the location view beside the title inside the wrapper
		// rather than within it.
		builder.CloseElement();

		// IsLocation defaults to true, so callers must set it false to omit the address; when it
		// is on, Listing.Address is handed over as ListingLocationView's required Value.
		if (IsLocation)
		{
			builder.OpenComponent<ListingLocationView>(21);
			builder.AddComponentParameter(22, "Value", Listing.Address);
			builder.CloseComponent();
		}

		builder.CloseElement();
	}
}

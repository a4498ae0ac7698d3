/*
 * Parameters a parent sets to render one car listing in a horizontal layout, with optional button
 * title, class names and nested child content.
 */
using Phoenix.Website.Shared.Dtos.Listing;
using Microsoft.AspNetCore.Components;
using System.Text.Json;
using Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

namespace Phoenix.Website.Frontend.Components.Cars;

public partial class CarHorizontalItem: ComponentBase
{
	[Parameter]public string? ButtonTitle { get; set; }
	[Parameter]public string? ClassName { get; set; }
	[Parameter]public string? ReserveClassName { get; set; }
	[Parameter]public RenderFragment? ChildContent { get; set; }
	/// <summary>
	/// Starts as an empty ListingPublicDto instead of null when the parent supplies no listing.
	/// </summary>
	[Parameter]public ListingPublicDto Listing { get; set; } = new ListingPublicDto();

}

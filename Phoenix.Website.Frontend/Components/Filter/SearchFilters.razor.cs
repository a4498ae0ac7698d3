/*
 * Filter component that takes listings, an optional body type and make years from its parent, and
 * reports chosen filters as a ListingQueryDto through OnSelectedFilters.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Frontend.Components.Filter;


public partial class SearchFilters : ComponentBase
{
	[Parameter]
	public EventCallback<ListingQueryDto> OnSelectedFilters { get; set; }

	[Parameter]
	public required List<ListingDto> Listings { get; set; }

	[Parameter]
	public VehicleBodyType? VehicleBody { get; set; }

	[Parameter]
	public List<int> VehicleMakeYears { get; set; } = [];

	private ListingQueryDto listingQueryDto = new ListingQueryDto();

	protected override void OnParametersSet()
	{
		// Sorts the parent's list in place in ascending order, for example 2019, 2015, 2021
		// becomes 2015, 2019, 2021; an empty list is skipped.
		if(VehicleMakeYears.Any()) VehicleMakeYears.Sort();
	}

}

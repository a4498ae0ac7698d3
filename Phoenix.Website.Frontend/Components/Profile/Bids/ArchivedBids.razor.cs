using Microsoft.AspNetCore.Components;

using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Profile.Bids;

public partial class ArchivedBids : ComponentBase
{
	/// <summary>
	/// Gets or sets the navigation manager.
	/// </summary>
	[Inject]
	protected NavigationManager NavigationManager { get; set; }

	/// <summary>
	/// Gets or sets the on click event.
	/// </summary>
	[Parameter]
	public EventCallback<ListingDto> OnClick { get; set; }

	/// <summary>
	/// Gets or sets the is busy flag.
	/// </summary>
	private bool IsBusy { get; set; }

	/// <summary>
	/// Gets or sets the listings.
	/// </summary>
	[Parameter]
	public List<ListingDto> Listings { get; set; } = [];

	/// <summary>
	/// Handles the bid now click event.
	/// </summary>
	private async Task HandleBidNowClick()
	{
		// Same target as the active bids list, so both tabs lead to the live auctions page.
		NavigationManager.NavigateTo("/live-auctions");
	}

	/// <summary>
	/// Handles the listing click event.
	/// </summary>
	/// <param name="listing">The clicked listing.</param>
	private void HandleListingClick(ListingDto listing)
	{
		// Does nothing if the parent bound no handler; the task is not awaited, so this returns
		// before the parent finishes.
		OnClick.InvokeAsync(listing);
	}
}

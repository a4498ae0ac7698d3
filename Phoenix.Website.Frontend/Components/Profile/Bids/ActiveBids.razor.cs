using Microsoft.AspNetCore.Components;

using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Profile.Bids;

public partial class ActiveBids : ComponentBase
{
	/// <summary>
	/// Gets or sets the navigation manager.
	/// </summary>
	[Inject]
	protected NavigationManager NavigationManager { get; set; }

	/// <summary>
	/// Gets or sets the listings.
	/// </summary>
	[Parameter]
	public List<ListingDto> Listings { get; set; }

	/// <summary>
	/// Handles the bid now click event.
	/// </summary>
	private async Task HandleBidNowClick()
	{
		// Sends the user to the live auctions page so they can pick a listing to bid on.
		NavigationManager.NavigateTo("/live-auctions");
	}
}

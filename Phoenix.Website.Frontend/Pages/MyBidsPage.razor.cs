/*
 * Shows the signed-in user's bids and, when the route carries a slug and lot number, opens that
 * listing's post-auction view. OnParametersSet starts LoadAsync without awaiting it; LoadAsync
 * fetches all bids, sets the busy and error flags, then looks up the routed listing in the loaded
 * list. OpenListingAsync acts only on listings whose auction is finalizing: the highest bidder
 * gets the owner's post-auction info, and anyone else is sent to the public listing page.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Pages;

public partial class MyBidsPage : ComponentBase
{
	#region Serialized Fields

	[Inject]
	protected ProfileClient ProfileClient { get; set; } = null!;

	[Inject]
	protected NavigationManager NavigationManager { get; set; } = null!;

	[Inject]
	protected IListingService ListingService { get; set; } = null!;

	[Inject]
	protected UserService UserService { get; set; } = null!;

	[Parameter]
	public string Slug { get; set; } = "";

	[Parameter]
	public long LotNumber { get; set; }

	private List<ListingDto> Listings { get; set; } = [];
	private PostAuctionUserDto user = new();
	private ListingDto? finalizedListing;
	#endregion

	#region Protected Fields

	private bool HasError  { get; set; }
	private bool IsBusy { get; set; }

	protected override void OnInitialized()
	{
		// Navigating away does not stop the lifecycle, so OnParametersSet and the bid fetch still
		// run.
		if(UserService.User is null)
			NavigationManager.NavigateTo("/");
	}

	protected override void OnParametersSet()
	{
		if(string.IsNullOrWhiteSpace(Slug))
		{
			// Only an empty slug clears the selection; otherwise the previous finalized listing
			// stays until OpenListingAsync replaces it.
			finalizedListing = null;
		}

		LoadAsync().AndForget();
	}

	private async Task LoadAsync()
	{
		HasError = false;
		IsBusy = true;
		// Rendering before the await shows the busy state while the request runs.
		StateHasChanged();

		var result = await ProfileClient.GetAllUserBidsAsync();
		IsBusy = false;
		if (result.Exception is not null)
		{
			HasError = true;
		}
		else
		{
			Listings = result.Value ?? [];
		}
		// The routed lookup runs after Listings is filled, since it reads that list; after an
		// error it searches the earlier list.
		if (!string.IsNullOrWhiteSpace(Slug))
		{
			LoadFinalizeAuctionPageAsync().AndForget();
		}
		StateHasChanged();
	}

	private async Task LoadFinalizeAuctionPageAsync()
	{
		// Both slug and lot number must match; with no match the page stays a plain bid list.
		var listing = Listings.FirstOrDefault(x => x.Public.Slug == Slug && x.Public.LotNumber == LotNumber);
		if (listing != null)
		{
			OpenListingAsync(listing).AndForget();
		}
	}
	#endregion

	#region Private Fields

	/// <summary>
	///     Handle click event for listing in grid
	/// </summary>
	/// <param name="listing">The clicked listing</param>
	private void HandleListingClick(ListingDto listing)
	{
		NavigationManager.NavigateTo($"/my-bids/archived/{listing.Public.LotNumber}/{listing.Public.Slug}");
		OpenListingAsync(listing).AndForget();
	}

	private async Task OpenListingAsync(ListingDto listing)
	{
		if (IsFinalizingListing(listing))
		{
			finalizedListing = listing;
			// A null user fails this comparison and is redirected.
			if (UserService.User?.Id == finalizedListing.Public.Cache.HighestBidderUserProfileId)
			{
				var userResult = await UserService.GetPostAuctionUserInfoByIdAsync(finalizedListing.OwnerUserProfileId);
				if (userResult is null)
				{
					NavigationManager.NavigateTo($"/listing/{listing.Public.LotNumber}/{listing.Public.Slug}");
				}
				else
				{
					user = userResult;
					StateHasChanged();
				}
			}
			else
			{
				NavigationManager.NavigateTo($"/listing/{listing.Public.LotNumber}/{listing.Public.Slug}");
			}
		}
	}

	private bool IsFinalizingListing(ListingDto listing)
	{
		return listing.Public.Auction.Status is ListingAuctionStatus.Finalizing;
	}

	#endregion
}

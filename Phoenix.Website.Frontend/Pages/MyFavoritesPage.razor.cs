/*
 * Blazor page at /my-favorites that lists the current user's favorite listings, loading them at
 * startup when a user exists and otherwise flagging an error. It subscribes to the favorites
 * service's change event so every change reloads the list; Dispose removes that handler.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Pages;

[Route("/my-favorites")]
[Layout(typeof(ProfileLayout))]
public partial class MyFavoritesPage : ComponentBase, IDisposable
{
	[Inject] protected UserService UserService { get; set; } = null!;
	[Inject] protected FavoritesService FavoritesService { get; set; } = null!;
	[Inject] protected TimerService TimerService { get; set; } = null!;
	[Inject] private NavigationManager NavigationManager { get; set; } = null!;

	private List<ListingDto> Listings { get; set; } = [];
	private bool IsBusy { get; set; } = true;
	private bool HasError { get; set; }

	protected override void OnInitialized()
	{
		if (UserService.User is not null) {
			LoadAsync().AndForget();
		} else {
			HasError = true;
			StateHasChanged();
		}

		// Subscribed even without a user, so a later favorites change still triggers LoadAsync.
		FavoritesService.OnChange += HandleFavoritesChange;
	}

	public void Dispose()
	{
		FavoritesService.OnChange -= HandleFavoritesChange;
	}

	private void HandleFavoritesChange()
	{
		// LoadAsync sets IsBusy synchronously before its first await, so this render already shows
		// the busy state.
		LoadAsync().AndForget();
		StateHasChanged();
	}

	private async Task LoadAsync()
	{
		HasError = false;
		IsBusy = true;

		var result = await FavoritesService.LoadFavoriteListingsAsync();
		if (result.Exception is not null) {
			HasError = true;
		} else {
			// A null value without an exception becomes an empty list.
			Listings = result.Value ?? [];
		}

		IsBusy = false;

		StateHasChanged();
	}
}

/*
 * Keeps a toggle's checked state in step with whether ListingId is among the signed-in user's
 * favorites. The component subscribes to FavoritesService.OnChange on initialization and
 * unsubscribes in Dispose. It recomputes the state each time parameters are set, so a new
 * ListingId is reflected at once. A toggle made by the user adds or removes the listing through
 * FavoritesService, or opens the sign dialog when no user is signed in.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Frontend.Services;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Website.Frontend.Components.Dialogs;

namespace Phoenix.Website.Frontend.Components.Banners;

public partial class NotifyAuctionBanner : ComponentBase, IDisposable
{
	[Parameter]
	public string Title { get; set; } = "";
	
	[Parameter]
	public string Description { get; set; } = "";
	
	[Parameter]
	public string HourText { get; set; } = "";
	
	[Parameter]
	public long ListingId { get; set; }
	
	[Parameter]
	public string ToggleTitle { get; set; } = "";
	
	[Parameter]
	public string ToggleDescription { get; set; } = "";
	
	[Parameter]
	public bool ToggleEnabled { get; set; }
	
	[Inject]
	private UserService UserService { get; set; } = null!;
	
	[Inject]
	private FavoritesService FavoritesService { get; set; } = null!;
	
	private bool isChecked;
	private SignDialog _signDialog = null!;

	protected override void OnInitialized()
	{
		FavoritesService.OnChange += UpdateFavoriteListing;
	}

	protected override void OnParametersSet()
	{
		UpdateFavoriteListing();
	}

	public void Dispose()
	{
		FavoritesService.OnChange -= UpdateFavoriteListing;
	}

	private void UpdateFavoriteListing()
	{
		// Shows as checked only when a user exists and the id is in the favorites, so a signed-out
		// user always sees it unchecked.
		isChecked = UserService.User != null && FavoritesService.FavoriteListingIds.Contains(ListingId);
		StateHasChanged();
	}
	
	private async Task HandleToggleAsync(InputChangeEventArgs<bool> args)
	{
		// Ignores value changes not made by the user, so they never add or remove favorites.
		if (!args.ByUser)
			return;
		
		isChecked = args.Value;

		if (UserService.User == null)
		{
			// Turns the toggle back off before opening the dialog, because nothing was saved for
			// the signed-out user.
			isChecked = false;
			await _signDialog.ShowAsync();
			return;
		}

		if (isChecked)
			await FavoritesService.AddListingAsync(ListingId);
		else
			await FavoritesService.RemoveListingAsync(ListingId);
		// Reads the state back from the service instead of trusting args.Value, so the toggle
		// shows what the service actually holds.
		isChecked = FavoritesService.FavoriteListingIds.Contains(ListingId);
		StateHasChanged();
	}
}

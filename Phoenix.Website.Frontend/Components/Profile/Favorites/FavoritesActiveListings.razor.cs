/*
 * Shows the user's favorited listings as a grid of CarItem cards. When the list has no items, it
 * instead shows an empty-state panel whose button sends the user to the site root.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Profile.Listings;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Profile.Favorites;

/// <summary>
/// listings that this user has favorited
/// </summary>
public class FavoritesActiveListings : ComponentBase
{
	[Inject] protected NavigationManager NavigationManager { get; set; } = null!;

	[Parameter] public List<ListingDto>? Listings { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Listings must be set by the parent. Because of the null-forgiving operator, a null list
		// throws here instead of showing the empty state.
		if (Listings!.Count == 0)
		{
			RenderEmpty(builder);
			return;
		}

		// Sequence numbers start at 10, so the grid frames never share numbers with the
		// empty-state frames that start at 0. Inside the loop the same numbers repeat for every
		// card.
		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "listing-grid favorites-listing");
		foreach (var listing in Listings)
		{
			builder.OpenComponent<CarItem>(12);
			builder.AddComponentParameter(13, "ClassName", "small-padding");
			builder.AddComponentParameter(14, "Listing", listing);
			builder.AddComponentParameter(15, "IsCarInfo", false);
			builder.AddComponentParameter(16, "TestId", "active-listing");
			builder.CloseComponent();
		}
		builder.CloseElement();
	}

	private void RenderEmpty(RenderTreeBuilder builder)
	{
		builder.OpenComponent<EmptyListing>(0);
		builder.AddComponentParameter(1, "Text", "No favorites found");
		builder.AddComponentParameter(2, "SubText", "You have no favorites listings.");
		builder.AddComponentParameter(3, "BtnText", "Explore auctions");
		builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(HandleBidNowClick)));
		builder.CloseComponent();
	}

	private async Task HandleBidNowClick()
	{
		// Sends the user to the site root from the empty-state button.
		NavigationManager.NavigateTo("/");
	}
} 

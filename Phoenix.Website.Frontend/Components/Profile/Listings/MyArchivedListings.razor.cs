/*
 * Lists the archived listings the user created as ListingCard entries. Each card's click is
 * forwarded to the parent through OnClick. With no listings it shows an empty state whose button
 * navigates to the sell page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Profile.Listings;

/// <summary>
/// listings that this user made
/// </summary>
public class MyArchivedListings : ComponentBase
{
	[Inject] protected NavigationManager NavigationManager { get; set; } = null!;

	/// <summary>
	/// Defaults to an empty collection, so an unset parameter renders the empty state rather than
	/// failing on Count.
	/// </summary>
	[Parameter] public List<ListingDto> Listings { get; set; } = [];

	[Parameter]
	public EventCallback<ListingDto> OnClick { get; set; }

	private bool IsBusy { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (Listings.Count == 0)
		{
			RenderEmpty(builder);
			return;
		}

		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "listing-grid");
		foreach (var listing in Listings)
		{
			builder.OpenComponent<ListingCard>(12);
			builder.AddComponentParameter(13, "IsMyListings", true);
			builder.AddComponentParameter(14, "Listing", listing);
			// Every card gets a callback to HandleListingClick, which receives the clicked card's
			// ListingDto.
			builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<ListingDto>(this, HandleListingClick));
			builder.AddComponentParameter(16, "TestId", "archived-listing");
			builder.CloseComponent();
		}
		builder.CloseElement();
	}

	private void RenderEmpty(RenderTreeBuilder builder)
	{
		builder.OpenComponent<EmptyListing>(0);
		builder.AddComponentParameter(1, "Text", "No archived listings found");
		builder.AddComponentParameter(2, "SubText", "You have no archived listings.");
		builder.AddComponentParameter(3, "BtnText", "Get started, sell now");
		// IsBusy starts false and is passed through to the empty-state button.
		builder.AddComponentParameter(4, "IsBusy", IsBusy);
		builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(HandleSellCarClick)));
		builder.CloseComponent();
	}

	private async Task HandleSellCarClick()
	{
		NavigationManager.NavigateTo($"/sell-your-vehicle");
	}

	/// <summary>
	/// Passes the clicked listing straight to the parent's OnClick; the parent decides what happens
	/// next.
	/// </summary>
	private void HandleListingClick(ListingDto listing)
	{
		OnClick.InvokeAsync(listing);
	}
}

/*
 * Code-behind for the list of a user's active listings. The sell button navigates to the sell
 * flow, and a click on any listing is passed unchanged to the parent through OnClick.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Shared.Dtos.Listing;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Components.Profile.Listings;

public partial class MyActiveListings : ComponentBase
{
    [Inject] protected NavigationManager NavigationManager { get; set; }

    [Parameter]
    public List<ListingDto> Listings { get; set; } = new List<ListingDto>();

    [Parameter]
    public EventCallback<ListingDto> OnClick { get; set; }

    private async Task HandleSellCarClick()
    {
        NavigationManager.NavigateTo("/sell-your-vehicle");
    }

    private async Task HandleListingClick(ListingDto listing)
    {
        // Awaiting means this handler's task completes only after the parent's handler has
        // finished.
        await OnClick.InvokeAsync(listing);
    }
}

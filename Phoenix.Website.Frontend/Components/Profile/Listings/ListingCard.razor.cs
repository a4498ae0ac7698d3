/*
 * Code-behind for a listing card that picks its outcome text and decides where a click leads,
 * based on the listing's state. IsMyFavorites, IsMyBids and IsMyListings choose the wording.
 * Favorites and bids share the "This listing" phrasing, while the owner's view says "Your
 * listing". HandleClick checks conditions in a fixed order: ended auction, preview time reached,
 * preparation status at InReview or later, then a non-empty submission key. It acts only on the
 * first match, so an ended listing goes to the parent's OnClick instead of navigating.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Utility;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
using Phoenix.Website.Frontend.Components.Base;
using System;
using System.Buffers.Text;
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Frontend.Components.Profile.Listings;

public partial class ListingCard : ComponentBase
{
    /// <summary>
    /// Handles the click event for the listing card, invoking the OnClick event callback with the current listing
    /// </summary>
    [Parameter]
    public EventCallback<ListingDto> OnClick { get; set; }
    
    [Parameter]
    public bool IsMyListings { get; set; }

    [Parameter]
    public bool IsMyBids { get; set; }

    [Parameter]
   
    public bool IsMyFavorites { get; set; }

    [Parameter]
    public string TestId { get; set; }

    /// <summary>
    /// Represents a DTO (Data Transfer Object) for listing information.
    /// Defaults to an empty listing.
    /// </summary>
    [Parameter]
    public required ListingDto Listing { get; set; } = new ListingDto();

    /// <summary>
    /// Gets or sets the CSS class name for the component.
    /// </summary>
    [Parameter]
    public string ClassName { get; set; } = "";

    [Inject] private TimerService TimerService { get; set; }

    [Inject] protected FavoritesService FavoritesService { get; set; }

    [Inject] protected NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// If several flags are set, favorites wins, then bids, then my listings. With no flag set, the
    /// text is empty.
    /// </summary>
    private string GetSoldListingText()
    {
        if (IsMyFavorites)
        {
            return "This listing was successful";
        }

        if (IsMyBids)
        {
            return "This listing was successful";
        }

        if (IsMyListings)
        {
            return "Your listing was successful";
        }

        return "";
    }

    /// <summary>
    /// Uses the same flag precedence as GetSoldListingText and returns an empty string when no view
    /// flag is set.
    /// </summary>
    private string GetUnsoldListingText()
    {
        if (IsMyFavorites)
        {
            return "This listing was unsuccessful";
        }

        if (IsMyBids)
        {
            return "This listing was unsuccessful";
        }

        if (IsMyListings)
        {
            return "Your listing was unsuccessful";
        }

        return "";
    }

    private void HandleClick()
    {
        //ended showcase
        if(Listing.Public.Auction.Status == ListingAuctionStatus.Ended){
            // Ended listings are handed to the parent's callback rather than opening a page, so
            // the parent decides what to show.
            OnClick.InvokeAsync(Listing).AndForget();
            return;
        }
        //live listing showcase
        if(TimerService.Now >= Listing.Public.Auction.PreviewTime)
        {
            // Once TimerService.Now reaches the preview time, the public page is addressed by lot
            // number and slug.
            NavigationManager.NavigateTo($"/listing/{Listing.Public.LotNumber}/{Listing.Public.Slug}");
            return;
        }

        //sell your vehicle showcase
        if (Listing.Catalog.PreparationStatus >= ListingPreparationStatus.InReview)
        {
            // This check is reached only before preview time. The >= comparison relies on enum
            // order, so InReview and every later status route by AuctionKey.
            NavigationManager.NavigateTo("/listing/" + Listing.AuctionKey);
            return;
        }

        //enter more info showcase
        if (!string.IsNullOrEmpty(Listing.SubmissionKey))
        {
            // A listing without that status but with a submission key resumes the sell flow at its
            // steps page.
            NavigationManager.NavigateTo("/sell-your-vehicle/steps?key=" + Listing.SubmissionKey);
            return;
        }

        // When no condition matches, the click does nothing.
        return;
    }
}

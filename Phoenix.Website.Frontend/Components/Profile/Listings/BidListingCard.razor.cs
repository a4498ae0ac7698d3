/*
 * Renders one listing card for a user's bid history. The card is a clickable container whose
 * linked gallery shows badges, a chosen image and the title, followed by a status panel. That
 * panel depends on the auction status and on whether the current user holds the highest bid.
 * BuildRenderTree builds the outer markup and hands the gallery to a NavLink as a render fragment
 * built by BuildGallery, which picks its image through FindImagePath; BuildStatus then fills the
 * tips block. Favourite state, the signed-in user and the current time are read from injected
 * services on each render, and HandleClick routes a click on the card using the auction's preview
 * time.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Frontend.Components.Profile.Listings;

public class BidListingCard : ComponentBase
{
    /// <summary>
    /// Added as a value-less attribute on every element this component emits, including the raw
    /// markup strings, so that the component's scoped style rules match them; an element without it
    /// loses those styles.
    /// </summary>
    private const string CssScope = "b-n4znswlezx";

    /// <summary>
    /// Required; rendering and the click handler dereference Listing.Public and its Auction, Cache
    /// and Images without null checks.
    /// </summary>
    [Parameter]
    public required ListingDto Listing { get; set; }
    [Parameter] public string? ClassName { get; set; }
    [Parameter] public string? TestId { get; set; }

    [Inject] protected UserService UserService { get; set; } = null!;
    [Inject] protected FavoritesService FavoritesService { get; set; } = null!;
    [Inject] protected NavigationManager NavigationManager { get; set; } = null!;
    /// <summary>
    /// Supplies the current time for both the countdown badge check and the preview-time check on
    /// click.
    /// </summary>
    [Inject] private TimerService TimerService { get; set; } = null!;

    private bool IsSet { get; set; }

    /// <summary>
    /// Sequence numbers are fixed per call site so the renderer can diff successive renders; each
    /// one must stay constant for its line and must not be computed at run time.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "car-item-container " + ClassName);
        // Click handler for the whole card; because DOM clicks bubble, a click on the inner
        // NavLink also reaches this element's handler.
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
        builder.AddAttribute(3, "data-testid", TestId);
        builder.AddAttribute(4, CssScope);

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "car-item-wrapper");
        builder.AddAttribute(7, CssScope);

        // The gallery links to the listing page built from lot number and slug, e.g. lot 1234 with
        // slug "blue-coupe" gives /listing/1234/blue-coupe.
        builder.OpenComponent<NavLink>(8);
        builder.AddComponentParameter(9, "href", $"/listing/{Listing.Public.LotNumber}/{Listing.Public.Slug}");
        // Passed as the link's ChildContent, so BuildGallery runs when the NavLink renders, using
        // its own sequence numbers.
        builder.AddAttribute(10, "ChildContent", (RenderFragment)BuildGallery);
        builder.CloseComponent();

        builder.AddMarkupContent(30, "\n");

        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "car-content-wrapper");
        builder.AddAttribute(33, CssScope);
        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "car-info-container");
        builder.AddAttribute(36, CssScope);
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "tips");
        builder.AddAttribute(39, CssScope);

        BuildStatus(builder);

        // These five closes end, in order, the tips, car-info-container, car-content-wrapper,
        // car-item-wrapper and car-item-container divs, so BuildStatus output lands inside the
        // tips div.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the link content: a badge row, the selected image if a non-blank path resolves, and
    /// the car title.
    /// </summary>
    private void BuildGallery(RenderTreeBuilder builder)
    {
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "car-gallery-wrapper");
        builder.AddAttribute(13, CssScope);

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "badges-wrapper");
        builder.AddAttribute(16, CssScope);
        builder.OpenComponent<ReserveBadge>(17);
        builder.AddComponentParameter(18, "Listing", Listing);
        builder.AddComponentParameter(19, "ClassName", "reserve");
        builder.AddComponentParameter(20, "NoReserveOnly", true);
        builder.CloseComponent();
        // The favourite badge appears only when this listing's id is in the favourites service's
        // set at render time.
        if (FavoritesService.FavoriteListingIds.Contains(Listing.Id))
        {
            builder.OpenComponent<CarFavoriteBadge>(21);
            builder.AddComponentParameter(22, "IsSelected", true);
            builder.AddComponentParameter(23, "Listing", Listing);
            builder.CloseComponent();
        }
        builder.CloseElement();

        var image = new ListingImageDto();
        // Fallback order: first image tagged thumbnail, else first tagged exterior, else the first
        // image of any kind; with no images the path stays null and the scaling step is skipped.
        var path = FindImagePath("thumbnail")
                   ?? FindImagePath("exterior")
                   ?? Listing.Public.Images.FirstOrDefault()?.Path;
        if (path != null)
        {
            // The chosen path goes through the scaling utility with fixed arguments, so every card
            // requests the same scaled variant.
            image.Path = ImageUtility.GetScaledImage(path, 900, 1352, 80, "");
        }

        // The image component is rendered only when a non-blank path exists.
        if (!string.IsNullOrWhiteSpace(image.Path))
        {
            builder.OpenComponent<Image>(24);
            builder.AddComponentParameter(25, "ClassName", "listing-image");
            builder.AddComponentParameter(26, "Src", image.Path);
            builder.AddComponentParameter(27, "Alt", image.AltText);
            builder.CloseComponent();
        }

        builder.OpenComponent<CarTitle>(28);
        builder.AddComponentParameter(29, "Listing", Listing.Public);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Returns the path of the first image having any tag equal to the given name after lowering
    /// the tag; the argument is not lowered, so callers must pass lowercase. Tags
    /// ["Exterior","Front"] match a search for "exterior".
    /// </summary>
    private string? FindImagePath(string tag)
    {
        return Listing.Public.Images
            .FirstOrDefault(i => i.Tags.Any(t => t.ToLower() == tag))?.Path;
    }

    /// <summary>
    /// Writes the status block for the current auction status; any status not handled below leaves
    /// the tips div empty.
    /// </summary>
    private void BuildStatus(RenderTreeBuilder builder)
    {
        var auction = Listing.Public.Auction;
        // E.g. cached bidder id 42 and user id 42 gives true, cached id 7 gives false; with no
        // signed-in user the right side is null, so the match holds only if the cached id is null
        // as well.
        var isHighestBidder = Listing.Public.Cache.HighestBidderUserProfileId == UserService.User?.Id;

        switch (auction.Status)
        {
            case ListingAuctionStatus.Live:
            {
                // Formatted once and reused for both the tip text and the status line; a null
                // result from the formatter becomes an empty string.
                var highestBid = CurrencyUtility.FormatCurrency(Listing.Public.Cache.HighestBid, auction.CurrencyCode) ?? "";

                builder.OpenElement(40, "div");
                // The class and test id switch between highest and outbid variants so styles and
                // tests can tell the two states apart.
                builder.AddAttribute(41, "class", isHighestBidder ? "highest-bid" : "outbid-bid");
                builder.AddAttribute(42, "data-testid", isHighestBidder ? "highest-bid-wrapper" : "outbid-bid-wrapper");
                builder.AddAttribute(43, CssScope);
                builder.OpenComponent<ImageWithText>(44);
                builder.AddComponentParameter(45, "ClassName", isHighestBidder ? "tip tab-tip active" : "tip tab-tip unsold");
                builder.AddComponentParameter(46, "Text", isHighestBidder ? highestBid : "Outbid");
                builder.AddComponentParameter(47, "SubText", isHighestBidder ? "Your bid is the highest" : "Unfortunately you have been outbid");
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(48, "\n");

                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "class", "status-text live");
                builder.AddAttribute(51, CssScope);
                builder.OpenElement(52, "span");
                builder.AddAttribute(53, CssScope);
                builder.AddContent(54, highestBid);
                builder.CloseElement();
                // The countdown badge shows up to and including the actual end time; after that, a
                // still-live auction shows only the amount.
                if (TimerService.Now <= auction.ActualEndTime)
                {
                    builder.OpenComponent<CarBadge>(55);
                    builder.AddComponentParameter(56, "ClassName", "time");
                    builder.AddComponentParameter(57, "Time", (DateTime?)auction.ActualEndTime);
                    builder.CloseComponent();
                }
                builder.CloseElement();
                break;
            }
            // For a sold auction the highest bidder sees Winner and "Purchased for", everyone else
            // sees "Auction ended" and "Sold for", both followed by the cached highest bid.
            case ListingAuctionStatus.Sold:
            {
                builder.OpenComponent<ImageWithText>(76);
                builder.AddComponentParameter(77, "ClassName", isHighestBidder ? "tip tab-tip active" : "tip tab-tip unsold");
                builder.AddComponentParameter(78, "Text", isHighestBidder ? "Winner" : "Auction ended");
                builder.AddComponentParameter(79, "SubText", isHighestBidder ? "You won this auction" : "You did not win this auction");
                builder.CloseComponent();

                builder.AddMarkupContent(80, "\n");

                builder.OpenElement(81, "div");
                builder.AddAttribute(82, "class", "status-text live");
                builder.AddAttribute(83, CssScope);
                builder.OpenElement(84, "span");
                builder.AddAttribute(85, CssScope);
                // String concatenation turns a null formatter result into an empty amount, leaving
                // just the prefix.
                builder.AddContent(86, (isHighestBidder ? "Purchased for " : "Sold for ")
                                       + CurrencyUtility.FormatCurrency(Listing.Public.Cache.HighestBid, auction.CurrencyCode));
                builder.CloseElement();
                builder.CloseElement();
                break;
            }
            case ListingAuctionStatus.SoldPrivately:
            {
                builder.OpenComponent<ImageWithText>(98);
                builder.AddComponentParameter(99, "ClassName", "tip tab-tip unsold");
                builder.AddComponentParameter(100, "Text", "Auction ended");
                builder.AddComponentParameter(101, "SubText", "This listing was sold privately");
                builder.CloseComponent();

                builder.AddMarkupContent(102, "\n");

                builder.OpenElement(103, "div");
                builder.AddAttribute(104, "class", "status-text live");
                builder.AddAttribute(105, CssScope);
                // A zero sale price shows only the word Sold; any other value is formatted after
                // "Sold for".
                if (auction.SalePrice == 0.0m)
                {
                    builder.AddContent(106, "Sold");
                }
                else
                {
                    builder.OpenElement(107, "span");
                    builder.AddAttribute(108, CssScope);
                    builder.AddContent(109, "Sold for " + CurrencyUtility.FormatCurrency(auction.SalePrice, auction.CurrencyCode));
                    builder.CloseElement();
                }
                builder.CloseElement();
                break;
            }
            // These last three statuses show fixed text only and do not depend on who is the
            // highest bidder.
            case ListingAuctionStatus.Unsold:
                builder.OpenComponent<ImageWithText>(110);
                builder.AddComponentParameter(111, "ClassName", "tip tab-tip active");
                builder.AddComponentParameter(112, "Text", "Unsold");
                builder.AddComponentParameter(113, "SubText", "This auction has finished unsold");
                builder.CloseComponent();
                builder.AddMarkupContent(114, "\n");
                // Raw markup bypasses the builder's attribute calls, so the scope attribute is
                // interpolated into the string by hand to keep scoped styles applying.
                builder.AddMarkupContent(115, $"<div class=\"status-text live\" {CssScope}>\n\tUnsold\n</div>");
                break;
            case ListingAuctionStatus.Withdrawn:
                builder.OpenComponent<ImageWithText>(116);
                builder.AddComponentParameter(117, "ClassName", "tip tab-tip active");
                builder.AddComponentParameter(118, "Text", "Withdrawn");
                builder.AddComponentParameter(119, "SubText", "This auction has been withdrawn");
                builder.CloseComponent();
                builder.AddMarkupContent(120, "\n");
                builder.AddMarkupContent(121, $"<div class=\"status-text live\" {CssScope}>\n\tWithdrawn\n</div>");
                break;
            case ListingAuctionStatus.AvailableNow:
                builder.OpenComponent<ImageWithText>(122);
                builder.AddComponentParameter(123, "ClassName", "tip tab-tip active");
                builder.AddComponentParameter(124, "Text", "Available now");
                builder.AddComponentParameter(125, "SubText", "This auction is available for sale");
                builder.CloseComponent();
                builder.AddMarkupContent(126, "\n");
                builder.AddMarkupContent(127, $"<div class=\"status-text live\" {CssScope}>\n\tAvailable Now\n</div>");
                break;
        }
    }

    /// <summary>
    /// Once the current time reaches the preview time, the click opens the listing page. Before
    /// that, a listing with a submission key opens the sell steps for that key, and one without a
    /// key ignores the click. E.g. a preview at 10:00, a click at 09:30 and key abc go to
    /// /sell-your-vehicle/steps?key=abc.
    /// </summary>
    private void HandleClick()
    {
        if (TimerService.Now >= Listing.Public.Auction.PreviewTime)
        {
            NavigationManager.NavigateTo($"/listing/{Listing.Public.LotNumber}/{Listing.Public.Slug}");
        }
        else if (!string.IsNullOrEmpty(Listing.SubmissionKey))
        {
            NavigationManager.NavigateTo("/sell-your-vehicle/steps?key=" + Listing.SubmissionKey);
        }
    }
}

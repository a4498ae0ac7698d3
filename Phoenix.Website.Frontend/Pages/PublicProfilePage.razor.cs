/*
 * Renders a user's public profile page as a hand-built render tree. The user is looked up first,
 * and a missing user sends the browser to /404. When the user exists, the page loads their
 * commented listings, then their bid listings, then their owned listings, one after another. Each
 * load clears its own loading flag and re-renders, so the sections fill in one at a time. A timer
 * subscription re-renders the page when more of the shown auctions have ended. Each section helper
 * wraps its output in a region, so the sequence numbers inside it are local to that helper.
 */
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Components;
using Phoenix.Website.Frontend.Components.Auctions;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Profile.Listings;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Utility;
using Microsoft.AspNetCore.Components.Web.Virtualization;

namespace Phoenix.Website.Frontend.Pages;

[Route("/user/{Username}")]
public class PublicProfilePage : ComponentBase, IDisposable
{
   private const string SiteName = "Example Motors";
   private const string PageTitleText = SiteName + " | Public Profile";

   [Inject] private IListingService ListingService { get; set; } = null!;
   
   [Inject] private FavoritesService FavoritesService { get; set; } = null!;
   
   [Inject] private TimerService TimerService { get; set; } = null!;
   
   [Inject] private UserService UserService { get; set; } = null!;
   
   [Inject] private NavigationManager NavigationManager { get; set; } = null!;
   
   [Parameter] public string Username { get; set; } = "";

   /// <summary>
   /// Number of commented and bid auctions that had already ended at the last tick-driven
   /// re-render. The tick handler compares against these so that it re-renders only when the count
   /// grows.
   /// </summary>
   private int commentExpiredCount = 0;
   private int bidExpiredCount = 0;
   
   private List<CommentedListingDto> commentedListings = [];
   private List<BidListingDto> bidListings = [];
   private List<ListingDto> ownedListings = [];

   private PublicUserDto? user;
   /// <summary>
   /// Username whose data is loaded or loading. Comparing it with the Username parameter after each
   /// render is what makes a move to a different profile reload everything.
   /// </summary>
   private string? loadedUsername;
   /// <summary>
   /// All three flags start true, so each section shows its loading effect until its own load
   /// finishes.
   /// </summary>
   private bool loadingListings = true;
   private bool loadingComments = true;
   private bool loadingBids = true;
   private bool loadingMoreComments = false;
   private bool canLoadMore = false;

   protected override void OnInitialized()
   {
       // Subscribed for the component's lifetime and removed again in Dispose. Without that
       // removal, the service would keep calling a component that has been disposed.
       TimerService.OnTick += HandeTimerTick;
   }

   /// <summary>
   /// Runs after every render, including those caused by the StateHasChanged calls in the loaders.
   /// The loadedUsername check keeps those renders from starting the loads again.
   /// </summary>
   protected override async Task OnAfterRenderAsync(bool firstRender)
   {
       if (loadedUsername != Username)
       {
           // Set before any await, so renders that happen during the loads see the username as
           // already handled and do not start a second load.
           loadedUsername = Username;
           // Resets the flags on a profile change, so the old profile's lists are hidden behind
           // loading effects while the new ones load.
           loadingListings = loadingComments = loadingBids = true;
           await LoadProfileInfoAsync();

           // LoadProfileInfoAsync has already navigated to /404 in this case. loadedUsername stays
           // set, so the same username is not looked up again.
           if (user == null)
           {
               return;
           }
           
           await LoadCommentedListingsAsync();
           await LoadBidListingsAsync();
           await LoadOwnedListingsAsync();
       }
   }

   public void Dispose()
   {
       TimerService.OnTick -= HandeTimerTick;
   }

   /// <summary>
   /// Counts listings whose ActualEndTime is before TimerService.Now. For example, if 2 bid
   /// auctions had ended before and 3 have ended now, the page re-renders and the counts become 3.
   /// If a count drops, the stored counts stay the same and nothing renders. The relative times in
   /// comment and bid rows also refresh only on these re-renders.
   /// </summary>
   private void HandeTimerTick()
   {
       var newlyExpiredCommentAuctions = commentedListings
           .Count(l => l.Public.Auction.ActualEndTime < TimerService.Now);
       
       var newlyExpiredBidAuctions = bidListings
           .Count(l => l.Public.Auction.ActualEndTime < TimerService.Now);

       if (newlyExpiredCommentAuctions > commentExpiredCount ||
           newlyExpiredBidAuctions > bidExpiredCount)
       {   
           commentExpiredCount = newlyExpiredCommentAuctions;
           bidExpiredCount = newlyExpiredBidAuctions;
           StateHasChanged();
       }
   }
   
    private async Task LoadProfileInfoAsync()
    {
        user = await UserService.FindUserAsync(Username);

        if (user == null)
        {
            // replace: true swaps the profile URL for /404 in the browser history instead of
            // adding a new entry.
            NavigationManager.NavigateTo("/404", replace: true);
            return;
        }
        
        // Renders the header straight away, before any of the listing sections have loaded.
        StateHasChanged();
    }

   private async Task LoadCommentedListingsAsync()
   {
       commentedListings = await ListingService.GetCommentedListingsAsync(user.Username, int.MaxValue, 0);
       // canLoadMore becomes true whenever at least one comment came back.
       canLoadMore = commentedListings.Count > 0;
       loadingComments = false;
       StateHasChanged();
   }

   private async Task LoadBidListingsAsync()
   {
       bidListings = await ListingService.GetBidListingsAsync(user.Username);
       loadingBids = false;
       StateHasChanged();
   }

   private async Task LoadOwnedListingsAsync()
   {
       var ownedListingsResult = await ListingService.GetAllUserListingsAsync(user.Username);

       // If the call failed, ownedListings keeps its previous value, which for a first load is the
       // empty list, and the loading flag is still cleared. A successful result with a null Value
       // becomes an empty list.
       if (ownedListingsResult.Exception == null)
       {
           ownedListings = ownedListingsResult.Value ?? [];
       }
       
       loadingListings = false;
       StateHasChanged();
   }

   private void HandleViewCommentClick(long lotNumber, string slug)
   {
       // The #comments fragment takes the browser to the comments part of the listing page.
       NavigationManager.NavigateTo($"/listing/{lotNumber}/{slug}/#comments");
   }

   private void HandleBidClick(long lotNumber, string slug)
   {
       NavigationManager.NavigateTo($"/listing/{lotNumber}/{slug}");
   }

   protected override void BuildRenderTree(RenderTreeBuilder builder)
   {
       // Nothing renders until a user is found, so the page stays blank during the lookup and
       // before a /404 redirect.
       if (user == null)
       {
           return;
       }

       RenderHead(builder);

       builder.OpenElement(10, "section");
       builder.AddAttribute(11, "class", "public-profile-container page-container pb-0");
       RenderProfileHeader(builder, user);
       RenderOwnedListings(builder);
       RenderCommentedListings(builder);
       RenderBidListings(builder);
       builder.CloseElement();
   }

   /// <summary>
   /// Sets the page title and the head tags. The same title text also fills both description tags.
   /// </summary>
   private void RenderHead(RenderTreeBuilder builder)
   {
       builder.OpenComponent<PageTitle>(0);
       builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, PageTitleText)));
       builder.CloseComponent();

       builder.OpenComponent<HeadContent>(2);
       builder.AddAttribute(3, "ChildContent", (RenderFragment)(head =>
       {
           AddMeta(head, 0, "property", "og:title", PageTitleText);
           AddMeta(head, 1, "property", "og:description", PageTitleText);
           AddMeta(head, 2, "name", "description", PageTitleText);
           AddMeta(head, 3, "property", "og:site_name", SiteName);
           AddMeta(head, 4, "property", "og:url", NavigationManager.Uri);
           AddMeta(head, 5, "property", "og:type", "website");
           AddMeta(head, 6, "property", "og:image", NavigationManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");

           head.OpenElement(7, "link");
           // The canonical link is built from the Username route value as given in the URL, not
           // from the loaded user's name.
           head.AddAttribute(8, "href", "https://motors.example/user/" + Username);
           head.AddAttribute(9, "rel", "canonical");
           head.CloseElement();
       }));
       builder.CloseComponent();
   }

   /// <summary>
   /// Each call opens its own region, so every meta tag can reuse inner sequences 0 to 2 while the
   /// caller supplies a distinct outer sequence.
   /// </summary>
   private static void AddMeta(RenderTreeBuilder builder, int sequence, string keyAttribute, string key, string content)
   {
       builder.OpenRegion(sequence);
       builder.OpenElement(0, "meta");
       builder.AddAttribute(1, keyAttribute, key);
       builder.AddAttribute(2, "content", content);
       builder.CloseElement();
       builder.CloseRegion();
   }

   private static void RenderProfileHeader(RenderTreeBuilder builder, PublicUserDto profile)
   {
       builder.OpenRegion(12);
       builder.OpenElement(0, "div");
       builder.AddAttribute(1, "class", "container");
       builder.OpenElement(2, "div");
       builder.AddAttribute(3, "class", "public-profile-wrapper row align-items-center");

       // With a photo, the image takes 3, 2 or 1 grid columns depending on screen size, and the
       // text takes the remaining 9, 10 or 11. Without a photo, the text spans all 12.
       var hasPhoto = !string.IsNullOrEmpty(profile.ProfilePhoto);

       if (hasPhoto)
       {
           builder.OpenElement(4, "div");
           builder.AddAttribute(5, "class", "col-3 col-md-2 col-xl-1");
           builder.OpenComponent<Image>(6);
           builder.AddComponentParameter(7, "ClassName", "upload-image " + (string.IsNullOrEmpty(profile.ProfilePhoto) ? "empty" : ""));
           builder.AddComponentParameter(8, "Src", ImageUtility.GetScaledImage(profile.ProfilePhoto, 300, 300, 80, ""));
           builder.AddComponentParameter(9, "Alt", "Public profile image");
           builder.AddComponentParameter(10, "Width", "187");
           builder.AddComponentParameter(11, "Height", "187");
           builder.CloseComponent();
           builder.CloseElement();
       }

       builder.OpenElement(20, "div");
       builder.AddAttribute(21, "class", hasPhoto ? "col-9 col-md-10 col-xl-11" : "col-12");
       builder.OpenElement(22, "h1");
       builder.AddContent(23, profile.Username);
       builder.CloseElement();
       builder.OpenComponent<ImageWithText>(24);
       builder.AddComponentParameter(25, "ClassName", "simple mt-3");
       builder.AddComponentParameter(26, "Text", "Member since:");
       // The "MMMM yyyy" format gives the full month name and the year under the current culture,
       // for example "March 2021".
       builder.AddComponentParameter(27, "SubText", profile.JoinedDate.ToString("MMMM yyyy"));
       builder.CloseComponent();
       builder.CloseElement();

       if (!string.IsNullOrWhiteSpace(profile.Bio))
       {
           builder.OpenElement(30, "div");
           // The offsets match the photo column widths, so the bio lines up under the name rather
           // than under the photo.
           builder.AddAttribute(31, "class", hasPhoto ? "col-9 offset-3 col-md-10 offset-md-2 col-xl-11 offset-xl-1" : "col-12");
           builder.OpenElement(32, "div");
           builder.AddAttribute(33, "class", "more");
           builder.AddMarkupContent(34, "<span>More about me:</span>");
           builder.OpenElement(35, "div");
           builder.AddAttribute(36, "class", "bio");
           builder.OpenElement(37, "p");
           // AddContent renders the bio as text, so any markup in it is shown as written, not
           // parsed.
           builder.AddContent(38, profile.Bio);
           builder.CloseElement();
           builder.CloseElement();
           builder.CloseElement();
           builder.CloseElement();
       }

       builder.CloseElement();
       builder.CloseElement();
       builder.CloseRegion();
   }

   /// <summary>
   /// Chooses between loading, list and empty states. Each branch uses its own range of sequence
   /// numbers (10s, 20s, 30s), so the diff treats a branch switch as new content.
   /// </summary>
   private void RenderOwnedListings(RenderTreeBuilder builder)
   {
       builder.OpenRegion(13);
       OpenAuctionsRow(builder, "auctions-container", "auctions-row");

       if (loadingListings)
       {
           AddSectionNav(builder, 10, null, "Users Car listings");
           AddLoadingEffect(builder, 11);
       }
       else if (ownedListings.Any())
       {
           AddSectionNav(builder, 20, null, "Users Car listings");
           builder.OpenComponent<AuctionsList>(21);
           builder.AddAttribute(22, "ChildContent", (RenderFragment)(list =>
           {
               foreach (var listing in ownedListings)
               {
                   // Every item uses sequence 0 and has no key, so successive renders match items
                   // by their position in the list.
                   list.OpenComponent<CarItem>(0);
                   list.AddComponentParameter(1, "Listing", listing);
                   list.CloseComponent();
               }
           }));
           builder.CloseComponent();
       }
       else
       {
           AddEmptyListing(builder, 30, "bg-secound", "No listings found", "This user has no listings yet.");
       }

       CloseAuctionsRow(builder);
       builder.CloseRegion();
   }

   private void RenderCommentedListings(RenderTreeBuilder builder)
   {
       builder.OpenRegion(14);
       OpenAuctionsRow(builder, "auctions-container user-actions-wrap", "auctions-row p-0");

       // Unlike the owned-listings section, no heading is shown while this section loads.
       if (loadingComments)
       {
           AddLoadingEffect(builder, 10);
       }
       else if (commentedListings.Count == 0)
       {
           AddEmptyListing(builder, 20, "bg-secound", "No comments found", "This user has no comments yet.");
       }
       else
       {
           AddSectionNav(builder, 30, "pl-1", "User Comments");
           builder.OpenComponent<AuctionsList>(31);
           builder.AddComponentParameter(32, "ClassName", "comments-wrapper");
           builder.AddAttribute(33, "ChildContent", (RenderFragment)(list =>
           {
               foreach (var listing in commentedListings)
               {
                   list.OpenComponent<CarHorizontalItem>(0);
                   list.AddComponentParameter(1, "ClassName", "comment");
                   list.AddComponentParameter(2, "ReserveClassName", "comment");
                   list.AddComponentParameter(3, "Listing", listing.Public);
                   // The foreach variable is fresh on each iteration, so each item's content
                   // lambda captures its own listing.
                   list.AddAttribute(4, "ChildContent", (RenderFragment)(item => RenderCommentContent(item, listing)));
                   list.CloseComponent();
               }
           }));
           builder.CloseComponent();
       }

       CloseAuctionsRow(builder);
       builder.CloseRegion();
   }

   private void RenderCommentContent(RenderTreeBuilder builder, CommentedListingDto listing)
   {
       builder.OpenElement(0, "div");
       builder.AddAttribute(1, "class", "comment-wrapper");
       builder.OpenElement(2, "p");
       builder.AddContent(3, listing.ListingComment);
       builder.CloseElement();
       builder.CloseElement();

       builder.OpenElement(4, "div");
       builder.AddAttribute(5, "class", "button-wrapper");
       builder.OpenElement(6, "div");
       builder.AddAttribute(7, "class", "time-wrapper");
       builder.OpenElement(8, "span");
       // ToLocalTime uses the time zone of the machine running the component, and ToString uses
       // the current culture's default format.
       builder.AddContent(9, listing.CommentTime.ToLocalTime().ToString());
       builder.CloseElement();
       builder.OpenElement(10, "p");
       // The elapsed time since the comment is measured against the timer service's clock, not the
       // system clock.
       builder.AddContent(11, TimeUtility.ToHumanFormat(TimerService.Now - listing.CommentTime, false));
       builder.CloseElement();
       builder.CloseElement();
       builder.OpenComponent<Button>(12);
       builder.AddComponentParameter(13, "ClassName", "dark m-0");
       builder.AddComponentParameter(14, "Text", "View comment");
       // Creating the callback through EventCallback.Factory ties it to this component as its
       // receiver.
       builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create(this, () => HandleViewCommentClick(listing.Public.LotNumber, listing.Public.Slug)));
       builder.CloseComponent();
       builder.CloseElement();
   }

   private void RenderBidListings(RenderTreeBuilder builder)
   {
       builder.OpenRegion(15);
       OpenAuctionsRow(builder, "auctions-container", "auctions-row");

       if (loadingBids)
       {
           AddLoadingEffect(builder, 10);
       }
       else if (bidListings.Count == 0)
       {
           AddEmptyListing(builder, 20, "bg-second", "No bids found", "This user has no bids yet.");
       }
       else
       {
           AddSectionNav(builder, 30, null, "User bids");
           builder.OpenComponent<AuctionsList>(31);
           builder.AddAttribute(32, "ChildContent", (RenderFragment)(list =>
           {
               foreach (var listing in bidListings)
               {
                   list.OpenComponent<CarHorizontalItem>(0);
                   list.AddComponentParameter(1, "Listing", listing.Public);
                   list.AddAttribute(2, "ChildContent", (RenderFragment)(item => RenderBidContent(item, listing)));
                   list.CloseComponent();
               }
           }));
           builder.CloseComponent();
       }

       CloseAuctionsRow(builder);
       builder.CloseRegion();
   }

   private void RenderBidContent(RenderTreeBuilder builder, BidListingDto listing)
   {
       builder.OpenElement(0, "div");
       builder.AddAttribute(1, "class", "car-box-content-wrapper");
       // The highest bid is formatted with the auction's own currency code.
       AddSimpleText(builder, 2, CurrencyUtility.FormatCurrency(listing.Public.Cache.HighestBid, listing.Public.Auction.CurrencyCode));
       // Chooses the singular form only for exactly one bid: 1 gives "1 bid", while 0 and 5 give
       // "0 bids" and "5 bids".
       AddSimpleText(builder, 3, $"{listing.BidCount} {(listing.BidCount == 1 ? "bid" : "bids")}");
       AddSimpleText(builder, 4, TimeUtility.ToHumanFormat(TimerService.Now - listing.BidTime, false));
       builder.CloseElement();

       builder.OpenComponent<Button>(5);
       builder.AddComponentParameter(6, "ClassName", "dark m-0");
       builder.AddComponentParameter(7, "Text", "View listing");
       builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create(this, () => HandleBidClick(listing.Public.LotNumber, listing.Public.Slug)));
       builder.CloseComponent();
   }

   /// <summary>
   /// Leaves three nested divs open for the caller to fill. Each call must be paired with
   /// CloseAuctionsRow, which closes exactly three elements.
   /// </summary>
   private static void OpenAuctionsRow(RenderTreeBuilder builder, string containerClass, string rowClass)
   {
       builder.OpenElement(0, "div");
       builder.AddAttribute(1, "class", containerClass);
       builder.OpenElement(2, "div");
       builder.AddAttribute(3, "class", "container");
       builder.OpenElement(4, "div");
       builder.AddAttribute(5, "class", rowClass);
   }

   private static void CloseAuctionsRow(RenderTreeBuilder builder)
   {
       builder.CloseElement();
       builder.CloseElement();
       builder.CloseElement();
   }

   private static void AddSectionNav(RenderTreeBuilder builder, int sequence, string? className, string text)
   {
       builder.OpenRegion(sequence);
       builder.OpenComponent<SectionNav>(0);
       // ClassName is passed only when one is given, so otherwise the component keeps its own
       // default.
       if (className != null)
       {
           builder.AddComponentParameter(1, "ClassName", className);
       }
       builder.AddComponentParameter(2, "Text", text);
       builder.CloseComponent();
       builder.CloseRegion();
   }

   private static void AddLoadingEffect(RenderTreeBuilder builder, int sequence)
   {
       builder.OpenRegion(sequence);
       builder.OpenComponent<LoadingEffect>(0);
       builder.AddComponentParameter(1, "ClassName", "dark position-relative");
       builder.AddComponentParameter(2, "IsSmall", false);
       builder.CloseComponent();
       builder.CloseRegion();
   }

   private static void AddEmptyListing(RenderTreeBuilder builder, int sequence, string className, string text, string subText)
   {
       builder.OpenRegion(sequence);
       builder.OpenComponent<EmptyListing>(0);
       builder.AddComponentParameter(1, "ClassName", className);
       builder.AddComponentParameter(2, "Text", text);
       builder.AddComponentParameter(3, "SubText", subText);
       builder.CloseComponent();
       builder.CloseRegion();
   }

   /// <summary>
   /// Uses ImageWithText with only its Text parameter set, for plain labelled values in the bid
   /// rows.
   /// </summary>
   private static void AddSimpleText(RenderTreeBuilder builder, int sequence, string text)
   {
       builder.OpenRegion(sequence);
       builder.OpenComponent<ImageWithText>(0);
       builder.AddComponentParameter(1, "ClassName", "simple");
       builder.AddComponentParameter(2, "Text", text);
       builder.CloseComponent();
       builder.CloseRegion();
   }
}

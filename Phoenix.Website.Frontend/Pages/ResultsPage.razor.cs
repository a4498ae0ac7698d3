/*
 * Renders the results page for ended auctions: head metadata, a list of finished or withdrawn
 * listings with a count badge, and a link to the manufacturers page. Listings are loaded through
 * IListingService into LocalStateContainer.ResultListings, which the render tree reads, and they
 * are reloaded when the route's search term changes. During prerendering the loaded page is saved
 * under the key "Results" in PersistentComponentState, and the next load takes it from there
 * instead of querying again. A listing update that reports an auction as Done or Withdrawn
 * triggers a reload that ignores that saved copy and sets SkipCache on the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Utility;
using Phoenix.Website.Frontend.Components;
using Phoenix.Website.Frontend.Components.Auctions;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Profile.Listings;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Frontend.Pages;

/// <summary>
/// SearchTerm is an optional route segment, so both /results and /results/{term} reach this page; a
/// missing segment leaves it null.
/// </summary>
[Route("/results/{SearchTerm?}")]
public class ResultsPage : ComponentBase, IDisposable
{
    /// <summary>
    /// Scoped-CSS attribute added to every element this page emits so its isolated stylesheet
    /// matches them; the literal markup strings repeat the same value inline.
    /// </summary>
    private const string CssScope = "b-lz8q3zb7ge";

    /// <summary>
    /// Held from OnInitializedAsync until Dispose; it is null before initialization, which the
    /// null-conditional dispose tolerates.
    /// </summary>
    private PersistingComponentStateSubscription? subscription;

    /// <summary>
    /// Sequence numbers are fixed per position in the source, not per loop pass, so Blazor can diff
    /// the tree; the CarItem inside the loop reuses sequence 44 for every listing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "EVTARO Cars | Results")));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        builder.OpenComponent<HeadContent>(4);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(head =>
        {
            head.AddMarkupContent(6,
                "<meta property=\"og:title\" content=\"EVTARO Cars | Results\" b-lz8q3zb7ge>\n" +
                "\t<meta property=\"og:description\" content=\"EVTARO Cars | Results\" b-lz8q3zb7ge>\n" +
                "\t<meta name=\"description\" content=\"EVTARO Cars | Results\" b-lz8q3zb7ge>\n" +
                "\t<meta property=\"og:site_name\" content=\"EVTARO Cars\" b-lz8q3zb7ge>\n    ");

            head.OpenElement(7, "meta");
            head.AddAttribute(8, "property", "og:url");
            // og:url reflects the full current address, including any search segment.
            head.AddAttribute(9, "content", NavManager.Uri);
            head.AddAttribute(10, CssScope);
            head.CloseElement();

            head.AddMarkupContent(11, "\n    <meta property=\"og:type\" content=\"website\" b-lz8q3zb7ge>\n    ");

            head.OpenElement(12, "meta");
            head.AddAttribute(13, "property", "og:image");
            head.AddAttribute(14, "content", NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
            head.AddAttribute(15, CssScope);
            head.CloseElement();

            head.AddMarkupContent(16, "\n\t");

            head.OpenElement(17, "link");
            // The canonical link is a fixed path with SearchTerm appended; string concatenation
            // turns a null term into nothing, so /results with no term yields the bare path.
            head.AddAttribute(18, "href", "https://selvavo.com/results/" + SearchTerm);
            head.AddAttribute(19, "rel", "canonical");
            head.AddAttribute(20, CssScope);
            head.CloseElement();
        }));
        builder.CloseComponent();

        var sectionClasses = new List<string> { "auctions-container", "all-auctions" };

        // Classes are collected in a list so empty-listing can be added only when PreviewListings
        // is null or has no results.
        if (LocalStateContainer.PreviewListings == null || LocalStateContainer.PreviewListings.Results.Count == 0)
        {
            sectionClasses.Add("empty-listing");
        }

        builder.OpenElement(21, "section");
        builder.AddAttribute(22, "class", StyleUtility.Join(sectionClasses));
        builder.AddAttribute(23, CssScope);

        builder.OpenElement(24, "article");
        builder.AddAttribute(25, "class", "container");
        builder.AddAttribute(26, CssScope);

        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "auctions-row");
        builder.AddAttribute(29, CssScope);

        // Null means no load has completed yet, so a busy placeholder is shown; a loaded but empty
        // result shows the no-auctions text instead.
        if (LocalStateContainer.ResultListings == null)
        {
            builder.OpenComponent<EmptyListing>(30);
            builder.AddComponentParameter(31, "ClassName", "empty-row");
            builder.AddComponentParameter(32, "IsBusy", true);
            builder.CloseComponent();
        }
        else if (LocalStateContainer.ResultListings.Results.Count == 0)
        {
            builder.OpenComponent<EmptyListing>(33);
            builder.AddComponentParameter(34, "ClassName", "empty-row");
            builder.AddComponentParameter(35, "Text", "No auctions");
            builder.AddComponentParameter(36, "SubText", "No auction has finished yet");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<SectionNav>(37);
            builder.AddComponentParameter(38, "Text", "Results:");
            builder.AddComponentParameter(39, "IsSearch", false);
            // The badge shows the number of results in the loaded page, e.g. 12 listings render as
            // "12".
            builder.AddComponentParameter(40, "BadgeCounter", LocalStateContainer.ResultListings.Results.Count.ToString());
            builder.AddComponentParameter(41, "ClassName", "previous");
            builder.CloseComponent();

            builder.OpenComponent<PreviousAuctionsList>(42);
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(list =>
            {
                foreach (var listing in LocalStateContainer.ResultListings.Results)
                {
                    list.OpenComponent<CarItem>(44);
                    list.AddComponentParameter(45, "TestId", "result-auction");
                    list.AddComponentParameter(46, "Listing", listing);
                    list.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();

        builder.AddMarkupContent(47, "\n\t\t");

        builder.OpenElement(48, "div");
        builder.AddAttribute(49, "class", "py-4 border-x");
        builder.AddAttribute(50, CssScope);

        builder.OpenComponent<NavLink>(51);
        builder.AddComponentParameter(52, "href", "/brands");
        builder.AddAttribute(53, "ChildContent", (RenderFragment)(link =>
        {
            link.OpenComponent<Button>(54);
            link.AddComponentParameter(55, "ClassName", "dark");
            link.AddComponentParameter(56, "Text", "Browse Manufactures");
            link.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(57, "\n\n\n");

        builder.OpenComponent<Newsletter>(58);
        builder.CloseComponent();
    }

    [Parameter]
    public string? SearchTerm { get; set; }

    [Inject] 
    private IListingService ListingService { get; set; } = default!;
    
    [Inject] 
    private TimerService TimerService { get; set; } = default!;
    
    [Inject]
    protected PersistentComponentState PersistentComponentState { get; set; } = default!;

    [Inject]
    protected LocalStateContainer LocalStateContainer { get; set; } = default!;

    /// <summary>
    /// Search term of the last load; OnParametersSetAsync compares against it so a parameter update
    /// with the same term does not refetch.
    /// </summary>
    private string? loadedSearchTerm;

    /// <summary>
    /// The term is recorded before loading so the OnParametersSetAsync call that Blazor makes right
    /// after this method sees an unchanged term and skips a second load.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        subscription = PersistentComponentState.RegisterOnPersisting(PersistAsync);
        ListingService.OnListingUpdate += HandleListingUpdate;

        loadedSearchTerm = SearchTerm;
        await LoadListingsAsync();
    }

    protected override async Task OnParametersSetAsync()
    {
        if (SearchTerm != loadedSearchTerm)
        {
            loadedSearchTerm = SearchTerm;
            await LoadListingsAsync();
        }
    }
    
    /// <summary>
    /// Only a change to Done or Withdrawn affects this page, and other statuses are ignored. The
    /// reload passes skipCache true, so the persisted snapshot is not used and the query carries
    /// SkipCache. It is not awaited because this event handler is synchronous.
    /// </summary>
    private void HandleListingUpdate(ListingRtm listingUpdate)
    {
        bool isEnded = listingUpdate.AuctionStatus is Phoenix.Common.Enums.ListingAuctionStatus.Done or Phoenix.Common.Enums.ListingAuctionStatus.Withdrawn;

        if (isEnded)
        {
            LoadListingsAsync(true).AndForget();
        }
    }

    /// <summary>
    /// Unsubscribes from the listing service so a disposed page no longer reloads on updates, and
    /// releases the persisting registration.
    /// </summary>
    public void Dispose()
    {
        ListingService.OnListingUpdate -= HandleListingUpdate;
        
        subscription?.Dispose();
    }

    /// <summary>
    /// Called when the framework persists component state at the end of prerendering; it saves
    /// whatever ResultListings holds at that moment, which may be null.
    /// </summary>
    private async Task PersistAsync()
    {
        PersistentComponentState.PersistAsJson("Results", LocalStateContainer.ResultListings);
    }
    
    [Inject] 
    private NavigationManager NavManager { get; set; } = default!;
    
    /// <summary>
    /// TryTakeFromJson is evaluated first, so a persisted "Results" entry is taken and removed even
    /// when skipCache is true; the restored value is used only when skipCache is false. Otherwise a
    /// query for listings matching SearchTerm is sent. StateHasChanged runs in both branches so a
    /// reload started from the event handler, outside a lifecycle method, still re-renders.
    /// </summary>
    private async Task LoadListingsAsync(bool skipCache = false)
    {
        if (PersistentComponentState.TryTakeFromJson<ListingPagedDto>("Results", out var restored) && !skipCache)
        {
            LocalStateContainer.ResultListings = restored!;
        }
        else
        {
            // Only ended auctions are requested: the previous and withdrawn flags are set, while
            // live, coming-soon and available-now are cleared; SkipCache passes the caller's flag
            // through.
            var query = new ListingQueryDto
            {
                SearchPhrase = SearchTerm,
                IsLive = false,
                IsComingSoon = false,
                IsWithdrawn = true,
                IsPrevious = true,
                IsAvailableNow = false,
                SkipCache = skipCache
            };

            LocalStateContainer.ResultListings = await ListingService.LoadAsync(query);
        }
        
        StateHasChanged();
    }
    
    [Parameter]
    public string CategoryPath { get; set; } = "";
}

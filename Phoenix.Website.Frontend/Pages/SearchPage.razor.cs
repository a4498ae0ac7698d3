/*
 * Renders the search page: head metadata whose og:image comes from the first live result, and up
 * to three sections of matching listings labelled Ending Soon, Coming Soon and Previous. On every
 * parameter set, including a change to the s query value, LoadListingsAsync either fetches all
 * matching listings in one query or takes the copy persisted under "Search" during prerendering.
 * It then splits them into the three section lists by checking each listing against
 * TimerService.Now. A timer tick handler re-renders the page whenever more live listings have
 * passed their end time, without re-splitting the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Components.Auctions;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Profile.Listings;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Types;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Frontend.Pages
{
    [Route("/search")]
    public class SearchPage : ComponentBase, IDisposable
    {
        /// <summary>
        /// Scoped-CSS attribute added to each emitted element; the inline markup strings carry the
        /// same value.
        /// </summary>
        private const string CssScope = "b-pub12zxdqj";

        [Inject] private NavigationManager NavManager { get; set; } = default!;

        [Parameter] public string SwiperClass { get; set; } = "super-car-carousel";

        [Parameter] public string SwiperName { get; set; } = "slide";

        [Parameter] public bool HasNextButton { get; set; } = true;

        [Parameter] public bool IsAuctionsItems { get; set; } = true;
        
        /// <summary>
        /// Bound from the s query-string value, e.g. /search?s=term; when it is absent the value is
        /// null, and null is passed on unchanged as the search phrase.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "s")]
        public string? SearchTermParameter { get; set; } 

        [Inject] 
        private IListingService ListingService { get; set; } = default!;
        
        [Inject] 
        private TimerService TimerService { get; set; } = default!;
        
        [Inject]
        protected PersistentComponentState PersistentComponentState { get; set; } = default!;
        
        /// <summary>
        /// Every listing from the last load. This is what gets persisted, and the three section
        /// lists below are filtered from it.
        /// </summary>
        private List<ListingDto> AllListings { get; set; } = new();
        
        /// <summary>
        /// Listings holds the live ("Ending Soon") section, and ComingSoon and PrevListings hold
        /// the other two; each starts empty so the render tree can read Items before the first load
        /// finishes.
        /// </summary>
        private PagedDto<ListingDto> Listings { get; set; } = new();
        
		private PagedDto<ListingDto> ComingSoon { get; set; } = new();
		
		private PagedDto<ListingDto> PrevListings { get; set; } = new();
		
		/// <summary>
		/// Highest number of live listings seen past their end time; HandeTimerTick re-renders only
		/// when this count grows.
		/// </summary>
		private int expiredCount = 0;
		
		/// <summary>
		/// Totals reported by the service for the last network load; a restored snapshot leaves
		/// them at their previous values.
		/// </summary>
		private int totalEndingCount = 0;
		
		private int totalComingSoonCount = 0;
		
		private int totalPreviousCount = 0;
		
		/// <summary>
		/// Using int.MaxValue as the limit asks for all matches in one page.
		/// </summary>
		private const int searchResultLimit = int.MaxValue;
		
		/// <summary>
		/// Starts true so the empty placeholder is marked busy during the first render, before any
		/// load completes.
		/// </summary>
		private bool isLoading = true;
		
		private PersistingComponentStateSubscription? subscription;

        /// <summary>
        /// Sequence numbers are tied to source positions, so each CarItem inside a loop reuses one
        /// number, while the three sections use distinct numbers for Blazor's diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "EVTARO Cars | Search")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenComponent<HeadContent>(4);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(head =>
            {
                head.AddMarkupContent(6,
                    "<meta property=\"og:title\" content=\"EVTARO Cars | Search\" b-pub12zxdqj>\n" +
                    "\t<meta property=\"og:description\" content=\"EVTARO Cars | Search\" b-pub12zxdqj>\n" +
                    "\t<meta name=\"description\" content=\"EVTARO Cars | Search\" b-pub12zxdqj>\n" +
                    "\t<meta property=\"og:site_name\" content=\"EVTARO Cars\" b-pub12zxdqj>\n\t");

                head.OpenElement(7, "meta");
                head.AddAttribute(8, "property", "og:url");
                head.AddAttribute(9, "content", NavManager.Uri);
                head.AddAttribute(10, CssScope);
                head.CloseElement();

                head.AddMarkupContent(11, "\n    <meta property=\"og:type\" content=\"website\" b-pub12zxdqj>\n    ");

                // og:image uses the first live listing's first image that has a tag containing
                // "thumbnail" in any letter case, scaled through ImageUtility with 500, 500 and
                // 80. If that listing has no such image, an empty path is passed to the scaler;
                // with no live listings, the default image under BaseUri is used.
                var ogImage = Listings.Items.Count == 0
                    ? NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png"
                    : ImageUtility.GetScaledImage(
                        Listings.Items[0].Public.Images
                            .FirstOrDefault(i => i.Tags.Any(t => t.Contains("thumbnail", StringComparison.InvariantCultureIgnoreCase)))?.Path ?? "",
                        500, 500, 80, "");

                head.OpenElement(12, "meta");
                head.AddAttribute(13, "property", "og:image");
                head.AddAttribute(14, "content", ogImage);
                head.AddAttribute(15, CssScope);
                head.CloseElement();

                head.AddMarkupContent(16, "\n\t<link href=\"https://selvavo.com/search\" rel=\"canonical\" b-pub12zxdqj>");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(17, "\n\n");

            builder.OpenElement(18, "section");
            builder.AddAttribute(19, "class", "auctions-container search-container");
            builder.AddAttribute(20, CssScope);

            builder.OpenElement(21, "article");
            builder.AddAttribute(22, "class", "container");
            builder.AddAttribute(23, CssScope);

            // The placeholder appears only when all three sections are empty, and isLoading tells
            // it whether a load is still running. Otherwise each non-empty section renders on its
            // own, so a search with 2 live and 0 previous results shows only Ending Soon.
            if (Listings.Items.Count == 0 && ComingSoon.Items.Count == 0 && PrevListings.Items.Count == 0)
            {
                builder.OpenComponent<EmptyListing>(24);
                builder.AddComponentParameter(25, "ClassName", "empty-row");
                builder.AddComponentParameter(26, "Text", "No results found");
                builder.AddComponentParameter(27, "SubText", "No results matched your search");
                builder.AddComponentParameter(28, "IsBusy", isLoading);
                builder.CloseComponent();
            }
            else
            {
                if (Listings.Items.Count > 0)
                {
                    builder.OpenElement(29, "div");
                    builder.AddAttribute(30, "class", "auctions-row");
                    builder.AddAttribute(31, CssScope);

                    builder.OpenComponent<SectionNav>(32);
                    builder.AddComponentParameter(33, "Text", "Ending Soon:");
                    builder.AddComponentParameter(34, "BadgeCounter", Listings.Items.Count.ToString());
                    builder.CloseComponent();

                    builder.AddMarkupContent(35, "\n\n\t\t\t\t\t");

                    builder.OpenComponent<AuctionsList>(36);
                    builder.AddAttribute(37, "ChildContent", (RenderFragment)(list =>
                    {
                        foreach (var listing in Listings.Items)
                        {
                            list.OpenComponent<CarItem>(38);
                            list.AddComponentParameter(39, "Listing", listing);
                            list.AddComponentParameter(40, "TestId", "found-auction");
                            list.CloseComponent();
                        }
                    }));
                    builder.CloseComponent();

                    builder.CloseElement();
                }

                if (ComingSoon.Items.Count > 0)
                {
                    builder.OpenElement(41, "div");
                    builder.AddAttribute(42, "class", "auctions-row");
                    builder.AddAttribute(43, CssScope);

                    builder.OpenElement(44, "div");
                    builder.AddAttribute(45, CssScope);

                    builder.OpenComponent<SectionNav>(46);
                    builder.AddComponentParameter(47, "Text", "Coming Soon:");
                    builder.AddComponentParameter(48, "BadgeCounter", ComingSoon.Items.Count.ToString());
                    builder.CloseComponent();

                    builder.AddMarkupContent(49, "\n\n\t\t\t\t\t\t");

                    builder.OpenComponent<AuctionsList>(50);
                    builder.AddAttribute(51, "ChildContent", (RenderFragment)(list =>
                    {
                        foreach (var listing in ComingSoon.Items)
                        {
                            list.OpenComponent<CarItem>(52);
                            list.AddComponentParameter(53, "Listing", listing);
                            list.AddComponentParameter(54, "TestId", "found-auction");
                            list.CloseComponent();
                        }
                    }));
                    builder.CloseComponent();

                    builder.CloseElement();
                    builder.CloseElement();
                }

                if (PrevListings.Items.Count > 0)
                {
                    builder.OpenElement(55, "div");
                    builder.AddAttribute(56, "class", "auctions-row");
                    builder.AddAttribute(57, CssScope);

                    builder.OpenElement(58, "div");
                    builder.AddAttribute(59, CssScope);

                    builder.OpenComponent<SectionNav>(60);
                    builder.AddComponentParameter(61, "Text", "Previous:");
                    builder.AddComponentParameter(62, "BadgeCounter", PrevListings.Items.Count.ToString());
                    builder.CloseComponent();

                    builder.AddMarkupContent(63, "\n\n\t\t\t\t\t\t");

                    builder.OpenComponent<AuctionsList>(64);
                    builder.AddAttribute(65, "ChildContent", (RenderFragment)(list =>
                    {
                        foreach (var listing in PrevListings.Items)
                        {
                            list.OpenComponent<CarItem>(66);
                            list.AddComponentParameter(67, "Listing", listing);
                            list.AddComponentParameter(68, "TestId", "found-auction");
                            list.CloseComponent();
                        }
                    }));
                    builder.CloseComponent();

                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }
        
        /// <summary>
        /// Registers the persisting callback and the timer handler. Loading is left to
        /// OnParametersSetAsync, which Blazor calls after this method on first render and again on
        /// each parameter change.
        /// </summary>
        protected override void OnInitialized()
        {
            subscription = PersistentComponentState.RegisterOnPersisting(PersistAsync);
            TimerService.OnTick += HandeTimerTick;
        }

        /// <summary>
        /// Detaches the tick handler so the timer service no longer calls into a disposed page.
        /// </summary>
        public void Dispose()
        {
            TimerService.OnTick -= HandeTimerTick;
        }

        /// <summary>
        /// Saves the unfiltered AllListings rather than the section lists, so the restoring side
        /// re-splits them against its own clock.
        /// </summary>
        private async Task PersistAsync()
        {
            PersistentComponentState.PersistAsJson("Search", AllListings);
        }

		/// <summary>
		/// Runs on every parameter set with no comparison to the previous term, so each update to
		/// the s value triggers a new load.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			await LoadListingsAsync();
		}
		
		/// <summary>
		/// Counts live listings whose ActualEndTime is before TimerService.Now. Example: 3 live
		/// listings with 1 already ended moves expiredCount from 0 to 1 and re-renders; a later
		/// tick that still finds 1 does nothing. The section lists are not refiltered here.
		/// </summary>
		private void HandeTimerTick()
        {
            var expirdListing = Listings.Items.Count(l => l.Public.Auction.ActualEndTime < TimerService.Now);
            
            if (expirdListing > expiredCount)
            {
                expiredCount = expirdListing;
                
                StateHasChanged();
            }
        }
		
		/// <summary>
		/// TryTakeFromJson removes the "Search" entry, so only the first load can use the snapshot;
		/// later calls, such as after a change to s, go to the service. Only the network path sets
		/// isLoading true and updates the totals.
		/// </summary>
		private async Task LoadListingsAsync()
        {
	        if (!PersistentComponentState.TryTakeFromJson<List<ListingDto>>("Search", out var prerendered))
	        {
		        isLoading = true;
		        
				// One query requests every category (featured, live, previous, withdrawn,
				// available-now and coming-soon), so the page splits the results locally rather
				// than querying once per section.
				var res = await ListingService.LoadAsync(new ListingQueryDto
				{
					Limit = searchResultLimit,
					SearchPhrase = SearchTermParameter,
					IsFeatured = true,
					IsLive = true,
					IsPrevious = true,
					IsWithdrawn = true,
					IsAvailableNow = true,
					IsComingSoon = true
				});
				
				AllListings = res.Results;
				
				totalPreviousCount = res.PreviousCount;
				totalEndingCount = res.LiveCount;
				totalComingSoonCount = res.ComingSoonCount;
	        }
	        else
	        {
		        // A null deserialized value falls back to an empty list, so the filters below
		        // always have a collection to work on.
		        AllListings = prerendered?.ToList() ?? new();
	        }

			// Each section list is filtered from AllListings separately by its own predicate, so
			// the split reflects TimerService.Now at the time of this load.
			ComingSoon.Items = AllListings
				.Where(l => l.IsComingSoon(TimerService.Now))
				.ToList();	
		        
			Listings.Items = AllListings
				.Where(l => l.IsLive(TimerService.Now))
				.ToList();

			PrevListings.Items = AllListings
				.Where(l => l.IsPrevious(TimerService.Now))
				.ToList();

			// Cleared before StateHasChanged so an empty result renders as not busy.
			isLoading = false;

			StateHasChanged();
        }
	}
}

/*
 * Renders the site's root page: page title and social meta tags, a hero carousel of featured
 * slides, and a grid of auction listings with a country filter. It also hosts a newsletter block
 * and two dialogs. On initialization it subscribes to listing updates and loads listings into a
 * shared `LocalStateContainer`. During prerendering it fetches a small live set and persists it as
 * JSON; interactive rendering then reloads with the selected country filter. Until `HomeListings`
 * is non-null, only a busy placeholder is rendered. Auction live/end callbacks from each car item
 * and the filter dialog reload the listings. `Dispose` resets the country filter and unsubscribes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Components;
using Phoenix.Website.Frontend.Components.Auctions;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Profile.Listings;
using Phoenix.Website.Frontend.Common.Swiper;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Image;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Types;
using Phoenix.Website.Shared.Utility;
using System.Collections.Generic;
using System.Web;

namespace Phoenix.Website.Frontend.Pages
{
	/// <summary>
	/// Serves the site root; the render tree is built by hand, so each sequence number is a fixed
	/// constant per source position that Blazor's diffing uses to match frames between renders.
	/// </summary>
	[Route("/")]
	public class HomePage : ComponentBase, IDisposable, IPageAssemblyMarker
	{
		/// <summary>
		/// Added as a bare, valueless attribute on every element this page emits, including the
		/// hand-written meta markup.
		/// </summary>
		private const string CssScope = "b-6m8tidsqmg";
		private const string PageTitleText = "EVTARO Cars: The Global Premium Car Auction Platform";
		private const string OgImagePath = "Assets/Favicon/og-image-1200x630.png";
		/// <summary>
		/// Key shared by `PersistAsync`, which writes the prerendered listings, and
		/// `LoadListingsAsync`, which reads them back in the interactive render.
		/// </summary>
		private const string PersistKey = "Home";

		[Inject]
		protected ILogger<HomePage> Logger { get; set; } = null!;

		[Inject]
		protected PersistentComponentState PersistentComponentState{ get; set; } = null!;

		[Inject]
		protected AlertService AlertService { get; set; } = null!;

		[Inject]
		protected IRenderingContext RenderingContext { get; set; } = null!;

		/// <summary>
		/// Holds `HomeListings` and `SelectedCountryCodes`; this page reads and replaces both
		/// rather than keeping its own copies.
		/// </summary>
		[Inject]
		protected LocalStateContainer LocalStateContainer { get; set; } = null!;

		[Inject]
		protected NavigationManager NavigationManager { get; set; } = null!;

		[Inject]
		private ApplicationState ApplicationState { get; set; } = null!;

		[Inject]
		private IListingService ListingService { get; set; } = null!;

		[Inject]
		private UserService UserService { get; set; } = null!;

		[Inject]
		private TimerService TimerService { get; set; } = null!;

		/// <summary>
		/// Forwarded unchanged to the hero `Swiper` as its `ClassName`, just as `SwiperName` below
		/// becomes its `Name`.
		/// </summary>
		[Parameter]
		public string SwiperClass { get; set; } = "super-car-carousel";

		[Parameter]
		public string SwiperName { get; set; } = "slideSuperCars";

		[Parameter]
		public bool IsAuctionsItems { get; set; } = true;

		/// <summary>
		/// Gates the auctions section; nothing in this class assigns it, so the section renders
		/// whenever listings are loaded.
		/// </summary>
		private bool IsAuctions { get; set; } = true;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PageTitle>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, PageTitleText)));
			builder.CloseComponent();
			builder.AddMarkupContent(3, "\n\n");

			builder.OpenComponent<HeadContent>(4);
			builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildHeadContent);
			builder.CloseComponent();

			// A null `HomeListings` means no load has finished yet, so only the busy
			// `EmptyListing` is shown; `BuildAuctions` relies on this branch to dereference
			// `HomeListings` without checks.
			if(LocalStateContainer.HomeListings is null)
			{
				builder.OpenElement(27, "main");
				builder.AddAttribute(28, CssScope);
				builder.OpenElement(29, "div");
				builder.AddAttribute(30, "class", "container");
				builder.AddAttribute(31, CssScope);
				builder.OpenElement(32, "div");
				builder.AddAttribute(33, "class", "auctions-row");
				builder.AddAttribute(34, CssScope);
				builder.OpenComponent<EmptyListing>(35);
				builder.AddComponentParameter(36, "ClassName", "empty-row");
				builder.AddComponentParameter(37, "IsBusy", true);
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}
			else
			{
				builder.OpenElement(38, "main");
				builder.AddAttribute(39, CssScope);

				builder.OpenElement(40, "header");
				builder.AddAttribute(41, "class", "main-header");
				builder.AddAttribute(42, CssScope);
				// The header element is always emitted, but the carousel only when there is at
				// least one slide.
				if(ApplicationState.HeroSlides.Count > 0)
				{
					BuildHeroSlides(builder);
				}
				builder.CloseElement();

				if(IsAuctions)
				{
					BuildAuctions(builder);
				}
				builder.CloseElement();
			}

			// The dialogs and newsletter render in both branches, so `_dialogRef` and
			// `countrySelectDialog` are captured even while listings are still loading.
			builder.OpenComponent<ForgottenPasswordDialog>(93);
			builder.AddComponentReferenceCapture(94, value => _dialogRef = (ForgottenPasswordDialog)value);
			builder.CloseComponent();
			builder.AddMarkupContent(95, "\n");

			builder.OpenComponent<Newsletter>(96);
			builder.CloseComponent();
			builder.AddMarkupContent(97, "\n\n");

			builder.OpenComponent<CountrySelectDialog>(98);
			// `Entries` stays null until listings load; the dialog re-renders with the country
			// list once `HomeListings` is set.
			builder.AddComponentParameter(99, "Entries", LocalStateContainer.HomeListings?.AllCountries);
			builder.AddComponentParameter(100, "SelectedCountries", LocalStateContainer.SelectedCountryCodes);
			builder.AddComponentReferenceCapture(101, value => countrySelectDialog = (CountrySelectDialog)value);
			builder.CloseComponent();
		}

		private void BuildHeadContent(RenderTreeBuilder head)
		{
			head.AddMarkupContent(6, "<meta property=\"fb:app_id\" content=\"YOUR_FACEBOOK_APP_ID\" b-6m8tidsqmg>\n\t");
			// `NavigationManager.BaseUri` is absolute and ends with a slash, so appending
			// `OgImagePath` below yields an absolute image URL.
			AddMetaProperty(head, 7, "og:url", NavigationManager.BaseUri);
			head.AddMarkupContent(11, "\n\t<meta property=\"og:type\" content=\"website\" b-6m8tidsqmg>\n\n\t<meta property=\"og:title\" content=\"EVTARO Cars: The Global Premium Car Auction Platform\" b-6m8tidsqmg>\n\t<meta property=\"og:description\" content=\"Welcome to EVTARO Cars, the premium online automotive auction site. Where you can both buy and sell rare exotic and classic cars on a true global platform.\" b-6m8tidsqmg>\n\t<meta name=\"description\" content=\"Welcome to EVTARO Cars, the premium online automotive auction site. Where you can both buy and sell rare exotic and classic cars on a true global platform.\" b-6m8tidsqmg>\n\t<meta name=\"keywords\" content=\"evtaro, cars, evtaro cars, valvivia\" b-6m8tidsqmg>\n\n\t<meta property=\"og:site_name\" content=\"EVTARO Cars\" b-6m8tidsqmg>\n\t");
			AddMetaProperty(head, 12, "og:image", NavigationManager.BaseUri + OgImagePath);
			head.AddMarkupContent(16, "\n\t<meta name=\"theme-color\" content=\"#1e1e1e\" b-6m8tidsqmg>\n\t<meta name=\"twitter:card\" content=\"summary\" b-6m8tidsqmg>\n\t");
			AddMetaProperty(head, 17, "twitter:url", NavigationManager.BaseUri);
			head.AddMarkupContent(21, "\n\t");
			AddMetaProperty(head, 22, "twitter:image", NavigationManager.BaseUri + OgImagePath);
			head.AddMarkupContent(26, "\n\t<link href=\"https://sbxcars.example/\" rel=\"canonical\" b-6m8tidsqmg>");
		}

		/// <summary>
		/// Uses four consecutive sequence numbers (`sequence` to `sequence + 3`), which is why
		/// callers step by at least four: 7 to 10, 12 to 15, 17 to 20 and 22 to 25.
		/// </summary>
		private static void AddMetaProperty(RenderTreeBuilder builder, int sequence, string property, string content)
		{
			builder.OpenElement(sequence, "meta");
			builder.AddAttribute(sequence + 1, "property", property);
			builder.AddAttribute(sequence + 2, "content", content);
			builder.AddAttribute(sequence + 3, CssScope);
			builder.CloseElement();
		}

		private void BuildHeroSlides(RenderTreeBuilder builder)
		{
			// Navigation buttons and looping only make sense with two or more slides. With one
			// slide, all three are false while pagination is still shown.
			var hasMultipleSlides = ApplicationState.HeroSlides.Count > 1;

			builder.OpenElement(43, "div");
			builder.AddAttribute(44, "class", "container");
			builder.AddAttribute(45, CssScope);
			builder.OpenElement(46, "div");
			builder.AddAttribute(47, "class", "auctions-container omg-wrapper");
			builder.AddAttribute(48, CssScope);
			builder.OpenElement(49, "div");
			builder.AddAttribute(50, "class", "auctions-row");
			builder.AddAttribute(51, CssScope);

			builder.OpenComponent<Swiper>(52);
			builder.AddComponentParameter(53, "ClassName", SwiperClass);
			builder.AddComponentParameter(54, "Name", SwiperName);
			builder.AddComponentParameter(55, "SlidesPerView", 1);
			builder.AddComponentParameter(56, "Direction", "horizontal");
			builder.AddComponentParameter(57, "HasNextButton", hasMultipleSlides);
			builder.AddComponentParameter(58, "HasPrevButton", hasMultipleSlides);
			builder.AddComponentParameter(59, "Loop", hasMultipleSlides);
			builder.AddComponentParameter(60, "HasPagination", true);
			builder.AddAttribute(61, "ChildContent", (RenderFragment)(slides =>
			{
				// Each iteration captures its own `slide`, so every `SwiperSlide` renders the hero
				// slide it was created for rather than the last one.
				foreach(var slide in ApplicationState.HeroSlides)
				{
					slides.OpenComponent<SwiperSlide>(62);
					slides.AddAttribute(63, "ChildContent", (RenderFragment)(slideContent =>
					{
						slideContent.OpenComponent<SuperCarSlide>(64);
						slideContent.AddComponentParameter(65, "HeroSlide", slide);
						slideContent.CloseComponent();
					}));
					slides.CloseComponent();
				}
			}));
			// Kept so `HandleAuctionEndAsync` can ask the carousel to refresh its slides after a
			// reload.
			builder.AddComponentReferenceCapture(66, value => _featuredSwiperContainer = (Swiper)value);
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		private void BuildAuctions(RenderTreeBuilder builder)
		{
			builder.OpenElement(67, "section");
			builder.AddAttribute(68, "class", "auctions-container live-auctions");
			builder.AddAttribute(69, "data-testid", "live-auctions-section");
			builder.AddAttribute(70, CssScope);
			builder.OpenElement(71, "article");
			builder.AddAttribute(72, "class", "container");
			builder.AddAttribute(73, CssScope);

			// With no results the section and article are still emitted but stay empty, with no
			// nav or filter button.
			if(LocalStateContainer.HomeListings.Results.Count != 0)
			{
				builder.OpenElement(74, "div");
				builder.AddAttribute(75, "class", "auctions-row");
				builder.AddAttribute(76, CssScope);

				builder.OpenComponent<SectionNav>(77);
				builder.AddComponentParameter(78, "ClassName", "pt-0");
				builder.AddComponentParameter(79, "Text", "Auctions");
				builder.AddComponentParameter(80, "ShowCountryFilter", true);
				builder.AddComponentParameter(81, "SelectedCountryCodes", LocalStateContainer.SelectedCountryCodes);
				builder.AddComponentParameter(82, "OnFilterClick", EventCallback.Factory.Create(this, HandleFilterClickAsync));
				builder.CloseComponent();
				builder.AddMarkupContent(83, "\n\n\t\t\t\t\t\t\t");

				builder.OpenComponent<AuctionsList>(84);
				builder.AddComponentParameter(85, "TestId", "ending-soon-container");
				builder.AddAttribute(86, "ChildContent", (RenderFragment)(items =>
				{
					foreach(ListingDto listing in LocalStateContainer.HomeListings.Results)
					{
						items.OpenComponent<CarItem>(87);
						items.AddComponentParameter(88, "ClassName", "running-out");
						items.AddComponentParameter(89, "TestId", "ending-soon-auction");
						items.AddComponentParameter(90, "Listing", listing);
						// Each car item reports its listing id when its auction goes live or
						// finishes; both handlers reload listings bypassing the cache.
						items.AddComponentParameter(91, "OnAuctionLive", EventCallback.Factory.Create<long>(this, HandleAuctionLiveAsync));
						items.AddComponentParameter(92, "OnAuctionFinish", EventCallback.Factory.Create<long>(this, HandleAuctionEndAsync));
						items.CloseComponent();
					}
				}));
				builder.CloseComponent();

				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
		}

		protected override async Task OnInitializedAsync()
		{
			// Registered before loading, so when prerendering finishes the freshly loaded listings
			// are written under `PersistKey`.
			_subscription = PersistentComponentState.RegisterOnPersisting(PersistAsync);

			// Starts every visit with no country filter, matching what `Dispose` leaves behind.
			LocalStateContainer.SelectedCountryCodes = new List<CountryCode>();
			ListingService.OnListingUpdate += HandleListingUpdate;

			// The reset-password dialog is only opened when running interactively, not during
			// prerendering.
			if(!RenderingContext.IsPrerendering)
			{
				AutoShowDialogsAsync().AndForget();
			}

			await LoadListingsAsync();
		}

		private void HandleListingUpdate(ListingRtm listingUpdate)
		{
			// Drops slides whose listing counts as previous at the timer's current time; slides
			// without a listing are kept. The update payload itself is not inspected.
			ApplicationState.HeroSlides.RemoveAll(s => s.Listing is not null && ListingUtility.IsPrevious(s.Listing, TimerService.Now));

			StateHasChanged();
		}

		public void Dispose()
		{
			// Clears the shared filter so a later visit does not inherit it. Removing the handler
			// stops the listing service from keeping this page referenced and calling it after
			// disposal.
			LocalStateContainer.SelectedCountryCodes = new List<CountryCode>();
			_subscription?.Dispose();
			ListingService.OnListingUpdate -= HandleListingUpdate;
		}

		private async Task PersistAsync()
		{
			PersistentComponentState.PersistAsJson(PersistKey, LocalStateContainer.HomeListings);
		}

		private async Task LoadListingsAsync()
		{
			// Prerendering requests at most six featured, live, non-previous listings. The
			// interactive branch drops the limit and the live flag, and applies the country filter
			// instead.
			if(RenderingContext.IsPrerendering)
			{
				LocalStateContainer.HomeListings = await ListingService.LoadAsync(new ListingQueryDto
				{
					IsFeatured = true,
					IsLive = true,
					IsPrevious = false,
					Limit = 6
				});
			}
			else
			{
				// Restores the prerendered listings from persisted state before the fresh load
				// below replaces them.
				if(PersistentComponentState.TryTakeFromJson<ListingPagedDto>(PersistKey, out var result))
				{
					LocalStateContainer.HomeListings = result!;
				}
				LocalStateContainer.HomeListings = await ListingService.LoadAsync(new ListingQueryDto
				{
					IsFeatured = true,
					CountryCodes = LocalStateContainer.SelectedCountryCodes,
					IsPrevious = false,
				});
			}

			StateHasChanged();
		}

		private async Task HandleFilterClickAsync()
		{
			// Whatever the dialog returns becomes the filter; the reload uses it, and the event
			// callback re-renders this page when the handler completes.
			LocalStateContainer.SelectedCountryCodes = await countrySelectDialog.ShowAsync();
			LocalStateContainer.HomeListings = await ListingService.LoadAsync(new ListingQueryDto
			{
				IsFeatured = true,
				CountryCodes = LocalStateContainer.SelectedCountryCodes,
				IsPrevious = false,
			});
		}

		private CountrySelectDialog countrySelectDialog = null!;
		private ForgottenPasswordDialog _dialogRef = null!;

		Swiper _featuredSwiperContainer = null!;

		private async Task AutoShowDialogsAsync()
		{
			await Task.Delay(100); // give time for blazor switch
			var currentUri = new Uri(NavigationManager.Uri);
			// For a query such as `?reset-password-token=abc`, `Get` returns `abc`. A missing,
			// empty or whitespace-only value leaves the dialog closed.
			var queryParams = HttpUtility.ParseQueryString(currentUri.Query);
			var resetPasswordTokenValue = queryParams.Get("reset-password-token");

			if(!string.IsNullOrWhiteSpace(resetPasswordTokenValue))
			{
				_dialogRef.Token = resetPasswordTokenValue;
				await _dialogRef.ShowAsync();
			}
		}

		private async Task HandleAuctionEndAsync(long listingId)
		{
			// Listing ids are removed from both `Results` and `Featured`; `?? 0` covers the case
			// where nothing is loaded yet. If, for example, listing 42 is only in `Results`,
			// `removedAuction` is 1 and a reload follows.
			var removedAuction = LocalStateContainer.HomeListings?.Results.RemoveAll(l => l.Id == listingId) ?? 0;
			var removedFeatured = LocalStateContainer.HomeListings?.Featured.RemoveAll(l => l.Id == listingId) ?? 0;
			if(removedFeatured > 0 || removedAuction > 0)
			{
				// `SkipCache` forces a fresh query so the finished auction is not served again
				// from cached results.
				LocalStateContainer.HomeListings = await ListingService.LoadAsync(new ListingQueryDto
				{
					IsFeatured = true,
					CountryCodes = LocalStateContainer.SelectedCountryCodes,
					SkipCache = true,
					IsPrevious = false,
				});
				// Null-conditional because the carousel is only rendered when hero slides exist.
				_featuredSwiperContainer?.UpdateSlides();
			}
		}

		private async Task HandleAuctionLiveAsync(long listingId)
		{
			// Runs on every live notification, unlike the end handler, with no check that the
			// listing is currently shown.
			LocalStateContainer.HomeListings = await ListingService.LoadAsync(new ListingQueryDto
			{
				IsFeatured = true,
				CountryCodes = LocalStateContainer.SelectedCountryCodes,
				SkipCache = true,
				IsPrevious = false,
			});
		}

		/// <summary>
		/// Nullable so `Dispose` can use `?.` on it.
		/// </summary>
		private PersistingComponentStateSubscription? _subscription;
	}
}

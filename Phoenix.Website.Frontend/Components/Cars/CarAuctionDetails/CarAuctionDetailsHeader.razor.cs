/*
 * Renders the top bar of a car auction page: a bid counter, comment and bid counts that scroll to
 * their sections, a watch toggle, a share button and a bid button, plus share and sign-in dialogs
 * whose instances are captured during rendering. On initialization it subscribes to user, comment,
 * bid, favorites and connection events, each of which leads to a re-render, and Dispose removes
 * those same subscriptions. The watch toggle makes an anonymous user sign in first, then calls the
 * favorites service and re-reads its favorite set to choose which button to show. Adding a
 * favorite also reports start and completion events to Meta Pixel and Google Analytics.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Modals;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Services;


namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class CarAuctionDetailsHeader : ComponentBase, IDisposable
{
	[Inject]
	private NavigationManager NavManager { get; set; } = null!;

	[Inject]
	private TimerService TimerService { get; set; } = null!;

	[Inject]
	protected IJSRuntime JSRuntime { get; set; } = null!;

	[Inject]
	protected UserService UserService { get; set; } = null!;

	[Inject]
	protected ICommentService CommentService { get; set; } = null!;

	[Inject]
	protected BiddingService BiddingService { get; set; } = null!;

	[Inject]
	protected FavoritesService FavoritesService { get; set; } = null!;

	[Inject]
	protected ILogger<CarAuctionDetailsHeader> Logger { get; set; } = null!;

	[Inject]
	protected IConnectionService ConnectionService { get; set; } = null!;
	
	[Inject]
	private NavigationManager NavigationManager { get; set; } = null!;
	
	[Inject]
	private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = null!;
	
	[Inject]
	private MetaPixelService MetaPixelService { get; set; } = null!;
	/// <summary>
	/// Required because OnInitialized and every render read Listing.Id and Listing.Public without a
	/// null check.
	/// </summary>
	[Parameter] public required ListingDto Listing { get; set; }

	[Parameter] public bool NoReserve { get; set; }

	/// <summary>
	/// Only reaches the BidCounter in the branch for auctions that are not AvailableNow.
	/// </summary>
	[Parameter] public bool IsChecking { get; set; } = false;
	[Parameter] public decimal Distance { get; set; } = 0;
	[Parameter] public string FirstRegistration { get; set; }
	[Parameter] public string VehicleState { get; set; } = "";
	[Parameter] public string BadgeText { get; set; } = "";
	[Parameter] public string Model { get; set; } = "";
	[Parameter] public string DistanceUnit { get; set; } = "";
	[Parameter] public string Transmission { get; set; } = "";
	[Parameter] public string PowerKw { get; set; } = "";
	[Parameter] public string PowerHp { get; set; } = "";
	[Parameter] public string FuelType { get; set; } = "";
	[Parameter] public string Title { get; set; } = "";
	[Parameter] public string Description { get; set; } = "";


	/// <summary>
	/// Cached watch state that picks the Watching or Watch button; it is refreshed on
	/// initialization, after each add or remove, and whenever the favorites service raises
	/// OnChange.
	/// </summary>
	private bool isFavorited;
	/// <summary>
	/// Both dialog fields are filled by the reference captures at the end of BuildRenderTree, so
	/// they are set by the time a button click can reach the handlers that use them.
	/// </summary>
	private SignDialog _signDialog;
	private ShareDialog _shareDialog;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Fetched once per render so the badge text and its singular or plural label come from the
		// same list.
		var bids = BiddingService.GetBids(Listing.Id);

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "container");
		builder.AddAttribute(2, "b-gz94vq4clq");
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "row gx-3");
		builder.AddAttribute(5, "b-gz94vq4clq");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "col-12 col-lg-9");
		builder.AddAttribute(8, "b-gz94vq4clq");
		builder.OpenElement(9, "div");
		builder.AddAttribute(10, "class", "car-bid-info align-items-center justify-content-between");
		builder.AddAttribute(11, "data-testid", "current-auction-info-container");
		builder.AddAttribute(12, "b-gz94vq4clq");
		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "class", "d-flex");
		builder.AddAttribute(15, "b-gz94vq4clq");
		// The two branches use different sequence numbers for their BidCounter, so Blazor's
		// diffing treats a status change as swapping one component for another rather than
		// updating its parameters.
		if (Listing.Public.Auction.Status == ListingAuctionStatus.AvailableNow)
		{
			builder.OpenComponent<BidCounter>(16);
			builder.AddComponentParameter(17, "ClassName", "simple");
			builder.AddComponentParameter(18, "IsAvailableNow", true);
			builder.AddComponentParameter(19, "Listing", Listing);
			builder.CloseComponent();
		}
		else
		{
			builder.OpenComponent<BidCounter>(20);
			builder.AddComponentParameter(21, "ClassName", "simple");
			builder.AddComponentParameter(22, "IsChecking", IsChecking);
			builder.AddComponentParameter(23, "Listing", Listing);
			builder.AddComponentParameter(24, "IsProgressBar", false);
			builder.CloseComponent();
			builder.OpenComponent<ImageWithText>(25);
			builder.AddComponentParameter(26, "Style", "cursor:pointer");
			builder.AddComponentParameter(27, "ClassName", "simple-inline sub-opacity");
			builder.AddComponentParameter(28, "TestId", "comments-count-wrapper-in-header");
			builder.AddComponentParameter(29, "Text", CommentService.GetCommentCount().ToString());
			// The label depends on the Comments list, while the number shown comes from
			// GetCommentCount.
			builder.AddComponentParameter(30, "SubText", CommentService.Comments.Count == 1 ? "Comment" : "Comments");
			builder.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create(this, ScrollToComments));
			builder.CloseComponent();
			// With no bids the bid badge is left out; for example, one bid shows "1 Bid" and three
			// show "3 Bids".
			if (bids.Count > 0)
			{
				builder.OpenComponent<ImageWithText>(32);
				builder.AddComponentParameter(33, "Style", "cursor:pointer");
				builder.AddComponentParameter(34, "ClassName", "simple-inline sub-opacity");
				builder.AddComponentParameter(35, "TestId", "bids-count-wrapper-in-header");
				builder.AddComponentParameter(36, "Text", bids.Count.ToString());
				builder.AddComponentParameter(37, "SubText", bids.Count == 1 ? "Bid" : "Bids");
				builder.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create(this, ScrollToBids));
				builder.CloseComponent();
			}
		}
		builder.CloseElement();
		builder.AddMarkupContent(39, "\n\t\t\t\t");
		builder.OpenElement(40, "div");
		builder.AddAttribute(41, "class", "d-flex align-items-center gap-3 buttons-wrapper");
		builder.AddAttribute(42, "b-gz94vq4clq");
		// Each state has its own button and callback, so a click on Watching removes the favorite
		// and a click on Watch adds it.
		if (isFavorited)
		{
			builder.OpenComponent<Button>(43);
			builder.AddComponentParameter(44, "TestId", "remove-from-favorites-from-open-auction-button");
			builder.AddComponentParameter(45, "ClassName", "watch selected");
			builder.AddComponentParameter(46, "Image", "/Assets/Icons/heart-favorite.svg");
			builder.AddComponentParameter(47, "Text", "Watching");
			builder.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create(this, RemoveFromFavoritesAsync));
			builder.CloseComponent();
		}
		else
		{
			builder.OpenComponent<Button>(49);
			builder.AddComponentParameter(50, "TestId", "add-to-favorites-from-open-auction-button");
			builder.AddComponentParameter(51, "ClassName", "watch");
			builder.AddComponentParameter(52, "Image", "/Assets/Icons/heart-black.svg");
			builder.AddComponentParameter(53, "Text", "Watch");
			builder.AddComponentParameter(54, "OnClick", EventCallback.Factory.Create(this, AddToFavoritesAsync));
			builder.CloseComponent();
		}
		builder.OpenComponent<Button>(55);
		builder.AddComponentParameter(56, "ClassName", "watch");
		builder.AddComponentParameter(57, "Text", "Share");
		builder.AddComponentParameter(58, "Image", "/Assets/Icons/share-icon.svg");
		builder.AddComponentParameter(59, "OnClick", EventCallback.Factory.Create(this, HandleShareAsync));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(60, "\n\n\t\t");
		builder.OpenElement(61, "div");
		builder.AddAttribute(62, "class", "col-12 col-lg-3 d-md-flex align-items-center car-favorite");
		builder.AddAttribute(63, "b-gz94vq4clq");
		builder.OpenComponent<BidButton>(64);
		builder.AddComponentParameter(65, "ClassName", "mt-0 mt-md-3 mt-lg-0 mb-3 mb-md-0 w-100");
		builder.AddComponentParameter(66, "Listing", Listing);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(67, "\n\n\n");
		// These dialogs are rendered on every pass so that the share and sign-in handlers can call
		// ShowAsync on the captured instances.
		builder.OpenComponent<ShareDialog>(68);
		builder.AddComponentReferenceCapture(69, value => _shareDialog = (ShareDialog)value);
		builder.CloseComponent();
		builder.AddMarkupContent(70, "\n");
		builder.OpenComponent<SignDialog>(71);
		builder.AddComponentReferenceCapture(72, value => _signDialog = (SignDialog)value);
		builder.CloseComponent();
	}

	protected override void OnInitialized()
	{
		// Each subscription here is removed again in Dispose; without that, the services would
		// keep a reference to this component and keep calling into it after it leaves the page.
		UserService.OnUserChanged += StateHasChanged;
		CommentService.OnCommentsChange += HandleCommentUpdate;
		BiddingService.OnBidsChange += HandleBidsChange;
		ConnectionService.OnIsConnectedChange += ConnectionService_OnIsConnectedChange;
		// The initial state is read straight from the favorite set, without the signed-in check
		// that HandleFavoriteChanged applies.
		isFavorited = FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		FavoritesService.OnChange += HandleFavoriteChanged;
	}

	/// <summary>
	/// Set by the first disconnect and not cleared afterwards, so once a disconnect has been seen,
	/// every later connected notification triggers a re-render.
	/// </summary>
	private bool wasConnectionBroken = false;

	/// <summary>
	/// Re-rendering after a reconnect shows bids that may have changed while the connection was
	/// down.
	/// </summary>
	private void ConnectionService_OnIsConnectedChange()
	{
		if(ConnectionService.IsConnected == false)
		{
			wasConnectionBroken = true;
		}
		
		if(ConnectionService.IsConnected == true && wasConnectionBroken)
		{
			HandleBidsChange();
		}
	}

	public void Dispose()
	{
		UserService.OnUserChanged -= StateHasChanged;
		CommentService.OnCommentsChange -= HandleCommentUpdate;
		BiddingService.OnBidsChange -= HandleBidsChange;
		FavoritesService.OnChange -= HandleFavoriteChanged;
		ConnectionService.OnIsConnectedChange -= ConnectionService_OnIsConnectedChange;
	}


	private void HandleCommentUpdate()
	{
		StateHasChanged();
	}

	/// <summary>
	/// The start events go out before the sign-in check, so they are recorded even when the user
	/// then cancels the sign-in.
	/// </summary>
	private async Task AddToFavoritesAsync()
	{

		MetaPixelService.TrackCustom("InitiateAddToFavorites",
			new
			{
				content_ids = new[] { Listing?.Public.LotNumber.ToString() },
				content_name = Listing?.Public.Title,
				auction_status = Listing?.Public.Auction.Status.ToString(),
				currency = Listing?.Public.Auction.CurrencyCode.ToString(),
				auction_end_time = Listing?.Public.Auction.ActualEndTime,
				highest_bid = Listing?.Public.Cache.HighestBid,
				comment_count = Listing?.Public.Cache.CommentCount,
				bid_count = Listing?.Public.Cache.BidCount,
				external_id = UserService.User?.ExternalId
			});

		GoogleAnalyticsService.Track("add_to_favorites_start",
			new
			{
				page_title = $"{Listing?.Public.Year} {Listing?.Public.BrandName} {Listing?.Public.ModelName} Auction on SelvaVo",
				page_location = NavigationManager.Uri,
				item_ids = new[] { Listing?.Public.LotNumber.ToString() },
				item_name = Listing?.Public.Title,
				auction_status = Listing?.Public.Auction.Status.ToString(),
				currency = Listing?.Public.Auction.CurrencyCode.ToString(),
				auction_end_time = Listing?.Public.Auction.ActualEndTime,
				highest_bid = Listing?.Public.Cache.HighestBid,
				comment_count = Listing?.Public.Cache.CommentCount,
				bid_count = Listing?.Public.Cache.BidCount,
				user_id = UserService.User?.ExternalId
			});
		// ShowAsync is awaited and the user is checked again, so signing in through the dialog
		// continues with the add, while closing it without signing in stops here.
		if (UserService.User == null)
		{
			await _signDialog.ShowAsync();
			if (UserService.User == null) return;
		}

		// The resulting state is read back from the service's favorite set instead of being
		// assumed from the call.
		var result = await FavoritesService.AddListingAsync(Listing.Id);
		isFavorited = FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		// The completion events are sent only when the listing really is in the favorite set and
		// the call reported no exception.
		if (isFavorited && result.Exception == null)
		{
			MetaPixelService.TrackCustom("AddToFavorites",
				new
				{
					content_ids = new[] { Listing.Public.LotNumber.ToString() },
					content_name = Listing?.Public.Title,
					auction_status = Listing?.Public.Auction.Status.ToString(),
					currency = Listing?.Public.Auction.CurrencyCode.ToString(),
					auction_end_time = Listing?.Public.Auction.ActualEndTime,
					highest_bid = Listing?.Public.Cache.HighestBid,
					comment_count = Listing?.Public.Cache.CommentCount,
					bid_count = Listing?.Public.Cache.BidCount,
					external_id = UserService.User?.ExternalId
				});

			GoogleAnalyticsService.Track("add_to_favorites_complete",
				new
				{
					page_title = $"{Listing?.Public.Year} {Listing?.Public.BrandName} {Listing?.Public.ModelName} Auction on SelvaVo",
					page_location = NavigationManager.Uri,
					item_ids = new[] { Listing?.Public.LotNumber.ToString() },
					item_name = Listing?.Public.Title,
					auction_status = Listing?.Public.Auction.Status.ToString(),
					currency = Listing?.Public.Auction.CurrencyCode.ToString(),
					auction_end_time = Listing?.Public.Auction.ActualEndTime,
					highest_bid = Listing?.Public.Cache.HighestBid,
					comment_count = Listing?.Public.Cache.CommentCount,
					bid_count = Listing?.Public.Cache.BidCount,
					user_id = UserService.User?.ExternalId
				});

		}


		// Re-renders even when nothing was added, so the button reflects the re-read isFavorited
		// value.
		StateHasChanged();
	}

	/// <summary>
	/// Mobile devices first try the JavaScript share call; if it returns false, or the device is
	/// not mobile, the share dialog opens instead.
	/// </summary>
	private async Task HandleShareAsync()
	{
		var data = new ShareData()
		{
			title = Listing.Public.Title,
			url = NavManager.Uri
		};

		if (await JSRuntime.InvokeAsync<bool>("Interop.IsMobile"))
		{
			// A true result means the share went through, so the dialog is skipped.
			if (await JSRuntime.InvokeAsync<bool>("Interop.Sharing.Share", data)) return;
		}

		await _shareDialog.ShowAsync();
	}

	/// <summary>
	/// Uses the same sign-in flow as AddToFavoritesAsync but sends no tracking events.
	/// </summary>
	private async Task RemoveFromFavoritesAsync()
	{
		if (UserService.User == null)
		{
			await _signDialog.ShowAsync();
			if (UserService.User == null) return;
		}

		await FavoritesService.RemoveListingAsync(Listing.Id);
		// As with adding, the state comes from the service's set, so a failed removal leaves the
		// Watching button shown.
		isFavorited = FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		StateHasChanged();
	}

	/// <summary>
	/// Handles clicks on the bid badge; the scrolling itself is done by the page's JavaScript
	/// Interop object.
	/// </summary>
	private async Task ScrollToBids()
	{
		await JSRuntime.InvokeVoidAsync("Interop.ScrollToBids");
	}

	/// <summary>
	/// Handles clicks on the comment badge through the same Interop object.
	/// </summary>
	private async Task ScrollToComments()
	{
		await JSRuntime.InvokeVoidAsync("Interop.ScrollToComments");
	}

	/// <summary>
	/// Re-rendering makes BuildRenderTree call GetBids again, which refreshes the bid count and its
	/// label.
	/// </summary>
	private void HandleBidsChange()
	{
		StateHasChanged();
	}

	/// <summary>
	/// Raised by the favorites service, for example when another component changes the favorite set
	/// or the user signs out.
	/// </summary>
	private void HandleFavoriteChanged()
	{
		// An anonymous user is always shown as not watching, even if the favorite set still
		// contains this listing.
		isFavorited = UserService.User == null ? false : FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		StateHasChanged();
	}
}

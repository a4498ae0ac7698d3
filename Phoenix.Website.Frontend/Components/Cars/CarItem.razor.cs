/*
 * Code-behind for a listing card: it displays one auction listing and keeps it current from shared
 * services. On initialization it subscribes to the favorites, bidding, listing-update, timer and
 * user events, and Dispose removes those same handlers. Timer ticks detect when the auction starts
 * and when a pending auction should be over. Tick handling then polls the server until a final
 * state arrives and notifies the parent through the two auction callbacks. Pushed bid and time
 * updates change the held Listing in place and re-render.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Types;
using Phoenix.Website.Shared.Utility;
using ListingUtility = Phoenix.Website.Shared.Utility.ListingUtility;

namespace Phoenix.Website.Frontend.Components.Cars;

public partial class CarItem : ComponentBase, IDisposable
{
	[Parameter] public RenderFragment? ChildContent { get; set; }

	[Parameter] public bool IsCarInfo { get; set; } = true;

	[Parameter] public required ListingDto Listing { get; set; }

	[Parameter] public EventCallback<long> OnAuctionFinish { get; set; }

	[Parameter] public EventCallback<long> OnAuctionLive { get; set; }

	[Parameter] public string? ClassName { get; set; }

	[Parameter] public string SwiperClass { get; set; } = "car-gallery-carousel";

	[Parameter] public string? TestId { get; set; }

	private string SwiperName { get; set; } = "slide";
	private bool HasNextButton { get; set; } = true;

	[Inject]
	private UserService UserService { get; set; } = null!;

	[Inject]
	private FavoritesService FavoritesService { get; set; } = null!;

	[Inject]
	private TimerService TimerService { get; set; } = null!;

	[Inject]
	private BiddingService BiddingService { get; set; } = null!;

	[Inject]
	private Services.IListingService ListingService { get; set; } = null!;

	[Inject]
	private NavigationManager NavigationManager { get; set; } = null!;

	[Inject]
	private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = null!;

	[Inject]
	private MetaPixelService MetaPixelService { get; set; } = null!;

	/// <summary>
	/// Set while the post-end poll is running, so later ticks that still see a pending, elapsed
	/// auction do not start a second poll.
	/// </summary>
	private bool isChecking = false;
	private bool isFavorited;
	/// <summary>
	/// Used to prompt sign-in when an anonymous user clicks the favorite control.
	/// </summary>
	private SignDialog _signDialog = null!;
	/// <summary>
	/// Records that the start time has passed, so OnAuctionLive is raised at most once per
	/// crossing.
	/// </summary>
	private bool wentLive;

	protected override void OnInitialized()
	{
		FavoritesService.OnChange += UpdateFavoriteListing;
		// Anonymous users never see a listing as favorited, even if the service still holds ids.
		isFavorited = UserService.User != null && FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		BiddingService.OnBidsChange += HandleBidReconnect;
		BiddingService.OnAuctionExtend += HandleAuctionExtension;
		ListingService.OnListingUpdate += HandleListingCacheUpdate;
		TimerService.OnTick += HandleTimeTick;
		UserService.OnUserChanged += HandleUserChanged;
	}

	protected override void OnParametersSet()
	{
		// Recomputed whenever parameters change, so a listing that had already started when it
		// arrived does not raise OnAuctionLive.
		wentLive = Listing.Public.Auction.StartTime <= TimerService.Now;
	}

	private void HandleTimeTick()
	{
		if (wentLive == false && Listing.Public.Auction.StartTime <= TimerService.Now)
		{
			wentLive = true;
			OnAuctionLive.InvokeAsync(Listing.Id).AndForget();
			StateHasChanged();
		}

		// Polling starts only when no poll is running, the listing counts as previous at the
		// current time, and the server has not yet settled its status.
		if (!(!isChecking && ListingUtility.IsPrevious(Listing, TimerService.Now) &&
		      Listing.Public.Auction.Status == ListingAuctionStatus.Pending)) return;
		// Runs without awaiting, so the tick handler returns at once.
		HandleAuctionFinishedAsync().AndForget();
	}

	public void Dispose()
	{
		ListingService.OnListingUpdate -= HandleListingCacheUpdate;
		FavoritesService.OnChange -= UpdateFavoriteListing;
		BiddingService.OnBidsChange -= HandleBidReconnect;
		BiddingService.OnAuctionExtend -= HandleAuctionExtension;
		TimerService.OnTick -= HandleTimeTick;
		UserService.OnUserChanged -= HandleUserChanged;
	}

	private void HandleUserChanged()
	{
		UpdateFavoriteListing();
	}

	private async Task HandleAuctionFinishedAsync()
	{
		isChecking = true;
		StateHasChanged();
		do
		{
			// Waits before each request, so the first check comes 3 seconds after the tick that
			// started it.
			await Task.Delay(3000);
			var result = await this.ListingService.GetByAuctionKeyAsync(Listing.AuctionKey, true);
			// On a failed or empty response the loop stops early, but OnAuctionFinish is still
			// raised below.
			if (result.Exception != null || result.Value == null) break;
			// Replaces the parameter object with the fresh copy, so later handlers and the loop
			// condition read the server state.
			Listing = result.Value;
			//Update bidding service here so users see bidding history at end.
			if (Listing.Public.Auction.Status != ListingAuctionStatus.Pending)
				await BiddingService.LoadBidsAsync(Listing.Id);
		} while (Listing.Public.Auction.Status == ListingAuctionStatus.Pending &&
		         Listing.Public.Auction.ActualEndTime - TimerService.Now <= TimeSpan.FromSeconds(10));

		isChecking = false;
		StateHasChanged();
		await OnAuctionFinish.InvokeAsync(Listing.Id);
	}
	
	private void HandleListingCacheUpdate(ListingRtm update)
	{
		// Update messages for every listing arrive here, so messages for other listings are
		// ignored.
		if (update.ListingId != Listing.Id) return;
		
		if (update.HighestBid != null)
		{
			Listing.Public.Cache.HighestBid = (decimal) update.HighestBid;
			// Missing bidder fields are stored as empty strings or zero rather than null.
			Listing.Public.Cache.HighestBidderUsername = update.HighestBidderUsername ?? "";
			Listing.Public.Cache.HighestBidderAvatarPath = update.HighestBidderAvatarPath ?? "";
			Listing.Public.Cache.HighestBidderUserProfileId = update.HighestBidderUserProfileId ?? 0;
		}
		
		// Times are applied only when both start and end are present, so the two are never updated
		// separately.
		if(update.StartTime != null)
			if (update.ActualEndTime != null)
			{
				Listing.Public.Auction.StartTime = (DateTime)update.StartTime!;
				Listing.Public.Auction.ActualEndTime = (DateTime)update.ActualEndTime;
			}

		StateHasChanged();
	}

	private async Task HandleFavoriteClickAsync(bool selected)
	{
        // The start events are sent before the sign-in check, so anonymous clicks are tracked too.
        if(selected)
		{
		    MetaPixelService.TrackCustom("InitiateAddToFavorites", new
		    {
			    content_ids = new string[] { Listing.Public.LotNumber.ToString() },
			    content_name = Listing?.Public.Title,
			    auction_status = Listing?.Public.Auction.Status.ToString(),
			    currency = Listing?.Public.Auction.CurrencyCode.ToString(),
			    end_time = Listing?.Public.Auction.ActualEndTime,
			    highest_bid = Listing?.Public.Cache.HighestBid,
			    comment_count = Listing?.Public.Cache.CommentCount,
			    bid_count = Listing?.Public.Cache.BidCount,
			    external_id = UserService.User?.ExternalId
		    });
            GoogleAnalyticsService.Track("add_to_favorites_start", new
            {
	            page_title = $"{Listing?.Public.Year} {Listing?.Public.BrandName} {Listing?.Public.ModelName} Auction on SelvaVo",
	            page_location = NavigationManager.Uri,
	            content_ids = new string[] { Listing?.Public.LotNumber.ToString() },
	            content_name = Listing?.Public.Title,
	            auction_status = Listing?.Public.Auction.Status.ToString(),
	            currency = Listing?.Public.Auction.CurrencyCode.ToString(),
	            end_time = Listing?.Public.Auction.ActualEndTime,
	            highest_bid = Listing?.Public.Cache.HighestBid,
	            comment_count = Listing?.Public.Cache.CommentCount,
	            bid_count = Listing?.Public.Cache.BidCount,
	            external_id = UserService.User?.ExternalId
            });
		}

        // Anonymous users get the sign-in dialog and the favorite state is left unchanged.
        if (UserService.User == null)
		{
			await _signDialog.ShowAsync();
			return;
		}
		
		// Removal leaves result empty, so only an add can carry an exception that suppresses the
		// completion events.
		Result result = Result.Empty;
		if (selected)
			result = await FavoritesService.AddListingAsync(Listing.Id);
		else
			await FavoritesService.RemoveListingAsync(Listing.Id);

		// Reads the state back from the service instead of trusting the requested value, so a
		// failed add leaves the icon unselected.
		isFavorited = FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		if (isFavorited && result.Exception is null)
		{
            MetaPixelService.TrackCustom("AddToFavorites", new
            {
	            content_ids = new string[] { Listing.Public.LotNumber.ToString() },
	            content_name = Listing?.Public.Title,
	            auction_status = Listing?.Public.Auction.Status.ToString(),
	            currency = Listing?.Public.Auction.CurrencyCode.ToString(),
	            end_time = Listing?.Public.Auction.ActualEndTime,
	            highest_bid = Listing?.Public.Cache.HighestBid,
	            comment_count = Listing?.Public.Cache.CommentCount,
	            bid_count = Listing?.Public.Cache.BidCount,
	            external_id = UserService.User?.ExternalId
            });
            GoogleAnalyticsService.Track("add_to_favorites_complete", new
            {
	            page_title = $"{Listing.Public.Year} {Listing.Public.BrandName} {Listing.Public.ModelName} Auction on SelvaVo",
	            page_location = NavigationManager.Uri,
	            content_ids = new string[] { Listing?.Public.LotNumber.ToString() },
	            content_name = Listing?.Public.Title,
	            auction_status = Listing?.Public.Auction.Status.ToString(),
	            currency = Listing?.Public.Auction.CurrencyCode.ToString(),
	            end_time = Listing?.Public.Auction.ActualEndTime,
	            highest_bid = Listing?.Public.Cache.HighestBid,
	            comment_count = Listing?.Public.Cache.CommentCount,
	            bid_count = Listing?.Public.Cache.BidCount,
	            external_id = UserService.User?.ExternalId
            });
        }
        StateHasChanged();
    }

    private void UpdateFavoriteListing()
	{
		isFavorited = UserService.User != null && FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		StateHasChanged();
	}

	private void HandleBidReconnect()
	{
		// Rebuilds the cached summary from the bids the service holds. Bids of 100 and 250 give
		// HighestBid 250 and BidCount 2.
		var bids = BiddingService.GetBids(Listing.Id);
		// An empty bid list leaves the existing cached values in place instead of zeroing them.
		if (bids.Count == 0) return;

		Listing.Public.Cache.HighestBid = bids.Max(bid => bid.Amount);
		Listing.Public.Cache.BidCount = bids.Count;

		StateHasChanged();
	}

	private void HandleAuctionExtension(AuctionExtensionUpdate update)
	{
		if (update.ListingId != Listing.Id) return;

		// Only the end time moves; the start time and status are left for the tick and poll logic
		// above.
		Listing.Public.Auction.ActualEndTime = update.ActualEndTime;
		StateHasChanged();
	}
}

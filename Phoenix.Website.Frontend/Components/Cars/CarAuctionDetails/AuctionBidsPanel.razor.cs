/*
 * Keeps an auction's bid panel in step with several live services. It subscribes to timer, user,
 * listing, bidding, connection and favorites events on initialization and detaches the same six
 * handlers in Dispose. Bids are read from BiddingService into a local list. The first three are
 * copied into fields, and the first is written back into the listing's cached highest-bid summary.
 * Listing updates and reconnects start a background reload, and timer ticks mark the panel
 * inactive once the auction's end time passes.
 */
using System.Web;
using  Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Modals;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Utility;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Types;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Utility;
using TimeUtility = Phoenix.Base.Shared.Utility.TimeUtility;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public partial class AuctionBidsPanel : ComponentBase, IDisposable
{
    [Parameter]
    public string? ClassName { get; set; }

    [Parameter]
    public EventCallback OnAddToWatchlistClicked { get; set; }

    [Parameter]
    public ListingDto Listing { get; set; } = null!;

    [Parameter]
    public string TestId { get; set; } = null!;

    [Parameter]
    public PublicUserDto Seller { get; set; } = new();

    [Parameter]
    public int HighestBidderImageCount { get; set; } = 1;

    [Parameter]
    public bool IsChecking { get; set; }

    [Inject]
    IListingService ListingService { get; set; } = null!;

    [Inject]
    TimerService TimerService { get; set; } = null!;

    [Inject]
    UserService UserService { get; set; } = null!;

    [Inject]
    BiddingService BiddingService { get; set; } = null!;

    [Inject]
    AlertService AlertService { get; set; } = null!;

    [Inject]
    CardService CardService { get; set; } = null!;

    [Inject]
    protected IJSRuntime JSRuntime { get; set; } = null!;

    [Inject]
    IConnectionService ConnectionService { get; set; } = null!;

    [Inject]
    protected FavoritesService FavoritesService { get; set; } = null!;

    /// <summary>
    /// Index 0 is taken as the winning bid, so this list is read as highest first.
    /// </summary>
    List<BidDto> bids { get; set; } = [];
    private bool isComingSoon { get; set; }
    private bool isLive { get; set; }
    private bool isActive { get; set; } = true;
    private bool isNoReserve = true;
    private bool isUserHighestBidder;

    private BidDto winningBid = new();
    private BidDto firstOldBid = new();
    private BidDto lastOldBid = new();
    private bool IsOpen { get; set; }

    protected override void OnInitialized()
    {
        TimerService.OnTick += HandleTick;
        UserService.OnUserChanged += StateHasChanged;
        ListingService.OnListingUpdate += ListingService_OnListingUpdate;
        BiddingService.OnBidsChange += BiddingService_OnBidsChange;
        ConnectionService.OnIsConnectedChange += ConnectionService_OnIsConnectedChange;
        FavoritesService.OnChange += HandleFavoriteChanged;
        // Coming-soon is decided once here, and every bid handler returns early while it is true.
        isComingSoon = ListingUtility.IsComingSoon(Listing, TimerService.Now);
        isLive = ListingUtility.IsLive(Listing, TimerService.Now);
        // Loads the initial bids through the same path used for later bid-change events.
        BiddingService_OnBidsChange();
    }

    protected override void OnParametersSet()
    {
        var wasActive = isActive;
        // For example, with an end time of 12:00 and a current time of 11:59, the auction counts
        // as active.
        isActive = Listing.Public.Auction.ActualEndTime > TimerService.Now;
        isNoReserve = !Listing.Public.Auction.HasReservePrice;

        // Bids are re-read only when the active state flips, not on every parameter update.
        if (wasActive != isActive)
        {
            BiddingService_OnBidsChange();
        }
    }

    public void Dispose()
    {
        ListingService.OnListingUpdate -= ListingService_OnListingUpdate;
        FavoritesService.OnChange -= HandleFavoriteChanged;
        TimerService.OnTick -= HandleTick;
        UserService.OnUserChanged -= StateHasChanged;
        ConnectionService.OnIsConnectedChange -= ConnectionService_OnIsConnectedChange;
        BiddingService.OnBidsChange -= BiddingService_OnBidsChange;
    }

    private async Task BidHistoryModalShowAsync()
    {
        await _bidHistoryModal.ShowAsync();
    }

    private bool isBusy;
    private ElementReference _element = new();
    private BidHistoryModal _bidHistoryModal = null!;

    private void BiddingService_OnBidsChange()
    {
        if (isComingSoon)
        {
            return;
        }

        // The busy flag is set and a render is requested before the read, so the render can
        // reflect the busy state.
        isBusy = true;
        StateHasChanged();
        bids = BiddingService.GetBids(Listing.Id);
        isBusy = false;
        if (bids.Count > 0)
        {
            winningBid = bids[0];
            // Writes into the cache of the Listing object passed in as a parameter, so other
            // holders of that same object see the new highest bid and count.
            Listing.Public.Cache.HighestBid = winningBid.Amount;
            Listing.Public.Cache.BidCount = bids.Count;
            Listing.Public.Cache.HighestBidderUsername = winningBid.Username;
            Listing.Public.Cache.HighestBidderAvatarPath = winningBid.ProfileImage;
        }

        // For example, with two bids only firstOldBid is assigned and lastOldBid keeps its current
        // value.
        if (bids.Count > 1)
        {
            firstOldBid = bids[1];
        }

        if (bids.Count > 2)
        {
            lastOldBid = bids[2];
        }

        StateHasChanged();
    }

    /// <summary>
    /// Latched on a disconnect so that only a reconnect after a drop triggers a reload.
    /// </summary>
    private bool wasConnectionBroken = false;

    private void ConnectionService_OnIsConnectedChange()
    {
        if (ConnectionService.IsConnected == false)
        {
            wasConnectionBroken = true;
        }

        if (ConnectionService.IsConnected == true && wasConnectionBroken)
        {
            // load bids if connection was broken and is now established
            if (isComingSoon)
            {
                return;
            }

            // The reload is not awaited, so the next call reads whatever BiddingService holds at
            // that moment.
            BiddingService.LoadBidsAsync(Listing.Id).AndForget();
            BiddingService_OnBidsChange();
        }
    }

    private void ListingService_OnListingUpdate(ListingRtm update)
    {
        // Updates for other listings are ignored.
        if (update.ListingId != Listing.Id)
        {
            return;
        }

        BiddingService.LoadBidsAsync(Listing.Id).AndForget();
    }

    private int maxVisibleBidsCount = 3;

    private void HandleTick()
    {
        // The isActive check lets FinalizeAuction run once per active-to-ended transition, not on
        // every tick after the end.
        if (isActive && (TimerService.Now >= Listing.Public.Auction.ActualEndTime))
        {
            FinalizeAuction();
        }
    }

    private void FinalizeAuction()
    {
        isActive = false;
        StateHasChanged();
    }

    private void OnFullDescription()
    {
        IsOpen = !IsOpen;
    }

    private void HandleFavoriteChanged()
    {
        // Skips the re-render when no listing is set.
        if (Listing == null)
        {
            return;
        }

        StateHasChanged();
    }
}

/*
 * Caches bids per listing ID as fetched through BidClient and raises OnBidsChange each time a
 * listing's list is replaced; placing a bid posts it and then reloads that listing. GetBids,
 * GetApplicableBidBand and IsUserHighestBidder read only this cache, so they see nothing for a
 * listing until LoadBidsAsync has succeeded for it. End-time updates pushed over the connection
 * service are forwarded unchanged to OnAuctionExtend.
 */
namespace Phoenix.Website.Frontend.Services;

using Clients;
using Phoenix.Common.Results;
using Microsoft.Extensions.Logging;
using Shared.Dtos.Bidding;

public delegate void AuctionEndTimeUpdateDelegate(AuctionExtensionUpdate updated);

public delegate void BidsReloadedDelegate();

/// <summary>
/// Keeps track of all bids so far for all of the site's listings. Also provides access to the price bands and bid calculations for bind listings.
/// </summary>
public class BiddingService : IDisposable
{
    private long lastUsedListingId;
    
    protected ILogger<BiddingService> Logger { get; }
    protected BidClient BidClient { get; }
    protected IConnectionService ConnectionService { get; }
    
    // Map<Listing ID, List<Bid>>
    private readonly Dictionary<long, List<BidDto>> _bids = new();

    public BiddingService(ILogger<BiddingService> logger, BidClient bidClient, IConnectionService connectionService)
    {
        BidClient = bidClient;
        Logger = logger;
        ConnectionService = connectionService;
        // Subscribed once at construction; updates for every listing reach OnAuctionExtend, so
        // handlers must filter by ListingId themselves.
        ConnectionService.On<AuctionExtensionUpdate>("OnAuctionEndTimeUpdated",
            (update) => { OnAuctionExtend?.Invoke(update); });
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Indicates whenever the contents of the bids cache have changed.
    /// </summary>
    public event BidsReloadedDelegate? OnBidsChange;

    public event AuctionEndTimeUpdateDelegate? OnAuctionExtend;

    /// <summary>
    /// On failure the exception is logged and returned and any earlier cache entry stays; on
    /// success a null value is stored as an empty list.
    /// </summary>
    public async Task<Result> LoadBidsAsync(long listingId)
    {
        var result = await BidClient.GetAllBidsAsync(listingId);
        if (result.Exception != null)
        {
            Logger.LogError("Failed to load bids due to exception:\n{Exception}", result.Exception);
            return result.Exception;
        }

        _bids[listingId] = result.Value ?? new List<BidDto>();
        lastUsedListingId = listingId;
        if (_bids[listingId].Count > 0)
        {
            // Reverses the fetched order in place before subscribers are notified.
            _bids[listingId].Reverse();
        }

        OnBidsChange?.Invoke();
        return Result.Empty;
    }

    /// <summary>
    /// Returns the cached list itself, so a caller's edits change the cache; an unloaded listing
    /// gets a fresh empty list that is not stored.
    /// </summary>
    public List<BidDto> GetBids(long listingId)
    {
        if (!_bids.TryGetValue(listingId, out var bids))
        {
            return new List<BidDto>();
        }

        lastUsedListingId = listingId;
        return bids;
    }
    
    /// <summary>
    /// Plain bid: zero increment and max bid, reserve jump off.
    /// </summary>
    public Task<Result<CreateBidActionResponseDto>> AddBidAsync(long listingId, decimal amount, string transactionId = "") => 
        AddBidAsync(listingId, amount, 0.0M, 0.0M, false, transactionId);

    public async Task<Result<CreateBidActionResponseDto>> AddBidAsync(long listingId, decimal amount, decimal increment, decimal maxBid,
        bool allowReserveJump, string transactionId = "")
    {
        var bidAction = new BidActionDto
        {
            Amount = amount,
            ListingId = listingId,
            MaxAmount = maxBid,
            Increment = increment,
            AllowReserveJump = allowReserveJump,
            TransactionId = transactionId
        };
        
        var result = await BidClient.AddBidAsync(bidAction);
        if (result.Exception != null)
        {
            return result.Exception;
        }

        // The reload's result is ignored, so a failed reload still returns the successful bid
        // response.
        await LoadBidsAsync(listingId);
        return result;
    }

    public async Task<Result> SendHoldFailureNotification(BidHoldFailedDto dto)
    {
        await BidClient.SendHoldFailureNotificationAsync(dto);
        return Result.Empty;
    }

    /// <summary>
    /// No cache entry gives a default band and an empty list gives the lowest-threshold band.
    /// Otherwise the last band in list order whose threshold is at or below the top cached bid
    /// wins, so bands must be sorted ascending: thresholds 0, 1000, 5000 with a top bid of 2500
    /// give the 1000 band.
    /// </summary>
    public BidBandDto GetApplicableBidBand(long listingId, List<BidBandDto> bidBands)
    {
        if (_bids.ContainsKey(listingId))
        {
            if (_bids[listingId].Count == 0)
            {
                return bidBands.MinBy(b => b.MinimumThreshold) ?? new BidBandDto();
            }

            var highestBidAmount = _bids[listingId].Max(b => b.Amount);
            return bidBands.LastOrDefault(bb => bb.MinimumThreshold <= highestBidAmount) ?? new BidBandDto();
        }

        return new BidBandDto();
    }

    public bool IsUserHighestBidder(string username, long listingId)
    {
        if (!_bids.ContainsKey(listingId) || string.IsNullOrEmpty(username))
        {
            return false;
        }
        
        // MaxBy keeps the first of tied amounts, so with equal top bids the earlier one in cached
        // order decides.
        var highestBid = _bids[listingId].MaxBy(b => b.Amount);

        if (highestBid == null)
        {
            return false;
        }
        
        return highestBid.Username == username;
    }
}

public class AuctionExtensionUpdate
{
    public long ListingId { get; set; }
    public DateTime ActualEndTime { get; set; }
}

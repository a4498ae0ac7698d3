using System.Net.Http.Json;
using System.Web;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Common.Results;
using Phoenix.Website.Backend;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Tests.SiteServices;

public class BiddingServiceTests : ServiceTest
{
    private const long Listing = 1001;
    private readonly BidEndpoints backend = new();
    private static readonly List<BidBandDto> Bands =
        [new() { MinimumThreshold = 0, MinimumIncrement = 100 }, new() { MinimumThreshold = 2000, MinimumIncrement = 250 }, new() { MinimumThreshold = 10000, MinimumIncrement = 500 }];

    public BiddingServiceTests()
    {
        backend.InnerHandler = new HttpClientHandler();
        Services.AddScoped(_ => new HttpClient(backend) { BaseAddress = Origin });
    }

    [Fact]
    public async Task Bids_are_kept_newest_first_and_the_band_and_leader_follow_the_highest_bid()
    {
        var bidding = Get<BiddingService>();
        Assert.Equal(0, bidding.GetApplicableBidBand(Listing, Bands).MinimumIncrement); // nothing loaded for it yet
        backend.Bids.AddRange([Bid("ann", 1500), Bid("bo", 5000), Bid("ann", 4000)]);

        Assert.Null((await bidding.LoadBidsAsync(Listing)).Exception);

        Assert.Equal([4000m, 5000m, 1500m], bidding.GetBids(Listing).Select(b => b.Amount));
        Assert.Equal(250, bidding.GetApplicableBidBand(Listing, Bands).MinimumIncrement);
        Assert.True(bidding.IsUserHighestBidder("bo", Listing));
        Assert.False(bidding.IsUserHighestBidder("ann", Listing));
        Assert.False(bidding.IsUserHighestBidder("bo", 1002));

        backend.Bids.Clear();
        await bidding.LoadBidsAsync(Listing);
        Assert.Equal(100, bidding.GetApplicableBidBand(Listing, Bands).MinimumIncrement); // no bids: the lowest band
    }

    [Fact]
    public async Task A_bid_goes_out_with_its_terms_and_the_bids_reload_but_a_refused_one_changes_nothing()
    {
        var bidding = Get<BiddingService>();
        var reloads = 0;
        bidding.OnBidsChange += () => reloads++;

        var result = await bidding.AddBidAsync(Listing, 12000, 500, 15000, true, "tx-1");

        Assert.Null(result.Exception);
        var sent = Assert.Single(backend.Received);
        Assert.Equal((Listing, 12000m, 500m, 15000m, true, "tx-1"), (sent.ListingId, sent.Amount, sent.Increment, sent.MaxAmount, sent.AllowReserveJump, sent.TransactionId));
        Assert.Equal(1, reloads);
        Assert.True(bidding.IsUserHighestBidder("ann", Listing));
        Assert.Equal(500, bidding.GetApplicableBidBand(Listing, Bands).MinimumIncrement);

        backend.Refusal = new BidTooLowException();
        result = await bidding.AddBidAsync(Listing, 100);

        Assert.IsType<BidTooLowException>(result.Exception);
        Assert.Equal((0m, 0m, false), (backend.Received[1].Increment, backend.Received[1].MaxAmount, backend.Received[1].AllowReserveJump));
        Assert.Equal(1, reloads);
        Assert.Single(bidding.GetBids(Listing));
    }

    [Fact]
    public async Task An_auction_extension_pushed_by_the_hub_reaches_the_listeners()
    {
        var bidding = Get<BiddingService>();
        AuctionExtensionUpdate? extended = null;
        bidding.OnAuctionExtend += update => extended = update;
        var end = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);

        await PushUntilAsync("OnAuctionEndTimeUpdated", new AuctionExtensionUpdate { ListingId = Listing, ActualEndTime = end }, () => extended != null);

        Assert.Equal((Listing, end), (extended!.ListingId, extended.ActualEndTime));
    }

    private static BidDto Bid(string username, decimal amount) => new() { ListingId = Listing, Username = username, Amount = amount };

    /// <summary>
    /// Stands in for the backend's bid endpoints (api/v1/Bid/*), which the backend stand-in does not serve: keeps the bids
    /// posted to it (oldest first) and answers in the backend's JSON; every other call goes through to the stand-in.
    /// </summary>
    private class BidEndpoints : DelegatingHandler
    {
        public List<BidDto> Bids { get; } = [];
        public List<BidActionDto> Received { get; } = [];
        public Exception? Refusal { get; set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            switch (request.RequestUri!.AbsolutePath)
            {
                case "/api/v1/Bid/GetAllBids":
                    var listingId = long.Parse(HttpUtility.ParseQueryString(request.RequestUri.Query)["listingId"]!);
                    return Reply(new Result<List<BidDto>>(Bids.Where(b => b.ListingId == listingId).ToList()));
                case "/api/v1/Bid/AddBid":
                    var action = (await request.Content!.ReadFromJsonAsync<BidActionDto>(cancellationToken))!;
                    Received.Add(action);
                    if (Refusal != null)
                        return Reply(new Result<CreateBidActionResponseDto>(Refusal));
                    Bids.Add(new BidDto { ListingId = action.ListingId, Username = "ann", Amount = action.Amount, Increment = action.Increment, MaxAmount = action.MaxAmount });
                    return Reply(new Result<CreateBidActionResponseDto>(new CreateBidActionResponseDto { TransactionId = action.TransactionId }));
                default:
                    return await base.SendAsync(request, cancellationToken);
            }
        }

        private static HttpResponseMessage Reply(object result) => new() { Content = JsonContent.Create(result, result.GetType(), options: BackendJson.Options) };
    }
}

/*
 * Exercises BiddingService through the client's services against a backend whose clock is stopped.
 * Loading bids for listing 1001 orders them newest first and selects the bid band from the highest
 * amount. An accepted bid is recorded with all its terms, raises OnBidsChange once and reloads the
 * bids, while a refused one leaves the count and the event untouched. A hub push of
 * OnAuctionEndTimeUpdated reaches the OnAuctionExtend listeners.
 */
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Tests.SiteServices;

public class BiddingServiceTests : ServiceTest
{
    private const long Listing = 1001; // live; seeded bids up to ann's 62,500, dan's 61,000 before it
    /// <summary>
    /// The band list comes from listing 1001 and is also passed for the other listings.
    /// </summary>
    private List<BidBandDto> Bands => Store.FindListing(Listing)!.Public.Auction.BidBands;

    [Fact]
    public async Task Bids_are_kept_newest_first_and_the_band_and_leader_follow_the_highest_bid()
    {
        var bidding = Get<BiddingService>();
        // Before LoadBidsAsync the service holds no bids for the listing and reports an increment
        // of 0.
        Assert.Equal(0, bidding.GetApplicableBidBand(Listing, Bands).MinimumIncrement); // nothing loaded for it yet

        Assert.Null((await bidding.LoadBidsAsync(Listing)).Exception);

        var bids = bidding.GetBids(Listing);
        // Newest first: the highest bid of 62,500 comes first and the earliest, 40,000, comes
        // last.
        Assert.Equal((62500m, 40000m), (bids[0].Amount, bids[^1].Amount));
        Assert.Equal(500, bidding.GetApplicableBidBand(Listing, Bands).MinimumIncrement); // the band from 50,000
        Assert.True(bidding.IsUserHighestBidder("ann", Listing));
        Assert.False(bidding.IsUserHighestBidder("dan", Listing));
        Assert.False(bidding.IsUserHighestBidder("ann", 1002)); // not loaded

        await bidding.LoadBidsAsync(1004); // coming soon: no bids
        // With no bids, the lowest band applies, with an increment of 100.
        Assert.Equal(100, bidding.GetApplicableBidBand(1004, Bands).MinimumIncrement); // the lowest band
    }

    [Fact]
    public async Task A_bid_goes_out_with_its_terms_and_the_bids_reload_but_a_refused_one_changes_nothing()
    {
        Store.AuthorizeHolds = true;
        var bidding = Get<BiddingService>();
        Assert.Null((await Get<UserService>().SignInAsync(new SignInDto { Email = "dan@example.com", Password = "Bidder456!" })).Exception);
        var reloads = 0;
        bidding.OnBidsChange += () => reloads++;

        // Amount 63,000, increment 500, maximum 70,000 and allowing a reserve jump, all checked on
        // the recorded BidActions entry.
        var result = await bidding.AddBidAsync(Listing, 63000, 500, 70000, true);

        Assert.Null(result.Exception);
        var sent = Store.BidActions.Single();
        Assert.Equal((63000m, 500m, 70000m, true), (sent.Amount, sent.Increment, sent.MaxAmount, sent.AllowReserveJump));
        // An accepted bid triggers exactly one reload.
        Assert.Equal(1, reloads);
        Assert.Equal(63000, bidding.GetBids(Listing)[0].Amount);
        Assert.True(bidding.IsUserHighestBidder("dan", Listing));

        result = await bidding.AddBidAsync(Listing, 63100); // the next valid amount is 63,500

        Assert.IsType<BidTooLowException>(result.Exception);
        Assert.Equal(1, reloads);
        // The list still has 8 bids after the refused one, the same count as after the accepted
        // bid.
        Assert.Equal(8, bidding.GetBids(Listing).Count);
    }

    [Fact]
    public async Task An_auction_extension_pushed_by_the_hub_reaches_the_listeners()
    {
        var bidding = Get<BiddingService>();
        AuctionExtensionUpdate? extended = null;
        bidding.OnAuctionExtend += update => extended = update;
        var end = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);

        // Pushed again until the handler runs, since the client's hub connection may still be
        // starting.
        await PushUntilAsync("OnAuctionEndTimeUpdated", new AuctionExtensionUpdate { ListingId = Listing, ActualEndTime = end }, () => extended != null);

        Assert.Equal((Listing, end), (extended!.ListingId, extended.ActualEndTime));
    }
}

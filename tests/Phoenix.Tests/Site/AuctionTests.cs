/*
 * Renders a listing's page the way routing would: AuctionDetailsPage inside AuctionPageLayout, so
 * dialogs the page opens appear in the layout's outlet. OpenListing builds that body by hand from
 * whichever of key, lot number and slug a test gives. The tests drive viewing, owner approval,
 * bidding and inquiries, then check the markup, recorded JS interop calls and the Store. One test
 * also joins the listing's room on the SignalR hub as a second viewer to see the update that the
 * bid pushes out.
 */
using System.Text.RegularExpressions;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
using Phoenix.Website.Frontend.Pages;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Tests.Site;

/// <summary>A listing's page as the router shows it: AuctionDetailsPage in AuctionPageLayout, whose outlet shows its dialogs.</summary>
public abstract class AuctionPageTest : SiteTest
{
    /// <summary>
    /// An empty key, zero lot number or empty slug means that value is not given, so a test opens a
    /// listing either by lot number and slug or by key alone.
    /// </summary>
    protected IRenderedComponent<AuctionPageLayout> OpenListing(string auctionKey = "", int lotNumber = 0, string slug = "") =>
        Render<AuctionPageLayout>(p => p.Add(l => l.Body, (RenderFragment)(b =>
        {
            // Component parameters are added by hand with fixed sequence numbers 0 to 3, as a
            // compiled Razor body would add them.
            b.OpenComponent<AuctionDetailsPage>(0);
            b.AddComponentParameter(1, nameof(AuctionDetailsPage.AuctionKey), auctionKey);
            b.AddComponentParameter(2, nameof(AuctionDetailsPage.LotNumber), lotNumber);
            b.AddComponentParameter(3, nameof(AuctionDetailsPage.Slug), slug);
            b.CloseComponent();
        })));

    /// <summary>
    /// Asserts that the sign-in succeeded, so a later failure cannot be blamed on a session that
    /// never started.
    /// </summary>
    protected async Task SignInAsync(string email, string password) =>
        Assert.Null((await Services.GetRequiredService<UserService>().SignInAsync(new SignInDto { Email = email, Password = password })).Exception);

    /// <summary>
    /// A synchronous wait for text anywhere in the layout's markup, dialogs included.
    /// </summary>
    protected static void WaitFor(IRenderedComponent<AuctionPageLayout> page, string text) =>
        page.WaitForAssertion(() => Assert.Contains(text, page.Markup), TimeSpan.FromSeconds(10));
}

public class AuctionDetailsTests : AuctionPageTest
{
    [Fact]
    public void A_listing_opens_by_lot_number_and_slug_and_by_auction_key_with_its_data_gallery_and_live_view_count()
    {
        var page = OpenListing(lotNumber: 101, slug: "1967-jaguar-e-type-series-1");

        WaitFor(page, "Opalescent Silver Blue over Dark Blue");
        Assert.Contains("Technical Data", page.Markup);
        Assert.Contains("A matching-numbers roadster, restored in 2019.", page.Markup);
        page.WaitForAssertion(() =>
        {
            // The third argument of the gallery's initialise call is its slide list; this listing
            // has four slides.
            var gallery = JSInterop.Invocations["Interop.LightGallery.Initialize"].Single();
            Assert.Equal(4, ((IEnumerable<LightGallerySlide>)gallery.Arguments[2]!).Count());
        });
        // joining the listing's room counts the visit, and the count comes back to the page
        page.WaitForAssertion(() => Assert.Matches(@"Auction views:\s*</span>\s*1\b", page.Markup), TimeSpan.FromSeconds(10));
        // The Store's cached view count confirms that the hub join recorded the visit on the
        // backend.
        Assert.Equal(1, Store.FindListing(1001)!.Public.Cache.ViewCount);

        var byKey = OpenListing(auctionKey: "auc-1002");
        WaitFor(byKey, "Grand Prix White over Black");
        Assert.Contains("Porsche", byKey.Find("[data-testid=auction-title]").TextContent);
    }

    [Fact]
    public async Task The_owner_approves_the_listing_in_review_and_the_page_shows_it_approved()
    {
        // Signs in the listing's owner, whose user id (2) the review below records.
        await SignInAsync("bo@example.com", "Seller123!");
        var page = OpenListing(auctionKey: "auc-1012");
        WaitFor(page, "the listing is only visible for you");

        // The button has no test id, so it is found by its text; Single fails if there is more
        // than one.
        page.FindAll("button").Single(b => b.TextContent.Contains("Approve listing")).Click();

        WaitFor(page, "You have approved this listing.");
        Assert.Equal(ListingPreparationStatus.Approved, Store.FindListing(1012)!.Catalog.PreparationStatus);
        // Exactly one review is stored, for this listing and owner, and it is approved.
        Assert.Equal((1012L, 2L, true), Store.Reviews.Select(r => (r.ListingId, r.UserId, r.IsApproved)).Single());
    }
}

public class BiddingTests : AuctionPageTest
{
    /// <summary>
    /// The second place-a-bid button is scoped to the bid dialog because the page shows a button
    /// with the same test id.
    /// </summary>
    private static void PlaceBid(IRenderedComponent<AuctionPageLayout> page, string amount)
    {
        page.WaitForElement("[data-testid=place-a-bid-button]", TimeSpan.FromSeconds(10)).Click();
        page.WaitForElement("[data-testid=bid-input-wrapper] input").Input(amount);
        page.Find("[data-testid=checkbox-for-terms] input").Input(true);
        page.Find("[data-testid=bid-dialog] [data-testid=place-a-bid-button]").Click();
    }

    [Fact]
    public async Task A_verified_bidders_bid_raises_the_price_on_the_page_and_reaches_the_other_viewers_of_the_listing()
    {
        // A separate hub client plays another person viewing the listing.
        await using var viewer = new HubConnectionBuilder().WithUrl(new Uri(Origin, "hub")).Build();
        var updates = new List<ListingRtm>();
        // The handler runs on the connection's threads, hence the lock around the list.
        viewer.On<ListingRtm>("OnListingUpdateReceived", update => { lock (updates) updates.Add(update); });
        await viewer.StartAsync();
        // The room is joined before the bid so the update cannot be sent before this viewer
        // listens.
        await viewer.InvokeAsync("SetListingRoomAsync", 1001L);
        // The card hold succeeds here; the declined test leaves this unset and its hold is
        // declined.
        Store.AuthorizeHolds = true;
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenListing(lotNumber: 101, slug: "1967-jaguar-e-type-series-1");
        // The listing starts with seven bids, so eight after a successful bid.
        WaitFor(page, "View all 7 bids");

        PlaceBid(page, "63000");
        page.WaitForElement("[data-testid=confirm-button]").Click();

        page.WaitForElement("[data-testid=bid-successful]", TimeSpan.FromSeconds(10));
        WaitFor(page, "View all 8 bids");
        Assert.Contains("63,000", page.Find("[data-testid=bid-history-list-wrapper]").TextContent);
        var listing = Store.FindListing(1001)!;
        // The highest bid, bidder username and bid count are all updated in the Store's cache.
        Assert.Equal((63000m, "ann", 8), (listing.Public.Cache.HighestBid, listing.Public.Cache.HighestBidderUsername, listing.Public.Cache.BidCount));
        page.WaitForAssertion(() => Assert.Contains(updates.ToList(), u => u.ListingId == 1001 && u.HighestBid == 63000m && u.HighestBidderUsername == "ann"));
        // The page plays the bid sound through interop, and the request below checks that the file
        // is served as WAV.
        Assert.Contains(JSInterop.Invocations["Interop.Audio.Play"], i => (string)i.Arguments[0]! == "/Assets/Audio/bid-ring.wav");
        using var sound = await new HttpClient { BaseAddress = Origin }.GetAsync("/Assets/Audio/bid-ring.wav"); // a silent placeholder
        Assert.Equal("audio/wav", sound.EnsureSuccessStatusCode().Content.Headers.ContentType!.MediaType);
    }

    [Fact]
    public async Task A_bid_below_the_next_valid_amount_is_refused_with_its_message()
    {
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenListing(lotNumber: 101, slug: "1967-jaguar-e-type-series-1");
        WaitFor(page, "View all 7 bids");

        // Refused before any confirm step: the check against the next valid amount happens while
        // placing the bid.
        PlaceBid(page, "62800"); // the highest bid is 62,500 and its band's increment 500

        WaitFor(page, "Amount must be at least 63,000");
        Assert.Empty(page.FindAll("[data-testid=confirm-button]"));
        // The highest bid in the Store is unchanged.
        Assert.Equal(62500m, Store.FindListing(1001)!.Public.Cache.HighestBid);
    }

    [Fact]
    public async Task A_person_who_is_not_a_verified_bidder_is_sent_to_the_sign_in_steps()
    {
        await SignInAsync("cy@example.com", "Newbie123!"); // signed up, e-mail not verified, no card
        var page = OpenListing(lotNumber: 101, slug: "1967-jaguar-e-type-series-1");

        page.WaitForElement("[data-testid=place-a-bid-button]", TimeSpan.FromSeconds(10)).Click();

        // The bid button opens the sign dialog at its verify step instead of the bid dialog.
        page.WaitForElement("[data-testid=sign-dialog] [data-testid=please-verify-h2-title]");
        Assert.Empty(page.FindAll("[data-testid=bid-dialog]"));
    }

    [Fact]
    public async Task A_bid_whose_card_hold_is_declined_is_not_placed_and_the_failure_is_reported()
    {
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenListing(lotNumber: 101, slug: "1967-jaguar-e-type-series-1");
        WaitFor(page, "View all 7 bids");

        PlaceBid(page, "63000");
        page.WaitForElement("[data-testid=confirm-button]").Click();

        WaitFor(page, "Your card was declined: the hold on it could not be placed.");
        // Exactly one hold failure is recorded, for user 1 on listing 1001 at the bid amount.
        page.WaitForAssertion(() => Assert.Equal((1L, 1001L, 63000m), Store.HoldFailures.Select(f => (f.UserId, f.ListingId, f.Amount)).Single()));
        // No bid action was stored, and the cached price and count keep their starting values.
        Assert.Empty(Store.BidActions);
        Assert.Equal((62500m, 7), (Store.FindListing(1001)!.Public.Cache.HighestBid, Store.FindListing(1001)!.Public.Cache.BidCount));
    }

    [Fact]
    public async Task A_bid_whose_card_hold_fails_3D_Secure_is_not_placed_and_the_failure_is_reported()
    {
        Store.RequireThreeDSecure = true;
        const string refusal = "We are unable to authenticate your payment method.";
        // The predicate matches any arguments, so every 3D Secure call returns this failure.
        JSInterop.Setup<PaymentResultDto>("Interop.Stripe.ThreeDomainsAuthentication", _ => true)
            .SetResult(new PaymentResultDto { Success = false, ErrorMessage = refusal, PaymentIntentStatus = "requires_payment_method" });
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenListing(lotNumber: 101, slug: "1967-jaguar-e-type-series-1");
        WaitFor(page, "View all 7 bids");

        PlaceBid(page, "63000");
        page.WaitForElement("[data-testid=confirm-button]").Click();

        // The page shows the error message that the 3D Secure call returned.
        WaitFor(page, refusal);
        page.WaitForAssertion(() => Assert.Equal((1L, 1001L, 63000m), Store.HoldFailures.Select(f => (f.UserId, f.ListingId, f.Amount)).Single()));
        Assert.Equal((62500m, 7), (Store.FindListing(1001)!.Public.Cache.HighestBid, Store.FindListing(1001)!.Public.Cache.BidCount));
    }

    [Fact]
    public async Task An_inquiry_about_an_available_now_car_reaches_the_specialists()
    {
        await SignInAsync("ann@example.com", "Bidder123!");
        // Lot 109 is the listing offered for sale now, so it shows an inquire button instead of
        // bidding.
        var page = OpenListing(lotNumber: 109, slug: "1966-land-rover-series-iia");

        page.WaitForElement("[data-testid=inquire-button]", TimeSpan.FromSeconds(10)).Click();
        page.WaitForElement(".modal textarea").Input("Is it still available?");
        // The send button has no test id; it is found by its class inside the modal.
        page.Find(".modal button.mt-4").Click();

        page.WaitForAssertion(() => Assert.Equal((1009L, 1L, 0L, "Is it still available?"),
            Store.Messages.Select(m => (m.ListingId, m.FromUserId, m.ToUserId, m.Text)).Single()));
        // The modal closes after sending.
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".modal")));
    }
}

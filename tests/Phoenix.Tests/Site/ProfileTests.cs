/*
 * Drives the profile pages through bUnit against the test store's data. Each test signs in through
 * UserService and renders a page inside ProfileLayout with OpenProfilePage. It then waits on the
 * markup with WaitForAssertion, because lists and counts load after the first render. A click that
 * only changes the address is followed by polling NavigationManager.Uri in ArriveAtAsync. Where
 * that address should show a different page state, the test renders the page again with the route
 * values the router would pass, then checks tab counts, sort orders and store state.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Pages;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Tests.Site;

/// <summary>The profile pages, as the router shows them: the page in ProfileLayout; a person's public profile.</summary>
public class ProfileTests : SiteTest
{
    /// <summary>
    /// Upper bound for each asynchronous wait here: WaitForAssertion retries until it passes or
    /// this span elapses, and ArriveAtAsync uses it as its deadline.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Asserts that sign-in returned no exception, so the steps after it run as that signed-in
    /// user; failure is reported through the result's Exception rather than thrown.
    /// </summary>
    private async Task SignInAsync(string email, string password) =>
        Assert.Null((await Services.GetRequiredService<UserService>().SignInAsync(new SignInDto { Email = email, Password = password })).Exception);

    /// <summary>
    /// Renders ProfileLayout with TPage as its Body, so the layout's summary links render alongside
    /// the page; each name/value pair becomes a component parameter, which is how tests give the
    /// page values such as LotNumber and Slug.
    /// </summary>
    private IRenderedComponent<ProfileLayout> OpenProfilePage<TPage>(params (string Name, object Value)[] parameters) where TPage : IComponent =>
        Render<ProfileLayout>(p => p.Add(l => l.Body, (RenderFragment)(b =>
        {
            b.OpenComponent<TPage>(0);
            // With no pairs the page renders with only its default parameters.
            foreach (var (name, value) in parameters)
                b.AddComponentParameter(1, name, value);
            b.CloseComponent();
        })));

    /// <summary>
    /// Read on every access, so polling sees navigations made by the page after render.
    /// </summary>
    private string Uri => Services.GetRequiredService<NavigationManager>().Uri;

    /// <summary>Waits for a navigation that no render follows.</summary>
    private async Task ArriveAtAsync(string path)
    {
        // Polls every 100 ms until the URI ends with path or Wait has passed; the loop itself
        // never throws on timeout, the assertion below reports the final URI instead.
        for (var end = DateTime.UtcNow + Wait; !Uri.EndsWith(path) && DateTime.UtcNow < end;)
            await Task.Delay(100);
        Assert.EndsWith(path, Uri);
    }

    [Fact]
    public async Task A_seller_sees_active_and_archived_listings_and_the_buyer_of_an_auction_that_ended_in_a_sale()
    {
        await SignInAsync("bo@example.com", "Seller123!");
        var page = OpenProfilePage<MyListingsPage>();

        // Header text joins the label and the count with no space, so "Active listings8" means
        // eight active and "Archived listings4" four archived.
        page.WaitForAssertion(() => Assert.Equal(new[] { "Active listings8", "Archived listings4" },
            page.FindAll(".tab-header").Select(t => t.TextContent.Trim()).ToArray()), Wait);
        // Read once without waiting: the active tab is shown by default, and its content has
        // rendered once the headers above are in place.
        var active = page.Find(".tab-control").TextContent;
        Assert.Contains("Testarossa", active); // the draft
        Assert.Contains("190 SL", active); // the listing in review
        Assert.Contains("Your auction is currently live", active);
        // The summary counts all listings: 8 active plus 4 archived gives 12.
        page.WaitForAssertion(() => Assert.Contains("12", page.Find("[data-testid=link-to-listings]").TextContent), Wait); // the summary

        // Selects the second tab, whose archived entries are then awaited.
        page.FindAll(".tab-header")[1].Click();
        page.WaitForAssertion(() => Assert.Equal(4, page.FindAll("[data-testid=archived-listing]").Count));
        Assert.Contains("Your listing was unsuccessful", page.Find(".tab-control").TextContent); // the Countach
        // Picks the archived entry by its price text; the click navigates but produces no render
        // the test can observe.
        page.FindAll("[data-testid=archived-listing]").Single(l => l.TextContent.Contains("320,000")).Click(); // the Ford GT

        // Waits for the address only; the page for that address is rendered by the test on the
        // next line.
        await ArriveAtAsync("/my-listings/archived/110/2005-ford-gt");
        page = OpenProfilePage<MyListingsPage>(("LotNumber", 110L), ("Slug", "2005-ford-gt")); // as the router opens that address

        // With LotNumber and Slug set, the same page shows the sale result of that one listing
        // instead of the tabs.
        page.WaitForAssertion(() => Assert.Contains("Congratulations! Your vehicle sold at auction.", page.Markup), Wait);
        // Spaces are stripped before matching, so whitespace between parts of the summary cannot
        // break the match.
        page.WaitForAssertion(() => Assert.Contains("annBuyer", page.Find(".summary-content").TextContent.Replace(" ", "")), Wait);
        Assert.Equal("AA", page.Find(".summary-content .user-initials").TextContent); // the buyer's avatar: no photo, her initials
        // The buyer's contact details appear only after this click; the assertions after it run
        // without waiting.
        page.FindAll("button").Single(b => b.TextContent == "Show buyer information").Click();
        Assert.Contains("ann@example.com", page.Find(".info-text-group").TextContent);
        Assert.Contains("Ann Archer", page.Find(".info-text-group").TextContent);
    }

    [Fact]
    public async Task A_bid_shows_on_my_bids_as_the_highest_and_an_auction_that_ended_under_someone_else_is_archived()
    {
        // AuthorizeHolds is set before bidding, because the bid below must succeed; its Exception
        // is asserted null.
        Store.AuthorizeHolds = true;
        await SignInAsync("dan@example.com", "Bidder456!");
        // The bid is placed through the client before the page renders, so the page loads with it
        // already recorded.
        var bid = await Services.GetRequiredService<BidClient>().AddBidAsync(new BidActionDto { ListingId = 1003, Amount = 54500, AgreeToTerms = true });
        Assert.Null(bid.Exception);

        var page = OpenProfilePage<MyBidsPage>();

        // Three active bids, the new one among them.
        page.WaitForAssertion(() => Assert.Contains("Active bids3", page.Find(".tab-header").TextContent), Wait);
        var mustang = page.FindAll("[data-testid=active-listing]").Single(l => l.TextContent.Contains("Mustang"));
        Assert.Contains("Your bid is the highest", mustang.TextContent);
        Assert.Contains("$54,500", mustang.TextContent);
        Assert.Contains("Unfortunately you have been outbid", page.FindAll("[data-testid=active-listing]").Single(l => l.TextContent.Contains("E-Type")).TextContent);
        // The summary count is awaited separately, since it may render after the bid list.
        page.WaitForAssertion(() => Assert.Contains("4", page.Find("[data-testid=link-to-bids]").TextContent), Wait); // the summary

        page.FindAll(".tab-header")[1].Click();
        page.WaitForAssertion(() => Assert.Contains("$320,000", page.Find("[data-testid=archived-listing]").TextContent));
        page.Find("[data-testid=archived-listing]").Click(); // the Ford GT ann won: only its winner sees the seller
        // An archived bid opens the public listing address, not a profile route.
        await ArriveAtAsync("/listing/110/2005-ford-gt");
        // The client reports refusal through the result's Exception instead of throwing, so its
        // type is checked.
        Assert.IsType<UnauthorizedException>((await Services.GetRequiredService<ProfileClient>().GetPostAuctionUserInfoByIdAsync(2)).Exception);
    }

    [Fact]
    public async Task A_listing_favorited_on_the_auctions_page_is_on_my_favorites_until_it_is_unfavorited_there()
    {
        await SignInAsync("ann@example.com", "Bidder123!");
        // The favorite is set on the live auctions page, and the profile page later reads the same
        // store state.
        var auctions = Render<LiveAuctionsPage>();
        // The click runs inside WaitForAssertion so it is retried until the card renders; before
        // that the selector finds nothing, the dereference throws, and that attempt counts as
        // failed.
        auctions.WaitForAssertion(() => auctions.FindAll(".car-item-container").Single(c => c.TextContent.Contains("E-Type"))
            .QuerySelector("[data-testid=favorite-functionality-wrapper]")!.Click(), Wait);
        // Lists the listing ids user 1 has favorited; the card clicked is listing 1001.
        auctions.WaitForAssertion(() => Assert.Equal(new long[] { 1001 }, Store.SubscriptionsOf(1)), Wait);
        // Checks that the frontend's own favorites query agrees with the store.
        Assert.Equal(new long[] { 1001 }, (await Services.GetRequiredService<IListingService>().LoadFavoriteListingsAsync()).Select(l => l.Id));

        var page = OpenProfilePage<MyFavoritesPage>();

        page.WaitForAssertion(() => Assert.Contains("E-Type", page.Find("[data-testid=active-listing]").TextContent), Wait);
        page.WaitForAssertion(() => Assert.Contains("1", page.Find("[data-testid=link-to-favorites]").TextContent), Wait);
        // Unfavoriting from the profile page must clear the subscription and the favorite count in
        // the store.
        page.Find("[data-testid=active-listing] [data-testid=favorite-functionality-wrapper]").Click();
        page.WaitForAssertion(() => Assert.Contains("No favorites found", page.Markup), Wait);
        Assert.Empty(Store.SubscriptionsOf(1));
        Assert.Equal(0, Store.FindListing(1001)!.Public.Cache.FavoriteCount);
    }

    [Fact]
    public async Task My_invoices_are_sorted_by_amount_at_first_then_by_date_or_amount_as_the_headers_are_clicked()
    {
        await SignInAsync("ann@example.com", "Bidder123!");
        var page = OpenProfilePage<MyInvoicesPage>();
        // Keeps the row texts that start with "INV-" and cuts each to its first 13 characters, the
        // length of an id such as INV-2025-0098, dropping whatever follows it.
        string[] Ids() => page.FindAll(".invoice-row .text-wrapper").Select(t => t.TextContent).Where(t => t.StartsWith("INV-"))
            .Select(t => t[..13]).ToArray();

        // The first order is the exact reverse of the one the Amount header gives below: 0098,
        // 2026-0007, 0142 against 0142, 2026-0007, 0098.
        page.WaitForAssertion(() => Assert.Equal(new[] { "INV-2025-0098", "INV-2026-0007", "INV-2025-0142" }, Ids()), Wait);
        page.WaitForAssertion(() => Assert.Contains("3", page.Find("[data-testid=link-to-invoices]").TextContent), Wait); // the summary too
        page.FindAll("button").Single(b => b.TextContent == "Date").Click(); // the newest-first default turns to oldest first
        Assert.Equal(new[] { "INV-2025-0098", "INV-2025-0142", "INV-2026-0007" }, Ids());
        // Clicking Amount after Date sorts by amount in the direction opposite to the initial
        // order.
        page.FindAll("button").Single(b => b.TextContent == "Amount").Click();
        Assert.Equal(new[] { "INV-2025-0142", "INV-2026-0007", "INV-2025-0098" }, Ids());
    }

    [Fact]
    public void A_signed_out_person_opening_a_profile_page_is_sent_to_sign_in()
    {
        // There is no sign-in, and the assertions run without waiting, so the redirect has to
        // happen during the first render.
        var page = OpenProfilePage<MyBidsPage>();

        Assert.EndsWith("/?sign-in", Uri);
        // The page heading must not render for a signed-out visitor.
        Assert.DoesNotContain("My <span>Bids</span>", page.Markup);
    }

    [Fact]
    public void A_public_profile_shows_the_persons_listings_bids_and_comments()
    {
        // Two profiles render side by side, each loading its own data from the username alone.
        var seller = Render<PublicProfilePage>(p => p.Add(x => x.Username, "bo"));
        var bidder = Render<PublicProfilePage>(p => p.Add(x => x.Username, "dan"));

        // Waits on one listing title; once it appears, the seller's other sections are asserted
        // without waiting.
        seller.WaitForAssertion(() => Assert.Contains("DB5", seller.Markup), Wait);
        Assert.Contains("Users Car listings", seller.Markup);
        Assert.DoesNotContain("BMW", seller.Markup); // withdrawn
        Assert.DoesNotContain("Testarossa", seller.Markup); // a draft
        Assert.Contains("This user has no bids yet.", seller.Markup);

        bidder.WaitForAssertion(() => Assert.Contains("This user has no listings yet.", bidder.Markup), Wait); // loaded last
        Assert.Contains("User bids", bidder.Markup);
        Assert.Contains("911 Carrera RS", bidder.Markup);
        Assert.Contains("6 bids", bidder.Markup); // dan's own bids on the 911
        Assert.Contains("@bo has the bonnet ever been repainted?", bidder.Find(".comments-wrapper").TextContent);
    }

    [Fact]
    public async Task An_unknown_username_goes_to_the_not_found_page()
    {
        Render<PublicProfilePage>(p => p.Add(x => x.Username, "nobody-here"));

        // An unknown username leads to a navigation to /404, so only the address is checked.
        await ArriveAtAsync("/404");
    }
}

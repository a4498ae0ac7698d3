/*
 * Signs a seeded user in through the client's services and renders the settings and navigation
 * pages against the in-process backend. The first test checks that opening MySettingsPage stores a
 * preference record with an id, that unchecking a box updates that same record, and that a fresh
 * render reads the change back. The second test shares cookies between the client's HttpClient and
 * hub, has a separate HttpClient sign in as another user and place a higher bid, and checks that
 * the navigation's unseen count rises to 1 and drops once the list is opened.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Base.Frontend.Services;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Pages;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Bidding;

namespace Phoenix.Tests.Site;

/// <summary>Notification settings and the unseen notifications in the navigation.</summary>
public class SettingsTests : SiteTest
{
    /// <summary>
    /// Bounds the waits that depend on the backend or on a hub push.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task The_preferences_are_created_on_the_first_visit_and_a_toggle_is_saved_and_read_back()
    {
        Assert.Null((await Services.GetRequiredService<UserService>().SignInAsync(new SignInDto { Email = "dan@example.com", Password = "Bidder456!" })).Exception);
        var page = Render<MySettingsPage>();
        // Waiting for the outbid box to be checked shows that the preferences have loaded before
        // the other boxes are read.
        page.WaitForAssertion(() => Assert.True(page.Find("#outbid-bidder-email").HasAttribute("checked")), Wait);
        Assert.False(page.Find("#weekly-auctions-email").HasAttribute("checked")); // dan did not ask for the newsletter
        // Preferences are keyed by user profile id 4, the signed-in user; an id above 0 shows a
        // record was stored on the first visit.
        var created = Store.Preferences[4].Id;
        Assert.True(created > 0);

        page.Find("#outbid-bidder-email").Change(false);
        page.WaitForAssertion(() => Assert.False(Store.Preferences[4].Bidder.Outbid.Email), Wait);
        // The id is unchanged, so the toggle updated the existing record rather than creating a
        // second one.
        Assert.Equal(created, Store.Preferences[4].Id);

        // A second render with nothing cached on it has to load from the backend, and so shows the
        // saved state.
        var again = Render<MySettingsPage>();
        again.WaitForAssertion(() => Assert.True(again.Find("#new-bids-bidder-email").HasAttribute("checked")), Wait); // loaded
        Assert.False(again.Find("#outbid-bidder-email").HasAttribute("checked"));
    }

    [Fact]
    public async Task Being_outbid_shows_in_the_unseen_count_at_once_and_opening_the_list_marks_it_seen()
    {
        Store.AuthorizeHolds = true;
        // Registered before SignInWithHubAsync resolves UserService, so the session cookie from
        // sign-in also reaches the hub connection.
        ShareCookiesWithHub();
        await SignInWithHubAsync("ann@example.com", "Bidder123!");
        ((DOMWindowService)Services.GetRequiredService<IDOMWindowService>()).HandleResize(1280, 900);
        var nav = Render<NewNavMenu>();

        // dan, in his own browser, outbids ann on the Jaguar
        using var dan = new HttpClient { BaseAddress = Origin, DefaultRequestHeaders = { { "X-CSRF", "1" } } };
        Assert.Null((await new AuthClient(dan).SignInAsync(new SignInDto { Email = "dan@example.com", Password = "Bidder456!" })).Exception);
        // 63,000 is above the 62,500 highest seeded bid on listing 1001, so the signed-in user is
        // outbid.
        Assert.Null((await new BidClient(dan).AddBidAsync(new BidActionDto { ListingId = 1001, Amount = 63000, AgreeToTerms = true })).Exception);

        // The count changes through the hub, with no reload of the navigation.
        nav.WaitForAssertion(() => Assert.Equal("1", nav.Find("[data-testid=notifications-count]").TextContent), Wait);
        var notifications = Services.GetRequiredService<NotificationsClient>();
        // The backend's own count agrees with what the navigation shows.
        Assert.Equal(1, (await notifications.GetTotalUnseenNotificationCountAsync()).Value);

        nav.Find("[data-testid=notifications-button]").Click();
        nav.WaitForAssertion(() => Assert.Contains("You have been outbid on the 1967 Jaguar E-Type Series 1", nav.Find("[data-testid=notifications-list]").TextContent), Wait);
        // Once the list is open, the count element is gone from the open navigation.
        nav.WaitForAssertion(() => Assert.Null(nav.Find(".notifications-nav.open").QuerySelector("[data-testid=notifications-count]")), Wait);
        Assert.Equal(0, (await notifications.GetTotalUnseenNotificationCountAsync()).Value);
    }
}

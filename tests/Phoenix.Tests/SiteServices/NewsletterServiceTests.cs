using Bunit;
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Services;
using Phoenix.Base.Frontend.Types;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Storage;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Data;

namespace Phoenix.Tests.SiteServices;

public class NewsletterServiceTests : ServiceTest
{
    private const string Storage = "Interop.LocalStorage.GetItem";
    /// <summary>
    /// The settings are in seconds; 30 days is 2,592,000 seconds.
    /// </summary>
    private const double Day = 24 * 3600;

    [Fact]
    public async Task The_popup_waits_the_set_time_and_shows_once_a_session_even_when_the_settings_allow_more()
    {
        // With a one-second wait, there is no popup at 0.5 s and it must show within 3 s.
        Configure(showAfter: 1);
        // A zero pause would allow the popup again at once, so a second showing can only be
        // stopped by the once-a-session rule.
        Get<ApplicationState>().UsersConfiguration.NewsletterConfiguration.DontShowAgainFor = 0;
        Get<NavigationManager>().NavigateTo("/auctions");
        var newsletter = Get<NewsletterService>();
        var shown = 0;
        newsletter.OnPopupShown += () => shown++;

        await Task.Delay(500);
        Assert.Equal(0, shown);
        await WaitUntilAsync(() => shown == 1, 3);
        // A further half second must pass without a second showing.
        await Task.Delay(500);
        Assert.Equal(1, shown);
    }

    [Theory]
    [InlineData(new[] { 2.0 }, false)] // shown two hours ago: not again within a day
    [InlineData(new[] { 48.0 }, true)]
    [InlineData(new[] { 30.0, 26 }, true)] // twice: the three-times rule does not apply yet
    [InlineData(new[] { 48.0, 2 }, false)] // the latest showing counts
    [InlineData(new[] { 240.0, 239, 238 }, false)] // three times within a day: a 30-day pause
    [InlineData(new[] { 960.0, 959, 958 }, true)] // the pause is over
    [InlineData(new[] { 240.0, 192, 144 }, true)] // three times, but days apart
    public async Task The_popup_waits_after_earlier_showings(double[] shownHoursAgo, bool shows)
    {
        // This answers the local-storage read whose key is NewsletterStorage's full name, with
        // showings that many hours before now.
        JSInterop.Setup<NewsletterStorage?>(Storage, typeof(NewsletterStorage).FullName)
            .SetResult(new NewsletterStorage { ShownTimes = shownHoursAgo.Select(h => DateTime.UtcNow.AddHours(-h)).ToList() });

        Assert.Equal(shows, await ShowsAsync("/auctions"));
    }

    [Theory]
    [InlineData("/", false, false, null, true)]
    [InlineData("/my-profile", false, false, null, false)]
    [InlineData("/sell-your-vehicle", true, false, null, false)] // the user is subscribed
    [InlineData("/preview", false, true, null, false)] // subscribed from this browser
    [InlineData("/results", false, false, 800, false)] // wide window, mouse in the middle
    [InlineData("/results", false, false, 1500, true)] // wide window, mouse at the right edge
    public async Task The_popup_keeps_to_its_pages_to_non_subscribers_and_to_the_edges_of_a_wide_window(
        string path, bool subscribed, bool subscribedHere, int? mouseX, bool shows)
    {
        Get<ApplicationState>().User = new UserDto { IsSubscribedToNewsletter = subscribed };
        JSInterop.Setup<NewsletterStorage?>(Storage, typeof(NewsletterStorage).FullName).SetResult(new NewsletterStorage { HasSubscribed = subscribedHere });
        // The window is 1,600 px wide. The mouse at x 800 is in the middle, and at 1,500 it is
        // near the right edge.
        if (mouseX is { } x)
        {
            ((DOMWindowService)Get<IDOMWindowService>()).HandleResize(1600, 900); // what the browser reports
            JSInterop.Setup<int2>("getMouseCoordinates").SetResult(new int2(x, 300));
        }

        Assert.Equal(shows, await ShowsAsync(path));
    }

    /// <summary>The backend's newsletter settings: a day between showings; three within a day pause it for 30 days.</summary>
    private void Configure(double showAfter)
    {
        var config = Get<ApplicationState>().UsersConfiguration.NewsletterConfiguration;
        (config.ShowAfter, config.DontShowAgainFor, config.DurationInWhichNewsletterIsShown3Times, config.After3ClosuresDontShowAgainFor) =
            (showAfter, Day, Day, 30 * Day);
    }

    /// <summary>On the page, with no wait set: whether the popup is shown (and its showing saved) within a second.</summary>
    private async Task<bool> ShowsAsync(string path)
    {
        // This runs after each case's setup and sets no wait, so the only question is whether the
        // popup may show.
        Configure(showAfter: 0);
        Get<NavigationManager>().NavigateTo(path);
        // Resolving the service is what starts its check.
        Get<NewsletterService>();
        await Task.Delay(1000);
        // A showing is known by its save to local storage.
        return JSInterop.Invocations["Interop.LocalStorage.SetItem"].Count > 0;
    }
}

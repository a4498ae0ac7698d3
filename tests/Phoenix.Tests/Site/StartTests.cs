/*
 * Renders the home page and checks that live auction titles appear while a sold one does not. It
 * then checks that, with the backend's own time stamps running, the hub connection stays up past
 * the ten-second silence limit and TimerService keeps within five seconds of UTC.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Website.Frontend.Pages;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Tests.Site;

public class StartTests : SiteTest
{
    [Fact]
    public void The_home_page_shows_the_hero_slides_and_the_live_auctions()
    {
        var page = Render<HomePage>();

        page.WaitForAssertion(() =>
        {
            Assert.Contains("Sell your classic car", page.Markup);
            Assert.Contains("1973 Porsche 911 Carrera RS", page.Markup);
            Assert.Contains("1968 Ford Mustang Fastback", page.Markup);
        }, TimeSpan.FromSeconds(10));
        Assert.DoesNotContain("Aston Martin", page.Markup); // sold: not a live auction
    }

    [Fact]
    public async Task The_hub_connects_and_its_time_stamps_keep_the_client_connected()
    {
        var connection = Services.GetRequiredService<IConnectionService>();
        var timer = Services.GetRequiredService<TimerService>();

        // Waits for the first connection before measuring the silence window, so the delay starts
        // from a connected state.
        await WaitUntil(() => connection.IsConnected == true, TimeSpan.FromSeconds(10));
        await Task.Delay(TimeSpan.FromSeconds(11)); // longer than the ten seconds of silence that count as lost
        Assert.True(connection.IsConnected);
        // Server time stamps keep the client's clock within five seconds of the real UTC time.
        Assert.True(Math.Abs((timer.Now - DateTime.UtcNow).TotalSeconds) < 5);
    }

    /// <summary>
    /// Polls every 100 ms until the condition holds or the timeout passes, then asserts once more
    /// so a timeout fails the test.
    /// </summary>
    private static async Task WaitUntil(Func<bool> condition, TimeSpan timeout)
    {
        var end = DateTime.UtcNow + timeout;
        while (!condition() && DateTime.UtcNow < end) await Task.Delay(100);
        Assert.True(condition());
    }
}

/*
 * Checks the shared helpers for time text, static image and video URLs, query parsing, debouncing
 * and listing auction phases. Most tests call static methods with fixed inputs. The image test
 * swaps the process-wide StaticFileOrigin and restores it in finally. The debouncer tests await
 * the real 50 ms delay.
 */
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Tests.Shared;

public class TimeUtilityTests
{
    [Fact]
    public void Dates_and_hours_in_the_site_format()
    {
        // An evening hour checks the 12-hour clock with a leading zero and PM.
        var time = new DateTime(2023, 4, 5, 21, 33, 0);
        Assert.Equal("April 5, 2023", TimeUtility.FormatDate(time));
        Assert.Equal("09:33 PM", TimeUtility.FormatHour(time));
    }

    [Fact]
    public void Human_format_uses_the_largest_whole_unit()
    {
        // The largest whole unit is used, rounded down: 90 seconds is 1 minute, 47 hours is 1 day,
        // and 65 days is 2 months. Under a minute reads as "just now". Passing true switches the
        // wording to time left, and a negative span then reads as less than a minute.
        Assert.Equal("just now", TimeSpan.FromSeconds(40).ToHumanFormat());
        Assert.Equal("1 minute ago", TimeSpan.FromSeconds(90).ToHumanFormat());
        Assert.Equal("3 hours ago", TimeUtility.ToHumanFormat(TimeSpan.FromMinutes(200), false));
        Assert.Equal("1 day ago", TimeSpan.FromHours(47).ToHumanFormat(false));
        Assert.Equal("2 months ago", TimeSpan.FromDays(65).ToHumanFormat());
        Assert.Equal("1 year ago", TimeSpan.FromDays(400).ToHumanFormat());
        Assert.Equal("5 days left", TimeUtility.ToHumanFormat(TimeSpan.FromDays(5.5), true));
        Assert.Equal("less than a minute left", TimeSpan.FromSeconds(-3).ToHumanFormat(true));
    }

    [Fact]
    public void Remaining_time_shows_days_then_a_clock()
    {
        var now = new DateTime(2024, 1, 1, 12, 0, 0);
        // 3.4 days shows only whole days, "3 days". At 48 hours less a second, a clock is shown
        // instead, with hours past 24 ("47:59:59"). Under one hour the clock drops the hour part,
        // and once the end has passed it shows "00:00".
        Assert.Equal("3 days", TimeUtility.VisualiseRemainingTime(now, now.AddDays(3.4)));
        Assert.Equal("47:59:59", TimeUtility.VisualiseRemainingTime(now, now.AddHours(48).AddSeconds(-1)));
        Assert.Equal("1:00:05", TimeUtility.VisualiseRemainingTime(now, now.AddHours(1).AddSeconds(5)));
        Assert.Equal("09:07", TimeUtility.VisualiseRemainingTime(now, now.AddMinutes(9).AddSeconds(7)));
        Assert.Equal("00:00", TimeUtility.VisualiseRemainingTime(now, now.AddSeconds(-5)));
    }
}

public class ImageUtilityTests
{
    [Fact]
    public void Static_origin_of_a_host()
    {
        Assert.Equal("https://static.sbxcars.example", ImageUtility.GetStaticFileOrigin("www.sbxcars.example"));
        Assert.Equal("https://static.sbxcars.example", ImageUtility.GetStaticFileOrigin("sbxcars.example"));
        Assert.Equal("", ImageUtility.GetStaticFileOrigin("localhost"));
        Assert.Equal("", ImageUtility.GetStaticFileOrigin("127.0.0.1"));
    }

    [Fact]
    public void Image_urls_on_the_static_origin()
    {
        var origin = ImageUtility.StaticFileOrigin;
        // StaticFileOrigin is static state shared by every test, so it is restored in finally even
        // when an assertion fails.
        try
        {
            ImageUtility.StaticFileOrigin = "https://static.sbxcars.example";
            // A relative path gets the origin plus a resize segment carrying width, height and
            // quality. A URL already on the origin is rewritten the same way, and any extra
            // options are appended after quality.
            Assert.Equal("https://static.sbxcars.example/cdn-cgi/image/width=400,height=300,quality=80/listings/7/a.jpg",
                ImageUtility.GetScaledImage("listings/7/a.jpg", 400, 300, 80, ""));
            Assert.Equal("https://static.sbxcars.example/cdn-cgi/image/width=400,height=300,quality=80,fit=cover/listings/7/a.jpg",
                ImageUtility.GetScaledImage("https://static.sbxcars.example/listings/7/a.jpg", 400, 300, 80, "fit=cover"));
            Assert.Equal("https://static.sbxcars.example/team/ann.jpg", ImageUtility.GetStaticImage("/team/ann.jpg"));
            // URLs on other hosts and the empty string pass through unchanged.
            Assert.Equal("https://img.youtube.com/vi/x/hqdefault.jpg", ImageUtility.GetScaledImage("https://img.youtube.com/vi/x/hqdefault.jpg", 400, 400, 80, ""));
            Assert.Equal("", ImageUtility.GetScaledImage("", 400, 400, 80, ""));

            // With an empty origin, the scaled and static paths stay root-relative, and a missing
            // leading slash is added.
            ImageUtility.StaticFileOrigin = "";
            Assert.Equal("/cdn-cgi/image/width=200,height=200,quality=80/listings/7/a.jpg", ImageUtility.GetScaledImage("/listings/7/a.jpg", 200, 200, 80, ""));
            Assert.Equal("/team/ann.jpg", ImageUtility.GetStaticImage("team/ann.jpg"));
        }
        finally
        {
            ImageUtility.StaticFileOrigin = origin;
        }
    }
}

public class VideoUtilityTests
{
    /// <summary>
    /// Every URL form yields the same id, even with other query parameters before or after v.
    /// </summary>
    [Theory]
    [InlineData("https://www.youtube.com/watch?v=dQw4w9WgXcQ")]
    [InlineData("https://www.youtube.com/watch?feature=share&v=dQw4w9WgXcQ&t=10s")]
    [InlineData("https://youtu.be/dQw4w9WgXcQ?si=abc")]
    [InlineData("https://www.youtube.com/embed/dQw4w9WgXcQ")]
    [InlineData("https://youtube.com/shorts/dQw4w9WgXcQ")]
    [InlineData("https://img.youtube.com/vi/dQw4w9WgXcQ/hqdefault.jpg")]
    public void Video_id_from_each_url_form(string url) => Assert.Equal("dQw4w9WgXcQ", VideoUtility.GetVideoId(url));

    [Fact]
    public void Embed_and_thumbnail_urls()
    {
        // A URL that is not a video gives an empty id.
        Assert.Equal("", VideoUtility.GetVideoId("https://static.sbxcars.example/listings/7/a.jpg"));
        Assert.Equal("https://www.youtube.com/embed/dQw4w9WgXcQ", VideoUtility.GetVideoEmbedURL("https://youtu.be/dQw4w9WgXcQ"));
        var thumbnail = VideoUtility.GetYoutubeThumbnail("https://www.youtube.com/watch?v=dQw4w9WgXcQ");
        Assert.Equal("https://img.youtube.com/vi/dQw4w9WgXcQ/hqdefault.jpg", thumbnail);
        // The thumbnail URL parses back to the same id it was built from.
        Assert.Equal("dQw4w9WgXcQ", VideoUtility.GetVideoId(thumbnail));
    }
}

public class HttpUtilityTests
{
    [Fact]
    public void Query_parameters_are_decoded()
    {
        // Covers a percent-escape with "+" as a space, an empty value, a key with no "=", and a
        // value holding "=", where everything after the first "=" is kept.
        var query = HttpUtility.ParseQuery(new Uri("http://127.0.0.1/sell-your-vehicle/steps?key=a%2Fb+c&empty=&flag&key2=x=y").Query);
        Assert.Equal("a/b c", query.GetValueOrDefault("key", ""));
        Assert.Equal("", query["empty"]);
        Assert.Equal("", query["flag"]);
        Assert.Equal("x=y", query["key2"]);
        Assert.Equal("", query.GetValueOrDefault("missing", ""));
        // An empty query string gives an empty result.
        Assert.Empty(HttpUtility.ParseQuery(""));
    }
}

public class DebouncerTests
{
    [Fact]
    public async Task Only_the_last_call_runs()
    {
        var debouncer = new Debouncer(TimeSpan.FromMilliseconds(50));
        var runs = new List<int>();
        // The three calls start back to back within the 50 ms window. Each later call supersedes
        // the earlier one, so only the third action runs, yet all three tasks complete.
        var calls = Enumerable.Range(1, 3).Select(i => debouncer.InvokeAsync(() => { runs.Add(i); return Task.CompletedTask; })).ToList();
        await Task.WhenAll(calls);
        Assert.Equal([3], runs);
    }

    [Fact]
    public async Task Cancel_stops_the_waiting_call()
    {
        var debouncer = new Debouncer(TimeSpan.FromMilliseconds(50));
        var ran = false;
        var call = debouncer.InvokeAsync(() => { ran = true; return Task.CompletedTask; });
        // Cancel drops the pending action, but its task still completes. The debouncer remains
        // usable afterwards.
        debouncer.Cancel();
        await call;
        Assert.False(ran);

        await debouncer.InvokeAsync(() => { ran = true; return Task.CompletedTask; });
        Assert.True(ran);
    }
}

public class ListingPhaseTests
{
    private static readonly DateTime Now = new(2024, 6, 1, 12, 0, 0);

    /// <summary>
    /// Offsets are in days from Now, and the status defaults to Active.
    /// </summary>
    private static ListingDto Listing(int previewDays, int startDays, int endDays, ListingAuctionStatus status = ListingAuctionStatus.Active)
    {
        var listing = new ListingDto();
        listing.Public.Auction.Status = status;
        listing.Public.Auction.PreviewTime = Now.AddDays(previewDays);
        listing.Public.Auction.StartTime = Now.AddDays(startDays);
        listing.Public.Auction.ActualEndTime = Now.AddDays(endDays);
        return listing;
    }

    [Fact]
    public void Phase_follows_the_auction_times()
    {
        // Coming soon means the preview has begun but the start lies ahead. Live means the auction
        // has started and the end lies ahead. Previous means the end has passed.
        var comingSoon = Listing(-1, 2, 9);
        var live = Listing(-5, -1, 6);
        var ended = Listing(-9, -7, -1);

        Assert.Equal((true, false, false), (comingSoon.IsComingSoon(Now), comingSoon.IsLive(Now), comingSoon.IsPrevious(Now)));
        Assert.Equal((false, true, false), (live.IsComingSoon(Now), live.IsLive(Now), live.IsPrevious(Now)));
        Assert.Equal((false, false, true), (ended.IsComingSoon(Now), ended.IsLive(Now), ended.IsPrevious(Now)));
        // Before the preview time, a listing is not yet coming soon.
        Assert.False(Listing(1, 2, 9).IsComingSoon(Now));
    }

    [Fact]
    public void Only_an_active_auction_is_live_or_coming_soon()
    {
        // Times that would make a listing live or coming soon do not count unless the status is
        // Active.
        Assert.False(Listing(-5, -1, 6, ListingAuctionStatus.AvailableNow).IsLive(Now));
        Assert.False(Listing(-1, 2, 9, ListingAuctionStatus.AvailableNow).IsComingSoon(Now));
    }
}

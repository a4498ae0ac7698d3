/*
 * Tests the connection and timer services driven by server time-stamp pushes. IConnectionService
 * sets IsConnected to true while stamps arrive and to false after a silence of about ten seconds,
 * raising OnIsConnectedChange on each change; the next stamp restores it. NotificationService
 * picks up notifications added while disconnected once the connection returns. TimerService takes
 * its Now from the latest server stamp instead of the local clock. PushUntilAsync sends a hub
 * message until a condition holds, and WaitUntilAsync polls a condition.
 */
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Tests.SiteServices;

public class ConnectionAndTimerTests : ServiceTest
{
    [Fact]
    public async Task Ten_seconds_without_a_time_stamp_count_as_disconnected_and_the_next_one_reconnects()
    {
        var connection = Get<IConnectionService>();
        var changes = new List<bool?>();
        connection.OnIsConnectedChange += () => changes.Add(connection.IsConnected);

        await WaitUntilAsync(() => connection.IsConnected == true, 10);
        // Eight seconds after connecting is still inside the limit; the next wait allows four
        // more, which goes past it.
        await Task.Delay(TimeSpan.FromSeconds(8));
        Assert.True(connection.IsConnected); // still within the ten seconds
        await WaitUntilAsync(() => connection.IsConnected == false, 4);

        await PushUntilAsync("OnTimeStampReceived", DateTime.UtcNow, () => connection.IsConnected == true);
        // Each change is recorded once: the first connect, the drop after the silence, the
        // reconnect.
        Assert.Equal([true, false, true], changes);
    }

    [Fact]
    public async Task Notifications_that_came_while_the_connection_was_lost_are_loaded_when_it_comes_back()
    {
        Assert.Null((await Get<AuthClient>().SignInAsync(new SignInDto { Email = "ann@example.com", Password = "Bidder123!" })).Exception);
        var connection = Get<IConnectionService>();
        var notifications = Get<NotificationService>();
        await WaitUntilAsync(() => connection.IsConnected == true, 10);
        // Waits out the silence so the connection has dropped before the notification is added.
        await WaitUntilAsync(() => connection.IsConnected == false, 12);

        // The notification is added only in the store while disconnected, so the service can learn
        // of it only after reconnecting.
        Store.AddNotification(1, NotificationType.OutbiddedOnThisListing002, Store.FindListing(1001)!, DateTime.UtcNow);
        await PushUntilAsync("OnTimeStampReceived", DateTime.UtcNow, () => connection.IsConnected == true);
        await WaitUntilAsync(() => notifications.Notifications.Count == 1, 5);
    }

    [Fact]
    public async Task The_clock_follows_the_server_time_stamp_not_the_local_one()
    {
        var timer = Get<TimerService>();
        var received = 0;
        timer.OnTimeReceived += () => received++;
        TimeSpan Offset() => timer.Now - DateTime.UtcNow;

        // A stamp one hour ahead shifts Now by about +60 minutes.
        await PushUntilAsync("OnTimeStampReceived", DateTime.UtcNow.AddHours(1), () => received > 0);
        Assert.InRange(Offset().TotalMinutes, 59.9, 60.1);

        // a later stamp replaces the offset, it does not add to it
        await PushUntilAsync("OnTimeStampReceived", DateTime.UtcNow.AddMinutes(-30), () => Offset() < TimeSpan.Zero);
        Assert.InRange(Offset().TotalMinutes, -30.1, -29.9);
    }
}

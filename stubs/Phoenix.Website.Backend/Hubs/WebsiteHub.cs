// Stand-in backend: the site's SignalR hub. A page on a listing joins that listing's room; the server's clock reaches
// every client each second (the client counts itself disconnected without it).
using Microsoft.AspNetCore.SignalR;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Backend.Hubs;

public class WebsiteHub(BackendStore store) : Hub
{
    public static string ListingRoom(long listingId) => $"listing-{listingId}";

    public async Task SetListingRoomAsync(long listingId)
    {
        if (Context.Items.TryGetValue("room", out var old) && old is long oldId && oldId != 0)
            await Groups.RemoveFromGroupAsync(Context.ConnectionId, ListingRoom(oldId));
        Context.Items["room"] = listingId;
        if (listingId != 0)
            await Groups.AddToGroupAsync(Context.ConnectionId, ListingRoom(listingId));
        // a page newly opened on a listing counts as a view, which its room sees
        if (listingId != 0 && !(old is long oldListing && oldListing == listingId))
            await Clients.Group(ListingRoom(listingId)).SendAsync("OnViewCountReceived", new ViewCountUpdate(listingId, store.CountView(listingId)));
    }
}

public class TimeStampBroadcaster(IHubContext<WebsiteHub> hub) : BackgroundService
{
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        using var timer = new PeriodicTimer(TimeSpan.FromSeconds(1));
        while (await timer.WaitForNextTickAsync(stoppingToken))
            await hub.Clients.All.SendAsync("OnTimeStampReceived", DateTime.UtcNow, stoppingToken);
    }
}

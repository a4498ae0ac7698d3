// Stand-in backend: the notifications kept for each person. A new one is told to the person's open pages by
// Hubs/NotificationPusher.cs (OnNotificationReceived) when the person wants to be told on the site.
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public Dictionary<long, List<NotificationDto>> Notifications { get; } = new();

    /// <summary>Raised for each notification added.</summary>
    public event Action<NotificationUpdate>? NotificationAdded;

    public List<NotificationDto> NotificationsOf(long userId)
    {
        lock (Sync)
            return Notifications.TryGetValue(userId, out var list) ? list.OrderByDescending(n => n.CreatedAt).ToList() : new();
    }

    /// <summary>A notification about a listing, with the arguments the site's message templates fill in.</summary>
    public NotificationUpdate AddNotification(long userId, NotificationType type, ListingDto listing, DateTime now)
    {
        var update = new NotificationUpdate
        {
            Id = NextId(), UserId = userId, ListingId = listing.Id, Type = type, CreatedAt = now,
            Arguments = new()
            {
                ["title"] = listing.Public.Title, ["lotNumber"] = listing.Public.LotNumber.ToString(), ["slug"] = listing.Public.Slug,
                ["highestBid"] = listing.Public.Cache.HighestBid.ToString("0.##"),
            },
        };
        lock (Sync)
        {
            if (!Notifications.TryGetValue(userId, out var list))
                Notifications[userId] = list = new();
            list.Add(new NotificationDto { Id = update.Id, Type = type, CreatedAt = now, Arguments = update.Arguments });
        }
        NotificationAdded?.Invoke(update);
        return update;
    }

    /// <summary>Tells a bidder who led a listing that they have been outbid, when they want to be told on the site.</summary>
    public void NotifyOutbid(long bidderId, ListingDto listing, DateTime now)
    {
        if (FindUser(bidderId) is { } bidder && PreferencesOf(bidder).Bidder.Outbid.Site)
            AddNotification(bidderId, NotificationType.OutbiddedOnThisListing002, listing, now);
    }

    public void MarkNotificationsSeen(long userId)
    {
        lock (Sync)
            foreach (var notification in Notifications.GetValueOrDefault(userId) ?? new())
                notification.IsSeen = true;
    }
}

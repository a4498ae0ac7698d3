// Stand-in backend: the notifications kept for each person.
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public Dictionary<long, List<NotificationDto>> Notifications { get; } = new();

    public List<NotificationDto> NotificationsOf(long userId)
    {
        lock (Sync)
            return Notifications.TryGetValue(userId, out var list) ? list.OrderByDescending(n => n.CreatedAt).ToList() : new();
    }
}

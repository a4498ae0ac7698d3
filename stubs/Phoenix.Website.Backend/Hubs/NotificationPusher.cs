// Stand-in backend: tells each new notification to the open pages of the person it is for (OnNotificationReceived).
using Microsoft.AspNetCore.SignalR;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Backend.Hubs;

public class NotificationPusher(BackendStore store, IHubContext<WebsiteHub> hub) : IHostedService
{
    public Task StartAsync(CancellationToken cancellationToken)
    {
        store.NotificationAdded += Push;
        return Task.CompletedTask;
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        store.NotificationAdded -= Push;
        return Task.CompletedTask;
    }

    private void Push(NotificationUpdate update) =>
        _ = hub.Clients.User(update.UserId.ToString()).SendAsync("OnNotificationReceived", update);
}

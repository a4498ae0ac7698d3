/*
 * Keeps an in-memory, newest-first list of the user's notifications in step with the server. The
 * constructor subscribes to pushed "OnNotificationReceived" messages, which are prepended to the
 * list, and to connection changes, which reload the whole list through the client once a
 * connection has been seen. Each change to the list, and each successful single mark-as-seen,
 * raises OnUpdate so listeners can re-read Notifications. Dispose detaches only the
 * connection-change handler.
 */
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Frontend.Services;

/// <summary>
/// Notifications service.
/// </summary>
public class NotificationService : IDisposable
{
    /// <summary>
    /// Set on the first change that finds the service connected and never cleared, so changes
    /// before any connection are ignored, while every later change, including a disconnect,
    /// triggers a reload.
    /// </summary>
    private bool hasInitialConnection;
    private ILogger _Logger { get; }
    private NotificationsClient _NotificiationsClient { get; }
    private IConnectionService ConnectionService { get; }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public NotificationService(
        ILogger<NotificationService> logger,
        NotificationsClient notificiationsClient,
        IConnectionService connectionService)
    {
        _NotificiationsClient = notificiationsClient;
        _Logger = logger;
        ConnectionService = connectionService;
        ConnectionService.On<NotificationUpdate>("OnNotificationReceived", notificationUpdate =>
        {
            // Inserting at index 0 keeps the newest notification first; a pushed item always
            // starts unseen.
            notifications.Insert(0, new NotificationDto
            {
                Arguments = notificationUpdate.Arguments,
                IsSeen = false,
                Id = notificationUpdate.Id,
                CreatedAt = notificationUpdate.CreatedAt,
                Type = notificationUpdate.Type,
            });
            OnUpdate?.Invoke();
        });
        ConnectionService.OnIsConnectedChange += ConnectionService_OnIsConnectedChange;
    }

    private List<NotificationDto> notifications = [];

    public IReadOnlyList<NotificationDto> Notifications => notifications;

    /// <summary>
    /// Allows to catch on update event.
    /// </summary>
    public event NotificationServiceDelegate? OnUpdate;

    public void Dispose()
    {
        ConnectionService.OnIsConnectedChange -= ConnectionService_OnIsConnectedChange;
    }

    /// <summary>
    /// Ensures that there are notifications loaded.
    /// </summary>
    public async Task EnsureLoadedAsync()
    {
        Result<List<NotificationDto>> result = await _NotificiationsClient.GetAllNotificationsAsync();

        if (result.Exception is not null)
            _Logger.LogError("Failed loading all notifications {Exception}", result.Exception.Message);
        else if (result.Value is not null)
        {
            // Replaces the whole list with the server's; a null Value without an exception keeps
            // the current list and raises no update.
            notifications = result.Value;
            OnUpdate?.Invoke();
        }
    }

    public async Task<int> GetTotalUnseenNotificationsCountAsync()
    {
        Result<int> result = await _NotificiationsClient.GetTotalUnseenNotificationCountAsync();

        if (result.Exception is not null)
        {
            _Logger.LogError("Could not get total unseen notifications count {ex}", result.Exception);
            // On failure the count falls back to 0, so callers cannot tell an error from having no
            // unseen notifications.
            return 0;
        }

        return result.Value;
    }

    public async Task<Result> MarkAsSeenAsync(long notificationId)
    {
        Result result = await _NotificiationsClient.MarkAsSeenAsync(notificationId);

        // Only the server state changes here; the local IsSeen flag is left as it is, and OnUpdate
        // just prompts listeners to refresh.
        if (result.Exception is not null)
            _Logger.LogError("Failed marking notification as seen {Exception}", result.Exception.Message);
        else
            OnUpdate?.Invoke();

        return result;
    }

    public async Task<Result> MarkAsSeenAsync()
    {
        Result result = await _NotificiationsClient.MarkAsSeenAsync();

        // Unlike the single-id overload, this raises no OnUpdate, even on success.
        if (result.Exception is not null)
            _Logger.LogError("Failed marking notifications as seen {Exception}", result.Exception.Message);

        return result;
    }

    private void ConnectionService_OnIsConnectedChange()
    {
        if (ConnectionService.IsConnected == true)
            hasInitialConnection = true;

        if (!hasInitialConnection)
            return;

        // Fire-and-forget through AndForget, so the handler returns at once; EnsureLoadedAsync
        // logs its own failures.
        EnsureLoadedAsync().AndForget();
    }
}

/*
 * Reads notifications and marks them as seen through api/v1/Notifications; list and count calls
 * are parameterless GETs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Frontend.Clients;

public class NotificationsClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Notifications")
{
    public Task<Result<List<NotificationDto>>> GetAllNotificationsAsync() => GetAsync<List<NotificationDto>>("GetAllNotifications");
    
    public Task<Result<int>> GetTotalUnseenNotificationCountAsync() => GetAsync<int>("GetTotalUnseenNotificationCount");
    
    /// <summary>
    /// Two MarkAsSeen overloads hit the same action name. With an id the call is a GET carrying
    /// notificationId; without one it is a POST with no body.
    /// </summary>
    public Task<Result> MarkAsSeenAsync(long notificationId) => GetAsync("MarkAsSeen", new { notificationId = notificationId});

    public Task<Result> MarkAsSeenAsync() => PostAsync("MarkAsSeen");
}

// Stand-in backend: the Notifications calls of the site, from the notifications kept for each person.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos.Notification;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class NotificationsController(BackendStore store) : ApiController(store)
{
    [HttpGet]
    public Result<List<NotificationDto>> GetAllNotifications() =>
        CurrentUser is { } user ? Store.NotificationsOf(user.User.Id) : new UserNotSignedInException();

    [HttpGet]
    public Result<int> GetTotalUnseenNotificationCount() =>
        CurrentUser is { } user ? Store.NotificationsOf(user.User.Id).Count(n => !n.IsSeen) : new UserNotSignedInException();
}

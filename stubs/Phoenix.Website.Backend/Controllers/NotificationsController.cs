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

    /// <summary>Marks all the person's notifications as seen (the navigation's list, once opened).</summary>
    [HttpPost]
    public Result MarkAsSeen()
    {
        if (CurrentUser is not { } user)
            return new UserNotSignedInException();
        Store.MarkNotificationsSeen(user.User.Id);
        return Result.Empty;
    }
}

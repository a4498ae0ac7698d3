// Stand-in backend: the NotificationsPreference calls of the settings page: the signed-in person's notification preferences.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos.Notification;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class NotificationsPreferenceController(BackendStore store) : ApiController(store)
{
    [HttpGet]
    public Result<NotificationConfigurationDto> GetNotificationSettings() =>
        CurrentUser is { } user ? Store.PreferencesOf(user) : new UserNotSignedInException();

    [HttpPost]
    public Result<NotificationConfigurationDto> CreateNotificationsPreference([FromBody] NotificationConfigurationDto dto) =>
        CurrentUser is { } user ? Store.SavePreferences(user, dto, create: true) : new UserNotSignedInException();

    [HttpPost]
    public Result UpdateNotificationsPreference([FromBody] NotificationConfigurationDto dto)
    {
        if (CurrentUser is not { } user)
            return new UserNotSignedInException();
        var saved = Store.SavePreferences(user, dto, create: false);
        return saved.Exception is { } error ? error : Result.Empty;
    }
}

/*
 * Describes how one notification type is presented: icon path, message and link, all fixed once
 * initialised.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Dtos.Notification;

public class NotificationTemplate
{
    public NotificationType Type { get; init; }
    public string IconPath { get; init; } = "";
    public string Message { get; init; } = "";
    public string Url { get; init; } = "";
}

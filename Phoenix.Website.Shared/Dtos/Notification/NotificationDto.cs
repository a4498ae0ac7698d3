/*
 * A notification as shown to a user: its kind, seen state, creation time and named string
 * arguments.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Dtos.Notification;

public class NotificationDto
{
    public long Id { get; set; }
    public NotificationType Type { get; set; }
    public bool IsSeen { get; set; }
    public DateTime CreatedAt { get; set; }
    public Dictionary<string, string> Arguments { get; set; } = [];
}

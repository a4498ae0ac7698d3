/*
 * A notification addressed to a user about a listing, with creation time and named string
 * arguments; unlike NotificationDto it has no seen flag.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Dtos.Notification;

public class NotificationUpdate
{
    public long Id { get; set; }
    public long UserId { get; set; }
    public long ListingId { get; set; }
    public NotificationType Type { get; set; }
    public DateTime CreatedAt { get; set; }
    public Dictionary<string, string> Arguments { get; set; } = [];
}

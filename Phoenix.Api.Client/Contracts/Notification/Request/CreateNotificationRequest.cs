/*
 * Request body for creating one notification of a given type, with named string arguments.
 */
using System.Text.Json.Serialization;
using Phoenix.Common.Enums;

namespace Phoenix.Contracts.Notification.Request;

public record CreateNotificationRequest(
    NotificationType Type,
    long UserProfileId,
    long ListingId,
    Dictionary<string, string> Arguments,
    DateTime Time
);

/*
 * Positional notification record in which UserProfileId and ListingId may be null, and whose
 * record equality compares Arguments by reference rather than by content.
 */
using System;
using System.Collections.Generic;
using Phoenix.Common.Enums;

namespace Phoenix.Contracts.Notification.Response
{
    public record NotificationResponse
    (
        long Id,
        long? UserProfileId,
        long? ListingId,
        Dictionary<string, string> Arguments,
        DateTime Time,
        bool IsSeen,
        NotificationType Type
    );
}

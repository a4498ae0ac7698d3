/*
 * Notification update body whose fields are all nullable, so any may be left null.
 */
namespace Phoenix.Contracts.Notification.Request;

public record PatchNotificationRequest(
    long? UserProfileId,
    long? ListingId,
    Dictionary<string, string>? Arguments,
    DateTime? Time
);

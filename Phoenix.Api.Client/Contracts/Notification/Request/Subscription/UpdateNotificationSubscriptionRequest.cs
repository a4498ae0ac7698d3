/*
 * Subscription update body; every parameter defaults to null, so callers name only the fields they
 * set.
 */
namespace Phoenix.Contracts.Notification.Request.Subscription;

public record UpdateNotificationSubsctiptionRequest(
    int? UserProfileId = null,
    int? ListingId = null,
    DateTime? Time = null,
    bool? HasOverrides = null,
    IEnumerable<NotificationConfigurationEntryRequest>? Overrides = null);

/*
 * Creates a subscription for a profile and listing, with a HasOverrides flag and per-type
 * configuration entries.
 */
namespace Phoenix.Contracts.Notification.Request.Subscription;

public record CreateNotificationSubscriptionRequest(
    long UserProfileId,
    long ListingId,
    DateTime Time,
    bool HasOverrides,
    IEnumerable<NotificationConfigurationEntryRequest> Overrides
);

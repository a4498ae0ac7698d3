/*
 * Immutable record of one email subscription with its times, form name and campaign key-value
 * pairs.
 */
namespace Phoenix.Contracts.Notification.Request.EmailSubscription;

public record CreateNotificationEmailSubscriptionRequest(
    string Email,
    DateTime SubscriptionTime,
    DateTime? UnsubscriptionTime,
    string FormName,
    Dictionary<string, string> CampaignInfo
);

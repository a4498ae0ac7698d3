/*
 * Update counterpart of the create subscription record, with an identical field list and order.
 */
namespace Phoenix.Contracts.Notification.Request.EmailSubscription;

public record UpdateNotificationEmailSubscriptionRequest(
    string Email,
    DateTime SubscriptionTime,
    DateTime? UnsubscriptionTime,
    string FormName,
    Dictionary<string, string> CampaignInfo
);

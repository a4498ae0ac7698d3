/*
 * Empty response record for notification email subscriptions; it declares no members.
 */
namespace Phoenix.Contracts.Notification.Response.EmailSubscription;

public record NotificationEmailSubscriptionResponse
{
}

/*
 * Search request for notification subscriptions, adding nothing to the inherited FindRequest
 * members.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Contracts.Notification.Request.Subscription;

public class FindNotificationSubscriptionsRequest
    : FindRequest
{
}

/*
 * Paged request for listing email subscriptions, adding no members to PagedRequest.
 */
using Phoenix.Contracts.Base;

namespace Phoenix.Contracts.Notification.Request.EmailSubscription;

public class GetAllNotificationEmailSubscriptionRequest : PagedRequest
{
    public GetAllNotificationEmailSubscriptionRequest() { }
}

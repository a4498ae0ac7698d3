/*
 * Names a concrete paged response whose items are NotificationEmailSubscriptionResponse values.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.Notification.Response.EmailSubscription;

public class NotificationEmailSubscriptionPageResponse : PagedResponse<NotificationEmailSubscriptionResponse>
{
}

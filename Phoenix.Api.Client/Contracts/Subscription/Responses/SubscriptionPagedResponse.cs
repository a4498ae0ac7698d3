/*
 * Paged response whose items are subscription responses, adding no members.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.Subscription.Responses;

public class SubscriptionPagedResponse : PagedResponse<SubscriptionResponse>
{
}

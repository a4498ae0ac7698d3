/*
 * A record with no members of its own, used as the subscription paged response's item type.
 */
using Phoenix.Contracts.UserProfile.Responses;
using Phoenix.Base.Contracts.Enums;

namespace Phoenix.Contracts.Subscription.Responses;

public record SubscriptionResponse
{
}

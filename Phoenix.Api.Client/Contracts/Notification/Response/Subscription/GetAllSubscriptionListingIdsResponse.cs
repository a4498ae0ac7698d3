/*
 * Carries a list of listing ids that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Phoenix.Contracts.Notification.Response.Subscription;

public class GetAllSubscriptionListingIdsResponse
{
    public List<long> ListingIds { get; set; } = [];
}

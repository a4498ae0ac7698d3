/*
 * Keys are unique, so each listing appears at most once, and the dictionary starts empty rather
 * than null.
 */
using System;
using System.Collections.Generic;

namespace Phoenix.Contracts.Notification.Response.Subscription;

public class GetSubscriptionsInformationResponse
{
    // ListingId and subscription time
    public Dictionary<long, DateTime> SubscriptionInformation { get; set; } = [];
}

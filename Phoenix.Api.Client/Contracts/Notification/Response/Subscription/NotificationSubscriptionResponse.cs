/*
 * Positional subscription record in which every id is non-nullable, unlike in
 * NotificationResponse.
 */
using System;

namespace Phoenix.Contracts.Notification.Response.Subscription;

public record NotificationSubscriptionResponse(long Id, long UserProfileId, long ListingId, DateTime Time);

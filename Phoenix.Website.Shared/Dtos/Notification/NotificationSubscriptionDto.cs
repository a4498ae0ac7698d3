/*
 * Identifies a listing and a username for a subscription.
 */
namespace Phoenix.Website.Shared.Dtos.Notification;

public class NotificationSubscriptionDto
{
    public int ListingId { get; set; }
    public string Username { get; set; } = "";
}

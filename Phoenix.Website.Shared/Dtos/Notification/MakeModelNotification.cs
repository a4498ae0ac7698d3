/*
 * Pairs a listing id and a username with one set of site, email and SMS flags.
 */
namespace Phoenix.Website.Shared.Dtos.Notification;

public class MakeModelNotification
{
    public long ListingId { get; set; }
    public string Username { get; set; } = "";
    public NotificationPreferences Notification { get; set; } = new();
}

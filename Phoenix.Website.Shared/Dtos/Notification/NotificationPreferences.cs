/*
 * Three delivery flags, site, email and SMS, all false until set.
 */
namespace Phoenix.Website.Shared.Dtos.Notification;

public class NotificationPreferences
{
    public bool SiteNotification { get; set; }
    public bool EmailNotification { get; set; }
    public bool SMSNotification { get; set; }
}

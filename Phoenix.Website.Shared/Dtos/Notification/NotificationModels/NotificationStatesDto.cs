/*
 * Email, site and SMS delivery flags for one notification event; all default to false.
 */
namespace Phoenix.Website.Shared.Dtos.Notification.NotificationModels;

public class NotificationStatesDto
{
    public bool Email { get; set; }
    public bool Site { get; set; }
    public bool Sms { get; set; }
}

/*
 * One notification setting keyed by configuration id: an on/off switch plus site, SMS and email
 * delivery flags.
 */
namespace Phoenix.Website.Shared.Dtos.Notification;

public class NotificationConfigurationEntry
{
    public long NotificationConfigurationId { get; set; }
    public bool IsEnabled { get; set; }
    public bool ShouldSendToSite { get; set; }
    public bool ShouldSendSms { get; set; }
    public bool ShouldSendEmail { get; set; }
}

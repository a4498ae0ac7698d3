/*
 * Carries the same switch and channel flags as NotificationConfigurationEntry, plus the
 * UserProfileId whose setting changes.
 */
namespace Phoenix.Website.Shared.Dtos.Notification;

public class NotificationConfigurationUpdate
{
    public long UserProfileId { get; set; }
    public long NotificationConfigurationId { get; set; }
    public bool IsEnabled { get; set; }
    public bool ShouldSendToSite { get; set; }
    /// <summary>
    /// Spelled ShouldSendSMS here but ShouldSendSms on NotificationConfigurationEntry, so copying
    /// between them must map this by hand.
    /// </summary>
    public bool ShouldSendSMS { get; set; }
    public bool ShouldSendEmail { get; set; }
}

/*
 * Per-type notification settings: an enable flag plus desktop sound, mobile push and email
 * switches.
 */
namespace Phoenix.Contracts.Notification.Request;

public record NotificationConfigurationEntryRequest(
    long NotificationTypeId,
    bool IsEnabled,
    bool ShouldPlaySoundOnDesktop,
    bool ShouldSendPushOnMobile,
    bool ShouldSendEmail
);

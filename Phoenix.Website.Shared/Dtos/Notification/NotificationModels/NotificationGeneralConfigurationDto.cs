/*
 * General notification settings for mentions, replies, getting-started and insights messages, each
 * a per-channel flag set that starts all false.
 */
namespace Phoenix.Website.Shared.Dtos.Notification.NotificationModels;

public class NotificationGeneralConfigurationDto
{
    public NotificationStatesDto CommentMention { get; set; } = new();
    public NotificationStatesDto CommentReply { get; set; } = new();
    public NotificationStatesDto GettingStarted { get; set; } = new();
    public NotificationStatesDto Insights { get; set; } = new();
}

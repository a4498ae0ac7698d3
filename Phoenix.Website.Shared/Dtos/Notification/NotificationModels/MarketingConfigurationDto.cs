/*
 * Three marketing opt-in flags, each false until set.
 */
namespace Phoenix.Website.Shared.Dtos.Notification.NotificationModels;

public class MarketingConfigurationDto
{
    public bool WeeklyAuctions { get; set; }
    public bool NoReserveListings { get; set; }
    public bool SiteUpdatesAndNews { get; set; }
}

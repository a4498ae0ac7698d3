/*
 * Gathers notification settings into one object: marketing opt-ins as plain flags, plus general,
 * watchlist, bidder and seller groups.
 */
using Phoenix.Website.Shared.Dtos.Notification.NotificationModels;

namespace Phoenix.Website.Shared.Dtos.Notification;

public class NotificationConfigurationDto
{
    /// <summary>
    /// Unlike the other four groups, marketing entries are single booleans with no per-channel
    /// choice.
    /// </summary>
    public MarketingConfigurationDto NotificationMarketing { get; set; } = new();
    public NotificationGeneralConfigurationDto General { get; set; } = new();
    public NotificationWatchlistConfigurationDto Watchlist { get; set; } = new();
    public NotificationBidderConfigurationDto Bidder { get; set; } = new();
    public NotificationSellerConfigurationDto Seller { get; set; } = new();
    public long Id { get; set; }
}

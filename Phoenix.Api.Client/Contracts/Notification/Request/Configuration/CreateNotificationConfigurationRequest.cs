/*
 * Full notification settings for the profile given by UserProfileId, split into marketing,
 * general, watchlist, bidder and seller sections built from the Notification*ConfigurationRequest
 * types; each section may be left null.
 */
namespace Phoenix.Contracts.Notification.Request.Configuration;

public class CreateNotificationConfigurationRequest
{
    public long UserProfileId { get; set; }
    public NotificationMarketingConfigurationRequest? NotificationMarketing { get; set; }
    public NotificationGeneralConfigurationRequest? General { get; set; }
    public NotificationWatchlistConfigurationRequest? Watchlist { get; set; }
    public NotificationBidderConfigurationRequest? Bidder { get; set; }
    public NotificationSellerConfigurationRequest? Seller { get; set; }
}

/*
 * Returns a user profile's notification configuration, split into marketing, general, watchlist,
 * bidder and seller sections that reuse the request configuration types, plus audit timestamps.
 */
using Phoenix.Contracts.Notification.Request.Configuration;

namespace Phoenix.Contracts.Notification.Response.Configuration;

public class NotificationConfigurationResponse
{
    public long Id { get; set; }
    public long UserProfileId { get; set; }
    /// <summary>
    /// The null! initializers only silence nullable warnings; each section stays null until
    /// something assigns it, such as deserialization.
    /// </summary>
    public NotificationMarketingConfigurationRequest NotificationMarketing { get; set; } = null!;
    public NotificationGeneralConfigurationRequest General { get; set; } = null!;
    public NotificationWatchlistConfigurationRequest Watchlist { get; set; } = null!;
    public NotificationBidderConfigurationRequest Bidder { get; set; } = null!;
    public NotificationSellerConfigurationRequest Seller { get; set; } = null!;
    public DateTime CreatedAt { get; set; }
    public DateTime ModifiedAt { get; set; }
    public DateTime? DeletedAt { get; set; }
}

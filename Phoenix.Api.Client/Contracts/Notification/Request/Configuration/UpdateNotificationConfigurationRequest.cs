/*
 * Full notification configuration sections used by CreateNotificationConfigurationRequest. The
 * general, watchlist, bidder and seller sections map each event to a NotificationStatesRequest
 * with email, site and SMS flags, while the marketing section holds three plain flags. An event
 * entry may be null, but once an entry or the marketing section exists its flags are non-nullable
 * bools, so a new instance starts with every flag false and always carries a value for each.
 */
namespace Phoenix.Contracts.Notification.Request.Configuration;

/// <summary>
/// Bidder events, in the same order as PatchNotificationBidderConfigurationRequest; the watchlist
/// list minus AuctionLive, plus Outbid, absentee-bid and withdrawal entries.
/// </summary>
public class NotificationBidderConfigurationRequest
{
    public NotificationStatesRequest? AuctionEnding24Hours { get; set; }
    public NotificationStatesRequest? AuctionEnding12Hours { get; set; }
    public NotificationStatesRequest? AuctionEnding1Hour { get; set; }
    public NotificationStatesRequest? AuctionClosed { get; set; }
    public NotificationStatesRequest? NewComments { get; set; }
    public NotificationStatesRequest? NewBids { get; set; }
    public NotificationStatesRequest? Outbid { get; set; }
    public NotificationStatesRequest? ReserveAlmostMet { get; set; }
    public NotificationStatesRequest? ReserveMet { get; set; }
    public NotificationStatesRequest? ListingUpdates { get; set; }
    public NotificationStatesRequest? AbsenteeBidAlmostReach { get; set; }
    public NotificationStatesRequest? AbsenteeBidReach { get; set; }
    public NotificationStatesRequest? AuctionWithdrawn { get; set; }
}

public class NotificationGeneralConfigurationRequest
{
    public NotificationStatesRequest? CommentMention { get; set; }
    public NotificationStatesRequest? CommentReply { get; set; }
    public NotificationStatesRequest? GettingStarted { get; set; }
    public NotificationStatesRequest? Insights { get; set; }
}

/// <summary>
/// Marketing flags are not split by channel; a marketing section that is present always carries all
/// three values.
/// </summary>
public class NotificationMarketingConfigurationRequest
{
    public bool WeeklyAuctions { get; set; }
    public bool NoReserveListings { get; set; }
    public bool SiteUpdatesAndNews { get; set; }
}

public class NotificationSellerConfigurationRequest
{
    public NotificationStatesRequest? NewComments { get; set; }
    public NotificationStatesRequest? NewBids { get; set; }
    public NotificationStatesRequest? ReserveAlmostMet { get; set; }
    public NotificationStatesRequest? ReserveMet { get; set; }
}

/// <summary>
/// Email, site and SMS delivery switches for one event; unlike the patch variant, none of them can
/// be null.
/// </summary>
public class NotificationStatesRequest
{
    public bool Email { get; set; }
    public bool Site { get; set; }
    public bool Sms { get; set; }
}

/// <summary>
/// Watchlist events; this is the only section here with AuctionLive.
/// </summary>
public class NotificationWatchlistConfigurationRequest
{
    public NotificationStatesRequest? AuctionLive { get; set; }
    public NotificationStatesRequest? AuctionEnding24Hours { get; set; }
    public NotificationStatesRequest? AuctionEnding12Hours { get; set; }
    public NotificationStatesRequest? AuctionEnding1Hour { get; set; }
    public NotificationStatesRequest? AuctionClosed { get; set; }
    public NotificationStatesRequest? NewComments { get; set; }
    public NotificationStatesRequest? NewBids { get; set; }
    public NotificationStatesRequest? ReserveAlmostMet { get; set; }
    public NotificationStatesRequest? ReserveMet { get; set; }
    public NotificationStatesRequest? ListingUpdates { get; set; }
}

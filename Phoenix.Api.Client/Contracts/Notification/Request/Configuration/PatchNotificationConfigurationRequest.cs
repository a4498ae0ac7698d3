/*
 * Partial-update counterparts of the notification configuration types.
 * PatchNotificationConfigurationRequest holds optional marketing, general, watchlist, bidder and
 * seller sections, and each event entry in those sections is a PatchNotificationStatesRequest with
 * three optional channel flags. Every property, down to the single bool flags, is nullable, so a
 * caller can fill in only the values it means to send and leave the rest null. Each patch section
 * lists the same events in the same order as its full-update type.
 */
namespace Phoenix.Contracts.Notification.Request.Configuration;

/// <summary>
/// Bidder events are the watchlist events without AuctionLive, plus Outbid, the two absentee-bid
/// entries and AuctionWithdrawn.
/// </summary>
public class PatchNotificationBidderConfigurationRequest
{
    public PatchNotificationStatesRequest? AuctionEnding24Hours { get; set; }
    public PatchNotificationStatesRequest? AuctionEnding12Hours { get; set; }
    public PatchNotificationStatesRequest? AuctionEnding1Hour { get; set; }
    public PatchNotificationStatesRequest? AuctionClosed { get; set; }
    public PatchNotificationStatesRequest? NewComments { get; set; }
    public PatchNotificationStatesRequest? NewBids { get; set; }
    public PatchNotificationStatesRequest? Outbid { get; set; }
    public PatchNotificationStatesRequest? ReserveAlmostMet { get; set; }
    public PatchNotificationStatesRequest? ReserveMet { get; set; }
    public PatchNotificationStatesRequest? ListingUpdates { get; set; }
    public PatchNotificationStatesRequest? AbsenteeBidAlmostReach { get; set; }
    public PatchNotificationStatesRequest? AbsenteeBidReach { get; set; }
    public PatchNotificationStatesRequest? AuctionWithdrawn { get; set; }
}

public class PatchNotificationConfigurationRequest
{
    /// <summary>
    /// Nullable here, unlike the long in CreateNotificationConfigurationRequest, so a patch can
    /// leave the profile id out.
    /// </summary>
    public long? UserProfileId { get; set; }
    public PatchNotificationMarketingConfigurationRequest? NotificationMarketing { get; set; }
    public PatchNotificationGeneralConfigurationRequest? General { get; set; }
    public PatchNotificationWatchlistConfigurationRequest? Watchlist { get; set; }
    public PatchNotificationBidderConfigurationRequest? Bidder { get; set; }
    public PatchNotificationSellerConfigurationRequest? Seller { get; set; }
}

public class PatchNotificationGeneralConfigurationRequest
{
    public PatchNotificationStatesRequest? CommentMention { get; set; }
    public PatchNotificationStatesRequest? CommentReply { get; set; }
    public PatchNotificationStatesRequest? GettingStarted { get; set; }
    public PatchNotificationStatesRequest? Insights { get; set; }
}

/// <summary>
/// Marketing toggles are single flags rather than per-channel states; each is bool? so any one can
/// be omitted on its own.
/// </summary>
public class PatchNotificationMarketingConfigurationRequest
{
    public bool? WeeklyAuctions { get; set; }
    public bool? NoReserveListings { get; set; }
    public bool? SiteUpdatesAndNews { get; set; }
}

/// <summary>
/// Seller events are the four comment, bid and reserve entries that the bidder and watchlist
/// sections also carry.
/// </summary>
public class PatchNotificationSellerConfigurationRequest
{
    public PatchNotificationStatesRequest? NewComments { get; set; }
    public PatchNotificationStatesRequest? NewBids { get; set; }
    public PatchNotificationStatesRequest? ReserveAlmostMet { get; set; }
    public PatchNotificationStatesRequest? ReserveMet { get; set; }
}

/// <summary>
/// Per-channel switches for one event; a null flag carries no value for that channel, whereas in
/// NotificationStatesRequest every channel always holds true or false.
/// </summary>
public class PatchNotificationStatesRequest
{
    public bool? Email { get; set; }
    public bool? Site { get; set; }
    public bool? Sms { get; set; }
}

/// <summary>
/// Watchlist events; AuctionLive appears in no other patch section.
/// </summary>
public class PatchNotificationWatchlistConfigurationRequest
{
    public PatchNotificationStatesRequest? AuctionLive { get; set; }
    public PatchNotificationStatesRequest? AuctionEnding24Hours { get; set; }
    public PatchNotificationStatesRequest? AuctionEnding12Hours { get; set; }
    public PatchNotificationStatesRequest? AuctionEnding1Hour { get; set; }
    public PatchNotificationStatesRequest? AuctionClosed { get; set; }
    public PatchNotificationStatesRequest? NewComments { get; set; }
    public PatchNotificationStatesRequest? NewBids { get; set; }
    public PatchNotificationStatesRequest? ReserveAlmostMet { get; set; }
    public PatchNotificationStatesRequest? ReserveMet { get; set; }
    public PatchNotificationStatesRequest? ListingUpdates { get; set; }
}

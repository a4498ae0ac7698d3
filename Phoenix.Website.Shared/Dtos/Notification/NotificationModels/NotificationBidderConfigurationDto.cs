/*
 * Bidder notification settings with one email/site/SMS flag set per event: auction-ending
 * reminders at 24, 12 and 1 hour, closing, comments, bids, being outbid, reserve progress, listing
 * updates, absentee-bid thresholds and withdrawal. Every property starts as a new
 * NotificationStatesDto, so no entry is null after construction and all channels read false until
 * set.
 */
namespace Phoenix.Website.Shared.Dtos.Notification.NotificationModels;

public class NotificationBidderConfigurationDto
{
    public NotificationStatesDto AuctionEnding24Hours { get; set; } = new();
    public NotificationStatesDto AuctionEnding12Hours { get; set; } = new();
    public NotificationStatesDto AuctionEnding1Hour { get; set; } = new();
    public NotificationStatesDto AuctionClosed { get; set; } = new();
    public NotificationStatesDto NewComments { get; set; } = new();
    public NotificationStatesDto NewBids { get; set; } = new();
    public NotificationStatesDto Outbid { get; set; } = new();
    public NotificationStatesDto ReserveAlmostMet { get; set; } = new();
    public NotificationStatesDto ReserveMet { get; set; } = new();
    public NotificationStatesDto ListingUpdates { get; set; } = new();
    public NotificationStatesDto AbsenteeBidReach { get; set; } = new();
    public NotificationStatesDto AbsenteeBidAlmostReach { get; set; } = new();
    public NotificationStatesDto AuctionWithdrawn { get; set; } = new();
}

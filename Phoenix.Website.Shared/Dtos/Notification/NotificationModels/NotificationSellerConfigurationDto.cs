/*
 * Seller notification settings for new comments, new bids and reserve progress, each a per-channel
 * flag set that starts all false.
 */
namespace Phoenix.Website.Shared.Dtos.Notification.NotificationModels;

public class NotificationSellerConfigurationDto
{
    public NotificationStatesDto NewComments { get; set; } = new();
    public NotificationStatesDto NewBids { get; set; } = new();
    public NotificationStatesDto ReserveAlmostMet { get; set; } = new();
    public NotificationStatesDto ReserveMet { get; set; } = new();
}

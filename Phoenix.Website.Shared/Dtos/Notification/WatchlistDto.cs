/*
 * Watchlist entry for a listing with image slots and separate delivery flags for before-end,
 * new-bid and end events.
 */
namespace Phoenix.Website.Shared.Dtos.Notification;

public class WatchlistDto
{
    public int ListingId { get; set; }
    /// <summary>
    /// Starts as three null slots, not an empty array, so readers must allow for null entries.
    /// </summary>
    public string[] CarImages { get; set; } = new string[3];

    public NotificationPreferences BeforeEnd { get; set; } = new();
    public NotificationPreferences NewBids { get; set; } = new();
    public NotificationPreferences OnEnd { get; set; } = new();
}

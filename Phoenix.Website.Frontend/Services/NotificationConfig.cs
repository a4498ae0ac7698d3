/*
 * Holds a fixed table that maps notification types to the message text, link pattern and icon path
 * used to present them, and looks entries up by type. The table is built once as a static list of
 * templates. Their messages embed token strings such as {title}, {authorUsername} and
 * {highestBid}, and their link patterns hold {lotNumber} and {slug} tokens. Get scans the list for
 * the requested type and throws NotImplementedException when none is present. Otherwise it returns
 * the first match, so list order decides which template wins for a type listed more than once.
 */
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Frontend.Services;

/// <summary>
/// Common Notification configuration.
/// </summary>
public static class NotificationConfig
{
    /// <summary>
    /// Token for the listing title. It is inserted through string interpolation, so a template such
    /// as the auction-started one stores the literal text The {title} auction has started. with the
    /// braces intact; each message in the table contains this token.
    /// </summary>
    private const string auctionTitlePlaceholder = "{title}";
    /// <summary>
    /// Token for the commenter's username, used only by the comment, reply and mention messages;
    /// for the reply type the stored text reads {authorUsername} replied to you on the {title}.
    /// </summary>
    private const string commentAuthorUsernamePlaceholder = "{authorUsername}";
    /// <summary>
    /// Token for the highest bid amount, used only by the message for
    /// AuctionEndedTheReserveWasMet116, which is stored as The {title} has been sold for
    /// {highestBid}.
    /// </summary>
    private const string highestBidPlaceholder = "{highestBid}";

    /// <summary>
    /// Built once when the class is first used, and read only by Get. Order matters: Get returns
    /// the earliest entry whose Type matches, so moving an entry ahead of another with the same
    /// type changes which one is returned. Several types share identical wording, such as
    /// AuctionIsEnding102 and HalfDayRemainingToTheListing103, because each type needs its own
    /// entry for Get to find it. Adding a NotificationType without an entry here makes Get throw
    /// for that type.
    /// </summary>
    private static IReadOnlyList<NotificationTemplate> _templates = new List<NotificationTemplate>
    {
        // Won listing.
        new NotificationTemplate
        {
            // Each entry is an object initializer that sets Type, Message, Url and IconPath.
            // Messages use $ so that the token constants are inserted as text, while Url values
            // are plain literals whose {lotNumber} and {slug} braces are kept exactly as written.
            // IconPath values are regular string literals, so each doubled backslash becomes a
            // single one, giving Assets\Icons\message-notif.svg at run time.
            Type = NotificationType.YouWantYourBidOnListing025,
            Message = $"Congratulations! You won the {auctionTitlePlaceholder}!",
            Url = "/listing/{lotNumber}/{slug}",
            IconPath = "Assets\\Icons\\message-notif.svg",
        },

        // Auction started.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionStartsTheListing101,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The {auctionTitlePlaceholder} auction has started.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Auction is ending in 12h.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionIsEnding102,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The {auctionTitlePlaceholder} auction is ending in 12 hours.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Auction is ending in 1h.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionIsEnding104,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The {auctionTitlePlaceholder} auction is ending in 1 hour.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Watched Listing 12 hours Remaining.
        new NotificationTemplate
        {
            Type = NotificationType.HalfDayRemainingToTheListing103,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The {auctionTitlePlaceholder} auction is ending in 12 hours.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Watched Listing 1 hour Remaining.
        new NotificationTemplate
        {
            Type = NotificationType.OneHourIsRemainingToTheListing105,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The {auctionTitlePlaceholder} auction is ending in 1 hour.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Watched Listing 24 hours Remaining.
        new NotificationTemplate
        {
            Type = NotificationType.DayRemainingToTheListing107,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The {auctionTitlePlaceholder} auction is ending in 24 hours.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Watched Listing 24 hours Remaining.
        new NotificationTemplate
        {
            Type = NotificationType.DayRemainingToTheListing108,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The auction {auctionTitlePlaceholder} is ending in 24 hours..",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // End listing, not won.
        new NotificationTemplate
        {
            Type = NotificationType.ListingWinnerWon0100End,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"You did not win the {auctionTitlePlaceholder} auction.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // End listing sold.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionEndedTheReserveWasMet116,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The {auctionTitlePlaceholder} has been sold for {highestBidPlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // End listing unsold.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionEndedTheReserveWasNotMet118,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The {auctionTitlePlaceholder} did not sell at auction.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Current listing new comment.
        new NotificationTemplate
        {
            Type = NotificationType.CommentOnTheListing201,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"{commentAuthorUsernamePlaceholder} commented on the {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Current listing removed comment.
        new NotificationTemplate
        {
            Type = NotificationType.YourCommentRemoved206,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Your comment on the {auctionTitlePlaceholder} was deleted.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Current listing new bid.
        new NotificationTemplate
        {
            Type = NotificationType.NewBidListingBrowse001,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"There is a new bid on the {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Current listing extended.
        new NotificationTemplate
        {
            Type = NotificationType.NewExtensionWasAddedToTheListing110,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The auction has been extended for the {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Current listing outbid.
        new NotificationTemplate
        {
            Type = NotificationType.OutbiddedOnThisListing002,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"You have been outbid on the {auctionTitlePlaceholder}",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Current listing new bid.
        new NotificationTemplate
        {
            Type = NotificationType.NewBidListingWin005,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"There is a new bid on the {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Reserve almost met
        new NotificationTemplate
        {
            Type = NotificationType.ReserverIsAlmostMet01,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for the {auctionTitlePlaceholder} has almost been met.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // New reserve met almost
        new NotificationTemplate
        {
            Type = NotificationType.ReserveIsAlmostMet02,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for the {auctionTitlePlaceholder} is almost met.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Reserve met.
        new NotificationTemplate
        {
            Type = NotificationType.ReservedMet04,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for the {auctionTitlePlaceholder} has been met!",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Reserve met.
        new NotificationTemplate
        {
            Type = NotificationType.ReservedMet05,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for the {auctionTitlePlaceholder} has been met.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Reserve removed
        new NotificationTemplate
        {
            Type = NotificationType.ReserveRemoved08,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for the {auctionTitlePlaceholder} has been removed!",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Watched listing reserve removed
        new NotificationTemplate
        {
            Type = NotificationType.ReserveRemoved12,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for the {auctionTitlePlaceholder} has been removed.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Watched listing reserve lowered
        new NotificationTemplate
        {
            Type = NotificationType.ReserveLowered07,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for the {auctionTitlePlaceholder} has been lowered.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Watched listing reserve lowered
        new NotificationTemplate
        {
            Type = NotificationType.ReserveLowered11,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for the {auctionTitlePlaceholder} has been lowered.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Current listing mention.
        new NotificationTemplate
        {
            Type = NotificationType.ReplaceOnTheListing205,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"You have been mentioned by {commentAuthorUsernamePlaceholder} on the {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Current listing wall post reply.
        new NotificationTemplate
        {
            Type = NotificationType.ReplayOnTheListing202,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"{commentAuthorUsernamePlaceholder} replied to you on the {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Live listing started.
        new NotificationTemplate
        {
            Type = NotificationType.LiveAuctionStart106,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Your auction for the {auctionTitlePlaceholder} is now live.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Your listing is ending in 1 hour.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionIsEnding113,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Your {auctionTitlePlaceholder} auction is ending in 1 hour.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Your listing is ending in 12 hours.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionIsEnding103,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Your {auctionTitlePlaceholder} auction is ending in 12 hours.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Your listing is ending in 24 hours.
        new NotificationTemplate
        {
            Type = NotificationType.DayRemainingToTheListing109,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Your {auctionTitlePlaceholder} auction is ending 24 hours.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // End listing sold.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionEndedTheReserveWasMet113,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Congratulations! Your {auctionTitlePlaceholder} has been sold!",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // End listing unsold.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionEndedTheReserveWasNotMet118,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Your {auctionTitlePlaceholder} ended unsold.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // My listing new bid.
        new NotificationTemplate
        {
            Type = NotificationType.NewBidListingSell004,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"You have a new bid on your {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // My listing new comment.
        new NotificationTemplate
        {
            Type = NotificationType.CommentOnYourOwnListing203,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"{commentAuthorUsernamePlaceholder} commented on your {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // My listing new comment.
        new NotificationTemplate
        {
            Type = NotificationType.CommentOnTheListing204,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"{commentAuthorUsernamePlaceholder} commented on the {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // My listing extended.
        new NotificationTemplate
        {
            Type = NotificationType.ExtensionWasAddedToYourOwnListing310,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Your {auctionTitlePlaceholder} auction has been extended.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // My listing, reserve is almost met.
        new NotificationTemplate
        {
            Type = NotificationType.ReserveIsAlmostMet03,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for your {auctionTitlePlaceholder} is almost met.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Reserve cannot be met.
        new NotificationTemplate
        {
            Type = NotificationType.AuctionFinishedButReservePriceDoesNotMet117,
            IconPath = "",
            Message = $"Your {auctionTitlePlaceholder} auction has ended and did not meet the reserve.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // My listing reserve met.
        new NotificationTemplate
        {
            Type = NotificationType.ReservedMet06,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for your {auctionTitlePlaceholder} has been met.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // My listing reserve lowered.
        new NotificationTemplate
        {
            Type = NotificationType.ReservedWasLowered09,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for your {auctionTitlePlaceholder} has been lowered.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // My listing reserve removed.
        new NotificationTemplate
        {
            Type = NotificationType.ReserveRemoved10,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"The reserve for your {auctionTitlePlaceholder} has been removed.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Absentee bid almost reached.
        new NotificationTemplate
        {
            Type = NotificationType.AbsenteeBidIsAlmostReachedBySomeone03,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Your absentee bid almost reach at {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Absentee bid reached.
        new NotificationTemplate
        {
            Type = NotificationType.AbsenteeBidHasReachedBySomeoneElse04,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"Your absentee bid reached at {auctionTitlePlaceholder}.",
            Url = "/listing/{lotNumber}/{slug}",
        },

        // Listing is withdrawn.
        new NotificationTemplate
        {
            Type = NotificationType.WithdrawnedAtAuction314,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"{auctionTitlePlaceholder} is withdrawn.",
            Url = "",
        },

        // Listing is withdrawn.
        new NotificationTemplate
        {
            Type = NotificationType.WithdrawnedAtAuctionRooms315,
            IconPath = "Assets\\Icons\\message-notif.svg",
            Message = $"{auctionTitlePlaceholder} is withdrawn.",
            Url = "/listing/{lotNumber}/{slug}",
        },
    };

    /// <summary>
    /// Gets notification configuration.
    /// </summary>
    /// <exception cref="NotImplementedException"></exception>
    public static NotificationTemplate Get(NotificationType type)
    {
        // All is true only when no entry matches, so a type missing from the table fails here with
        // a NotImplementedException naming that type, rather than with the
        // InvalidOperationException that First raises when nothing matches. The list is scanned
        // once here and again by First.
        if (_templates.All(t => t.Type != type))
            throw new NotImplementedException($"The notification for {type} has not been implemented yet.");

        // Returns the first match in list order; for ReservedMet04 that is the template reading
        // The reserve for the {title} has been met!, while ReservedMet05 gets the same wording
        // ending in a full stop.
        return _templates.First(t => t.Type == type);
    }
}

/*
 * Holds a request to send chat text to a user profile about a listing.
 */
namespace Phoenix.Website.Shared.Dtos;

public class SendChatMessageRequest
{
    public long ToUserProfileId { get; set; }
    public long ListingId { get; set; }
    public string Text { get; set; } = "";
}

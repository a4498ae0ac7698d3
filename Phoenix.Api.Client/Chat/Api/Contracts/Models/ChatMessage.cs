/*
 * Chat message between two user profiles about a listing. It keeps both Text and OriginalText, and
 * its timestamps come from TimedEntity.
 */
using Phoenix.Base.Contracts;

namespace Phoenix.Chat.Api.Contracts.Models;

public class ChatMessage : TimedEntity
{
    public long FromUserProfileId { get; set; }
    public long ToUserProfileId { get; set; }
    public long ListingId { get; set; }
    
    public string Text { get; set; } = "";
    public string OriginalText { get; set; } = "";
}

/*
 * Chat message payload in which every field it declares itself is nullable. It still inherits Id
 * and the timestamps from TimedEntity.
 */
using Phoenix.Base.Contracts;

namespace Phoenix.Chat.Api.Contracts.Models.Change;

public class ChatMessageChange : TimedEntity
{
    public long? FromUserProfileId { get; set; }
    public long? ToUserProfileId { get; set; }
    public long? ListingId { get; set; }
    
    public string? Text { get; set; }
    public string? OriginalText { get; set; }
}

/*
 * Immutable chat creation data with int ids and a non-nullable text string.
 */
namespace Phoenix.Contracts.Chat.Request;

public record CreateChatRequest(
    int ListingId,
    int FromUserProfileId,
    int ToUserProfileId,
    int ReplyToChatMessageId,
    string Text
    );

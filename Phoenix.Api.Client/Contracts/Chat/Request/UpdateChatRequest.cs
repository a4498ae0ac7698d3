/*
 * Chat update record in which every field is nullable; the text is RichText, and the ids are long
 * rather than int as in CreateChatRequest.
 */
using Phoenix.Common.Types;

namespace Phoenix.Contracts.Chat.Request;

public record UpdateChatRequest(
    long? ListingId,
    long? AuthorUserProfileId,
    long? ReplyToCommentId,
    string? CachedAuthorName,
    string? CachedAuthorUsername,
    string? CachedAuthorAvatarPath,
    bool? CachedAuthorIsListingOwner,
    RichText? Text,
    int? CachedThumbsUpCount,
    int? CachedThumbsDownCount);

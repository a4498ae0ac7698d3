/*
 * Carries what is needed to post a comment on a listing, optionally as a reply, with author
 * details copied in and mentions created alongside.
 */
#pragma warning disable
using Phoenix.Common.Types;
using Phoenix.Contracts.CommentMention.Request;

namespace Phoenix.Contracts.Comment.Request;

public record CreateCommentRequest(long ListingId, long AuthorUserProfileId, long? ReplyToCommentId, string? CachedAuthorName, string? CachedAuthorUsername, string? CachedAuthorAvatarPath, bool CachedAuthorIsListingOwner, List<CreateCommentMentionRequest> Mentions, RichText Text);
#pragma warning restore

/*
 * Returns one stored comment with its author snapshot, cached thumbs counts, individual votes,
 * mentions, and timestamps for creation, modification, deletion and erasure, plus who erased it.
 */
#pragma warning disable
using Phoenix.Common.Types;

namespace Phoenix.Contracts.Comment.Response;

/// <summary>
/// Most fields are nullable, so clients must handle absent values.
/// </summary>
public record CommentResponse(long Id, long? ListingId, long? AuthorUserProfileId, long? ReplyToCommentId, string? CachedAuthorName, string? CachedAuthorUsername, string? CachedAuthorAvatarPath, bool? CachedAuthorIsListingOwner, RichText Text, int? CachedThumbsUpCount, int? CachedThumbsDownCount, DateTime CreatedAt, DateTime ModifiedAt, DateTime? DeletedAt, IEnumerable<CommentVote.Response.CommentVoteResponse> Votes, IEnumerable<CommentMention.Response.CommentMentionResponse> Mentions, DateTime? ErasedAt, long? ErasedByUserProfileId);
#pragma warning restore

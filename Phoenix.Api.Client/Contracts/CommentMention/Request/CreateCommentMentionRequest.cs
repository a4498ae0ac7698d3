/*
 * Request to mention a user profile in a comment, carrying a cached username.
 */
namespace Phoenix.Contracts.CommentMention.Request;

public record CreateCommentMentionRequest(long UserProfileId, string CachedUsername);

/*
 * A stored comment mention: its id, the mentioned profile and its cached username.
 */
namespace Phoenix.Contracts.CommentMention.Response;

public record CommentMentionResponse(long Id, long UserProfileId, string CachedUsername);

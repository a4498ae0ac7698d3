/*
 * Immutable record pairing a user profile id with a username; instances compare by value.
 */
namespace Phoenix.Website.Shared.Hub.Comment;

#nullable enable

public record CommentMention(long UserProfileId, string Username)
{
}

/*
 * Mention suggestion pairing a user id with a username, empty by default.
 */
namespace Phoenix.Contracts.UserProfile.Responses;

public class UserMentionSuggestionDto : IUserMentionSuggestionDto
{
    public long UserId { get; set; }
    public string Username { get; set; } = string.Empty;
}

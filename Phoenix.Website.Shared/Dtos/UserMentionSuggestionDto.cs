/*
 * Pairs a username with its user profile id for mention suggestions.
 */
namespace Phoenix.Website.Shared.Dtos;

public class UserMentionSuggestionDto
{
    public string Username { get; set; } = "";
    public long UserProfileId { get; set; }
}

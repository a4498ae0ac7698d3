/*
 * A settable user id and username pair that mention suggestion items expose.
 */
namespace Phoenix.Contracts.UserProfile.Responses;

public interface IUserMentionSuggestionDto
{
    public long UserId { get; set; }
    public string Username { get; set; }
}

/*
 * Carries a mention search term and a cap on returned suggestions.
 */
namespace Phoenix.Contracts.UserProfile.Requests;

public record GetAllUserMentionSuggestionsRequest(string MentionSearchTerm, int Limit)
{
}

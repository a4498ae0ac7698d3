/*
 * Positional record wrapping a list of user mention suggestions.
 */
using System.Collections.Generic;

namespace Phoenix.Contracts.UserProfile.Responses;

public record GetAllUserMentionSuggestionsResponse(List<UserMentionSuggestionDto> UserMentionSuggestions);

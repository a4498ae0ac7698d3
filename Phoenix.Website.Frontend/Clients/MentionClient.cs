/*
 * Fetches user mention suggestions from api/v1/Mention with GET, passing the limit and the search
 * term as named values.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Clients;

public class MentionClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Mention")
{
    public Task<Result<List<UserMentionSuggestionDto>>> GetMentionSuggestionsAsync(int limit, string searchTerm) =>
        GetAsync<List<UserMentionSuggestionDto>>("GetMentionSuggestions", new { limit = limit, searchTerm = searchTerm});
}

// Stand-in backend: the Mention call of the site (the people a comment's @mention may name).
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Backend.Controllers;

public class MentionController(BackendStore store) : ApiController(store)
{
    [HttpGet]
    public Result<List<UserMentionSuggestionDto>> GetMentionSuggestions(int limit, string? searchTerm) =>
        Store.MentionSuggestions(limit, searchTerm);
}

/*
 * Suggestion query: a search phrase and a result limit, zero by default.
 */
namespace Phoenix.Listings.Contracts.Requests;

public class GetSuggestionsRequest
{
    public string SearchPhrase { get; set; } = "";
    public int Limit { get; set; }
}

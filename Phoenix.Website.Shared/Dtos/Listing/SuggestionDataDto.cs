/*
 * A batch of suggestions plus a flag telling whether more can be loaded.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class SuggestionDataDto
    {
        public List<SuggestionDto> Suggestions { get; set; } = new List<SuggestionDto>();
        public bool CanLoadMore { get; set; }
    }
}

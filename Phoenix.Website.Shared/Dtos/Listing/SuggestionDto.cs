/*
 * One suggestion title with its count, empty and zero by default.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class SuggestionDto
    {
        public int Count { get; set; }
        public string Title { get; set; } = "";
    }
}

/*
 * Describes a listing image by path, alt text and tags, all non-null by default.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ListingImageDto
    {
        public string Path { get; set; } = "";
        public string AltText { get; set; } = "";
        public List<string> Tags { get; set; } = new List<string>();
    }
}

/*
 * Describes one hero slide: its type, files, button text and URL, a title and two subtitles. It
 * refers to a listing by ListingId and may also embed the full ListingDto, which is nullable.
 * IsEnabled defaults to true and every string starts empty.
 */
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Shared.Dtos.Image
{
    public class HeroSlideDto
    {
        public long Id { get; set; }
        public long ListingId { get; set; }
        public ListingDto? Listing { get; set; }
        public SlideType SlideType { get; set; }
        public List<FileReference> FileReferences { get; set; } = new List<FileReference>();
        public bool IsEnabled { get; set; } = true;
        public string ButtonText { get; set; } = "";
        public string ButtonUrl { get; set; } = "";

        public string TopSubtitle { get; set; } = "";
        public string Title { get; set; } = "";
        public string BottomSubtitle { get; set; } = "";
    }
}

/*
 * Describes an image file with a name, width, height, sort index and tags; Tags starts as an empty
 * array, not null.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.Image
{
    public class ImageDto
    {
        public FileReference File { get; set; } = new FileReference();
        public string Name { get; set; } = "";

        public int Width { get; set; }
        public int Height { get; set; }

        public int OrderIndex { get; set; }

        public string[] Tags { get; set; } = new string[0];
    }
}

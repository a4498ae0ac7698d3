/*
 * Describes a brand with its title, logo file and model list; Logo and Models start non-null, with
 * the list empty.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.Brand
{
    public class BrandDto
    {
        public string Title { get; set; } = "";
        public FileReference Logo { get; set; } = new FileReference();
        public List<BrandModelDto> Models { get; set; } = new List<BrandModelDto>();
    }
}

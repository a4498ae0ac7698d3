/*
 * Groups SetEntryDto items under one id and a SetSectionType; the list starts empty.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Dtos.Image
{
    public class SetOfImagesDto
    {
        public long Id { get; set; }
        public SetSectionType Type { get; set; }
        public List<SetEntryDto> Set { get; set; } = new List<SetEntryDto>();
    }
}

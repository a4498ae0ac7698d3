/*
 * A group of press articles tied to one country, with a flag marking the group as featured.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Dtos.Press;

public class PressSectionDto
{
    public long Id { get; set; }
    public bool IsFeatured { get; set; }
    public CountryCode Country { get; set; }
    public List<PressArticleDto> PressArticles { get; set; } = [];
}

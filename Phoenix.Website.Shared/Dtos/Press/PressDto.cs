/*
 * Root of a three-level press structure: this record holds sections, and each section holds
 * articles.
 */
namespace Phoenix.Website.Shared.Dtos.Press;

public class PressDto
{
    public long Id { get; set; }

    public List<PressSectionDto> PressSections { get; set; } = [];
}

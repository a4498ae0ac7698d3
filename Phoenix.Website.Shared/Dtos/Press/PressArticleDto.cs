/*
 * A press mention with a logo file and source, title, description and link text; any of those four
 * strings may be null.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.Press;

public class PressArticleDto
{
    public long Id { get; set; }
    public FileReference Logo { get; set; } = new();
    public string? Source { get; set; }
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Url { get; set; }
}

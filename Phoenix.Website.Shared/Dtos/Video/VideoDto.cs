/*
 * A video file with its name, tags, width, height and duration.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.Video;

public class VideoDto
{
    public FileReference File { get; set; } = new();
    public string Name { get; set; } = "";
    public string[] Tags { get; set; } = [];
    public int Width { get; set; }
    public int Height { get; set; }
    public double Duration { get; set; }
}

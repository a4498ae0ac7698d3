/*
 * Options for fetching a file, each optional: width, height, resize mode and output format.
 */
namespace Phoenix.Contracts.Files.Request;

public record GetFileRequest
{
    public int? Width { get; set; }
    public int? Height { get; set; }
    public string? ResizeMode { get; set; }
    public string? Format { get; set; }
}

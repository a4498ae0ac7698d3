using System.Text.RegularExpressions;

namespace Phoenix.Base.Shared.Utility;

/// <summary>
/// YouTube videos of listings: the id in any of its URL forms, the embed URL and the thumbnail.
/// </summary>
public static class VideoUtility
{
    // youtube.com/watch?v=ID, youtu.be/ID, youtube.com/embed/ID, youtube.com/shorts/ID, youtube.com/v/ID, img.youtube.com/vi/ID/...
    private static readonly Regex YoutubeIdRegex = new(@"(?:youtu\.be/|[?&]v=|/(?:embed|shorts|v|vi)/)([A-Za-z0-9_-]{11})");

    /// <summary>
    /// The YouTube video id in a URL, or "" when the URL names none.
    /// </summary>
    public static string GetVideoId(string url)
    {
        var match = YoutubeIdRegex.Match(url);
        return match.Success ? match.Groups[1].Value : "";
    }

    public static string GetVideoEmbedURL(string url) => $"https://www.youtube.com/embed/{GetVideoId(url)}";

    public static string GetYoutubeThumbnail(string url) => $"https://img.youtube.com/vi/{GetVideoId(url)}/hqdefault.jpg";
}

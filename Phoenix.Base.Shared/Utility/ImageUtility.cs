using System.Net;

namespace Phoenix.Base.Shared.Utility;

/// <summary>
/// URLs of images on the static file origin, as they are or scaled by its image resizing (/cdn-cgi/image/...).
/// </summary>
public static class ImageUtility
{
    /// <summary>
    /// Origin that serves static files and images; "" serves them from the site's own origin.
    /// </summary>
    public static string StaticFileOrigin { get; set; } = "";

    /// <summary>
    /// The static file origin of a site host: static.{domain} (sbxcars.example and www.sbxcars.example give https://static.sbxcars.example);
    /// a local host (localhost or an IP address) serves its static files itself.
    /// </summary>
    public static string GetStaticFileOrigin(string host)
    {
        if (!host.Contains('.') || IPAddress.TryParse(host, out _))
        {
            return "";
        }
        if (host.StartsWith("www."))
        {
            host = host[4..];
        }
        return "https://static." + host;
    }

    public static string GetStaticImage(string path)
    {
        if (string.IsNullOrWhiteSpace(path) || IsExternal(path))
        {
            return path;
        }
        return StaticFileOrigin + "/" + GetRelativePath(path);
    }

    public static string GetScaledImage(string path, int width, int height, int quality, string options)
    {
        if (string.IsNullOrWhiteSpace(path) || IsExternal(path))
        {
            return path;
        }
        var scaling = $"width={width},height={height},quality={quality}";
        if (options != "")
        {
            scaling += "," + options;
        }
        return $"{StaticFileOrigin}/cdn-cgi/image/{scaling}/{GetRelativePath(path)}";
    }

    private static bool IsExternal(string path)
    {
        if (!path.StartsWith("http:") && !path.StartsWith("https:"))
        {
            return false;
        }
        return StaticFileOrigin == "" || !path.StartsWith(StaticFileOrigin);
    }

    private static string GetRelativePath(string path)
    {
        if (StaticFileOrigin != "" && path.StartsWith(StaticFileOrigin))
        {
            path = path[StaticFileOrigin.Length..];
        }
        return path.TrimStart('/');
    }
}

namespace Phoenix.Base.Shared.Utility;

public static class HttpUtility
{
    /// <summary>
    /// The parameters of a query string ("?key=abc&amp;x=1"), decoded; the last value of a repeated key wins.
    /// </summary>
    public static Dictionary<string, string> ParseQuery(string query)
    {
        var parameters = new Dictionary<string, string>();
        foreach (var pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = pair.Split('=', 2);
            parameters[Uri.UnescapeDataString(parts[0].Replace('+', ' '))] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
        }
        return parameters;
    }

    /// <summary>
    /// The query string ("?key=abc&amp;x=1") of the given parameters, encoded; parameters without a value are left out.
    /// </summary>
    public static string ToQuery(this Dictionary<string, object?> parameters)
    {
        var pairs = parameters.Where(p => p.Value is not null)
            .Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value!.ToString() ?? ""));
        return "?" + string.Join("&", pairs);
    }
}

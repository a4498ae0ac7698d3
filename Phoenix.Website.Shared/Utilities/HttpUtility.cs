using System.Text;
using System.Web;

namespace Phoenix.Website.Shared.Utilities;

/// <summary>
/// This name matches System.Web.HttpUtility, which is why the encoder below is called fully
/// qualified.
/// </summary>
public class HttpUtility
{
    /// <summary>
    /// Builds url with url query parameters for <see cref="HttpClient" />
    /// </summary>
    public static string GetUrlWithParameters(string baseUrl, Dictionary<string, string> parameters)
    {
        // An empty dictionary returns baseUrl unchanged, with no trailing '?'. A null dictionary
        // throws here.
        if (parameters.Count == 0)
        {
            return baseUrl;
        }

        // baseUrl must not already contain a query string, because '?' is always appended.
        var builder = new StringBuilder(baseUrl);

        // Append the query string
        builder.Append('?');
        // Keys and values are both URL-encoded, in the dictionary's enumeration order. For
        // example, {"q":"a b","n":"1&2"} gives "?q=a+b&n=1%262".
        builder.Append(string.Join('&', parameters.Select(kvp => $"{System.Web.HttpUtility.UrlEncode(kvp.Key)}={System.Web.HttpUtility.UrlEncode(kvp.Value)}")));

        return builder.ToString();
    }
}

/*
 * Holds a title and URL, both empty strings until set.
 */
namespace Phoenix.Website.Frontend;

public class ShareData
{
    public string title { get; set; } = "";
    public string url { get; set; } = "";
}

/*
 * HTML body content and a file name for producing a PDF file.
 */
namespace Phoenix.Listings.Contracts.Requests;

public class HtmlPdfFileRequest
{
    public string HtmlBodyContent { get; set; } = "";
    public string FileName { get; set; } = "";
}

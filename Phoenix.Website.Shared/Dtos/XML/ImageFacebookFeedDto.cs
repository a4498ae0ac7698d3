/*
 * One feed image: a required URL and a list of tags written as repeated tag elements; XmlRoot only
 * names the element when an image is serialised on its own.
 */
using System.Xml.Serialization;

namespace Phoenix.Website.Shared.Dtos.XML;

[XmlRoot("image")]
public class ImageFacebookFeedDto
{
    [XmlElement("url")]
    public required string Url { get; set; }

    [XmlElement("tag")]
    public List<string> Tag { get; set; }
}

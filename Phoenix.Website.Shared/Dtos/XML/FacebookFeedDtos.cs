/*
 * Shapes an XML listings feed: the root element holds a title, a self link and repeated listing
 * elements built from FacebookListingDto. Title, Link and Listings start populated, and Link's rel
 * and href carry preset defaults. An empty collection therefore still serialises them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Phoenix.Website.Shared.Dtos.XML;

[XmlRoot(ElementName = "listings")]
public class FacebookFeedCollection
{
    [XmlElement(ElementName = "title")] public string Title { get; set; } = "EVTARO Cars";

    [XmlElement(ElementName = "link")] public Link Link { get; set; } = new Link();

    [XmlElement(ElementName = "listing")] public List<FacebookListingDto> Listings { get; set; } = new();
}

[XmlRoot(ElementName = "link")]
public class Link
{
    [XmlAttribute(AttributeName = "rel")] public string Rel { get; set; } = "self";

    [XmlAttribute(AttributeName = "href")] public string Href { get; set; } = "https://selvavo.com";
}

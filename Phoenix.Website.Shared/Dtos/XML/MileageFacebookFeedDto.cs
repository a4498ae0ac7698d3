/*
 * Feed mileage as an integer value paired with a unit string, both required at construction.
 */
using System.Xml.Serialization;

namespace Phoenix.Website.Shared.Dtos.XML;

[XmlRoot("mileage")]
public class MileageFacebookFeedDto
{
    [XmlElement("value")]
    public required int Value { get; set; }

    [XmlElement("unit")]
    public required string Unit { get; set; }
}

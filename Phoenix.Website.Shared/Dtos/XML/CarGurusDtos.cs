/*
 * Maps an XML address with a format attribute and repeated component elements. Each component has
 * a name attribute and its element text as Value. No property has an initialiser, so absent parts
 * stay null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Phoenix.Website.Shared.Dtos.XML;

[XmlRoot(ElementName = "address")]
public class Address
{
    [XmlAttribute("format")] public string Format { get; set; }

    [XmlElement("component")] public List<Component> Components { get; set; }
}

[XmlRoot(ElementName = "component")]
public class Component
{
    [XmlAttribute("name")] public string Name { get; set; }

    [XmlText] public string Value { get; set; }
}

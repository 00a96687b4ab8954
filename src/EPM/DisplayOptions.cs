/*
 * Groups the number format, page options and other options under one DisplayOptions element.
 * Unlike the xObject types, it holds them as plain auto-properties, with no keyed store and no
 * parent link.
 */
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM;

[XmlRoot(ElementName = "DisplayOptions")]
public class DisplayOptions
{
    [FlattenXmlAttribute(false, null, null, Override = "NumberFormat")]
    [XmlElement(ElementName = "NumberFormat")]
    public NumberFormat NumberFormat { get; set; }

    [FlattenXmlAttribute(false, null, null, Override = "PageOptions")]
    [XmlElement(ElementName = "PageOptions")]
    public PageOptions PageOptions { get; set; }

    [FlattenXmlAttribute(false, null, null, Override = "OtherOptions")]
    [XmlElement(ElementName = "OtherOptions")]
    public OtherOptions OtherOptions { get; set; }
}

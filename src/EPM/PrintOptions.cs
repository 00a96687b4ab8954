/*
 * Groups the pageSettings, format and printDisplay child elements under printOptions; unlike its
 * children it is a plain class, not an IXmlObject, and has no parent lookup.
 */
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "printOptions")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class PrintOptions
    {
        [XmlElement(ElementName = "pageSettings")]
        [FlattenXmlAttribute(false, Override = "PageSettings")]
        public PageSettings PageSettings { get; set; }

        [XmlElement(ElementName = "format")]
        [FlattenXmlAttribute(false, Override = "Format")]
        public Format Format { get; set; }

        [XmlElement(ElementName = "printDisplay")]
        [FlattenXmlAttribute(false, Override = "PrintDisplay")]
        public PrintDisplay PrintDisplay { get; set; }
    }
}

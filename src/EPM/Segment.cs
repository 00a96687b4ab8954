/*
 * Plain XML mapping for a segment: its dimension children and the readOnly attribute that Pages
 * and Rows defer to.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "segment")]
    public class Segment
    {
        [XmlElement(ElementName = "dimension")]
        [FlattenXmlAttribute(false, Property = "Name")]
        public List<FormDimension> FormDimension { get; set; }

        [XmlAttribute(AttributeName = "readOnly")]
        public string ReadOnly { get; set; }
    }
}

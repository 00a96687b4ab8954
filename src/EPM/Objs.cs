/*
 * Maps an objs XML element to a list of obj children plus optional numFrmts and borders sections,
 * read and written through XmlSerializer.
 */
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "objs")]
    public class Objs
    {
        /// <summary>
        /// With XmlElement on a list, each obj child sits directly under objs with no wrapper
        /// element.
        /// </summary>
        [XmlElement(ElementName = "obj")]
        [FlattenXmlAttribute(false, Property = "ObjId")]
        public System.Collections.Generic.List<Obj> Obj { get; set; }

        [XmlElement(ElementName = "numFrmts")]
        [FlattenXmlAttribute(true)]
        public NumFrmts NumFrmts { get; set; }

        [XmlElement(ElementName = "borders")]
        [FlattenXmlAttribute(true)]
        public Borders Borders { get; set; }
    }
}

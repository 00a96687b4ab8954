/*
 * Describes the XML for a cellNotes element: one dimMappings child that holds any number of
 * dimMapping entries, each pairing a dimName attribute with the name it is mappedAs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "dimMapping")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class DimMapping
    {
        [XmlAttribute(AttributeName = "dimName")]
        public string DimName { get; set; }

        [XmlAttribute(AttributeName = "mappedAs")]
        public string MappedAs { get; set; }
    }

    [XmlRoot(ElementName = "dimMappings")]
    public class DimMappings
    {
        /// <summary>
        /// Because XmlElement sits on the list itself, each dimMapping element appears directly
        /// under dimMappings, with no extra wrapper element.
        /// </summary>
        [FlattenXml(false)] [XmlElement(ElementName = "dimMapping")] public List<DimMapping> DimMapping { get; set; }
    }

    [XmlRoot(ElementName = "cellNotes")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class CellNotes
    {
        [FlattenXml(true)] [XmlElement(ElementName = "dimMappings")] public DimMappings DimMappings { get; set; }
    }
}

/*
 * Reads a slice element into a list holding one CalculationManagerDimension per dimension child.
 */
using System.Collections.Generic;
using RalroRex;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    using Hyperion = RalroRex.Hyperion;
    /// <summary>
    /// XmlRoot names the element only when slice is the document root being read.
    /// </summary>
    [XmlRoot(ElementName="slice")]
    public class Slice
    {
        /// <summary>
        /// Dimensions are flattened and keyed by Name.
        /// </summary>
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Property = "Name")]
        [XmlElement(ElementName="dimension")]
        public List<EPM.CalculationManagerDimension> CalculationManagerDimension { get; set; }
    }
}

/*
 * Maps a pov element to its list of dimension children under a fixed label, finding the owning
 * form through a PlanningFormPov relationship.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "pov")]
    public class Pov : IXmlObject
    {
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Point of View";

        public PlanningForm Parent => Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormPov), this.GetType(), this.ID)?.Source as PlanningForm;

        [NonSearchable("")]
        public PlanningForm Search => Parent;

        /// <summary>
        /// Each dimension element sits directly under pov, with no wrapping list element.
        /// </summary>
        [XmlElement(ElementName = "dimension")]
        [FlattenXmlAttribute(false, Property = "Name")]
        public List<FormDimension> Dimension { get; set; }
    }
}

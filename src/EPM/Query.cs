/*
 * Maps a form's query element to its columns, rows, pages and pov children, and finds the owning
 * form through a PlanningFormQuery relationship.
 */
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "query")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class Query : IXmlObject
    {
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable =  false)]
        public string Name => "Query";

        public PlanningForm Parent => Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormQuery), this.GetType(), this.ID)?.Source as PlanningForm;

        [NonSearchable("")]
        public PlanningForm Search => Parent;

        /// <summary>
        /// The property is named FormColumns, but the XML element is columns and the flatten
        /// override is Columns.
        /// </summary>
        [XmlElement(ElementName = "columns")]
        [FlattenXmlAttribute(false, Override = "Columns")]
        public Columns FormColumns { get; set; }

        [XmlElement(ElementName = "rows")]
        [FlattenXmlAttribute(false, Override = "Rows")]
        public Rows Rows { get; set; }

        /// <summary>
        /// Any child whose element is missing stays null after deserialization.
        /// </summary>
        [XmlElement(ElementName = "pages")]
        [FlattenXmlAttribute(false, Override = "Pages")]
        public Pages Pages { get; set; }

        [XmlElement(ElementName = "pov")]
        [FlattenXmlAttribute(false, Override = "Pov")]
        public Pov Pov { get; set; }
    }
}

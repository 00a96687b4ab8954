/*
 * Represents a form's pages element, wrapping one optional segment and a ReadOnly value that
 * defers to that segment when present; the owning form comes from a PlanningFormPages
 * relationship.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "pages")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class Pages : IXmlObject
    {
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Page";

        /// <summary>
        /// Null when no PlanningFormPages relationship links a PlanningForm to this ID.
        /// </summary>
        public PlanningForm Parent => Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormPages), this.GetType(), this.ID)?.Source as PlanningForm;

        [NonSearchable("")]
        public PlanningForm Search => Parent;

        [XmlElement(ElementName = "segment")]
        [FlattenXmlAttribute]
        public Segment Segment { get; set; }

        public string ReadOnly
        {
            // With a Segment the incoming value is ignored and Segment.ReadOnly is stored instead;
            // without one, value is stored under the key ReadOnly.
            set
            {
                if(Segment != null)
                    SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), Segment.ReadOnly);
                else
                    SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
            get
            {
                if(Segment != null)
                    return Segment.ReadOnly;
                else
                    return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            }
        }
    }
}

/*
 * Represents a form's rows element: one optional segment, height and missing-block suppression
 * attributes, and a ReadOnly value taken from the segment when there is one. Values sit in the
 * IXmlObject data store under property names, and the owning form comes from a PlanningFormRows
 * relationship.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "rows")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class Rows : IXmlObject
    {
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Rows";

        public PlanningForm Parent => Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormRows), this.GetType(), this.ID)?.Source as PlanningForm;

        [NonSearchable("")]
        public PlanningForm Search => Parent;

        [XmlElement(ElementName = "segment")]
        [FlattenXmlAttribute]
        public Segment Segment { get; set; }

        public string ReadOnly
        {
            // A present Segment overrides the incoming value: Segment.ReadOnly is stored, so
            // setting "true" while the segment holds "false" stores "false".
            set
            {
                if (Segment != null)
                    SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), Segment.ReadOnly);
                else
                    SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
            // Reads the segment live rather than the stored key, so later changes to
            // Segment.ReadOnly show here.
            get
            {
                if (Segment != null)
                    return Segment.ReadOnly;
                else
                    return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            }
        }

        [XmlAttribute(AttributeName = "height")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = false, IsComparable = true)]
        public string Height
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "suppressMissingBlocks")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = false, IsComparable = true)]
        public string SuppressMissingBlocks
        {
            // Same key scheme written with the imported MethodBase: set_SuppressMissingBlocks
            // becomes SuppressMissingBlocks.
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }
    }
}

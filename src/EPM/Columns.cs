/*
 * Represents a form's column block, holding a Segment child and a width attribute. Parent resolves
 * the owning PlanningForm via a PlanningFormColumns relationship and returns null when none
 * exists.
 */
using RalroRex;
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "columns")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Columns : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Columns";
        public PlanningForm Parent
        {
            get
            {
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormColumns), GetType(), ID);

                return (PlanningForm)relationship?.Source;

            }
        }

    	[NonSearchable("")]
		public PlanningForm Search => Parent;

        [FlattenXml(true, null, null)]
        [XmlElement(ElementName = "segment")]
        public Segment Segment { get; set; }

        public string ReadOnly
        {
            get
            {
              // When a Segment is present, its ReadOnly takes precedence over any stored value;
              // otherwise the value stored under "ReadOnly" is returned.
              if(this.Segment != null) return this.Segment.ReadOnly; else return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            }
            set
            {
              // With a Segment present, the incoming value is ignored and the segment's ReadOnly
              // is stored instead, so the store matches what the getter returns.
              if(this.Segment != null) SetData(nameof(ReadOnly), this.Segment.ReadOnly); else SetData(nameof(ReadOnly), value);
            }
        }

        [XmlAttribute(AttributeName = "width")]
        [CoreDefault(Order = 2, IsSearchable = false, IsComparable = true)]
        public string Width
        {
            // nameof gives the same "Width" key that the Remove(0, 4) pattern produces in the
            // other classes.
            get => ValueString(nameof(Width))			;
            set => SetData(nameof(Width), value);
        }
    }

    [CoreClassObject(IsComparable = true)]
    public class ColumnsFormDimension : xRelationship
    {
    }
}

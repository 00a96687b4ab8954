/*
 * Groups a plan type's column details under a PlanningServer, with the plan name taken from the
 * planName attribute.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "planType")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class SupportingDetailPlanType : IXmlObject
    {
        public PlanningServer Parent
        {
            get
            {
                // Returns the PlanningServer that is the source of the first
                // PlanningServerSupportingDetails relationship to this object, or null when there
                // is none.
                xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerSupportingDetails), GetType(), ID);
                return (PlanningServer)rel?.Source;
            }
        }

        [NonSearchable]
        public xObject Search => Parent;

        /// <summary>
        /// No constructor creates this list, so it is null until something assigns it.
        /// </summary>
        [RalroRex.Hyperion.FlattenXmlAttribute(true, (string)null, (string)null)]
        [XmlElement(ElementName = "columnDetail")]
        public List<ColumnDetail> ColumnDetail { get; set; }

        /// <summary>
        /// Read from the planName attribute and stored under the key PlanName.
        /// </summary>
        [XmlAttribute(AttributeName = "planName")]
        public string PlanName
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }
}

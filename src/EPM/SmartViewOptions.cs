/*
 * Holds two option attributes, enableForSmartSlice and enableOfflineUsage, as strings in the
 * IXmlObject data store, with the owning form found through a PlanningFormSmartViewOptions
 * relationship.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [XmlRoot(ElementName = "smartViewOptions")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class SmartViewOptions : IXmlObject
    {
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Smart View Options";

        /// <summary>
        /// Returns null when no such link exists or its Source is not a PlanningForm.
        /// </summary>
        public PlanningForm Parent => Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormSmartViewOptions), this.GetType(), this.ID)?.Source as PlanningForm;

        [NonSearchable("")]
        public PlanningForm Search => Parent;

        [XmlAttribute(AttributeName = "enableForSmartSlice")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
        public string EnableForSmartSlice
        {
            // Accessor names set_EnableForSmartSlice and get_EnableForSmartSlice both reduce to
            // the key EnableForSmartSlice once four characters are removed.
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "enableOfflineUsage")]
        [CoreDefaultAttribute(Order = 3, IsSearchable = true, IsComparable = true)]
        public string EnableOfflineUsage
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }
    }
}

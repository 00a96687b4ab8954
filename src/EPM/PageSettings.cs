/*
 * Holds a planning form's page settings read from a pageSettings element, keeping every attribute
 * as a string in the IXmlObject data store rather than in fields. Each attribute property hands
 * its own name to SetData or ValueString, the owning form is found through a
 * PlanningFormPageSettings relationship, and Search exposes that same form.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [XmlRoot(ElementName = "pageSettings")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class PageSettings : IXmlObject
    {
        /// <summary>
        /// Fixed display label; CoreDefaultAttribute Order 1 puts it first, and it is neither
        /// searched nor compared.
        /// </summary>
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Page Settings";

        /// <summary>
        /// Finds the first PlanningFormPageSettings relationship from a PlanningForm to this type
        /// and ID; yields null when none exists or its Source is not a PlanningForm.
        /// </summary>
        public PlanningForm Parent => Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormPageSettings), this.GetType(), this.ID)?.Source as PlanningForm;

        /// <summary>
        /// Same value as Parent, carried under the NonSearchable attribute.
        /// </summary>
        [NonSearchable("")]
        public PlanningForm Search => Parent;

        [XmlAttribute(AttributeName = "pageSize")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
        public string PageSize
        {
            // Inside an accessor the current method is named set_PageSize or get_PageSize;
            // dropping the first four characters gives the key PageSize, so renaming the property
            // changes the stored key.
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "orientation")]
        [CoreDefaultAttribute(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Orientation
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "font")]
        [CoreDefaultAttribute(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Font
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "fontSize")]
        [CoreDefaultAttribute(Order = 5, IsSearchable = true, IsComparable = true)]
        public string FontSize
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "rowHeaderPercentage")]
        [CoreDefaultAttribute(Order = 6, IsSearchable = true, IsComparable = true)]
        public string RowHeaderPercentage
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "numDataCols")]
        [CoreDefaultAttribute(Order = 7, IsSearchable = true, IsComparable = true)]
        public string NumDataCols
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }
    }
}

/*
 * Holds a form's print display switches, currency, shading, cell notes, attribute and account
 * annotation, as string attributes stored in the IXmlObject data store under each property's own
 * name. A PlanningFormPrintDisplay relationship supplies the owning form, which Search mirrors;
 * PrintOptions carries an instance as its printDisplay child.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [XmlRoot(ElementName = "printDisplay")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class PrintDisplay : IXmlObject
    {
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Print Display";

        /// <summary>
        /// Null when no PlanningFormPrintDisplay link from a PlanningForm matches this ID or its
        /// Source is some other type.
        /// </summary>
        public PlanningForm Parent => Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormPrintDisplay), this.GetType(), this.ID)?.Source as PlanningForm;

        [NonSearchable("")]
        public PlanningForm Search => Parent;

        [XmlAttribute(AttributeName = "currency")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Currency
        {
            // The accessor name set_Currency loses its first four characters, giving Currency as
            // the key; get_Currency resolves to the same key.
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "shading")]
        [CoreDefaultAttribute(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Shading
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "cellNotes")]
        [CoreDefaultAttribute(Order = 4, IsSearchable = true, IsComparable = true)]
        public string CellNotes
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        /// <summary>
        /// This property maps the XML attribute named attribute, and its data key is Attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "attribute")]
        [CoreDefaultAttribute(Order = 5, IsSearchable = true, IsComparable = true)]
        public string Attribute
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        /// <summary>
        /// Order 6 makes this the last default attribute of the class.
        /// </summary>
        [XmlAttribute(AttributeName = "accountAnnotation")]
        [CoreDefaultAttribute(Order = 6, IsSearchable = true, IsComparable = true)]
        public string AccountAnnotation
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }
    }
}

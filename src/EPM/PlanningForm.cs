/*
 * Models a planning form element: its flat attributes live as strings in the IXmlObject data
 * store, while query, business rules, display options, validation rules and formatting are nested
 * objects filled by XmlSerializer. The owner is looked up in the relationship store, first under a
 * PlanningApplication and then under a PlanType, and object-level security entries are gathered
 * from relationships on each access. Search mirrors Parent, and every string property keys its
 * value by its own name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "form")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class PlanningForm : IXmlObject
    {
        /// <summary>
        /// Tries a PlanningApplication link of type DatabaseForm first; only when that returns null
        /// does it try a PlanType link, and the Source of whichever is found is returned, or null
        /// if neither exists. So a form linked both ways reports the application.
        /// </summary>
        public xObject Parent => (Context.Relationships.GetFirstByTypes(typeof(PlanningApplication), typeof(DatabaseForm), this.GetType(), this.ID) ??
            Context.Relationships.GetFirstByTypes(typeof(PlanType), typeof(DatabaseForm), this.GetType(), this.ID))?.Source;

        /// <summary>
        /// Built fresh on every read from the Target of each ObjectLevelSecurityRelationship
        /// matched for this type and ID; Cast throws if a target is not an ObjectLevelSecurity.
        /// XmlIgnore keeps it out of serialization, and adding to the returned list changes nothing
        /// stored.
        /// </summary>
        [XmlIgnore]
        public List<ObjectLevelSecurity> ObjectLevelSecurity => Context.Relationships.GetByTypes(typeof(ObjectLevelSecurityRelationship), this.GetType(), typeof(ObjectLevelSecurity), this.ID).Select(x => x.Target).Cast<ObjectLevelSecurity>().ToList();

        /// <summary>
        /// Typed as xObject because the parent may be either an application or a plan type.
        /// </summary>
        [NonSearchable("")]
        public xObject Search => Parent;

        /// <summary>
        /// Holds rows, columns, pages and point of view; stays null when the query element is
        /// absent.
        /// </summary>
        [XmlElement(ElementName = "query")]
        [FlattenXmlAttribute]
        public Query Query { get; set; }

        [XmlElement(ElementName = "businessRules")]
        [FlattenXmlAttribute(true, Property = "Name")]
        public BusinessRules BusinessRules { get; set; }

        [XmlElement(ElementName = "displayOptions")]
        [FlattenXmlAttribute]
        public FormDisplayOptions FormDisplayOptions { get; set; }

        [XmlElement(ElementName = "dataValidationRules")]
        [FlattenXmlAttribute]
        public DataValidationRules DataValidationRules { get; set; }

        [XmlElement(ElementName = "formFormattings")]
        [FlattenXmlAttribute]
        public FormFormattings FormFormattings { get; set; }

        /// <summary>
        /// Its namespace is the reserved one for namespace declarations, so this carries the
        /// xmlns:xsi declaration of the form element as a plain string; Order 2 places it after
        /// Name, but it is neither searched nor compared.
        /// </summary>
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = false, IsComparable = false)]
        public string Xsi
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        /// <summary>
        /// Name is Order 1, so it leads the default attribute order even though it is declared
        /// after Xsi.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            // The setter runs as set_Name, so removing four characters yields Name as the data key
            // and the getter reads the same key back; every string property below uses this
            // scheme.
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "dir")]
        [CoreDefaultAttribute(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Dir
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "hide")]
        [CoreDefaultAttribute(Order = 5, IsSearchable = true, IsComparable = true)]
        public string Hide
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "autoSubmit")]
        [CoreDefaultAttribute(Order = 6, IsSearchable = true, IsComparable = true)]
        public string AutoSubmit
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "planType")]
        [CoreDefaultAttribute(Order = 7, IsSearchable = true, IsComparable = true)]
        public string PlanType
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "globalAssumptions")]
        [CoreDefaultAttribute(Order = 8, IsSearchable = true, IsComparable = true)]
        public string GlobalAssumptions
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "enableCubeView")]
        [CoreDefaultAttribute(Order = 9, IsSearchable = true, IsComparable = true)]
        public string EnableCubeView
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "enableOffline")]
        [CoreDefaultAttribute(Order = 10, IsSearchable = true, IsComparable = true)]
        public string EnableOffline
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        /// <summary>
        /// Unlike Pages and Rows, this ReadOnly is a plain stored attribute with no segment
        /// override.
        /// </summary>
        [XmlAttribute(AttributeName = "readOnly")]
        [CoreDefaultAttribute(Order = 11, IsSearchable = true, IsComparable = true)]
        public string ReadOnly
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "calcOnAutoSubmit")]
        [CoreDefaultAttribute(Order = 12, IsSearchable = true, IsComparable = true)]
        public string CalcOnAutoSubmit
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }
    }
}

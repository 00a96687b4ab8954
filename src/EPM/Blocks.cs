/*
 * Models the XML blocks element: Blocks holds a list of Block entries, and each Block is a block
 * element whose attributes map to string properties. Each Block property reads and writes its
 * value through ValueString and SetData, keyed by the property's own name. Parent finds the owning
 * Pane through a relationship lookup in Context.Relationships. PaneBlock is an empty xRelationship
 * subclass whose type names that relationship in the lookup.
 */
using System.Reflection;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Xml.Linq;
using RalroRex.Hyperion;
using RalroRex;

namespace EPM
{
    /// <summary>
    /// Adds no members; only its type is used, as the relationship type that Block.Parent passes to
    /// GetFirstByTypes.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class PaneBlock : xRelationship { }

    [XmlRoot(ElementName = "block")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Block : IXmlObject
    {
        public Pane Parent
        {
            // Passes Pane as the source type, PaneBlock as the relationship type, and this block's
            // runtime type and ID, then casts the first result's Source to Pane; when the lookup
            // returns null, the null-conditional yields null instead of throwing.
            get { xRelationship path = Context.Relationships.GetFirstByTypes(typeof(Pane), typeof(PaneBlock), GetType(), ID); return (Pane)path?.Source; }
        }
        [NonSearchable]
        public Pane Search
        {
            // Returns the same object as Parent, so both go through the one relationship lookup.
            get { return this.Parent; }
        }
        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            // Inside a getter GetCurrentMethod is named get_Name, so Remove(0, 4) strips get_ and
            // leaves Name as the storage key; the setter's set_Name gives the same key, so both
            // accessors share one value. Renaming the property changes this key, while the XML
            // attribute name stays fixed by XmlAttribute.
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "resourceType")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string ResourceType
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "displayType")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string DisplayType
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "position")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Position
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "formType")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string FormType
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "legendLocation")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string LegendLocation
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "chartType")]
        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string ChartType
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "resourceLabel")]
        [CoreDefault(Order = 8, IsSearchable = true, IsComparable = true)]
        public string ResourceLabel
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "paneID")]
        [CoreDefault(Order = 9, IsSearchable = true, IsComparable = true)]
        public string PaneID
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "labelLocation")]
        [CoreDefault(Order = 10, IsSearchable = true, IsComparable = true)]
        public string LabelLocation
        {
            // The same accessor pattern as Name gives LabelLocation as the key here.
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
    }

    [XmlRoot(ElementName = "blocks")]
    public class Blocks
    {
        /// <summary>
        /// XmlElement on a list writes each Block as a repeated block child directly under blocks,
        /// with no wrapping element.
        /// </summary>
        [FlattenXml(false, Property = "Name")]
        [XmlElement(ElementName = "block")]
        public List<Block> Block { get; set; }
    }
}

/*
 * Maps a pane's sharedDimension elements: SharedDimensions is the list container and
 * SharedDimension one entry, whose attributes are strings read through ValueString and written
 * through SetData under keys cut from the accessor names. An entry finds its Pane by asking
 * Context.Relationships for the first PaneSharedDimension link ending at its type and ID, and
 * Search returns that same pane.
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
    /// Relationship type with no members that SharedDimension.Parent passes to GetFirstByTypes to
    /// locate its Pane.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class PaneSharedDimension : xRelationship { }

    /// <summary>
    /// Name has no setter and no XmlAttribute, so it never comes from the XML; the five serialized
    /// attributes take Orders 2 to 6.
    /// </summary>
    [XmlRoot(ElementName = "sharedDimension")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class SharedDimension : IXmlObject
    {
        /// <summary>
        /// Null when no PaneSharedDimension relationship leads to this object.
        /// </summary>
        public Pane Parent
        {
            // No result is cached, so a PaneSharedDimension link added later is found on the next
            // read.
            get { xRelationship path = Context.Relationships.GetFirstByTypes(typeof(Pane), typeof(PaneSharedDimension), GetType(), ID); return (Pane)path?.Source; }
        }
        [NonSearchable]
        public Pane Search
        {
            get { return this.Parent; }
        }
        /// <summary>
        /// Constant name, so every shared dimension has the same display name; the Dimension
        /// attribute tells them apart.
        /// </summary>
        [CoreDefault(Order = 1)]
        public string Name { get => "Shared Dimension"; }
        [XmlAttribute(AttributeName = "position")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Position
        {
            // The key comes from the accessor name less "get_" or "set_", here "Position".
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "dimensionLabel")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string DimensionLabel
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// This text is independent of the relationship Parent uses, so it can differ from the pane
        /// actually linked.
        /// </summary>
        [XmlAttribute(AttributeName = "paneID")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string PaneID
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "shareLevel")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string ShareLevel
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// SharedDimensions names this property in its FlattenXml attribute, making Dimension the
        /// entry's key there; the constant Name could not serve that role.
        /// </summary>
        [XmlAttribute(AttributeName = "dimension")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string Dimension
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
    }

    /// <summary>
    /// Carries no CoreClassObject attribute and no Parent; Pane reaches its entries through it with
    /// FlattenXml(true).
    /// </summary>
    [XmlRoot(ElementName = "sharedDimensions")]
    public class SharedDimensions
    {
        /// <summary>
        /// Shared dimensions are matched by Dimension, so each dimension should appear at most once
        /// per pane.
        /// </summary>
        [FlattenXml(false, Property = "Dimension")]
        [XmlElement(ElementName = "sharedDimension")]
        public List<SharedDimension> SharedDimension { get; set; }
    }
}

/*
 * Maps a composite form's XML to objects: CompositeForm holds a single Pane, and each Pane holds
 * Blocks and SharedDimensions containers. Every attribute is a string property whose accessors
 * call ValueString and SetData with a key cut from the accessor's own name, so nothing is parsed
 * or typed. Upward links are not stored as references; each Parent getter asks
 * Context.Relationships for the first relationship of one link type that ends at this object's
 * type and ID, and returns its source cast to the owner type. A parent therefore resolves only
 * once that relationship record exists, and Search hands back the same owner.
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
    /// Relationship type with no members; Pane.Parent passes it to GetFirstByTypes to find the
    /// owning CompositeForm, so renaming or removing it breaks that lookup.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CompositeFormPane : xRelationship { }

    /// <summary>
    /// CoreDefault orders on Pane run from 1 to 13 with no gaps or repeats across its thirteen
    /// string attributes, while Blocks and SharedDimensions carry no order.
    /// </summary>
    [XmlRoot(ElementName = "pane")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Pane : IXmlObject
    {
        /// <summary>
        /// Nothing is cached: every read runs a new relationship query, so a link added later shows
        /// up on the next read.
        /// </summary>
        public CompositeForm Parent
        {
            // Returns the CompositeForm at the source of the first CompositeFormPane link to this
            // pane, or null if none.
            get { xRelationship path = Context.Relationships.GetFirstByTypes(typeof(CompositeForm), typeof(CompositeFormPane), GetType(), ID); return (CompositeForm)path?.Source; }
        }
        /// <summary>
        /// Search is an alias for Parent, marked NonSearchable so the alias itself is excluded
        /// while it still points at the owning form.
        /// </summary>
        [NonSearchable]
        public CompositeForm Search
        {
            get { return this.Parent; }
        }
        /// <summary>
        /// Blocks and shared dimensions are flattened into the pane so their entries compare as
        /// direct children.
        /// </summary>
        [FlattenXml(true)]
        [XmlElement(ElementName = "blocks")]
        public Blocks Blocks { get; set; }
        /// <summary>
        /// The entries inside are keyed by Dimension, as set on SharedDimensions, whereas blocks
        /// are keyed by Name.
        /// </summary>
        [FlattenXml(true)]
        [XmlElement(ElementName = "sharedDimensions")]
        public SharedDimensions SharedDimensions { get; set; }
        /// <summary>
        /// Sizes and counts stay strings, so "2" and "02" compare as different values.
        /// </summary>
        [XmlAttribute(AttributeName = "formsPerRow")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string FormsPerRow
        {
            // The stored key is the accessor name without its four-character prefix, so renaming
            // the property changes which stored value it reads.
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            // No parsing or range check happens on set, so text such as "abc" is stored exactly as
            // "2" would be.
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "style")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Style
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// Ordered first despite being declared after other attributes, because display order
        /// follows Order, not declaration order.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// Width and WidthUnits are separate strings; nothing here ties a width value to its units
        /// or converts between them.
        /// </summary>
        [XmlAttribute(AttributeName = "width")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Width
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "formsPerCol")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string FormsPerCol
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "splitOrientation")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string SplitOrientation
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "layout")]
        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string Layout
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "heightUnits")]
        [CoreDefault(Order = 8, IsSearchable = true, IsComparable = true)]
        public string HeightUnits
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "widthUnits")]
        [CoreDefault(Order = 9, IsSearchable = true, IsComparable = true)]
        public string WidthUnits
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// PaneID is only stored text; Parent above finds the form by the object's ID through a
        /// relationship, not by this attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "paneID")]
        [CoreDefault(Order = 10, IsSearchable = true, IsComparable = true)]
        public string PaneID
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// ParentID is not consulted by Parent either, so it can name a different owner than the
        /// CompositeFormPane link does.
        /// </summary>
        [XmlAttribute(AttributeName = "parentID")]
        [CoreDefault(Order = 11, IsSearchable = true, IsComparable = true)]
        public string ParentID
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// Order 12 ranks Height well after Width at 4, so the two sizes are not adjacent in the
        /// ordering.
        /// </summary>
        [XmlAttribute(AttributeName = "height")]
        [CoreDefault(Order = 12, IsSearchable = true, IsComparable = true)]
        public string Height
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// ColorCode is kept as raw text, so any colour notation in the file passes through
        /// unchanged.
        /// </summary>
        [XmlAttribute(AttributeName = "colorCode")]
        [CoreDefault(Order = 13, IsSearchable = true, IsComparable = true)]
        public string ColorCode
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
    }

    /// <summary>
    /// A form record is its single pane plus six string attributes: Name, Xsi, GlobalScope, Dir,
    /// Hide and Composite.
    /// </summary>
    [XmlRoot(ElementName = "form")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class CompositeForm : IXmlObject
    {
        /// <summary>
        /// Parent properties chain from Pane to CompositeForm to PlanningServer, one relationship
        /// query per step; check each result for null before reading the next Parent.
        /// </summary>
        public PlanningServer Parent
        {
            // A form is linked to its server through PlanningServerCompositeForm; null when the
            // form is not linked.
            get { xRelationship path = Context.Relationships.GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerCompositeForm), GetType(), ID); return (PlanningServer)path?.Source; }
        }
        /// <summary>
        /// Same alias pattern as Pane.Search, one level higher.
        /// </summary>
        [NonSearchable]
        public PlanningServer Search
        {
            get { return this.Parent; }
        }
        /// <summary>
        /// Unlike blocks, a form holds a single pane, flattened under the name "Pane" rather than
        /// by a key property.
        /// </summary>
        [FlattenXml(false, Override = "Pane")]
        [XmlElement(ElementName = "pane")]
        public Pane Pane { get; set; }
        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            // Same prefix-stripping as the other properties; the key is "Name".
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// Bound to the xmlns namespace, so this holds the value of the form's xmlns:xsi
        /// declaration; it is ordered for display but not marked for search or comparison.
        /// </summary>
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        [CoreDefault(Order = 2)]
        public string Xsi
        {
            // The key here is "Xsi"; the namespace in the XmlAttribute affects only how the
            // serializer binds the attribute, not the stored key.
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// GlobalScope is a plain string like the flags below; it is not converted to bool or any
        /// other type here.
        /// </summary>
        [XmlAttribute(AttributeName = "globalScope")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string GlobalScope
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "dir")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Dir
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// Hide keeps whatever text the file holds, so a missing or unusual value is not replaced
        /// with a default by this code.
        /// </summary>
        [XmlAttribute(AttributeName = "hide")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string Hide
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "composite")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string Composite
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
    }
}

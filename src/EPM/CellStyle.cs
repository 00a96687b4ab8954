/*
 * Models a cell style: CellStyle carries its id attribute, an Objs block and one CellStyleValues
 * child. CellStyleValues holds the visual settings: font, colours, indent, weight, wrap and
 * read-only. Scalar fields are stored through ValueString and SetData under keys equal to their
 * property names, while object children are plain auto-properties. Each class's Parent looks up
 * Context.Relationships for its owner, so CellStyleValues reaches its CellStyle and CellStyle
 * reaches a PlanningForm. The empty xRelationship subclasses act as relationship types, and
 * CellStyles wraps the list of cellStyle elements.
 */
using RalroRex;
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "cellStyle")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class CellStyle : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name => "Cell Style(" + CellStyleId + ")";
        public PlanningForm Parent
        {
            get
            {
                // Returns the Source of the first relationship of this type that targets this
                // object's ID, or null when there is none.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormPov), GetType(), ID);

                return (PlanningForm)relationship?.Source;
            }
        }

    	[NonSearchable("")]
		public PlanningForm Search => Parent;

        [FlattenXml(true, null, null)]
        [XmlElement(ElementName = "objs")]
        public Objs Objs { get; set; }

        [FlattenXml(false, null, null, Override = "CellStyleValues")]
        [XmlElement(ElementName = "cellStyleValues")]
        public CellStyleValues CellStyleValues { get; set; }

         /// <summary>
         /// id is an XML attribute, unlike the child elements above, and the accessor name gives it
         /// the stored key "CellStyleId".
         /// </summary>
         [XmlAttribute(AttributeName = "id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string CellStyleId
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }

    [XmlRoot(ElementName = "cellStyleValues")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class CellStyleValues : IXmlObject
    {
        /// <summary>
        /// The name is a constant, so it is marked neither searchable nor comparable; the
        /// distinguishing data is in the fields below.
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Cell Style Values";
        public CellStyle Parent
        {
            get
            {
                // Queries the CellStyleCellStyleValues relationship type and returns null when
                // this values block is not linked to a CellStyle.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(CellStyle), typeof(CellStyleCellStyleValues), GetType(), ID);

                return (CellStyle)relationship?.Source;

            }
        }

    	[NonSearchable("")]
		public CellStyle Search => Parent;

        /// <summary>
        /// Font is an object child, not a stored string, so it is not read through ValueString. Its
        /// FlattenXml entry refers to it by FontId.
        /// </summary>
        [FlattenXml(false, null, null, Property = "FontId")]
        [XmlElement(ElementName = "font")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public Font Font { get; set; }

        [XmlElement(ElementName = "readOnly")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string ReadOnly
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlElement(ElementName = "leftIndent")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string LeftIndent
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlElement(ElementName = "fontWeight")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string FontWeight
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        /// <summary>
        /// Unlike Font, BackColor and TxtColor carry no CoreDefault, although both still name an id
        /// property for FlattenXml.
        /// </summary>
        [FlattenXml(false, null, null, Property = "BackColorId")]
        [XmlElement(ElementName = "backColor")]
        public BackColor BackColor { get; set; }

        [XmlElement(ElementName = "txtColor")]
        [FlattenXml(false, null, null, Property = "TxtColorId")]
        public TxtColor TxtColor { get; set; }

        /// <summary>
        /// WordWrap has Order 6, so it ranks after FontWeight even though BackColor and TxtColor
        /// are declared between them.
        /// </summary>
        [XmlElement(ElementName = "wordWrap")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string WordWrap
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }

    /// <summary>
    /// Border.Parent uses this as its fallback relationship type when no FormFormatting link is
    /// found.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CellStyleBorder : xRelationship
    {
    }

    /// <summary>
    /// This is the relationship type that CellStyleValues.Parent queries.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CellStyleCellStyleValues : xRelationship
    {
    }

    [CoreClassObject(IsComparable = true)]
    public class CellStyleFrmt : xRelationship
    {
    }

    [CoreClassObject(IsComparable = true)]
    public class CellStyleObj : xRelationship
    {
    }

    [CoreClassObject(IsComparable = true)]
    public class CellStyleValuesBackColor : xRelationship
    {
    }

    [CoreClassObject(IsComparable = true)]
    public class CellStyleValuesFont : xRelationship
    {
    }

    [CoreClassObject(IsComparable = true)]
    public class CellStyleValuesTxtColor : xRelationship
    {
    }

    [CoreClassObject(IsComparable = true)]
    public class CellStyleValuesVAlign : xRelationship
    {
    }

    [XmlRoot(ElementName = "cellStyles")]
    public class CellStyles
    {
        /// <summary>
        /// The Property string must match CellStyle.CellStyleId, so keep the two in step on rename.
        /// </summary>
        [FlattenXml(false, null, null, Property = "CellStyleId")]
        [XmlElement(ElementName = "cellStyle")]
        public List<CellStyle> CellStyle { get; set; }
    }
}

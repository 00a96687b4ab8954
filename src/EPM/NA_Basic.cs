/*
 * Maps the XML elements of a planning form definition (display flags, fonts, formats, dimensions,
 * formatting blocks, member tuples and number formats) to classes that the XmlSerializer
 * attributes bind to. Each class derived from IXmlObject finds its owner lazily. Its Parent getter
 * asks base.Context.Relationships for a relationship keyed by an owner type, a relationship class,
 * this object's runtime type and its ID, then returns that relationship's Source. The empty
 * xRelationship subclasses exist to be those relationship keys. Most scalar values go through
 * ValueString and SetData under the property's own name instead of backing fields. The plain
 * container classes only group child elements for serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RalroRex;
using RalroRex.Hyperion;
using System.Xml.Serialization;
using CsvHelper.Configuration.Attributes;
using EPMLib;



namespace EPM
{
    /// <summary>
    /// Holds the display element's attributes as raw strings, so values such as "true" or "false"
    /// are kept as text and never parsed to bool here.
    /// </summary>
    [XmlRoot(ElementName = "display")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Display : IXmlObject
    {

        /// <summary>
        /// Constant label with no setter, so XmlSerializer never writes it. It is excluded from
        /// search and comparison because every Display returns the same text.
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name { get => "Display"; }

        /// <summary>
        /// Computed on each read, not cached, so it reflects the relationships present in Context
        /// at that moment.
        /// </summary>
        public PlanningForm Parent
        {
            get
            {
                // Passes PlanningForm, the PlanningFormDisplay relationship class, this object's
                // runtime type and its ID. When no relationship matches, rel is null and the
                // null-conditional yields null instead of throwing.
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormDisplay), GetType(), ID);
                // Casting a null Source gives null. A Source of any type other than PlanningForm
                // would throw InvalidCastException.
                return (PlanningForm)rel?.Source;
            }
        }

        /// <summary>
        /// Returns the same object as Parent. Like Parent it is get-only, so XmlSerializer skips it
        /// during serialization.
        /// </summary>
        [NonSearchable("")]
        public PlanningForm Search { get => Parent; }


        /// <summary>
        /// Each flag below binds to one XML attribute. When an attribute is absent from the input,
        /// XmlSerializer never calls the setter, so SetData is not invoked for it.
        /// </summary>
        [XmlAttribute(AttributeName = "poundMissing")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string PoundMissing { get => ValueString(nameof(PoundMissing)); set => SetData(nameof(PoundMissing), value, null); }

        [XmlAttribute(AttributeName = "enableAttributeDisplay")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string EnableAttributeDisplay { get => ValueString(nameof(EnableAttributeDisplay)); set => SetData(nameof(EnableAttributeDisplay), value, null); }

        [XmlAttribute(AttributeName = "enableCellAttach")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string EnableCellAttach { get => ValueString(nameof(EnableCellAttach)); set => SetData(nameof(EnableCellAttach), value, null); }

        [XmlAttribute(AttributeName = "enableAdHoc")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string EnableAdHoc { get => ValueString(nameof(EnableAdHoc)); set => SetData(nameof(EnableAdHoc), value, null); }

        [XmlAttribute(AttributeName = "multiCurrency")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string MultiCurrency { get => ValueString(nameof(MultiCurrency)); set => SetData(nameof(MultiCurrency), value, null); }

        [XmlAttribute(AttributeName = "enableMassAllocation")]
        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string EnableMassAllocation { get => ValueString(nameof(EnableMassAllocation)); set => SetData(nameof(EnableMassAllocation), value, null); }

        [XmlAttribute(AttributeName = "accountAnnotation")]
        [CoreDefault(Order = 8, IsSearchable = true, IsComparable = true)]
        public string AccountAnnotation { get => ValueString(nameof(AccountAnnotation)); set => SetData(nameof(AccountAnnotation), value, null); }

        [XmlAttribute(AttributeName = "enableGridSpread")]
        [CoreDefault(Order = 9, IsSearchable = true, IsComparable = true)]
        public string EnableGridSpread { get => ValueString(nameof(EnableGridSpread)); set => SetData(nameof(EnableGridSpread), value, null); }

    }


    /// <summary>
    /// Unlike most classes in this file, the id attribute and the element text are plain
    /// auto-properties and bypass ValueString and SetData.
    /// </summary>
    [XmlRoot(ElementName = "font")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Font : IXmlObject
    {
        /// <summary>
        /// Derived from FontId: an id of "2" gives "Font(2)", and a null id gives "Font()" because
        /// string concatenation treats null as empty. It stays searchable and comparable because,
        /// unlike the constant labels, it differs per font.
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name { get => "Font(" + FontId + ")"; }

        public xObject Parent
        {
            get
            {
                // The FormFormatting lookup runs first, and the CellStyleValues lookup runs only
                // when it returns null. A font linked under both owners therefore reports its
                // FormFormatting.
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(FormFormatting), typeof(FormFormattingFont), GetType(), ID) ??
                    base.Context.Relationships.GetFirstByTypes(typeof(CellStyleValues), typeof(CellStyleValuesFont), GetType(), ID);
                // Typed as xObject because the owner may be either a FormFormatting or a
                // CellStyleValues.
                return rel?.Source;
            }
        }

        [NonSearchable("")]
        public xObject Search { get => Parent; }

        [XmlAttribute(AttributeName = "id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string FontId { get; set; }

        /// <summary>
        /// XmlText binds the font element's inner text here, while the id comes from its attribute.
        /// </summary>
        [XmlText]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Text { get; set; }

    }


    [XmlRoot(ElementName = "fonts")]
    public class Fonts
    {

        /// <summary>
        /// A single Font is declared here rather than a list, unlike NumFrmts, which holds its
        /// formats in a List.
        /// </summary>
        [FlattenXmlAttribute(false, null, null, Property = "FontId")]
        [XmlElement(ElementName = "font")]
        public Font Font { get; set; }
    }



    /// <summary>
    /// Same owner pattern as Display, resolved through the PlanningFormFormat relationship class,
    /// with each format option held as a string attribute.
    /// </summary>
    [XmlRoot(ElementName = "format")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Format : IXmlObject
    {

        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name { get => "Format"; }

        public PlanningForm Parent
        {
            get
            {
                // Returns null when this format has no PlanningForm relationship in Context.
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormFormat), GetType(), ID);
                return (PlanningForm)rel?.Source;
            }
        }

        [NonSearchable("")]
        public PlanningForm Search { get => Parent; }


        [XmlAttribute(AttributeName = "supportingDetails")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string SupportingDetails { get => ValueString(nameof(SupportingDetails)); set => SetData(nameof(SupportingDetails), value, null); }

        [XmlAttribute(AttributeName = "applyPrecision")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string ApplyPrecision { get => ValueString(nameof(ApplyPrecision)); set => SetData(nameof(ApplyPrecision), value, null); }

        [XmlAttribute(AttributeName = "repeatHeaders")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string RepeatHeaders { get => ValueString(nameof(RepeatHeaders)); set => SetData(nameof(RepeatHeaders), value, null); }

        [XmlAttribute(AttributeName = "reverseSupport")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string ReverseSupport { get => ValueString(nameof(ReverseSupport)); set => SetData(nameof(ReverseSupport), value, null); }

        [XmlAttribute(AttributeName = "formatData")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string FormatData { get => ValueString(nameof(FormatData)); set => SetData(nameof(FormatData), value, null); }

    }


    /// <summary>
    /// Describes one dimension placed on a form axis. The dimension carries display switches as
    /// string attributes, plus an optional function child and any number of member children.
    /// </summary>
    [XmlRoot(ElementName = "dimension")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class FormDimension : IXmlObject
    {

        public xObject Parent
        {
            get
            {
                // The axes are tried in a fixed order: Columns, Rows, Pages, then Pov. The first
                // non-null match wins, so a dimension linked under both Rows and Pages reports
                // Rows.
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(Columns), typeof(ColumnsFormDimension), GetType(), ID) ??
                    base.Context.Relationships.GetFirstByTypes(typeof(Rows), typeof(RowsFormDimension), GetType(), ID) ??
                    base.Context.Relationships.GetFirstByTypes(typeof(Pages), typeof(PagesFormDimension), GetType(), ID) ??
                    base.Context.Relationships.GetFirstByTypes(typeof(Pov), typeof(PovFormDimension), GetType(), ID);
                return rel?.Source;
            }
        }

        [NonSearchable("")]
        public xObject Search { get => Parent; }

        [FlattenXmlAttribute(false, null, null, Property = "Name")]
        [XmlElement(ElementName = "function")]
        public FormFunction FormFunction { get; set; }

        /// <summary>
        /// XmlElement on a List makes repeated member elements bind straight into the list, with no
        /// wrapping element. A dimension without member elements leaves the list unset by
        /// XmlSerializer.
        /// </summary>
        [FlattenXmlAttribute(false, null, null, Property = "Name")]
        [XmlElement(ElementName = "member")]
        public List<FormMember> FormMember { get; set; }

        [XmlAttribute(AttributeName = "displayName")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string DisplayName { get => ValueString(nameof(DisplayName)); set => SetData(nameof(DisplayName), value, null); }

        [XmlAttribute(AttributeName = "displayAlias")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string DisplayAlias { get => ValueString(nameof(DisplayAlias)); set => SetData(nameof(DisplayAlias), value, null); }

        [XmlAttribute(AttributeName = "displayMemberFormula")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string DisplayMemberFormula { get => ValueString(nameof(DisplayMemberFormula)); set => SetData(nameof(DisplayMemberFormula), value, null); }

        [XmlAttribute(AttributeName = "displayConsolidationOperators")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string DisplayConsolidationOperators { get => ValueString(nameof(DisplayConsolidationOperators)); set => SetData(nameof(DisplayConsolidationOperators), value, null); }

        [XmlAttribute(AttributeName = "applyToAllDim")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string ApplyToAllDim { get => ValueString(nameof(ApplyToAllDim)); set => SetData(nameof(ApplyToAllDim), value, null); }

        /// <summary>
        /// Carries Order 1 in its CoreDefault attribute even though it is declared after the
        /// display attributes.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name { get => ValueString(nameof(Name)); set => SetData(nameof(Name), value, null); }

        [XmlAttribute(AttributeName = "hide")]
        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string Hide { get => ValueString(nameof(Hide)); set => SetData(nameof(Hide), value, null); }

        [XmlAttribute(AttributeName = "expand")]
        [CoreDefault(Order = 8, IsSearchable = true, IsComparable = true)]
        public string Expand { get => ValueString(nameof(Expand)); set => SetData(nameof(Expand), value, null); }

        /// <summary>
        /// Has no XmlAttribute, so XmlSerializer maps it to a child element named ReadOnly rather
        /// than to an attribute like its siblings.
        /// </summary>
        [CoreDefault(Order = 9, IsSearchable = true, IsComparable = true)]
        public string ReadOnly { get => ValueString(nameof(ReadOnly)); set => SetData(nameof(ReadOnly), value, null); }

    }


    /// <summary>
    /// Declares no members. FormFunction.Parent passes this class to GetFirstByTypes to find the
    /// dimension that owns a function.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class FormDimensionFormFunction : xRelationship
    {

    }


    [CoreClassObject(IsComparable = true)]
    public class FormDimensionFormMember : xRelationship
    {

    }


    /// <summary>
    /// A plain container outside IXmlObject, so it has no Context or Parent. It only groups the
    /// precision, display, print, Smart View and context menu children.
    /// </summary>
    [XmlRoot(ElementName = "displayOptions")]
    public class FormDisplayOptions
    {

        [FlattenXmlAttribute(false, null, null, Override = "Precision")]
        [XmlElement(ElementName = "precision")]
        public Precision Precision { get; set; }

        [FlattenXmlAttribute(false, null, null, Override = "Display")]
        [XmlElement(ElementName = "display")]
        public Display Display { get; set; }

        [FlattenXmlAttribute(true, null, null)]
        [XmlElement(ElementName = "printOptions")]
        public PrintOptions PrintOptions { get; set; }

        [FlattenXmlAttribute(false, null, null, Override = "SmartViewOptions")]
        [XmlElement(ElementName = "smartViewOptions")]
        public SmartViewOptions SmartViewOptions { get; set; }

        [FlattenXmlAttribute(false, null, null, Property = "Menu")]
        [XmlElement(ElementName = "contextMenu")]
        public ContextMenu ContextMenu { get; set; }
    }


    /// <summary>
    /// One formatting block of a form, tagged with a userName attribute. Its size, value and object
    /// children are held in the ColumnRowSizes, Values and Objs containers.
    /// </summary>
    [XmlRoot(ElementName = "formFormatting")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class FormFormatting : IXmlObject
    {

        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name { get => "Form Formatting"; }

        public PlanningForm Parent
        {
            get
            {
                // Resolved through PlanningFormFormFormatting, and returns null when no
                // relationship exists.
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormFormFormatting), GetType(), ID);
                return (PlanningForm)rel?.Source;
            }
        }

        [NonSearchable("")]
        public PlanningForm Search { get => Parent; }

        [FlattenXmlAttribute(true, null, null)]
        [XmlElement(ElementName = "columnRowSizes")]
        public ColumnRowSizes ColumnRowSizes { get; set; }

        [FlattenXmlAttribute(true, null, null)]
        [XmlElement(ElementName = "values")]
        public Values Values { get; set; }

        [FlattenXmlAttribute(true, null, null)]
        [XmlElement(ElementName = "objs")]
        public Objs Objs { get; set; }

        [XmlAttribute(AttributeName = "userName")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string UserName { get => ValueString(nameof(UserName)); set => SetData(nameof(UserName), value, null); }

        /// <summary>
        /// A string attribute of the formatting element, separate from the FormDisplayOptions class
        /// used for the displayOptions child element.
        /// </summary>
        [XmlAttribute(AttributeName = "displayOptions")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string DisplayOptions { get => ValueString(nameof(DisplayOptions)); set => SetData(nameof(DisplayOptions), value, null); }

    }


    [XmlRoot(ElementName = "formFormattings")]
    public class FormFormattings
    {

        /// <summary>
        /// Repeated formatting elements bind directly into this list. UserName is the property
        /// named to the flattening attribute.
        /// </summary>
        [FlattenXmlAttribute(false, null, null, Property = "UserName", Index = true)]
        [XmlElement(ElementName = "formFormatting")]
        public List<FormFormatting> FormFormatting { get; set; }
    }


    /// <summary>
    /// Declares no members, like every relationship class from here through FormFormattingVAlign.
    /// The Border, Color and ColumnRowSize variants are the only ones marked IsComparable = false.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class FormFormattingAlign : xRelationship
    {

    }


    [CoreClassObject(IsComparable = false)]
    public class FormFormattingBorder : xRelationship
    {

    }


    [CoreClassObject(IsComparable = true)]
    public class FormFormattingCellStyle : xRelationship
    {

    }


    [CoreClassObject(IsComparable = false)]
    public class FormFormattingColor : xRelationship
    {

    }


    [CoreClassObject(IsComparable = false)]
    public class FormFormattingColumnRowSize : xRelationship
    {

    }


    [CoreClassObject(IsComparable = true)]
    public class FormFormattingDataCellMbrTuple : xRelationship
    {

    }


    /// <summary>
    /// Font.Parent passes this class when looking for a FormFormatting owner.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class FormFormattingFont : xRelationship
    {

    }


    /// <summary>
    /// Frmt.Parent passes this class when looking for a FormFormatting owner.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class FormFormattingFrmt : xRelationship
    {

    }


    [CoreClassObject(IsComparable = true)]
    public class FormFormattingTxtFrmt : xRelationship
    {

    }


    [CoreClassObject(IsComparable = true)]
    public class FormFormattingVAlign : xRelationship
    {

    }


    /// <summary>
    /// A function applied to a dimension, identified by its name attribute and holding an include
    /// flag and one member child.
    /// </summary>
    [XmlRoot(ElementName = "function")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class FormFunction : IXmlObject
    {

        public FormDimension Parent
        {
            get
            {
                // Resolved through FormDimensionFormFunction, which matches the class listed on
                // FormDimension.
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(FormDimension), typeof(FormDimensionFormFunction), GetType(), ID);
                return (FormDimension)rel?.Source;
            }
        }

        [NonSearchable("")]
        public FormDimension Search { get => Parent; }

        /// <summary>
        /// Holds one member rather than a list, unlike FormDimension, so a function element binds a
        /// single member child.
        /// </summary>
        [FlattenXmlAttribute(false, null, null, Property = "Name")]
        [XmlElement(ElementName = "member")]
        public FormMember FormMember { get; set; }

        [XmlAttribute(AttributeName = "include")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Include { get => ValueString(nameof(Include)); set => SetData(nameof(Include), value, null); }

        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name { get => ValueString(nameof(Name)); set => SetData(nameof(Name), value, null); }

    }


    [CoreClassObject(IsComparable = true)]
    public class FormFunctionFormMember : xRelationship
    {

    }


    /// <summary>
    /// Pairs a grid location with one member. It is reached either from a data cell tuple or from a
    /// column or row size entry.
    /// </summary>
    [XmlRoot(ElementName = "frmMbrTuple")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class FrmMbrTuple : IXmlObject
    {

        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name { get => "Form Member Tuple"; }

        public xObject Parent
        {
            get
            {
                // The DataCellMbrTuple owner is checked before ColumnRowSize, so the first
                // relationship found decides the reported owner.
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(DataCellMbrTuple), typeof(DataCellMbrTupleFrmMbrTuple), GetType(), ID) ??
                    base.Context.Relationships.GetFirstByTypes(typeof(ColumnRowSize), typeof(ColumnRowSizeFrmMbrTuple), GetType(), ID);
                return rel?.Source;
            }
        }

        [NonSearchable("")]
        public xObject Search { get => Parent; }

        /// <summary>
        /// Bound as a child element's text, not as an attribute, although it is still stored
        /// through SetData.
        /// </summary>
        [XmlElement(ElementName = "gridLocation")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string GridLocation { get => ValueString(nameof(GridLocation)); set => SetData(nameof(GridLocation), value, null); }

        /// <summary>
        /// Mbr.Parent reaches back to this tuple through the FrmMbrTupleMbr relationship class.
        /// </summary>
        [FlattenXmlAttribute(false, null, null, Property = "Name")]
        [XmlElement(ElementName = "mbr")]
        public Mbr Mbr { get; set; }

    }


    /// <summary>
    /// Declares no members. Mbr.Parent passes it to GetFirstByTypes.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class FrmMbrTupleMbr : xRelationship
    {

    }


    /// <summary>
    /// A number format whose id and options are all child elements, unlike Font, whose id is an
    /// attribute. Hyphenated element names such as decimal-places map onto the unhyphenated
    /// properties.
    /// </summary>
    [XmlRoot(ElementName = "frmt")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Frmt : IXmlObject
    {

        /// <summary>
        /// Built from FrmtId as read through ValueString. An id of "5" gives "Format(5)".
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name { get => "Format(" + FrmtId + ")"; }

        public xObject Parent
        {
            get
            {
                // A FormFormatting owner takes precedence, and the CellStyle lookup runs only when
                // the first lookup returns null.
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(FormFormatting), typeof(FormFormattingFrmt), GetType(), ID) ??
                    base.Context.Relationships.GetFirstByTypes(typeof(CellStyle), typeof(CellStyleFrmt), GetType(), ID);
                return rel?.Source;
            }
        }

        [NonSearchable("")]
        public xObject Search { get => Parent; }

        [XmlElement(ElementName = "id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string FrmtId { get => ValueString(nameof(FrmtId)); set => SetData(nameof(FrmtId), value, null); }

        [XmlElement(ElementName = "positive-prefix")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Positiveprefix { get => ValueString(nameof(Positiveprefix)); set => SetData(nameof(Positiveprefix), value, null); }

        [XmlElement(ElementName = "positive-suffix")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Positivesuffix { get => ValueString(nameof(Positivesuffix)); set => SetData(nameof(Positivesuffix), value, null); }

        [XmlElement(ElementName = "decimal-places")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string Decimalplaces { get => ValueString(nameof(Decimalplaces)); set => SetData(nameof(Decimalplaces), value, null); }

        [XmlElement(ElementName = "percentage")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string Percentage { get => ValueString(nameof(Percentage)); set => SetData(nameof(Percentage), value, null); }

    }


    /// <summary>
    /// A member reference that is owned only by a FrmMbrTuple and carries name, segment and dim
    /// attributes.
    /// </summary>
    [XmlRoot(ElementName = "mbr")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Mbr : IXmlObject
    {

        public FrmMbrTuple Parent
        {
            get
            {
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(FrmMbrTuple), typeof(FrmMbrTupleMbr), GetType(), ID);
                // Null when no FrmMbrTupleMbr relationship matches. A Source of another type would
                // throw on the cast.
                return (FrmMbrTuple)rel?.Source;
            }
        }

        [NonSearchable("")]
        public FrmMbrTuple Search { get => Parent; }

        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name { get => ValueString(nameof(Name)); set => SetData(nameof(Name), value, null); }

        [XmlAttribute(AttributeName = "segment")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Segment { get => ValueString(nameof(Segment)); set => SetData(nameof(Segment), value, null); }

        [XmlAttribute(AttributeName = "dim")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Dim { get => ValueString(nameof(Dim)); set => SetData(nameof(Dim), value, null); }

    }


    [XmlRoot(ElementName = "numFrmts")]
    public class NumFrmts
    {

        /// <summary>
        /// Repeated frmt elements bind straight into this list. FrmtId, which Frmt.Name also
        /// embeds, is the property named to the flattening attribute.
        /// </summary>
        [FlattenXmlAttribute(false, null, null, Property = "FrmtId")]
        [XmlElement(ElementName = "frmt")]
        public List<Frmt> Frmt { get; set; }
    }


    /// <summary>
    /// An object entry owned by a CellStyle. As in Font, its type and id attributes are plain
    /// auto-properties that bypass ValueString and SetData.
    /// </summary>
    [XmlRoot(ElementName = "obj")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Obj : IXmlObject
    {

        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name { get => "Object"; }

        public CellStyle Parent
        {
            get
            {
                // Resolved through the CellStyleObj relationship class, and returns null when none
                // matches.
                var rel = base.Context.Relationships.GetFirstByTypes(typeof(CellStyle), typeof(CellStyleObj), GetType(), ID);
                return (CellStyle)rel?.Source;
            }
        }

        [NonSearchable("")]
        public CellStyle Search { get => Parent; }

        [XmlAttribute(AttributeName = "type")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Type { get; set; }

        [XmlAttribute(AttributeName = "id")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string ObjId { get; set; }

    }
}

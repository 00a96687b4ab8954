/*
 * Models the XML values element, which holds a fonts child and a txtFrmts list of txtFrmt entries,
 * and also defines the txtColor element type. TxtColor and TxtFrmt store their fields through
 * ValueString and SetData, keyed by property name. Each builds a display Name from its id and
 * finds its parent through a relationship lookup in Context.Relationships. VAlignAlign is an empty
 * xRelationship subclass.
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
    [XmlRoot(ElementName = "txtColor")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class TxtColor : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            // An id of "3" gives "TxtColor(3)"; a null id gives "TxtColor()", since string
            // concatenation treats null as empty.
            get { return "TxtColor(" + TxtColorId + ")"; }
        }
        public CellStyleValues Parent
        {
            // Passes CellStyleValues, the CellStyleValuesTxtColor relationship type, and this
            // object's type and ID, then casts the first result's Source to CellStyleValues, or
            // returns null when nothing is found.
            get { xRelationship path = Context.Relationships.GetFirstByTypes(typeof(CellStyleValues), typeof(CellStyleValuesTxtColor), GetType(), ID); return (CellStyleValues)path?.Source; }
        }
        [NonSearchable]
        public CellStyleValues Search
        {
            get { return this.Parent; }
        }
        [XmlAttribute(AttributeName = "id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string TxtColorId
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
    }

    [XmlRoot(ElementName = "txtFrmt")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class TxtFrmt : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            // An id of "3" gives "Txt Format(3)", with a space that TxtColor's name does not have.
            get { return "Txt Format(" + TxtFrmtId + ")"; }
        }
        public FormFormatting Parent
        {
            // Uses FormFormattingColor as the relationship type and casts the first result's
            // Source to FormFormatting, or returns null when the lookup finds nothing.
            get { xRelationship path = Context.Relationships.GetFirstByTypes(typeof(FormFormatting), typeof(FormFormattingColor), GetType(), ID); return (FormFormatting)path?.Source; }
        }
        [NonSearchable]
        public FormFormatting Search
        {
            get { return this.Parent; }
        }
        [XmlAttribute(AttributeName = "id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string TxtFrmtId
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// Binds the element's inner text, so a txtFrmt element with id="1" and content abc sets
        /// TxtFrmtId to "1" and Text to "abc".
        /// </summary>
        [XmlText]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Text
        {
            get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
    }

    [XmlRoot(ElementName = "txtFrmts")]
    public class TxtFrmts
    {
        /// <summary>
        /// Each TxtFrmt is written as a repeated txtFrmt child directly under txtFrmts, with no
        /// wrapping element.
        /// </summary>
        [FlattenXml(false, Property = "TxtFrmtId")]
        [XmlElement(ElementName = "txtFrmt")]
        public List<TxtFrmt> TxtFrmt { get; set; }
    }

    /// <summary>
    /// Adds no members; only its type can serve as a relationship type in a lookup.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class VAlignAlign : xRelationship { }

    [XmlRoot(ElementName = "values")]
    public class Values
    {
        [FlattenXml(true)]
        [XmlElement(ElementName = "fonts")]
        public Fonts Fonts { get; set; }
        [XmlElement(ElementName = "txtFrmts")]
        [FlattenXml(true)]
        public TxtFrmts TxtFrmts { get; set; }
    }
}

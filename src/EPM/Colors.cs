/*
 * Maps <color> elements with R, G, B and id attributes to Color objects, and maps <colors> to a
 * list of them. Each attribute value is stored under its property's name through ValueString and
 * SetData. A Color finds its owner in Context.Relationships, and that owner is either a Border or
 * a FormFormatting.
 */
using System.Collections.Generic;
using System.Reflection;

using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.Linq;
using System.Xml.XPath;

using RalroRex.Hyperion;
using RalroRex;

namespace EPM
{
    [XmlRoot(ElementName = "color")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Color : IXmlObject
    {

        /// <summary>
        /// For example, a ColorId of "c1" yields "Color(c1)".
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name { get => "Color(" + ColorId + ")"; }

        public xObject Parent
        {
            get
            {
                // Border links through BorderColor are checked first, and the FormFormatting
                // lookup runs only when that returns null, so a color linked to both reports the
                // Border.
                var p = Context.Relationships.GetFirstByTypes(typeof(Border), typeof(BorderColor), GetType(), ID) ??
                Context.Relationships.GetFirstByTypes(typeof(FormFormatting), typeof(FormFormattingColor), GetType(), ID);
                // Parent is null when neither lookup finds a link.
                return p?.Source;
            }
        }
        [NonSearchable("")]
        public xObject Search { get => Parent; }

        [XmlAttribute(AttributeName = "R")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string R
        {
            // The method name "get_R" or "set_R", minus its four-character prefix, gives "R", so
            // reading and writing use the same key.
            get { return ValueString(MethodInfo.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "G")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string G
        {
            get { return ValueString(MethodInfo.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "B")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string B
        {
            get { return ValueString(MethodInfo.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlAttribute(AttributeName = "id")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string ColorId
        {
            get { return ValueString(MethodInfo.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
    }

    [XmlRoot(ElementName = "colors")]
    public class Colors
    {
        /// <summary>
        /// Items serialize as repeated &lt;color&gt; elements directly under &lt;colors&gt;.
        /// </summary>
        [FlattenXml(Property = "ColorId")]
        [XmlElement(ElementName = "color")]
        public List<Color> Color { get; set; }

    }
}

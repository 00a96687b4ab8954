/*
 * Maps <align> to an Align whose id attribute and text content are stored through ValueString and
 * SetData, and maps <hAlign> to a list of Align objects. An Align finds its owning FormFormatting
 * through a FormFormattingAlign link in Context.Relationships that targets its own ID.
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
    [XmlRoot(ElementName = "align")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Align : IXmlObject
    {

        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name { get => "Align(" + AlignId + ")"; }

        public FormFormatting Parent
        {
            get
            {
                // Returns the Source of the first FormFormatting-to-this link of type
                // FormFormattingAlign, or null when no such link exists.
                var p = Context.Relationships.GetFirstByTypes(typeof(FormFormatting), typeof(FormFormattingAlign), GetType(), ID);
                return (FormFormatting)p?.Source;
            }
        }
        [NonSearchable("")]
        public FormFormatting Search { get => Parent; }

        [XmlAttribute(AttributeName = "id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string AlignId
        {
            // Removing the four-character prefix from "get_AlignId" or "set_AlignId" leaves
            // "AlignId", so the stored key follows the property name, and renaming the property
            // changes the key.
            get { return ValueString(MethodInfo.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        [XmlText]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Text
        {
            get { return ValueString(MethodInfo.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value); }
        }

    }

    [XmlRoot(ElementName = "hAlign")]
    public class HAlign
    {

        /// <summary>
        /// XmlElement on a list writes each item as a sibling &lt;align&gt; element with no
        /// wrapping element.
        /// </summary>
        [FlattenXml(Property = "AlignId")]
        [XmlElement(ElementName = "align")]
        public List<Align> Align { get; set; }

    }
}

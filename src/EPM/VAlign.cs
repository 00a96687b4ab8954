/*
 * Maps <vAlign> to a VAlign that holds an id attribute and a list of nested <align> elements. A
 * VAlign finds its owning CellStyleValues through a CellStyleValuesVAlign link in
 * Context.Relationships.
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
    [XmlRoot(ElementName = "vAlign")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class VAlign : IXmlObject
    {

        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name { get => "Vertical Align(" + VAlignId + ")"; }

        public CellStyleValues Parent
        {
            get
            {
                // Returns the Source of the first matching link that targets this ID, or null when
                // there is none.
                var p = Context.Relationships.GetFirstByTypes(typeof(CellStyleValues), typeof(CellStyleValuesVAlign), GetType(), ID);
                return (CellStyleValues)p?.Source;
            }
        }
        [NonSearchable("")]
        public CellStyleValues Search { get => Parent; }

        [XmlAttribute(AttributeName = "id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable =true)]
        public string VAlignId
        {
            get { return ValueString(MethodInfo.GetCurrentMethod().Name.Remove(0, 4)); }
            set { SetData(MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value); }
        }

        /// <summary>
        /// Unlike VAlignId, this list is a plain auto-property and is not stored through SetData.
        /// </summary>
        [FlattenXml( Property = "AlignId")]
        [XmlElement(ElementName = "align")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public List<Align> Align { get; set; }

    }
}

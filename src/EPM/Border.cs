/*
 * Models one border from the form XML (id, placement, style, width), each value kept through
 * ValueString and SetData under a key equal to its property name. Parent finds the owning object
 * in the shared Context.Relationships store, and Search exposes it. Borders wraps the list of
 * border elements.
 */
using RalroRex;
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "border")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Border : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name => "Border(" + BorderId + ")";
        public xObject Parent
        {
            get
            {
                // The FormFormatting link is tried first, and the CellStyle link only when that
                // lookup returns null. If both links exist, the FormFormatting owner wins; if
                // neither exists, Parent is null.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(FormFormatting), typeof(FormFormattingBorder), GetType(), ID) ??
                                      Context.Relationships.GetFirstByTypes(typeof(CellStyle), typeof(CellStyleBorder), GetType(), ID);

                return relationship?.Source;
            }
        }

    	[NonSearchable("")]
		public xObject Search => Parent;

        [XmlElement(ElementName = "id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string BorderId
        {
            // GetCurrentMethod returns the accessor "get_BorderId", and removing its
            // four-character prefix leaves "BorderId". The setter gets the same key from
            // "set_BorderId", so renaming the property changes the storage key.
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlElement(ElementName = "placement")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Placement
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlElement(ElementName = "style")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Style
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlElement(ElementName = "width")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string Width
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }

    [CoreClassObject(IsComparable = true)]
    public class BorderColor : xRelationship
    {
    }
    [XmlRoot(ElementName = "borders")]
    public class Borders
    {
        /// <summary>
        /// The Property string must name a real Border property, so update it if BorderId is
        /// renamed.
        /// </summary>
        [FlattenXml(false, null, null, Property = "BorderId")]
        [XmlElement(ElementName = "border")]
        public List<Border> Border { get; set; }
    }
}

/*
 * Describes one column or row size: a value element stored under the key "ColumnRowSizeValue" and
 * a frmMbrTuple child. Parent resolves the owning FormFormatting through a
 * FormFormattingColumnRowSize relationship, and ColumnRowSizes wraps the list.
 */
using RalroRex;
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "columnRowSize")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class ColumnRowSize : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Column Row Size";
        public FormFormatting Parent
        {
            get
            {
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(FormFormatting), typeof(FormFormattingColumnRowSize), GetType(), ID);

                return (FormFormatting)relationship?.Source;

            }
        }

    	[NonSearchable("")]
		public FormFormatting Search => Parent;

        /// <summary>
        /// The XML element is "value", but the storage key comes from the accessor name, giving
        /// "ColumnRowSizeValue".
        /// </summary>
        [XmlElement(ElementName = "value")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string ColumnRowSizeValue
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [FlattenXml(false, null, null, Override = "FrmMbrTuple")]
        [XmlElement(ElementName = "frmMbrTuple")]
        public FrmMbrTuple FrmMbrTuple { get; set; }
    }

    [CoreClassObject(IsComparable = true)]
    public class ColumnRowSizeFrmMbrTuple : xRelationship
    {
    }
    [XmlRoot(ElementName = "columnRowSizes")]
    public class ColumnRowSizes
    {
        /// <summary>
        /// ColumnRowSize has no id property, so this list sets Index = true instead of naming a
        /// Property.
        /// </summary>
        [FlattenXml(false, null, null, Override = "ColumnRowSize", Index = true)]
        [XmlElement(ElementName = "columnRowSize")]
        public List<ColumnRowSize> ColumnRowSize { get; set; }
    }
}

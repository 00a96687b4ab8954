/*
 * Ties a cell style id to a list of frmMbrTuple children describing data cells. Parent resolves
 * the owning FormFormatting via a FormFormattingDataCellMbrTuple relationship, and
 * DataCellMbrTuples wraps the list of entries.
 */
using RalroRex;
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "dataCellMbrTuple")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class DataCellMbrTuple : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Data Cell Member Tuple";
        public FormFormatting Parent
        {
            get
            {
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(FormFormatting), typeof(FormFormattingDataCellMbrTuple), GetType(), ID);

                return (FormFormatting)relationship?.Source;

            }
        }

    	[NonSearchable("")]
		public FormFormatting Search => Parent;

        /// <summary>
        /// The style is referenced by its id as a plain string element, not as a CellStyle object.
        /// </summary>
        [XmlElement(ElementName = "cellStyleId")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string CellStyleId
        {
            // The key "CellStyleId" comes from the accessor name, the same key CellStyle uses for
            // its own id.
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        /// <summary>
        /// This is a list, whereas ColumnRowSize holds a single FrmMbrTuple under the same
        /// Override.
        /// </summary>
        [FlattenXml(false, null, null, Override = "FrmMbrTuple")]
        [XmlElement(ElementName = "frmMbrTuple")]
        public List<FrmMbrTuple> FrmMbrTuple { get; set; }
    }

    [CoreClassObject(IsComparable = true)]
    public class DataCellMbrTupleFrmMbrTuple : xRelationship
    {
    }

    [XmlRoot(ElementName = "dataCellMbrTuples")]
    public class DataCellMbrTuples
    {
        /// <summary>
        /// Entries are flattened by CellStyleId, the only scalar field on DataCellMbrTuple.
        /// </summary>
        [FlattenXml(false, null, null, Property = "CellStyleId")]
        [XmlElement(ElementName = "dataCellMbrTuple")]
        public List<DataCellMbrTuple> DataCellMbrTuple { get; set; }
    }
}

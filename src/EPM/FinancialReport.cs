/*
 * Describes a financial report as nine string properties, each stored under a literal key equal to
 * its name through ValueString and SetData. It adds Identifier and GroupName to the fields it
 * shares with FinancialBatch and FinancialBook. Its CoreDefault flags also differ from theirs.
 * LastModifiedBy is searchable here. Identifier and CreationDate are neither searchable nor
 * comparable. ParentFolderUUID and VersionName are comparable only.
 */
using RalroRex;
using System.Xml.Serialization;

namespace EPM
{

    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class FinancialReport : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description { get { return ValueString("Description"); } set { SetData("Description", value); } }

        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Author { get { return ValueString("Author"); } set { SetData("Author", value); } }

        [CoreDefault(Order = 3, IsSearchable = false, IsComparable = false)]
        public string CreationDate { get { return ValueString("CreationDate"); } set { SetData("CreationDate", value); } }

        /// <summary>
        /// Searchable and comparable here, unlike in FinancialBatch and FinancialBook.
        /// </summary>
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string LastModifiedBy { get { return ValueString("LastModifiedBy"); } set { SetData("LastModifiedBy", value); } }

        [CoreDefault(Order = 5, IsSearchable = false, IsComparable = false)]
        public string Identifier { get { return ValueString("Identifier"); } set { SetData("Identifier", value); } }

        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string GroupName { get { return ValueString("GroupName"); } set { SetData("GroupName", value); } }

        [CoreDefault(Order = 7, IsSearchable = false, IsComparable = true)]
        public string ParentFolderUUID { get { return ValueString("ParentFolderUUID"); } set { SetData("ParentFolderUUID", value); } }

        [CoreDefault(Order = 8, IsSearchable = true, IsComparable = true)]
        public string FileSystemUrl { get { return ValueString("FileSystemUrl"); } set { SetData("FileSystemUrl", value); } }

        [CoreDefault(Order = 9, IsSearchable = false, IsComparable = true)]
        public string VersionName { get { return ValueString("VersionName"); } set { SetData("VersionName", value); } }

        public override System.Collections.Generic.IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() { throw new System.NotImplementedException(); }
    }
}

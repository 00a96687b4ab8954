/*
 * Describes a financial batch as eight string properties. Each property reads through ValueString
 * and writes through SetData, using its own name as a literal key. Each property also carries a
 * CoreDefault attribute that sets its Order, from 1 to 8, and whether it is searchable and
 * comparable. CreationDate and LastModifiedBy are neither searchable nor comparable, and
 * ResourceOwnerTypeUUID is comparable only.
 */
using RalroRex;

namespace EPM
{

    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class FinancialBatch : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description { get { return ValueString("Description"); } set { SetData("Description", value); } }

        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Author { get { return ValueString("Author"); } set { SetData("Author", value); } }

        [CoreDefault(Order = 3, IsSearchable = false, IsComparable = false)]
        public string CreationDate { get { return ValueString("CreationDate"); } set { SetData("CreationDate", value); } }

        [CoreDefault(Order = 4, IsSearchable = false, IsComparable = false)]
        public string LastModifiedBy { get { return ValueString("LastModifiedBy"); } set { SetData("LastModifiedBy", value); } }

        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string ParentFolderUUID { get { return ValueString("ParentFolderUUID"); } set { SetData("ParentFolderUUID", value); } }

        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string FileSystemUrl { get { return ValueString("FileSystemUrl"); } set { SetData("FileSystemUrl", value); } }

        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string VersionName { get { return ValueString("VersionName"); } set { SetData("VersionName", value); } }

        [CoreDefault(Order = 8, IsSearchable = false, IsComparable = true)]
        public string ResourceOwnerTypeUUID { get { return ValueString("ResourceOwnerTypeUUID"); } set { SetData("ResourceOwnerTypeUUID", value); } }

        public override System.Collections.Generic.IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() { throw new System.NotImplementedException(); }
    }
}

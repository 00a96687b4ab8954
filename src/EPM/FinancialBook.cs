/*
 * Describes a financial book with the same eight string properties, keys and Order values as
 * FinancialBatch. It differs only in its CoreDefault flags. Here four properties are neither
 * searchable nor comparable: CreationDate, LastModifiedBy, ParentFolderUUID and
 * ResourceOwnerTypeUUID. The other four are both. Every accessor passes the property name as a
 * literal key to ValueString or SetData.
 */
using RalroRex;

namespace EPM
{

    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class FinancialBook : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description { get { return ValueString("Description"); } set { SetData("Description", value); } }

        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Author { get { return ValueString("Author"); } set { SetData("Author", value); } }

        [CoreDefault(Order = 3, IsSearchable = false, IsComparable = false)]
        public string CreationDate { get { return ValueString("CreationDate"); } set { SetData("CreationDate", value); } }

        [CoreDefault(Order = 4, IsSearchable = false, IsComparable = false)]
        public string LastModifiedBy { get { return ValueString("LastModifiedBy"); } set { SetData("LastModifiedBy", value); } }

        /// <summary>
        /// Both flags are false here, whereas FinancialBatch marks this property searchable and
        /// comparable.
        /// </summary>
        [CoreDefault(Order = 5, IsSearchable = false, IsComparable = false)]
        public string ParentFolderUUID { get { return ValueString("ParentFolderUUID"); } set { SetData("ParentFolderUUID", value); } }

        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string FileSystemUrl { get { return ValueString("FileSystemUrl"); } set { SetData("FileSystemUrl", value); } }

        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string VersionName { get { return ValueString("VersionName"); } set { SetData("VersionName", value); } }

        [CoreDefault(Order = 8, IsSearchable = false, IsComparable = false)]
        public string ResourceOwnerTypeUUID { get { return ValueString("ResourceOwnerTypeUUID"); } set { SetData("ResourceOwnerTypeUUID", value); } }

        public override System.Collections.Generic.IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() { throw new System.NotImplementedException(); }
    }
}

/*
 * Turns one source-to-target mapping record into a one-row System.Data.DataTable and reads such a
 * row back into the same object. ToDataTable defines 24 columns in a fixed order: eleven for the
 * source side, eleven for the target side and two for the mapping. When asked, it then fills a
 * single row from the properties. FromDataRow looks columns up by name, so column order does not
 * matter on the way back. Passing false to ToDataTable yields the same columns with no rows. The
 * two methods share no state beyond the properties themselves.
 */
using System;
using System.Linq;
using RalroRex;

namespace TM1
{
    /// <summary>
    /// The s-prefixed properties hold the source side and the t-prefixed properties the target
    /// side, as the section comments in both methods mark. The two sides have the same eleven
    /// properties with the same types.
    /// </summary>
    public class EnvironmentByAppMapping : RalroRex.IDataTable
    {
        public EnvironmentByAppMapping()
        {

        }

        /// <summary>
        /// Non-nullable IDs like this one are required on read: FromDataRow parses them with new
        /// Guid, which throws if the cell is empty, DBNull or not a GUID.
        /// </summary>
        public Guid sConnectionID { get; set; }
        public string sConnectionName { get; set; }
        public Guid sContextID { get; set; }
        /// <summary>
        /// The nullable IDs (app, cube, data source) may be absent. FromDataRow maps an empty or
        /// whitespace cell back to null.
        /// </summary>
        public Guid? sAppID { get; set; }
        public string sAppName { get; set; }

        public Guid? sCubeID { get; set; }
        public string sCubeName { get; set; }
        public Guid sProcessID { get; set; }
        public string sProcessName { get; set; }
        public Guid? sDataSourceID { get; set; }
        public string sDataSourceName { get; set; }

        public Guid tConnectionID { get; set; }
        public string tConnectionName { get; set; }
        public Guid tContextID { get; set; }
        public Guid? tAppID { get; set; }
        public string tAppName { get; set; }
        public Guid? tCubeID { get; set; }
        public string tCubeName { get; set; }
        public Guid tProcessID { get; set; }
        public string tProcessName { get; set; }
        public Guid? tDataSourceID { get; set; }
        public string tDataSourceName { get; set; }



        /// <summary>
        /// Written and read as plain strings with no validation. A missing column reads back as an
        /// empty string.
        /// </summary>
        public string MappedObjectLogicalName { get; set; }
        public string MappingType { get; set; }

        #region Data Module

        /// <summary>
        /// Generate a datatable from this object.
        /// </summary>
        public System.Data.DataTable ToDataTable(bool IncludeData=true)
        {

            // The table is created without a TableName or a primary key.
            System.Data.DataTable mappingTable = new System.Data.DataTable();
         
            //Setup Source Environment Columns
            System.Data.DataColumn sConnectionIDColumn
                    = new System.Data.DataColumn();
            // Guid-typed columns hold System.Guid values. Passing true makes GetType throw instead
            // of returning null if the type name cannot be resolved.
            sConnectionIDColumn.DataType
                    = System.Type.GetType("System.Guid", true);
            sConnectionIDColumn.ColumnName = "sConnectionID";
            mappingTable.Columns.Add(sConnectionIDColumn);

            System.Data.DataColumn sConnectionNameColumn
                    = new System.Data.DataColumn();
            // DataTable enforces MaxLength on string columns, so a name longer than 500 characters
            // throws when the row is filled.
            sConnectionNameColumn.MaxLength = 500;
            sConnectionNameColumn.DataType
                    = System.Type.GetType("System.String");
            sConnectionNameColumn.ColumnName = "sConnectionName";
            mappingTable.Columns.Add(sConnectionNameColumn);

            System.Data.DataColumn sContextIDColumn
                    = new System.Data.DataColumn();
            sContextIDColumn.DataType
                    = System.Type.GetType("System.Guid", true);
            sContextIDColumn.ColumnName = "sContextID";
            mappingTable.Columns.Add(sContextIDColumn);

            System.Data.DataColumn sAppIDColumn
                    = new System.Data.DataColumn();
            // sAppID is Guid-typed, so a missing app ID has to be stored as DBNull, which the
            // row-filling code does explicitly.
            sAppIDColumn.DataType
                    = System.Type.GetType("System.Guid", true);
            sAppIDColumn.ColumnName = "sAppID";
            mappingTable.Columns.Add(sAppIDColumn);

            System.Data.DataColumn sAppNameColumn
                    = new System.Data.DataColumn();
            sAppNameColumn.MaxLength = 500;
            sAppNameColumn.DataType
                    = System.Type.GetType("System.String");
            sAppNameColumn.ColumnName = "sAppName";
            mappingTable.Columns.Add(sAppNameColumn);

            System.Data.DataColumn sCubeIDColumn
                    = new System.Data.DataColumn();
            // sCubeID is a string column although the property is Guid?, and sProcessID,
            // sDataSourceID and their target counterparts are declared the same way, so the table
            // holds these IDs as text. FromDataRow parses that text back with new Guid, and a
            // GUID's 36-character text fits the 500 limit.
            sCubeIDColumn.MaxLength = 500;
            sCubeIDColumn.DataType = System.Type.GetType("System.String");
            sCubeIDColumn.ColumnName = "sCubeID";
            mappingTable.Columns.Add(sCubeIDColumn);

            System.Data.DataColumn sCubeNameColumn
                    = new System.Data.DataColumn();
            sCubeNameColumn.MaxLength = 500;
            sCubeNameColumn.DataType
                    = System.Type.GetType("System.String");
            sCubeNameColumn.ColumnName = "sCubeName";
            mappingTable.Columns.Add(sCubeNameColumn);

            System.Data.DataColumn sProcessIDColumn
                    = new System.Data.DataColumn();
            sProcessIDColumn.MaxLength = 500;
            sProcessIDColumn.DataType
                    = System.Type.GetType("System.String");
            sProcessIDColumn.ColumnName = "sProcessID";
            mappingTable.Columns.Add(sProcessIDColumn);

            System.Data.DataColumn sProcessNameColumn
                    = new System.Data.DataColumn();
            sProcessNameColumn.MaxLength = 500;
            sProcessNameColumn.DataType
                    = System.Type.GetType("System.String");
            sProcessNameColumn.ColumnName = "sProcessName";
            mappingTable.Columns.Add(sProcessNameColumn);

            System.Data.DataColumn sDataSourceIDColumn
                    = new System.Data.DataColumn();
            sDataSourceIDColumn.MaxLength = 500;
            sDataSourceIDColumn.DataType
                    = System.Type.GetType("System.String");
            sDataSourceIDColumn.ColumnName = "sDataSourceID";
            mappingTable.Columns.Add(sDataSourceIDColumn);

            System.Data.DataColumn sDataSourceNameColumn
                    = new System.Data.DataColumn();
            sDataSourceNameColumn.MaxLength = 500;
            sDataSourceNameColumn.DataType
                    = System.Type.GetType("System.String");
            sDataSourceNameColumn.ColumnName = "sDataSourceName";
            mappingTable.Columns.Add(sDataSourceNameColumn);

            //Setup Target Environment Columns

            System.Data.DataColumn tConnectionIDColumn
                    = new System.Data.DataColumn();
            tConnectionIDColumn.DataType
                    = System.Type.GetType("System.Guid", true);
            tConnectionIDColumn.ColumnName = "tConnectionID";
            mappingTable.Columns.Add(tConnectionIDColumn);

            System.Data.DataColumn tConnectionNameColumn
                    = new System.Data.DataColumn();
            tConnectionNameColumn.MaxLength = 500;
            tConnectionNameColumn.DataType
                    = System.Type.GetType("System.String");
            tConnectionNameColumn.ColumnName = "tConnectionName";
            mappingTable.Columns.Add(tConnectionNameColumn);

            System.Data.DataColumn tContextIDColumn
                    = new System.Data.DataColumn();
            tContextIDColumn.DataType
                    = System.Type.GetType("System.Guid", true);
            tContextIDColumn.ColumnName = "tContextID";
            mappingTable.Columns.Add(tContextIDColumn);

            System.Data.DataColumn tAppIDColumn
                    = new System.Data.DataColumn();
            tAppIDColumn.DataType
                    = System.Type.GetType("System.Guid", true);
            tAppIDColumn.ColumnName = "tAppID";
            mappingTable.Columns.Add(tAppIDColumn);

            System.Data.DataColumn tAppNameColumn
                    = new System.Data.DataColumn();
            tAppNameColumn.MaxLength = 500;
            tAppNameColumn.DataType
                    = System.Type.GetType("System.String");
            tAppNameColumn.ColumnName = "tAppName";
            mappingTable.Columns.Add(tAppNameColumn);

            System.Data.DataColumn tCubeIDColumn
                    = new System.Data.DataColumn();
            tCubeIDColumn.MaxLength = 500;
            tCubeIDColumn.DataType = System.Type.GetType("System.String");
            tCubeIDColumn.ColumnName = "tCubeID";
            mappingTable.Columns.Add(tCubeIDColumn);

            System.Data.DataColumn tCubeNameColumn
                    = new System.Data.DataColumn();
            tCubeNameColumn.MaxLength = 500;
            tCubeNameColumn.DataType
                    = System.Type.GetType("System.String");
            tCubeNameColumn.ColumnName = "tCubeName";
            mappingTable.Columns.Add(tCubeNameColumn);

            System.Data.DataColumn tProcessIDColumn
                    = new System.Data.DataColumn();
            tProcessIDColumn.MaxLength = 500;
            tProcessIDColumn.DataType
                    = System.Type.GetType("System.String");
            tProcessIDColumn.ColumnName = "tProcessID";
            mappingTable.Columns.Add(tProcessIDColumn);

            System.Data.DataColumn tProcessNameColumn
                    = new System.Data.DataColumn();
            tProcessNameColumn.MaxLength = 500;
            tProcessNameColumn.DataType
                    = System.Type.GetType("System.String");
            tProcessNameColumn.ColumnName = "tProcessName";
            mappingTable.Columns.Add(tProcessNameColumn);

            System.Data.DataColumn tDataSourceIDColumn
                    = new System.Data.DataColumn();
            tDataSourceIDColumn.MaxLength = 500;
            tDataSourceIDColumn.DataType
                    = System.Type.GetType("System.String");
            tDataSourceIDColumn.ColumnName = "tDataSourceID";
            mappingTable.Columns.Add(tDataSourceIDColumn);

            System.Data.DataColumn tDataSourceNameColumn
                    = new System.Data.DataColumn();
            tDataSourceNameColumn.MaxLength = 500;
            tDataSourceNameColumn.DataType
                    = System.Type.GetType("System.String");
            tDataSourceNameColumn.ColumnName = "tDataSourceName";
            mappingTable.Columns.Add(tDataSourceNameColumn);

            //Setup Mapping Columns
            System.Data.DataColumn MappedObjectLogicalNameColumn
                    = new System.Data.DataColumn();
            MappedObjectLogicalNameColumn.MaxLength = 500;
            MappedObjectLogicalNameColumn.DataType = System.Type.GetType("System.String");
            MappedObjectLogicalNameColumn.ColumnName = "MappedObjectLogicalName";
            mappingTable.Columns.Add(MappedObjectLogicalNameColumn);

            System.Data.DataColumn MappingTypeColumn
                    = new System.Data.DataColumn();
            MappingTypeColumn.MaxLength = 500;
            MappingTypeColumn.DataType = System.Type.GetType("System.String");
            MappingTypeColumn.ColumnName = "MappingType";
            mappingTable.Columns.Add(MappingTypeColumn);

            //Populate the initial set of data
            if (IncludeData==true)
            {
                // When IncludeData is false this block is skipped, and the caller gets the 24
                // column definitions with zero rows.
                System.Data.DataRow thisRow;
                thisRow = mappingTable.NewRow();
                // A Guid property that was never set holds Guid.Empty and is written as that
                // value. It is not treated as missing, and it parses back to Guid.Empty.
                thisRow["sConnectionID"] = this.sConnectionID;
                thisRow["sConnectionName"] = this.sConnectionName;
                thisRow["sContextID"] = this.sContextID;
                // The cast to object boxes the Guid?, and a Guid? without a value boxes to a null
                // reference, so ?? substitutes DBNull.Value, ADO.NET's empty cell. Example: a null
                // sAppID is stored as DBNull here. FromDataRow reads it back through ToString as
                // an empty string, and IsNullOrWhiteSpace turns it into null again.
                thisRow["sAppID"] = (object)this.sAppID ?? DBNull.Value;
                thisRow["sAppName"] = this.sAppName;
                thisRow["sCubeID"] = this.sCubeID;
                thisRow["sCubeName"] = this.sCubeName;
                thisRow["sProcessID"] = this.sProcessID;
                thisRow["sProcessName"] = this.sProcessName;
                thisRow["sDataSourceID"] = this.sDataSourceID;
                thisRow["sDataSourceName"] = this.sDataSourceName;
                thisRow["tConnectionID"] = this.tConnectionID;
                thisRow["tConnectionName"] = this.tConnectionName;
                thisRow["tContextID"] = this.tContextID;
                thisRow["tAppID"] = (object)this.tAppID ?? DBNull.Value;
                thisRow["tAppName"] = this.tAppName;
                thisRow["tCubeID"] = this.tCubeID;
                thisRow["tCubeName"] = this.tCubeName;
                thisRow["tProcessID"] = this.tProcessID;
                thisRow["tProcessName"] = this.tProcessName;
                thisRow["tDataSourceID"] = this.tDataSourceID;
                thisRow["tDataSourceName"] = this.tDataSourceName;
                thisRow["MappedObjectLogicalName"] = this.MappedObjectLogicalName;
                thisRow["MappingType"] = this.MappingType;

                // NewRow only creates a row with this table's schema; the row belongs to the table
                // once Rows.Add runs.
                mappingTable.Rows.Add(thisRow);
            }
            return mappingTable;

        }

        /// <summary>
        /// Overwrites every property of this instance from the row and returns the same instance,
        /// not a copy. ID columns are read without a Columns.Contains check, so a missing ID column
        /// throws ArgumentException. Name and mapping columns fall back to empty strings when
        /// absent.
        /// </summary>
        public object FromDataRow(System.Data.DataRow row)
        {
            //Source Environment
            this.sConnectionID = new Guid(row["sConnectionID"].ToString());
            // Reading through ToString turns a DBNull cell into an empty string, so a present but
            // empty name column yields "" just like a missing one.
            this.sConnectionName = row.Table.Columns.Contains("sConnectionName") ? row["sConnectionName"].ToString() : string.Empty;
            this.sContextID = new Guid(row["sContextID"].ToString());
            // Empty, whitespace-only or DBNull cells give null. Any other text must be a valid
            // GUID, or new Guid throws FormatException.
            if (string.IsNullOrWhiteSpace(row["sAppID"].ToString()))
            {
                this.sAppID = null;
            }
            else
            {
                this.sAppID = new Guid(row["sAppID"].ToString());
            }
            this.sAppName = row.Table.Columns.Contains("sAppName") ? row["sAppName"].ToString() : string.Empty;
            if (string.IsNullOrWhiteSpace(row["sCubeID"].ToString()))
            {
                this.sCubeID = null;
            }
            else
            {
                this.sCubeID = new Guid(row["sCubeID"].ToString());
            }
            this.sCubeName = row.Table.Columns.Contains("sCubeName") ? row["sCubeName"].ToString() : string.Empty;
            // sProcessID has no empty check: a DBNull cell becomes "", and new Guid("") throws
            // FormatException, so every row must carry a process ID.
            this.sProcessID = new Guid(row["sProcessID"].ToString());
            this.sProcessName = row.Table.Columns.Contains("sProcessName") ? row["sProcessName"].ToString() : string.Empty;
            if (string.IsNullOrWhiteSpace(row["sDataSourceID"].ToString()))
            {
                this.sDataSourceID = null;
            }
            else
            {
                this.sDataSourceID = new Guid(row["sDataSourceID"].ToString());
            }
            this.sDataSourceName = row.Table.Columns.Contains("sDataSourceName") ? row["sDataSourceName"].ToString() : string.Empty;

            //Target Environment
            this.tConnectionID = new Guid(row["tConnectionID"].ToString());
            this.tConnectionName = row.Table.Columns.Contains("tConnectionName") ? row["tConnectionName"].ToString() : string.Empty;
            // The target side follows the same rules as the source side: connection, context and
            // process IDs are required, and the app, cube and data-source IDs may be blank.
            this.tContextID = new Guid(row["tContextID"].ToString());
            if (string.IsNullOrWhiteSpace(row["tAppID"].ToString()))
            {
                this.tAppID = null;
            }
            else
            {
                this.tAppID = new Guid(row["tAppID"].ToString());
            }            
            this.tAppName = row.Table.Columns.Contains("tAppName") ? row["tAppName"].ToString() : string.Empty;
            if (string.IsNullOrWhiteSpace(row["tCubeID"].ToString()))
            {
                this.tCubeID = null;
            }
            else
            {
                this.tCubeID = new Guid(row["tCubeID"].ToString());
            }
            this.tCubeName = row.Table.Columns.Contains("tCubeName") ? row["tCubeName"].ToString() : string.Empty;
            this.tProcessID = new Guid(row["tProcessID"].ToString());
            this.tProcessName = row.Table.Columns.Contains("tProcessName") ? row["tProcessName"].ToString() : string.Empty;
            if (string.IsNullOrWhiteSpace(row["tDataSourceID"].ToString()))
            {
                this.tDataSourceID = null;
            }
            else
            {
                this.tDataSourceID = new Guid(row["tDataSourceID"].ToString());
            }
            this.tDataSourceName = row.Table.Columns.Contains("tDataSourceName") ? row["tDataSourceName"].ToString() : string.Empty;

            //Mapping
            this.MappedObjectLogicalName = row.Table.Columns.Contains("MappedObjectLogicalName") ? row["MappedObjectLogicalName"].ToString() : string.Empty;
            // A table that lacks the optional name or mapping columns still loads, because each of
            // these reads is guarded by Columns.Contains.
            this.MappingType = row.Table.Columns.Contains("MappingType") ? row["MappingType"].ToString() : string.Empty;          
            // Returned typed as object, so a caller needs a cast to reach the properties.
            return this;
        }


        #endregion

    }
}

/*
 * Carries one mapping between a source object and a target object on two connections, and converts
 * it to and from DataTable form. ToDataTable builds a fixed schema named
 * "ConnectionMappingsLinks", keyed on ID, and adds at most one row for this instance. FromDataRow
 * reads a row that uses the same column names back into this instance. It also accepts rows whose
 * object columns are named SourceProcess… and TargetProcess…. Writing a row can assign a new ID to
 * this instance, so ID may change as a side effect of ToDataTable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using RalroRex;

namespace TM1
{
    public class EnvironmentMapping : IDataTable
    {
        public EnvironmentMapping() { }

        /// <summary>
        /// The key attribute marks ID as the identity, and ToDataTable also makes the ID column the
        /// table's primary key.
        /// </summary>
        [Key]
        [Editable(false)]
        public Guid ID { get; set; }
        public Guid SourceConnectionID { get; set; }
        public Guid TargetConnectionID { get; set; }
        public Guid SourceObjectID { get; set; }
        /// <summary>
        /// The length attributes allow up to 200 characters, while the DataTable column created for
        /// this value allows 500.
        /// </summary>
        [MaxLength(200)]
        [MinLength (1)]
        public string SourceObjectName { get; set; }
        public Guid TargetObjectID { get; set; }
        [MaxLength(200)]
        [MinLength(1)]
        public string TargetObjectName { get; set; }
        public string MappedObjectLogicalName { get; set; }
        public string MappingType { get; set; }
        public string MappingFile { get; set; }
        public bool MappingState { get; set; }
        [Editable(false)]
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// Builds the schema column by column, in the same order as the properties. With
        /// IncludeData false, the table has columns and a key but no rows.
        /// </summary>
        public DataTable ToDataTable(bool IncludeData = true)
        {
            DataTable objDataTable = new DataTable();
            objDataTable.TableName = "ConnectionMappingsLinks";

            DataColumn[] objDataPrimaryColumn = new DataColumn[1];
            var objDataColumn = new DataColumn();
            // Nullable.GetUnderlyingType returns null for a non-nullable type such as Guid, so the
            // fallback keeps Guid. For Guid? it returns Guid, so every Guid column ends up typed
            // as plain Guid.
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            objDataColumn.ColumnName = "ID";
            objDataTable.Columns.Add(objDataColumn);
            objDataPrimaryColumn[0] = objDataColumn;

            objDataColumn = new DataColumn();
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            objDataColumn.ColumnName = "SourceConnectionID";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            objDataColumn.ColumnName = "TargetConnectionID";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(Guid?)) ?? typeof(Guid?);
            objDataColumn.ColumnName = "SourceObjectID";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            // These MaxLength values (500, 500, 80, 20, 255) limit the strings the columns accept,
            // and a longer value throws when it is written into the row.
            objDataColumn.MaxLength = 500;
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            objDataColumn.ColumnName = "SourceObjectName";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(Guid?)) ?? typeof(Guid?);
            objDataColumn.ColumnName = "TargetObjectID";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            objDataColumn.MaxLength = 500;
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            objDataColumn.ColumnName = "TargetObjectName";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            objDataColumn.MaxLength = 80;
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            objDataColumn.ColumnName = "MappedObjectLogicalName";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            objDataColumn.MaxLength = 20;
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            objDataColumn.ColumnName = "MappingType";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            objDataColumn.MaxLength = 255;
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            objDataColumn.ColumnName = "MappingFile";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(bool)) ?? typeof(bool);
            objDataColumn.ColumnName = "MappingState";
            objDataTable.Columns.Add(objDataColumn);

            objDataColumn = new DataColumn();
            // DateTime? reduces to DateTime, so the column holds a plain DateTime type. Nulls are
            // still possible as DBNull.
            objDataColumn.DataType = Nullable.GetUnderlyingType(typeof(DateTime?)) ?? typeof(DateTime?);
            objDataColumn.ColumnName = "CreateDate";
            objDataTable.Columns.Add(objDataColumn);

            // The primary key is set after all the columns exist, from the array holding the ID
            // column that was captured first.
            objDataTable.PrimaryKey = objDataPrimaryColumn;

            if (IncludeData)
            {
                DataRow objDataRow = objDataTable.NewRow();

                // An empty ID is replaced with a new GUID that is stored on this instance, so a
                // later call writes the same ID instead of creating another one.
                if (this.ID == Guid.Empty) this.ID = Guid.NewGuid();
                objDataRow["ID"] = this.ID;
                objDataRow["SourceConnectionID"] = this.SourceConnectionID;
                objDataRow["TargetConnectionID"] = this.TargetConnectionID;
                // Guid.Empty is written as a real value, not as DBNull, for the object ID columns.
                objDataRow["SourceObjectID"] = this.SourceObjectID;
                // A null name becomes DBNull, while an empty string is stored as it is.
                objDataRow["SourceObjectName"] = this.SourceObjectName != null ? this.SourceObjectName : (object)DBNull.Value;
                objDataRow["TargetObjectID"] = this.TargetObjectID;
                objDataRow["TargetObjectName"] = this.TargetObjectName != null ? this.TargetObjectName : (object)DBNull.Value;
                objDataRow["MappedObjectLogicalName"] = this.MappedObjectLogicalName;
                objDataRow["MappingType"] = this.MappingType;
                objDataRow["MappingFile"] = this.MappingFile;
                objDataRow["MappingState"] = this.MappingState;
                // The row gets this.CreateDate when it is set, and otherwise the current UTC time.
                objDataRow["CreateDate"] = this.CreateDate ?? DateTime.UtcNow;


                objDataTable.Rows.Add(objDataRow);
            };

            return objDataTable;

        }

        /// <summary>
        /// Fills this instance from a row and returns it. ID, SourceConnectionID,
        /// TargetConnectionID, SourceObjectID or SourceProcessID, TargetObjectID or TargetProcessID,
        /// and CreateDate must exist as columns, or the row indexer throws. The other columns are
        /// optional and default to empty or false.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            // An empty or DBNull ID cell gives Guid.Empty. Non-GUID text throws a FormatException.
            this.ID = (!string.IsNullOrWhiteSpace(row["ID"].ToString()) ? Guid.Parse(row["ID"].ToString()) : Guid.Empty);
            // The connection IDs have no empty check: DBNull turns into "", and Guid.Parse throws
            // on it.
            this.SourceConnectionID = Guid.Parse(row["SourceConnectionID"].ToString());
            this.TargetConnectionID = Guid.Parse(row["TargetConnectionID"].ToString());
            // If the Object-named column is missing, the Process-named column is used. If neither
            // exists, the indexer on the next lines throws.
            string sourceIdColumn = row.Table.Columns.Contains("SourceObjectID") ? "SourceObjectID" : "SourceProcessID";
            string targetIdColumn = row.Table.Columns.Contains("TargetObjectID") ? "TargetObjectID" : "TargetProcessID";
            string sourceNameColumn = row.Table.Columns.Contains("SourceObjectName") ? "SourceObjectName" : "SourceProcessName";
            string targetNameColumn = row.Table.Columns.Contains("TargetObjectName") ? "TargetObjectName" : "TargetProcessName";
            // A blank ID cell gives Guid.Empty. For example, DBNull becomes "" and then
            // Guid.Empty.
            this.SourceObjectID = (!string.IsNullOrWhiteSpace(row[sourceIdColumn].ToString()) ? Guid.Parse(row[sourceIdColumn].ToString()) : Guid.Empty);
            // Object names are read from the SourceObjectName and TargetObjectName columns, or else
            // from the SourceProcessName and TargetProcessName columns. A
            // missing column gives an empty string, not null.
            this.SourceObjectName = (row.Table.Columns.Contains(sourceNameColumn) ? row[sourceNameColumn].ToString() : string.Empty);
            this.TargetObjectID = (!string.IsNullOrWhiteSpace(row[targetIdColumn].ToString()) ? Guid.Parse(row[targetIdColumn].ToString()) : Guid.Empty);
            this.TargetObjectName = (row.Table.Columns.Contains(targetNameColumn) ? row[targetNameColumn].ToString() : string.Empty);
            this.MappedObjectLogicalName = (row.Table.Columns.Contains("MappedObjectLogicalName") ? row["MappedObjectLogicalName"].ToString() : string.Empty);
            this.MappingFile = (row.Table.Columns.Contains("MappingFile") ? row["MappingFile"].ToString() : string.Empty);
            // A missing column or DBNull gives false. Otherwise Convert.ToBoolean converts the
            // cell, so a bool or the text "True" or "False" is accepted.
            this.MappingState = (row.Table.Columns.Contains("MappingState") ? row["MappingState"] != DBNull.Value && Convert.ToBoolean(row["MappingState"]??(object)false) : false);
            this.MappingType = (row.Table.Columns.Contains("MappingType") ? row["MappingType"].ToString() : string.Empty);
            // Blank gives null. Otherwise the text is parsed with the current culture and the
            // value is only labelled as UTC, so its clock time is not shifted.
            this.CreateDate = (string.IsNullOrWhiteSpace(row["CreateDate"].ToString()) ? new DateTime?() : DateTime.SpecifyKind(DateTime.Parse(row["CreateDate"].ToString()), DateTimeKind.Utc));
            // The same instance is returned, so the call can be chained or cast back to
            // EnvironmentMapping.
            return (object)this;
        }
    }
}

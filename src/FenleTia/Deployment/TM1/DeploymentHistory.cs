/*
 * Maps one deployment history record to and from an ADO.NET DataTable row. ToDataTable builds a
 * seven-column schema keyed on DeploymentID and, if asked, adds one row from the current
 * properties. ToDataRow fills a row for a table that has the same column names, and FromDataRow
 * reads a row back into this instance. Both writers assign a DeploymentID when it is empty and
 * write the current UTC time in place of DeploymentDate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using RalroRex;
using System.Data;

namespace FenleTia.Deployment.TM1
{
    /// <summary>
    /// Fixed set of string-valued constants. The private constructor means only the four static
    /// instances below can exist.
    /// </summary>
    public sealed class ContentTypes
    {
        public string Value { get; private set; }
        private ContentTypes(string value) { this.Value = value; }
        public static readonly ContentTypes File = new ContentTypes("File");
        public static readonly ContentTypes WebApi = new ContentTypes("WebApi");
        public static readonly ContentTypes TM1Api = new ContentTypes("TM1Api");
        public static readonly ContentTypes NotSet = new ContentTypes("NotSet");
    }

    public class DeploymentHistory : IDataTable
    {
        public Guid DeploymentID { get; set; }
        public Guid PackageID { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public string Author { get; set; }
        public DateTime DeploymentDate { get; set; }
        public string DeploymentPath { get; set; }

        /// <summary>
        /// With IncludeData false the table holds only the schema, which makes it a target whose
        /// column names match ToDataRow.
        /// </summary>
        public DataTable ToDataTable(bool IncludeData = true)
        {
            DataTable History = new DataTable();

            History.TableName = "DeploymentHistory";

            DataColumn[] PK = new DataColumn[] { new DataColumn() };

            // GetUnderlyingType returns null for a non-nullable type such as Guid, so the ?? falls
            // back to the type itself; every column repeats this pattern.
            PK[0].DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            PK[0].ColumnName = "DeploymentID";
            History.Columns.Add(PK[0]);

            DataColumn Col2 = new DataColumn();
            Col2.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            Col2.ColumnName = "PackageID";
            History.Columns.Add(Col2);

            DataColumn Col3 = new DataColumn();
            // MaxLength is enforced when a value is assigned to the row, so a Status or Author
            // longer than 40 characters throws there. Description or DeploymentPath longer than
            // 500 does the same.
            Col3.MaxLength = 40;
            Col3.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col3.ColumnName = "Status";
            History.Columns.Add(Col3);

            DataColumn Col4 = new DataColumn();
            Col4.MaxLength = 500;
            Col4.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col4.ColumnName = "Description";
            History.Columns.Add(Col4);

            DataColumn Col5 = new DataColumn();
            Col5.MaxLength = 40;
            Col5.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col5.ColumnName = "Author";
            History.Columns.Add(Col5);

            DataColumn Col6 = new DataColumn();
            Col6.DataType = Nullable.GetUnderlyingType(typeof(DateTime)) ?? typeof(DateTime);
            Col6.ColumnName = "DeploymentDate";
            History.Columns.Add(Col6);

            DataColumn Col7 = new DataColumn();
            Col7.MaxLength = 500;
            Col7.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col7.ColumnName = "DeploymentPath";
            History.Columns.Add(Col7);


            History.PrimaryKey = PK;

            if (IncludeData)
            {
                DataRow NewRow = History.NewRow();

                // Sets the property as well, so repeated conversions of this object keep one ID.
                if (DeploymentID == Guid.Empty) DeploymentID = Guid.NewGuid();

                NewRow["DeploymentID"] = DeploymentID;
                NewRow["PackageID"] = PackageID;
                NewRow["Status"] = Status;
                NewRow["Description"] = Description;
                NewRow["Author"] = Author;
                // Always the current UTC time; the DeploymentDate property is never written, so a
                // date read by FromDataRow is replaced on the next write.
                NewRow["DeploymentDate"] = DateTime.UtcNow;
                NewRow["DeploymentPath"] = DeploymentPath;

                History.Rows.Add(NewRow);
            }

            return History;
        }

        /// <summary>
        /// DeploymentID, PackageID and DeploymentDate are parsed unconditionally, so a missing
        /// column throws, and so does DBNull, whose empty ToString text the Parse calls reject. The
        /// string columns fall back to empty when absent.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            this.DeploymentID = Guid.Parse(row["DeploymentID"].ToString());
            this.PackageID = Guid.Parse(row["PackageID"].ToString());
            this.Status = row.Table.Columns.Contains("Status") ? row["Status"].ToString() : string.Empty;
            this.Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty;
            this.Author = row.Table.Columns.Contains("Author") ? row["Author"].ToString() : string.Empty;
            this.DeploymentDate = DateTime.Parse(row["DeploymentDate"].ToString());
            this.DeploymentPath = row.Table.Columns.Contains("DeploymentPath") ? row["DeploymentPath"].ToString() : string.Empty;

            return this;
        }

        /// <summary>
        /// Builds the row but does not add it; the caller must call table.Rows.Add, and the table
        /// needs every column named here or the indexer throws.
        /// </summary>
        public DataRow ToDataRow(DataTable table)
        {
            DataRow NewRow = table.NewRow();
            if (DeploymentID == Guid.Empty) DeploymentID = Guid.NewGuid();

            NewRow["DeploymentID"] = DeploymentID;
            NewRow["PackageID"] = PackageID;
            NewRow["Status"] = Status;
            NewRow["Description"] = Description;
            NewRow["Author"] = Author;
            NewRow["DeploymentDate"] = DateTime.UtcNow;
            NewRow["DeploymentPath"] = DeploymentPath;

            return NewRow;
        }

    }
}

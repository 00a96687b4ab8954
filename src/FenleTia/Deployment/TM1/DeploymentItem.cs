/*
 * Maps one deployment item to and from a DataTable row in the same way as the history record.
 * ToDataTable builds an eleven-column schema keyed on ItemID and can add one row. ToDataRow fills
 * a row for a caller-supplied table, and FromDataRow reads a row back into this instance. The
 * writers create ItemID when it is empty and stamp CreateDate with the current UTC time. The
 * data-annotation attributes are metadata only; none of the conversion methods here checks them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using RalroRex;
using System.Data;

namespace FenleTia.Deployment.TM1
{
    public class DeploymentItem : IDeploymentItem, IDataTable
    {
        /// <summary>
        /// Key and Editable(false) only describe ItemID to annotation-aware code; both writers
        /// still assign it themselves when it is Guid.Empty.
        /// </summary>
        [Key, Editable(false)]
        public Guid ItemID { get; set; }
        public Guid PackageID { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public string ContentType { get; set; }
        [Required]
        public Guid ContextID { get; set; }
        [Required]
        public Guid ObjectID { get; set; }
        public string Name { get; set; }
        [Required]
        public string LogicalName { get; set; }
        public string ObjectFileName { get; set; }
        [Editable(false)]
        public DateTime CreateDate { get; set; }
        
        /// <summary>
        /// Returns a table named DeploymentItem. Passing false gives an empty table with the right
        /// columns for ToDataRow.
        /// </summary>
        public DataTable ToDataTable(bool IncludeData = true)
        {
            DataTable Dep = new DataTable();

            Dep.TableName = "DeploymentItem";

            DataColumn[] PK = new DataColumn[] { new DataColumn() };

            // For non-nullable types GetUnderlyingType returns null, so each column ends up with
            // the plain type, here Guid.
            PK[0].DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            PK[0].ColumnName = "ItemID";
            Dep.Columns.Add(PK[0]);

            DataColumn Col2 = new DataColumn();
            Col2.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            Col2.ColumnName = "PackageID";
            Dep.Columns.Add(Col2);

            DataColumn Col3 = new DataColumn();
            // Length limits apply when the row is filled: Status over 40, ContentType or
            // LogicalName over 50, Name over 200, ObjectFileName over 250 or Description over 500
            // characters throws an exception.
            Col3.MaxLength = 40;
            Col3.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col3.ColumnName = "Status";
            Dep.Columns.Add(Col3);

            DataColumn Col4 = new DataColumn();
            Col4.MaxLength = 500;
            Col4.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col4.ColumnName = "Description";
            Dep.Columns.Add(Col4);

            DataColumn Col5 = new DataColumn();
            Col5.MaxLength = 50;
            Col5.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col5.ColumnName = "ContentType";
            Dep.Columns.Add(Col5);

            DataColumn Col6 = new DataColumn();
            Col6.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            Col6.ColumnName = "ContextID";
            Dep.Columns.Add(Col6);

            DataColumn Col7 = new DataColumn();
            Col7.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            Col7.ColumnName = "ObjectID";
            Dep.Columns.Add(Col7);

            DataColumn Col8 = new DataColumn();
            Col8.MaxLength = 200;
            Col8.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col8.ColumnName = "Name";
            Dep.Columns.Add(Col8);

            DataColumn Col9 = new DataColumn();
            Col9.MaxLength = 50;
            Col9.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col9.ColumnName = "LogicalName";
            Dep.Columns.Add(Col9);

            DataColumn Col10 = new DataColumn();
            Col10.MaxLength = 250;
            Col10.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col10.ColumnName = "ObjectFileName";
            Dep.Columns.Add(Col10);

            DataColumn Col11 = new DataColumn();
            Col11.DataType = Nullable.GetUnderlyingType(typeof(DateTime)) ?? typeof(DateTime);
            Col11.ColumnName = "CreateDate";
            Dep.Columns.Add(Col11);


            Dep.PrimaryKey = PK;

            if (IncludeData)
            {
                DataRow NewRow = Dep.NewRow();

                // Writes the new ID back to the property, so a later ToDataRow reuses it instead
                // of generating another.
                if (ItemID == Guid.Empty) ItemID = Guid.NewGuid();

                NewRow["ItemID"] = ItemID;
                NewRow["PackageID"] = PackageID;
                NewRow["Status"] = Status;
                NewRow["Description"] = Description;
                NewRow["ContentType"] = ContentType;
                NewRow["ContextID"] = ContextID;
                NewRow["ObjectID"] = ObjectID;
                NewRow["Name"] = Name;
                NewRow["LogicalName"] = LogicalName;
                NewRow["ObjectFileName"] = ObjectFileName;
                // The CreateDate property is ignored on write; each conversion stamps the time at
                // which it runs.
                NewRow["CreateDate"] = DateTime.UtcNow;

                Dep.Rows.Add(NewRow);
            }

            return Dep;
        }

        /// <summary>
        /// ItemID, PackageID, ContextID, ObjectID and CreateDate go through Parse with no column
        /// check, so an absent column or a DBNull value throws. Each string column becomes empty
        /// when its column is absent. CreateDate round-trips through ToString and DateTime.Parse,
        /// so it relies on the current culture reading what it wrote.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            this.ItemID = Guid.Parse(row["ItemID"].ToString());
            this.PackageID = Guid.Parse(row["PackageID"].ToString());
            this.Status = row.Table.Columns.Contains("Status") ? row["Status"].ToString() : string.Empty;
            this.Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty;
            this.ContentType = row.Table.Columns.Contains("ContentType") ? row["ContentType"].ToString() : string.Empty;
            this.ContextID = Guid.Parse(row["ContextID"].ToString());
            this.ObjectID = Guid.Parse(row["ObjectID"].ToString());
            this.Name = row.Table.Columns.Contains("Name") ? row["Name"].ToString() : string.Empty;
            this.LogicalName = row.Table.Columns.Contains("LogicalName") ? row["LogicalName"].ToString() : string.Empty;
            this.ObjectFileName = row.Table.Columns.Contains("ObjectFileName") ? row["ObjectFileName"].ToString() : string.Empty;
            this.CreateDate = DateTime.Parse(row["CreateDate"].ToString());

            return this;
        }

        /// <summary>
        /// Returns a detached row: the caller must add it to table.Rows, and the table must contain
        /// all eleven column names, as one from ToDataTable(false) does.
        /// </summary>
        public DataRow ToDataRow(DataTable table)
        {
            DataRow NewRow = table.NewRow();

            if (ItemID == Guid.Empty) ItemID = Guid.NewGuid();

            NewRow["ItemID"] = ItemID;
            NewRow["PackageID"] = PackageID;
            NewRow["Status"] = Status;
            NewRow["Description"] = Description;
            NewRow["ContentType"] = ContentType;
            NewRow["ContextID"] = ContextID;
            NewRow["ObjectID"] = ObjectID;
            NewRow["Name"] = Name;
            NewRow["LogicalName"] = LogicalName;
            NewRow["ObjectFileName"] = ObjectFileName;
            NewRow["CreateDate"] = DateTime.UtcNow;

            return NewRow;
        }

    }
}

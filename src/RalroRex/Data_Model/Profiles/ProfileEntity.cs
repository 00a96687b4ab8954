using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace RalroRex.Data_Model.Profiles
{
    /// <summary>
    /// Profile is a named Container entity that can host child objects (e.g. Localisation, ProfileSettings)
    /// </summary>
    public class ProfileEntity : IDataTable
     {

        [Key]
        [Editable(false)]
        public Guid ID { get; set; }

        [Editable(false)]
        public string Name { get; set; }
        

        public DataTable ToDataTable(bool IncludeData = true)
        {
            DataTable oDataTable = new DataTable();
            oDataTable.TableName = "Profiles";

            // data table needs to be an exact copy of the class - so we can do a spritzer on it and 
            // just run out to SQLite
            DataColumn[] Key = new DataColumn[2];

            DataColumn oDataColumn = new DataColumn();
            oDataColumn.DataType = System.Type.GetType("System.Guid");
            oDataColumn.ColumnName = "ID";
            oDataTable.Columns.Add(oDataColumn);
            Key[0] = oDataColumn;

            oDataColumn = new DataColumn();
            oDataColumn.DataType = System.Type.GetType("System.String");
            oDataColumn.ColumnName = "Name";
            oDataTable.Columns.Add(oDataColumn);
            Key[1] = oDataColumn;

            // Create a new DataRow.
            if (IncludeData)
            {
                DataRow oDataRow;
                oDataRow = oDataTable.NewRow();
                oDataRow["ID"] = this.ID;
                oDataRow["Name"] = this.Name;

                // Add the row to the DataRowCollection.
                oDataTable.Rows.Add(oDataRow);
            }

            return oDataTable;
        }

        public object FromDataRow(DataRow row)
        {
            this.ID = Guid.Parse(row["ID"].ToString() );
            this.Name = row["Name"].ToString();
            return this;
        }
    }
}

/*
 * Maps a filter record (FilterID, ConnectionID, ApplicationName) to and from a one-row
 * "SingleApplicationFilters" table keyed on FilterID. ToDataTable copies the values as they stand
 * and does not generate an ID. FromDataRow fills the receiver from a row, and FromDataRowToObject
 * builds a new instance. FromDataSet applies FromDataRowToObject to the first table's rows and
 * returns them as a list typed object.
 */
using System;
using System.Data;
using System.ComponentModel.DataAnnotations;
using RalroRex;
using System.Collections.Generic;

namespace DordaTix.Data_Model.Filters
{
    public class SingleApplicationFilter : IDataTable, IDataSet
    {
        [Key]
        public Guid FilterID { get; set; }

        public Guid ConnectionID { get; set; }

        public string ApplicationName { get; set; }

        /// <summary>
        /// With includeData false the caller gets the three-column schema and key but no row.
        /// </summary>
        public DataTable ToDataTable(bool includeData = true)
        {
            var table = new DataTable();
            table.TableName = "SingleApplicationFilters";

            var pkCols = new DataColumn[1];

            var c0 = new DataColumn();
            // Guid is not a Nullable<T>, so the column type is typeof(Guid); the string column
            // resolves the same way.
            c0.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c0.ColumnName = "FilterID";
            table.Columns.Add(c0);
            pkCols[0] = c0;

            var c1 = new DataColumn();
            c1.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c1.ColumnName = "ConnectionID";
            table.Columns.Add(c1);

            var c2 = new DataColumn();
            c2.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            c2.ColumnName = "ApplicationName";
            table.Columns.Add(c2);

            table.PrimaryKey = pkCols;

            if (includeData)
            {
                var row = table.NewRow();
                // No empty-ID check: an unset FilterID is written as Guid.Empty.
                row["FilterID"] = FilterID;
                row["ConnectionID"] = ConnectionID;
                row["ApplicationName"] = ApplicationName;
                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// All three columns must exist. The two Guid cells must parse or Guid.Parse throws
        /// FormatException; ApplicationName accepts any cell through ToString.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            FilterID = Guid.Parse(row["FilterID"].ToString());

            ConnectionID = Guid.Parse(row["ConnectionID"].ToString());

            ApplicationName = row["ApplicationName"].ToString();
            return this;
        }

        /// <summary>
        /// Applies the same column rules as FromDataRow, but returns a separate object.
        /// </summary>
        public SingleApplicationFilter FromDataRowToObject(DataRow row)
        {
            var result = new SingleApplicationFilter()
            {
                FilterID = Guid.Parse(row["FilterID"].ToString()),
                ConnectionID = ConnectionID = Guid.Parse(row["ConnectionID"].ToString()),
                ApplicationName = row["ApplicationName"].ToString()
            };
            return result;
        }

        /// <summary>
        /// Other tables in the data set are ignored; an empty first table yields an empty list.
        /// </summary>
        public object FromDataSet(DataSet dataset)
        {
            List<SingleApplicationFilter> response = new List<SingleApplicationFilter>();
            DataTable table = dataset.Tables[0];
            foreach (DataRow row in table.Rows)
            {
                var current = FromDataRowToObject(row);
                response.Add(current);
            }
            return response;
        }

        public DataSet ToDataSet(bool IncludeData = true)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Carries a filter id and a connection id, and converts them to and from ADO.NET data under the
 * table name "ConnectionFilters". ToDataTable writes a FilterID-keyed table with an optional
 * single row of current values. FromDataRow fills this instance. FromDataSet turns every row of
 * the first table into a new ConnectionFilter through FromDataRowToObject and returns them as a
 * List<ConnectionFilter>.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using RalroRex;

namespace DordaTix.Data_Model.Filters
{
    public class ConnectionFilter : IDataTable, IDataSet
    {
        public ConnectionFilter()
        {
        }

        [Key] public Guid FilterID { get; set; }

        public Guid ConnectionID { get; set; }

        /// <summary>
        /// Passing includeData false returns just the two Guid columns and the key, with no rows.
        /// </summary>
        public DataTable ToDataTable(bool includeData = true)
        {
            DataTable table = new DataTable();
            table.TableName = "ConnectionFilters";

            DataColumn[] _keys = new DataColumn[1];
            DataColumn dataColumn;

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.Guid");
            dataColumn.ColumnName = "FilterID";
            table.Columns.Add(dataColumn);
            _keys[0] = dataColumn;

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.Guid");
            dataColumn.ColumnName = "ConnectionID";
            table.Columns.Add(dataColumn);

            // The key on FilterID makes the table reject a second row with an equal FilterID by
            // throwing ConstraintException.
            table.PrimaryKey = _keys;

            if (includeData)
            {
                DataRow row = table.NewRow();
                row["FilterID"] = FilterID;
                row["ConnectionID"] = ConnectionID;

                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Needs both columns, and each must parse as a Guid; DBNull gives an empty string and a
        /// FormatException. It returns this instance, typed as object.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            FilterID = Guid.Parse(row["FilterID"].ToString());
            ConnectionID = Guid.Parse(row["ConnectionID"].ToString());

            return this;
        }

        public ConnectionFilter FromDataRowToObject(DataRow row)
        {
            ConnectionFilter connectionFilter = new ConnectionFilter
            {
                FilterID = Guid.Parse(row["FilterID"].ToString()),
                ConnectionID = ConnectionID = Guid.Parse(row["ConnectionID"].ToString()),
            };

            return connectionFilter;
        }

        /// <summary>
        /// Reads Tables[0] only; an empty set throws on the indexer, while a table with no rows
        /// gives an empty list.
        /// </summary>
        public object FromDataSet(DataSet dataset)
        {
            List<ConnectionFilter> connectionFilters = new List<ConnectionFilter>();

            DataTable connectionFilterTable = dataset.Tables[0];

            foreach (DataRow row in connectionFilterTable.Rows)
            {
                dynamic tempFilter = FromDataRowToObject(row);
                connectionFilters.Add(tempFilter);
            }

            return connectionFilters;
        }

        public DataSet ToDataSet(bool IncludeData = true)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Maps a pairing of a filter id with a connection id to and from ADO.NET data. ToDataTable builds
 * a two-column "ApplicationFilters" table keyed on FilterID and, by default, adds one row taken
 * from the current values. FromDataRow loads a row into this instance. FromDataSet reads the first
 * table of a set and returns a new List<ApplicationFilter>, with one object per row built by
 * FromDataRowToObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using RalroRex;

namespace DordaTix.Data_Model.Filters
{
    public class ApplicationFilter : IDataTable, IDataSet
    {
        public ApplicationFilter()
        {
        }

        [Key] public Guid FilterID { get; set; }

        public Guid ConnectionID { get; set; }

        /// <summary>
        /// With includeData false the result is an empty table that carries only the schema and the
        /// primary key.
        /// </summary>
        public DataTable ToDataTable(bool includeData = true)
        {
            DataTable table = new DataTable();
            table.TableName = "ApplicationFilters";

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

            // With FilterID as the primary key, each FilterID can appear only once in the table,
            // and adding a second row with the same id throws ConstraintException.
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
        /// Both columns must exist and hold text that Guid.Parse accepts; a DBNull value turns into
        /// an empty string and makes Parse throw FormatException. It returns this instance as
        /// object.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            FilterID = Guid.Parse(row["FilterID"].ToString());
            ConnectionID = Guid.Parse(row["ConnectionID"].ToString());

            return this;
        }

        public ApplicationFilter FromDataRowToObject(DataRow row)
        {
            ApplicationFilter applicationFilter = new ApplicationFilter
            {
                FilterID = Guid.Parse(row["FilterID"].ToString()),
                ConnectionID = ConnectionID = Guid.Parse(row["ConnectionID"].ToString()),
            };

            return applicationFilter;
        }

        /// <summary>
        /// Only Tables[0] is read: a set with no tables throws, and an empty table gives an empty
        /// list.
        /// </summary>
        public object FromDataSet(DataSet dataset)
        {
            List<ApplicationFilter> applicationFilters = new List<ApplicationFilter>();

            DataTable applicationFilterTable = dataset.Tables[0];

            foreach (DataRow row in applicationFilterTable.Rows)
            {
                dynamic tempFilter = FromDataRowToObject(row);
                applicationFilters.Add(tempFilter);
            }

            return applicationFilters;
        }

        public DataSet ToDataSet(bool IncludeData = true)
        {
            throw new NotImplementedException();
        }
    }
}

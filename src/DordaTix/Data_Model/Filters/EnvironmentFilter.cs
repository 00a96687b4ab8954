/*
 * Maps an environment filter's four fields to and from a one-row "EnvironmentFilters" table keyed
 * on FilterID. Unlike the diagram classes, ToDataTable does not generate an ID, so an unset
 * FilterID is written as Guid.Empty. FromDataRow fills the receiver, while FromDataRowToObject
 * creates a new object. FromDataSet applies FromDataRowToObject to every row of the first table
 * and returns the list as object.
 */
using System;
using System.Data;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using RalroRex;

namespace DordaTix.Data_Model.Filters
{
    public class EnvironmentFilter : IDataTable, IDataSet
    {
        [Key]
        public Guid FilterID { get; set; }
        public Guid EnvironmentID { get; set; }

        public Guid ProfileID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Three Guid columns plus a string Name. FilterID alone forms the primary key, so a table
        /// built this way holds at most one row per FilterID.
        /// </summary>
        public DataTable ToDataTable(bool includeData = true)
        {
            var table = new DataTable();
            table.TableName = "EnvironmentFilters";
            var pkCols = new DataColumn[1];

            var c0 = new DataColumn();
            // Guid is not a Nullable<T>, so the column type resolves to typeof(Guid); the same
            // holds for the string column below.
            c0.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c0.ColumnName = "FilterID";
            table.Columns.Add(c0);
            pkCols[0] = c0;

            var c1 = new DataColumn();
            c1.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c1.ColumnName = "EnvironmentID";
            table.Columns.Add(c1);

            var c2 = new DataColumn();
            c2.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c2.ColumnName = "ProfileID";
            table.Columns.Add(c2);

            var c3 = new DataColumn();
            c3.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            c3.ColumnName = "Name";
            table.Columns.Add(c3);

            table.PrimaryKey = pkCols;

            if (includeData)
            {
                var row = table.NewRow();
                // No empty-ID check here: a default FilterID goes into the row as Guid.Empty.
                row["FilterID"] = FilterID;
                row["EnvironmentID"] = EnvironmentID;
                row["ProfileID"] = ProfileID;
                row["Name"] = Name;
                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// The row must have all four columns. Each Guid cell must parse, or Guid.Parse throws
        /// FormatException. Name is taken through ToString, so its cell may hold any type.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            FilterID = Guid.Parse(row["FilterID"].ToString());
            EnvironmentID = Guid.Parse(row["EnvironmentID"].ToString());
            ProfileID = Guid.Parse(row["ProfileID"].ToString());
            Name = row["Name"].ToString();
            return this;
        }

        /// <summary>
        /// Same parsing as FromDataRow, but builds a separate object and leaves the receiver
        /// unchanged.
        /// </summary>
        public EnvironmentFilter FromDataRowToObject(DataRow row)
        {
            var result = new EnvironmentFilter()
            {
                FilterID = Guid.Parse(row["FilterID"].ToString()),
                EnvironmentID = Guid.Parse(row["EnvironmentID"].ToString()),
                ProfileID = Guid.Parse(row["ProfileID"].ToString()),
                Name = row["Name"].ToString()
            };
            return result;
        }

        /// <summary>
        /// Only the first table is read; an empty table gives an empty list.
        /// </summary>
        public object FromDataSet(DataSet dataset)
        {
            List<EnvironmentFilter> response = new List<EnvironmentFilter>();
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

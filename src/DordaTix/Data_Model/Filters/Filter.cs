/*
 * Holds a named filter with three flags and a list of FilterSetting entries, and converts it to
 * and from ADO.NET data. ToDataTable writes only the scalar fields into a "Filters" table keyed on
 * ID; the settings are not written. FromDataSet reverses this for many filters at once. It builds
 * one Filter for each row of the first table, then parses each row of the second table as a
 * FilterSetting and attaches it to the filter whose ID matches the setting's FilterID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using RalroRex;

namespace DordaTix.Data_Model.Filters
{
    public class Filter : IDataTable, IDataSet
    {
        /// <summary>
        /// Settings starts as an empty list, so AddSetting and FromDataSet can append to it
        /// straight away.
        /// </summary>
        public Filter()
        {
            Settings = new List<FilterSetting>();
        }

        [Key]
        public Guid ID { get; set; }
        [MaxLength(200)]
        [MinLength(1)]
        [Editable(true)]
        public string Name { get; set; }
        [MaxLength(500)]
        [MinLength(0)]
        [Editable(true)]
        public string Description { get; set; }
        [Editable(false)]
        public List<FilterSetting> Settings { get; set; }
        public bool IsDefault { get; set; }
        public bool IsInclusive { get; set; }
        public bool IncludeAllCubes { get; set; }

        public void AddSetting(FilterSetting setting)
        {
            Settings.Add(setting);
        }

        public DataTable ToDataTable(bool includeData = true)
        {
            DataTable table = new DataTable();
            table.TableName = "Filters";

            DataColumn[] _keys = new DataColumn[1];
            DataColumn dataColumn;

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.Guid");
            dataColumn.ColumnName = "ID";
            table.Columns.Add(dataColumn);
            _keys[0] = dataColumn;

            dataColumn = new DataColumn();
            // DataColumn.MaxLength is enforced on string columns, so a Name longer than 200
            // characters makes the row assignment throw. The 200 and 500 limits match the
            // MaxLength attributes on the properties.
            dataColumn.MaxLength = 200;
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "Name";
            table.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.MaxLength = 500;
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "Description";
            table.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.Boolean");
            dataColumn.ColumnName = "IsDefault";
            table.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.Boolean");
            dataColumn.ColumnName = "IsInclusive";
            table.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.Boolean");
            dataColumn.ColumnName = "IncludeAllCubes";
            table.Columns.Add(dataColumn);

            table.PrimaryKey = _keys;

            if (includeData)
            {
                DataRow row = table.NewRow();

                // An empty ID is replaced by a new Guid and kept on this object, so a later call
                // writes the same ID rather than a fresh one.
                if (ID == Guid.Empty)
                    ID = Guid.NewGuid();

                row["ID"] = ID;
                row["Name"] = Name;
                row["Description"] = Description;
                row["IsDefault"] = IsDefault;
                row["IsInclusive"] = IsInclusive;
                row["IncludeAllCubes"] = IncludeAllCubes;

                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Only the ID column is required. A missing Name or Description column gives an empty
        /// string, and a missing flag column gives false. A flag column that exists but holds
        /// DBNull yields an empty string, which bool.Parse rejects with FormatException.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            ID = Guid.Parse(row["ID"].ToString());
            Name = row.Table.Columns.Contains("Name") ? row["Name"].ToString() : string.Empty;
            Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty;
            IsDefault = row.Table.Columns.Contains("IsDefault") ? bool.Parse(row["IsDefault"].ToString()) : false;
            IsInclusive = row.Table.Columns.Contains("IsInclusive") ? bool.Parse(row["IsInclusive"].ToString()) : false;
            IncludeAllCubes = row.Table.Columns.Contains("IncludeAllCubes") ? bool.Parse(row["IncludeAllCubes"].ToString()) : false;

            return this;
        }

        /// <summary>
        /// Uses the same column rules as FromDataRow but fills a new Filter and leaves this one
        /// unchanged, so FromDataSet can call it on a single instance for every row.
        /// </summary>
        public Filter FromDataRowToObject(DataRow row)
        {
            Filter filter = new Filter
            {
                ID = Guid.Parse(row["ID"].ToString()),
                Name = row.Table.Columns.Contains("Name") ? row["Name"].ToString() : string.Empty,
                Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty,
                IsDefault = row.Table.Columns.Contains("IsDefault") ? bool.Parse(row["IsDefault"].ToString()) : false,
                IsInclusive = row.Table.Columns.Contains("IsInclusive") ? bool.Parse(row["IsInclusive"].ToString()) : false,
                IncludeAllCubes = row.Table.Columns.Contains("IncludeAllCubes") ? bool.Parse(row["IncludeAllCubes"].ToString()) : false
            };

            return filter;
        }

        /// <summary>
        /// The set needs at least two tables, with filters first and settings second; otherwise the
        /// indexer throws.
        /// </summary>
        public object FromDataSet(DataSet dataset)
        {
            List<Filter> filters = new List<Filter>();
            DataTable filterTable = dataset.Tables[0];
            DataTable settingsTable = dataset.Tables[1];

            foreach (DataRow row in filterTable.Rows)
            {
                dynamic tempFilter = FromDataRowToObject(row);
                filters.Add(tempFilter);
            }

            foreach (DataRow row in settingsTable.Rows)
            {
                // The cast turns the result of FilterSetting's FromDataRow into a FilterSetting so
                // that its FilterID can be matched.
                var filterSetting = (FilterSetting)new FilterSetting().FromDataRow(row);

                // A setting whose FilterID matches no loaded filter is skipped, and when several
                // filters share an ID only the first in table order receives it. Example: filters
                // A and B, with setting rows for A, A and C, gives A two settings and B none, and
                // the C row is dropped.
                var ContainsSetting = filters.Any(x => x.ID.Equals(filterSetting.FilterID));

                if (ContainsSetting)
                {
                    filters.Where(x => x.ID.Equals(filterSetting.FilterID)).ToArray()[0].AddSetting(filterSetting);
                }
            }

            return filters;
        }

        public DataSet ToDataSet(bool IncludeData = true)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Maps a filter setting, made of a setting name, its value and a FilterSettingType, to and from a
 * one-row "FilterSettings" table keyed on ID. On write, the enum Type goes into an Int16 column.
 * On read, Enum.Parse turns the cell text back into the enum, and missing Setting, Value or Type
 * columns fall back to empty strings and FilterSettingType.Object. FromDataRow fills the receiver,
 * while FromDataRowToObject builds a new object for FromDataSet, which reads only the first table.
 * ToDataTable stores a generated ID on the object when ID is empty.
 */
using Integration.Services.Clients;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using RalroRex;

namespace DordaTix.Data_Model.Filters
{
    public class FilterSetting : IDataSet, IDataTable
    {
        [Key]
        public Guid ID { get; set; }
        public Guid FilterID { get; set; }
        [Editable(true)]
        public string Setting { get; set; }
        [Editable(true)]
        public string Value { get; set; }
        /// <summary>
        /// StringEnumConverter makes Newtonsoft.Json write Type as its member name instead of its
        /// number.
        /// </summary>
        [Editable(true)]
        [JsonConverter(typeof(StringEnumConverter))]
        public FilterSettingType Type { get; set; }

        #region Object Mapping function
        /// <summary>
        /// Only ID and FilterID are required and must parse as Guids. The other three columns are
        /// optional, so rows from narrower tables still load.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            ID = System.Guid.Parse(row["ID"].ToString());
            FilterID = System.Guid.Parse(row["FilterID"].ToString());
            Setting = row.Table.Columns.Contains("Setting") ? row["Setting"].ToString() : string.Empty;

            if (row.Table.Columns.Contains("Type"))
            {
                // Enum.Parse accepts a member name or a numeric string. Example: a cell holding 2
                // from the Int16 column gives the enum value 2, even if no member is named for it,
                // while an unknown name throws ArgumentException.
                var filterSettingType = (FilterSettingType)Enum.Parse(typeof(FilterSettingType), row["Type"].ToString());
                Type = filterSettingType;
            }
            else
            {
                // A missing Type column falls back to Object.
                Type = FilterSettingType.Object;
            }

            Value = row.Table.Columns.Contains("Value") ? row["Value"].ToString() : string.Empty;
            return this;
        }

        /// <summary>
        /// Converts every row of the first table through FromDataRowToObject and returns a
        /// List&lt;FilterSetting&gt; as object.
        /// </summary>
        public object FromDataSet(DataSet DataSet)
        {
            List<FilterSetting> response = new List<FilterSetting>();
            var table = DataSet.Tables[0];
            foreach (DataRow row in table.Rows)
            {
                var current = FromDataRowToObject(row);
                response.Add(current);
            }

            return response;
        }

        /// <summary>
        /// Applies the same defaults as FromDataRow to a new instance, so the receiver is not
        /// modified while FromDataSet loops.
        /// </summary>
        public FilterSetting FromDataRowToObject(DataRow row)
        {
            var filterSetting = new FilterSetting
            {
                ID = System.Guid.Parse(row["ID"].ToString()),
                FilterID = System.Guid.Parse(row["FilterID"].ToString()),
                Setting = row.Table.Columns.Contains("Setting") ? row["Setting"].ToString() : string.Empty,
                Value = row.Table.Columns.Contains("Value") ? row["Value"].ToString() : string.Empty
            };
            if (row.Table.Columns.Contains("Type"))
            {
                var filtertype = (FilterSettingType)Enum.Parse(typeof(FilterSettingType), row["Type"].ToString());
                filterSetting.Type = filtertype;
            }
            else
            {
                filterSetting.Type = FilterSettingType.Object;
            }
            return filterSetting;
        }

        public DataSet ToDataSet(bool IncludeData = true)
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Builds the five-column schema on every call; IncludeData false returns it with no rows.
        /// </summary>
        public DataTable ToDataTable(bool IncludeData = true)
        {
            var table = new DataTable();
            table.TableName = "FilterSettings";
            var pkCols = new DataColumn[1];

            var c0 = new DataColumn();
            // Guid, string and Int16 are not Nullable<T>, so each column type resolves to the type
            // named.
            c0.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c0.ColumnName = "ID";
            table.Columns.Add(c0);
            pkCols[0] = c0;

            var c1 = new DataColumn();
            c1.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c1.ColumnName = "FilterID";
            table.Columns.Add(c1);

            var c2 = new DataColumn();
            c2.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            c2.ColumnName = "Setting";
            table.Columns.Add(c2);

            var c3 = new DataColumn();
            c3.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            c3.ColumnName = "Value";
            table.Columns.Add(c3);

            var c4 = new DataColumn();
            // Type is stored numerically, unlike the JSON form above, so FromDataRow receives a
            // number string and parses it back.
            c4.DataType = Nullable.GetUnderlyingType(typeof(Int16)) ?? typeof(Int16);
            c4.ColumnName = "Type";
            table.Columns.Add(c4);

            table.PrimaryKey = pkCols;

            if (IncludeData)
            {
                var row = table.NewRow();
                // The new ID is kept on the object, so a later call or save reuses it.
                if (ID == Guid.Empty)
                    ID = Guid.NewGuid();
                row["ID"] = ID;
                row["FilterID"] = FilterID;
                row["Setting"] = Setting;
                row["Value"] = Value;
                row["Type"] = Type;
                table.Rows.Add(row);
            }

            return table;
        }
    }
}

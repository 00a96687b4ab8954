/*
 * Maps a diagram record, made of two Guids, two flags and a DOT string, to and from a one-row
 * "Diagrams" table keyed on ID. FromDataRow fills the current instance, while FromDataRowToObject
 * builds a new one; FromDataSet calls the latter on the first table only. ApplicationDiagram and
 * ModelDiagram also call FromDataRowToObject on the second table of their data sets. Those tables
 * must therefore carry the ID, FilterID, ExternalMappings and ControlObjects columns read here.
 */
using Integration.Services.Clients;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using RalroRex;

namespace DordaTix.Data_Model.Diagrams
{
    public class Diagram : IDataTable, IDataSet
    {
        [Key]
        public Guid ID { get; set; }
        public Guid FilterID { get; set; }
        public bool ControlObjects { get; set; }
        public bool ExternalMappings { get; set; }
        [Editable(true)]
        public string DOT { get; set; }

        /// <summary>
        /// Five columns: ID and FilterID as Guid, the two flags as bool, and DOT as string. With
        /// includeData false the table has its schema but no rows.
        /// </summary>
        public DataTable ToDataTable(bool includeData = true)
        {
            var table = new DataTable();
            table.TableName = "Diagrams";
            var pkCols = new DataColumn[1];

            var c0 = new DataColumn();
            // Guid, bool and string are not Nullable<T>, so each `??` in this method falls back to
            // the type itself.
            c0.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c0.ColumnName = "ID";
            table.Columns.Add(c0);
            pkCols[0] = c0;

            var c1 = new DataColumn();
            c1.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c1.ColumnName = "FilterID";
            table.Columns.Add(c1);

            var c2 = new DataColumn();
            c2.DataType = Nullable.GetUnderlyingType(typeof(bool)) ?? typeof(bool);
            c2.ColumnName = "ControlObjects";
            table.Columns.Add(c2);

            var c3 = new DataColumn();
            c3.DataType = Nullable.GetUnderlyingType(typeof(bool)) ?? typeof(bool);
            c3.ColumnName = "ExternalMappings";
            table.Columns.Add(c3);

            var c4 = new DataColumn();
            c4.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            c4.ColumnName = "DOT";
            table.Columns.Add(c4);

            table.PrimaryKey = pkCols;

            if (includeData)
            {
                var row = table.NewRow();
                // A missing ID is generated once and stored on the object, so building the table
                // twice yields the same key.
                if (ID == Guid.Empty)
                    ID = Guid.NewGuid();
                row["ID"] = ID;
                row["FilterID"] = FilterID;
                // Cells are set by column name, so this order need not match the order in which
                // the columns were added.
                row["ExternalMappings"] = ExternalMappings;
                row["ControlObjects"] = ControlObjects;
                row["DOT"] = DOT;
                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Guid.Parse throws FormatException on a cell that is not a Guid string, DBNull included.
        /// bool.Parse accepts only "True" or "False" in any letter case, which is what
        /// bool.ToString produces. DOT is the only column allowed to be missing.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            ID = Guid.Parse(row["ID"].ToString());
            FilterID = Guid.Parse(row["FilterID"].ToString());
            ExternalMappings = bool.Parse(row["ExternalMappings"].ToString());
            ControlObjects = bool.Parse(row["ControlObjects"].ToString());
            // Rows from a table without a DOT column still load, with DOT set to an empty string.
            DOT = row.Table.Columns.Contains("DOT") ? row["DOT"].ToString() : string.Empty;
            return this;
        }

        /// <summary>
        /// Same parsing rules as FromDataRow, but fills a new object, so the parent classes can
        /// call it on a throwaway new Diagram().
        /// </summary>
        public Diagram FromDataRowToObject(DataRow row)
        {
            var result = new Diagram()
            {
                ID = Guid.Parse(row["ID"].ToString()),
                FilterID = Guid.Parse(row["FilterID"].ToString()),
                ExternalMappings = bool.Parse(row["ExternalMappings"].ToString()),
                ControlObjects = bool.Parse(row["ControlObjects"].ToString()),
                DOT = row.Table.Columns.Contains("DOT") ? row["DOT"].ToString() : string.Empty
            };
            return result;
        }

        public DataSet ToDataSet(bool IncludeData = true)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Ignores every table after the first and returns a List&lt;Diagram&gt; as object, so
        /// callers must cast.
        /// </summary>
        public object FromDataSet(DataSet dataset)
        {
            List<Diagram> response = new List<Diagram>();
            DataTable table = dataset.Tables[0];
            foreach (DataRow row in table.Rows)
            {
                var current = FromDataRowToObject(row);
                response.Add(current);
            }
            return response;
        }
    }
}

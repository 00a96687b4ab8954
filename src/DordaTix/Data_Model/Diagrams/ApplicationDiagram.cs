/*
 * Maps a record linking a diagram ID to a context ID to and from ADO.NET tables. ToDataTable
 * builds an "ApplicationDiagrams" table keyed on DiagramID, and the two row readers parse the same
 * two Guid columns back. FromDataSet expects the parent rows in the first table and Diagram rows
 * in the second, and attaches each parsed Diagram whose ID equals a parent's DiagramID.
 * ToDataTable can change the object, because it gives an empty DiagramID a fresh value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using RalroRex;

namespace DordaTix.Data_Model.Diagrams
{
    public class ApplicationDiagram : IDataTable, IDataSet
    {
        [Key]
        public Guid DiagramID { get; set; }
        public Guid ContextID { get; set; }

        public Diagram Diagrams { get; set; }

        /// <summary>
        /// Always builds the schema; with includeData false the result has the two columns and the
        /// primary key but no rows.
        /// </summary>
        public DataTable ToDataTable(bool includeData = true)
        {
            var table = new DataTable();
            table.TableName = "ApplicationDiagrams";
            var pkCols = new DataColumn[1];

            var c0 = new DataColumn();
            // Guid is not a Nullable<T>, so GetUnderlyingType returns null and the column type
            // falls back to typeof(Guid).
            c0.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c0.ColumnName = "DiagramID";
            table.Columns.Add(c0);
            pkCols[0] = c0;

            var c1 = new DataColumn();
            c1.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            c1.ColumnName = "ContextID";
            table.Columns.Add(c1);

            table.PrimaryKey = pkCols;

            if (includeData)
            {
                var row = table.NewRow();
                // The new Guid is written back to the property, so later calls reuse it instead of
                // generating another ID.
                if (DiagramID == Guid.Empty)
                    DiagramID = Guid.NewGuid();
                row["DiagramID"] = DiagramID;
                row["ContextID"] = ContextID;
                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// This reads the DiagramID and ContextID columns, matching ToDataTable's layout.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            DiagramID = Guid.Parse(row["DiagramID"].ToString());
            ContextID = Guid.Parse(row["ContextID"].ToString());
            return this;
        }

        /// <summary>
        /// Parses the same columns as FromDataRow into a new instance, leaving the receiver
        /// unchanged; FromDataSet relies on this to build its list.
        /// </summary>
        public ApplicationDiagram FromDataRowToObject(DataRow row)
        {
            var result = new ApplicationDiagram
            {
                DiagramID = Guid.Parse(row["DiagramID"].ToString()),
                ContextID = Guid.Parse(row["ContextID"].ToString())
            };
            return result;
        }
        public DataSet ToDataSet(bool IncludeData = true)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Needs at least two tables in the data set, since it indexes the second table directly.
        /// Example: parent DiagramIDs A and B with diagram rows B and C gives A with null Diagrams,
        /// B with diagram B attached, and C dropped. The result is a List&lt;ApplicationDiagram&gt;
        /// returned as object.
        /// </summary>
        public object FromDataSet(DataSet dataset)
        {
            List<ApplicationDiagram> response = new List<ApplicationDiagram>();
            DataTable parentTable = dataset.Tables[0];
            DataTable diagramTable = dataset.Tables[1];
            ApplicationDiagram current;
            foreach (DataRow row in parentTable.Rows)
            {
                current = FromDataRowToObject(row);
                response.Add(current);
            }
            foreach (DataRow row in diagramTable.Rows)
            {
                Diagram currentDiagram = new Diagram().FromDataRowToObject(row);
                // Each diagram row scans the whole parent list twice, Any then Where. If several
                // diagram rows share an ID, the last one overwrites Diagrams, and only the first
                // parent with that DiagramID receives it.
                if (response.Any(x => x.DiagramID.Equals(currentDiagram.ID)))
                {
                    response.Where(x => x.DiagramID.Equals(currentDiagram.ID)).ToArray()[0].Diagrams = currentDiagram;
                }
            }

            return response;
        }
    }
}

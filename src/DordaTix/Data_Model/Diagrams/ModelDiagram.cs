/*
 * Maps a record linking a diagram ID to a context ID to and from a one-row "ModelDiagrams" table
 * keyed on DiagramID. FromDataRowToObject reads the DiagramID and ContextID columns into a new
 * instance. FromDataSet expects parent rows in the first table and Diagram rows in the second, and
 * attaches a parsed Diagram wherever its ID equals a parent's DiagramID. ToDataTable changes the
 * object when DiagramID is empty, by storing a new Guid in it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using RalroRex;

namespace DordaTix.Data_Model.Diagrams
{
    public class ModelDiagram : IDataTable, IDataSet
    {
        [Key]
        public Guid DiagramID { get; set; }
        public Guid ContextID { get; set; }

        public Diagram Diagrams { get; set; }

        /// <summary>
        /// Builds the two Guid columns and the key every time; includeData only decides whether a
        /// row is added.
        /// </summary>
        public DataTable ToDataTable(bool includeData = true)
        {
            var table = new DataTable();
            table.TableName = "ModelDiagrams";
            var pkCols = new DataColumn[1];

            var c0 = new DataColumn();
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
                // The generated ID stays on the object, so repeated calls produce the same key.
                if (DiagramID == Guid.Empty)
                    DiagramID = Guid.NewGuid();
                row["DiagramID"] = DiagramID;
                row["ContextID"] = ContextID;
                table.Rows.Add(row);
            }

            return table;
        }
        public object FromDataRow(DataRow row)
        {
            DiagramID = Guid.Parse(row["ID"].ToString());
            ContextID = Guid.Parse(row["FilterID"].ToString());
            return this;
        }

        /// <summary>
        /// Creates a new instance instead of filling the receiver, which lets FromDataSet collect
        /// independent objects.
        /// </summary>
        public ModelDiagram FromDataRowToObject(DataRow row)
        {
            var result = new ModelDiagram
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
        /// Fails unless the data set has a second table. Example: parents P1 and P2 with one
        /// diagram row whose ID equals P2's DiagramID gives P1 with null Diagrams and P2 with that
        /// diagram.
        /// </summary>
        public object FromDataSet(DataSet dataset)
        {
            List<ModelDiagram> response = new List<ModelDiagram>();
            DataTable parentTable = dataset.Tables[0];
            DataTable diagramTable = dataset.Tables[1];
            ModelDiagram current;
            foreach (DataRow row in parentTable.Rows)
            {
                current = FromDataRowToObject(row);
                response.Add(current);
            }
            foreach (DataRow row in diagramTable.Rows)
            {
                Diagram currentDiagram = new Diagram().FromDataRowToObject(row);
                // Unmatched diagram rows are skipped. A later row with the same ID replaces an
                // earlier one, and only the first matching parent is updated.
                if (response.Any(x => x.DiagramID.Equals(currentDiagram.ID)))
                {
                    response.Where(x => x.DiagramID.Equals(currentDiagram.ID)).ToArray()[0].Diagrams = currentDiagram;
                }
            }

            return response;
        }
    }
}

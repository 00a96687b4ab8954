/*
 * Links a diagram to an environment and converts that link to and from ADO.NET data tables.
 * ToDataTable builds a two-column Guid table keyed on DiagramID, optionally with one row for this
 * instance. FromDataSet rebuilds a list of links from a data set whose first table holds link rows
 * and whose second holds diagram rows, attaching each diagram to its matching link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using RalroRex;

namespace DordaTix.Data_Model.Diagrams
{
    public class EnvironmentDiagram : IDataTable, IDataSet
    {
        [Key]
        public Guid DiagramID { get; set; }

        public Guid EnvironmentID { get; set; }

        //Custom properties
        public Diagram Diagrams { get; set; }
        public DataTable ToDataTable(bool includeData = true)
        {
            var toReturn = new DataTable();
            toReturn.TableName = "EnvironmentDiagrams";
            var keys = new DataColumn[1];
            var id = new DataColumn();
            // Guid is not a nullable type, so GetUnderlyingType returns null and the column type
            // falls back to Guid.
            id.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            id.ColumnName = "DiagramID";
            toReturn.Columns.Add(id);
            keys[0] = id;

            var envId = new DataColumn();
            envId.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            envId.ColumnName = "EnvironmentID";
            toReturn.Columns.Add(envId);
            toReturn.PrimaryKey = keys;

            if (includeData)
            {
                var row = toReturn.NewRow();
                // An empty id is replaced with a new one on this instance before the row is
                // written, so calling this can change DiagramID.
                if (DiagramID == Guid.Empty)
                    DiagramID = Guid.NewGuid();
                row["DiagramID"] = DiagramID;
                row["EnvironmentID"] = EnvironmentID;
                toReturn.Rows.Add(row);
            }
            return toReturn;
        }

        public object FromDataRow(DataRow row)
        {
            // Reads the diagram id from a column named ID, and Guid.Parse throws if either value
            // is not a valid Guid.
            DiagramID = Guid.Parse(row["ID"].ToString());
            EnvironmentID = Guid.Parse(row["EnvironmentID"].ToString());
            return this;
        }
        public EnvironmentDiagram FromDataRowToObject(DataRow row)
        {
            var envDiagram = new EnvironmentDiagram()
            {
                DiagramID = Guid.Parse(row["DiagramID"].ToString()),
                EnvironmentID = Guid.Parse(row["EnvironmentID"].ToString())
            };
            return envDiagram;
        }

        public DataSet ToDataSet(bool IncludeData = true)
        {
            throw new NotImplementedException();
        }

        public object FromDataSet(DataSet dataset)
        {
            var obj = new List<EnvironmentDiagram>();

            var diagrams = dataset.Tables[0];
            var rows = dataset.Tables[1];

            foreach (DataRow row in diagrams.Rows)
            {
                var environmentDiagram = FromDataRowToObject(row);

                obj.Add(environmentDiagram);
            }

            foreach (DataRow row in rows.Rows)
            {
                var currentDiagram = new Diagram().FromDataRowToObject(row);

                // Diagram rows with no matching link are skipped, and when several links share the
                // id only the first one receives the diagram.
                if (obj.Any(x => x.DiagramID.Equals(currentDiagram.ID)))
                {
                    obj.Where(x => x.DiagramID.Equals(currentDiagram.ID)).ToArray()[0].Diagrams = currentDiagram;
                }
            }

            return obj;
        }
    }
}

/*
 * Holds one environment record with its list of connections and converts it to and from ADO.NET
 * tables. ToDataSet writes the environment as a one-row "Environments" table in Tables[0] and puts
 * the tables produced by each Connection into Tables[1]. FromDataSet reads that same layout back
 * by index. It builds a new TM1Environment for each environment row and attaches the connections
 * whose EnvironmentID_FK equals that environment's ID. ToDataTable may assign a new ID as a side
 * effect. FromDataRow fills this instance, while FromDataRowToObject fills a new one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Fenletia.Connections;

namespace TM1 {

    public class TM1Environment : RalroRex.IDataTable, RalroRex.IDataSet
    {
        /// <summary>
        /// Connections starts as an empty list, so AddConnection and ToDataSet can run without a
        /// null check. FromDataRow does not touch it.
        /// </summary>
        public TM1Environment()
        {
            Connections = new List<Connection>();
        }

        [Key]
        public System.Guid ID { get; set; }

        /// <summary>
        /// In the code shown, these attributes are metadata only. Length limits are enforced
        /// through DataColumn.MaxLength instead (200 for Name, 500 for Description), which throws
        /// on longer values.
        /// </summary>
        [MaxLength(200), MinLength(1)]
        public string Name { get; set; }

        [MaxLength(500), MinLength(0)]
        public string Description { get; set; }

        public string DiagramConfiguration { get; set; }

        [Editable(false)]
        private Environments.Diagrams.EcosystemDiagramConfiguration EcosystemDiagramConfiguration { get; set; }

        [Editable(false)]
        public Nullable<DateTime> CreateDate { get; set; }

        [Editable(false)]
        public List<Connection> Connections { get; set; }

        public void AddConnection(Connection connection)
        {
            Connections.Add(connection);
        }

        private System.Data.DataSet _getEnvironment()
        {
            DataSet envData = new DataSet();

            return envData;
        }

        /// <summary>
        /// The two tables FromDataSet reads: this environment in Tables[0] and its connections in
        /// Tables[1].
        /// </summary>
        public DataSet ToDataSet(bool IncludeData = true)
        {
            // Tables are added in a fixed order because FromDataSet reads them by index, not by
            // name.
            DataSet envData = _getEnvironment();
            envData.Tables.Add(ToDataTable(IncludeData));
            // The connection table starts as Connection's empty schema, so Tables[1] exists even
            // when IncludeData is false or the list is empty. Each connection's own table is then
            // merged into it.
            DataTable connectionsDataTable = new Connection().ToDataTable(false);
            if (IncludeData)
                foreach (Connection connection in Connections)
                    connectionsDataTable.Merge(connection.ToDataTable());
            envData.Tables.Add(connectionsDataTable);
            return envData;
        }


        public DataTable ToDataTable(bool includeData=true)
        {
            DataTable environmentsDataTable = new DataTable();
            environmentsDataTable.TableName = "Environments";
            // ID is made the primary key, so the table rejects a second row with the same ID.
            DataColumn[] PrimaryKeyColumns= new DataColumn[1];

            System.Data.DataColumn idColumn = new DataColumn();
            idColumn.DataType = System.Type.GetType("System.Guid", true);
            idColumn.ColumnName = "ID";
            environmentsDataTable.Columns.Add(idColumn);
            PrimaryKeyColumns[0]=idColumn;

            System.Data.DataColumn nameColumn = new DataColumn();
            nameColumn.MaxLength = 200;
            nameColumn.DataType = System.Type.GetType("System.String");
            nameColumn.ColumnName = "Name";
            environmentsDataTable.Columns.Add(nameColumn);

            System.Data.DataColumn descriptionColumn = new DataColumn();
            descriptionColumn.MaxLength = 500;
            descriptionColumn.DataType = System.Type.GetType("System.String");
            descriptionColumn.ColumnName = "Description";
            environmentsDataTable.Columns.Add(descriptionColumn);

            System.Data.DataColumn decConfColumn = new DataColumn();
            decConfColumn.DataType = System.Type.GetType("System.String");
            decConfColumn.ColumnName = "DiagramConfiguration";
            environmentsDataTable.Columns.Add(decConfColumn);

            System.Data.DataColumn createDateColumn = new DataColumn();
            createDateColumn.DataType = System.Type.GetType("System.DateTime");
            createDateColumn.ColumnName = "CreateDate";
            environmentsDataTable.Columns.Add(createDateColumn);

            environmentsDataTable.PrimaryKey = PrimaryKeyColumns;

            if (includeData==true)
            {
                System.Data.DataRow thisRow;
                thisRow = environmentsDataTable.NewRow();

                // new Guid() is Guid.Empty. An unset ID gets a fresh random GUID, which is written
                // back to this, so repeated calls reuse it.
                if (this.ID == new Guid())
                    this.ID = Guid.NewGuid();

                thisRow["ID"] = this.ID;
                thisRow["Name"] = this.Name;
                thisRow["Description"] = this.Description;
                // The row gets this.CreateDate when it is set, and otherwise the current UTC time.
                // When it is unset, each call stamps a fresh creation time.
                thisRow["CreateDate"] = this.CreateDate ?? DateTime.UtcNow;
                thisRow["DiagramConfiguration"] = this.DiagramConfiguration;

                environmentsDataTable.Rows.Add(thisRow);
            }
            return environmentsDataTable;
        }

        public object FromDataRow(DataRow row)
        {
            this.ID = new Guid(row["ID"].ToString());
            this.Name = row.Table.Columns.Contains("Name") ? row["Name"].ToString() : string.Empty;
            this.Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty;
            this.DiagramConfiguration= row.Table.Columns.Contains("DiagramConfiguration") ? row["DiagramConfiguration"].ToString() : string.Empty;
            // CreateDate goes through ToString and DateTime.Parse with the current culture, so
            // fractional seconds are dropped, and a DBNull cell (empty string) throws
            // FormatException. SpecifyKind only labels the result as UTC without shifting it.
            this.CreateDate = DateTime.SpecifyKind(DateTime.Parse(row["CreateDate"].ToString()), DateTimeKind.Utc);
            return this;
        }

        /// <summary>
        /// Uses the same mapping as FromDataRow but fills a new instance, leaving this unchanged.
        /// The new environment's Connections list starts empty from the constructor.
        /// </summary>
        public TM1Environment FromDataRowToObject(DataRow row)
        {
            TM1Environment returnEnv = new TM1Environment();
            returnEnv.ID = new Guid(row["ID"].ToString());
            returnEnv.Name = row.Table.Columns.Contains("Name") ? row["Name"].ToString() : string.Empty;
            returnEnv.Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty;
            returnEnv.DiagramConfiguration = row.Table.Columns.Contains("DiagramConfiguration") ? row["DiagramConfiguration"].ToString() : string.Empty;
            returnEnv.CreateDate = DateTime.SpecifyKind(DateTime.Parse(row["CreateDate"].ToString()), DateTimeKind.Utc);
            return returnEnv;
        }

        public object FromDataSet(DataSet dataset)
        {

            // The result is a List<object> of new TM1Environment instances; this instance's own
            // properties are not changed.
            List<object> environmentList = new List<object>();
            List<Connection> connectionsList = new List<Connection>();

            DataTable environmentsDataTable = dataset.Tables[0];
            string connectionString = new Connection().ToDataTable(false).TableName;
            DataTable connectionsDataTable = dataset.Tables[1];
            Connection newConnection;
            if (connectionsDataTable != null)
            {
                foreach (DataRow thisConnectionRow in connectionsDataTable.Rows)
                {
                    newConnection =(Connection)new Connection().FromDataRow(thisConnectionRow);
                    connectionsList.Add(newConnection);
                }
            }

            foreach (DataRow thisEnvironmentRow in environmentsDataTable.Rows)
            {
                object currentEnv = this.FromDataRowToObject(thisEnvironmentRow);
                // Example: with environment rows A and B, and connections c1 and c2 for A and c3
                // for some other ID, A gets [c1, c2], B gets an empty list, and c3 is attached to
                // nothing.
                var justThisEnvironmentConnections = connectionsList.Where(x => x.EnvironmentID_FK.Equals(((dynamic)currentEnv).ID)).ToList<Connection>();
                List<Connection> newEnvironmentConnectionslist = justThisEnvironmentConnections.ToList<Connection>();
                ((dynamic)currentEnv).Connections = newEnvironmentConnectionslist;
                environmentList.Add(currentEnv);
            }
            return environmentList;
        }
    }

}

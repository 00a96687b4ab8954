using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RalroRex;

namespace TM1.Environments.Diagrams
{
    /// <summary>
    /// Display settings for an ecosystem diagram, with per-connection settings found by ID.
    /// </summary>
    public class EcosystemDiagramConfiguration
    {

        /// <summary>
        /// ID lookup kept in step with DiagramConnections by AddConnection and RemoveConnection.
        /// </summary>
        private Dictionary<Guid,DiagramConnection> _diagramconnections;
        /// <summary>
        /// Determines whether manual mapping has been enabled on the diagram
        /// </summary>
        public bool ManualMappingEnabled { get; set; }
        /// <summary>
        /// Determines whether automated mapping has been enabled on the diagram
        /// </summary>
        public bool AutomatedMappingEnabled { get; set; }

        public bool ExternalFlowsEnabled { get; set; }

        /// <summary>
        /// Determines the background color of the diagram (by default it is white)
        /// </summary>
        public String BackgroundColor { get; set; }

        public List<DiagramConnection> DiagramConnections { get; set; }

        public DiagramConnection GetConnectionConfigByID(Guid Connection)
        {
            // Rebuilds the lookup when the list holds connections it lacks, as after
            // deserializing; of an ID listed twice (AddConnection again) the last entry wins.
            if (DiagramConnections.Any(g => !_diagramconnections.ContainsKey(g.ConnectionID))) _diagramconnections = DiagramConnections.GroupBy(g => g.ConnectionID).ToDictionary(g => g.Key, g => g.Last());
            if (_diagramconnections.ContainsKey(Connection))
                return _diagramconnections[Connection];
            else
                return null;
        }

        public EcosystemDiagramConfiguration()
        {
            _diagramconnections = new Dictionary<Guid, DiagramConnection>();
            DiagramConnections = new List<DiagramConnection>();
        }

        public void AddConnection(Guid ConnectionID, Boolean Enabled = true, Boolean Collapsed = true,String BackgroundColor = "white")
        {
            DiagramConnection connection = new DiagramConnection()
            {
                ConnectionID = ConnectionID,
                Enabled = Enabled,
                Collapsed = Collapsed,
                BackgroundColor = BackgroundColor
            };
            // Indexing replaces an earlier entry, but the list still gains a second connection
            // with the same ID.
            _diagramconnections[ConnectionID] = connection;
            DiagramConnections.Add(connection);
        }

        public void RemoveConnection(Guid ConnectionID)
        {
            _diagramconnections.Remove(ConnectionID);
            DiagramConnections = DiagramConnections.Where(x => x.ConnectionID != ConnectionID).ToList();
        }
    }

    public class DiagramConnection
    {
        public Guid ConnectionID { get; set; }
        public Boolean Enabled { get; set; }
        public Boolean Collapsed { get; set; }
        public String BackgroundColor { get; set; }
    }
}

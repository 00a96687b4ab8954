/*
 * Merges per-model application diagrams and environment mappings into one ecosystem diagram held
 * in Diagram. AddApplicationDiagram runs once per model and either stores a full
 * ApplicationDiagram keyed by model ID or adds a single model node straight into Diagram.
 * AddEnvironmentMappingsByApp stores the filtered mappings. Configuration must be set before both
 * AddEnvironmentMappingsByApp and CalculateDiagram. CalculateDiagram then copies each stored
 * diagram's nodes and flows into Diagram inside one cluster per diagram, and draws a summary flow
 * for each mapping between the resolved endpoint nodes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using RalroRex;
using RalroRex.Diagrams;
using DordaTix.Graphics;
using RalroRex.Extensions;
using TM1.Applications;
using TM1.Applications.Graphics;

namespace TM1.Environments.Diagrams
{
    /// <summary>
    /// Builds a diagram of the connected models, their applications and the mappings between them
    /// </summary>
    public class EcosystemDiagram
    {
        #region Variables
        private struct Mapping
        {
            public EnvironmentMapping MappingLink;
            public DiagramNode SourceNode;
            public DiagramNode TargetNode;
        }

        private bool _externalDatasources = true;
        private bool _contextLineVisible = true;
        /// <summary>
        /// Matching is by exact runtime type, so subclasses of these two data sources are not
        /// excluded.
        /// </summary>
        private IList<Type> _excludedDatasources = new List<Type> { typeof(SubsetDataSource), typeof(ViewDataSource) };


        /// <summary>
        /// Output graph; AddApplicationDiagram may already add collapsed or disabled model nodes
        /// here before CalculateDiagram fills in the rest.
        /// </summary>
        public TM1Diagram Diagram = new TM1Diagram();
        #endregion
        #region Properties

        public EcosystemDiagram()
        {
            ApplicationDiagrams = new ConcurrentDictionary<Guid, ApplicationDiagram>();
        }

        public string Name { get; set; }
        public bool IncludeExternalDataSources
        {
            get { return _externalDatasources; }
            set { _externalDatasources = value; }
        }

        public bool ContextLineVisible
        {
            get { return _contextLineVisible; }
            set { _contextLineVisible = value; }
        }

        public EcosystemDiagramConfiguration Configuration { get; set; }

        public ConcurrentDictionary<Guid, ApplicationDiagram> ApplicationDiagrams { get; set; }

        public IList<EnvironmentByAppMapping> EnvironmentMappingsByApp { get; set; }

        /// <summary>
        /// Produces one of four results. Enabled, expanded models with at least one
        /// IncludeInDiagrams application get a full application diagram, which replaces any earlier
        /// one for the same model ID. Enabled, collapsed models get one Model-styled node. Enabled
        /// models without such applications get one ModelDisabled node. Disabled connections add
        /// nothing.
        /// </summary>
        public void AddApplicationDiagram(Model model, DiagramConnection conf, string ConnectionName = "")
        {
            var appCount = model.Applications.Where(x => x.IncludeInDiagrams).Count();
            
            if (appCount > 0)
            {
                if (!conf.Collapsed && conf.Enabled)
                {
                    ApplicationDiagrams[model.ID] = model.BuildApplicationDiagram(true, true, ConnectionName);
                }
                else
                {
                    if (conf.Enabled)
                    {
                        // The node's ID is the connection ID, which is the key CalculateDiagram
                        // uses to find collapsed mapping endpoints.
                        Diagram.AddNode(
                            new DiagramNode(
                                new Application
                                {
                                    ID = model.ConnectionID,
                                    Name = String.IsNullOrWhiteSpace(ConnectionName) ? model.Name : ConnectionName,
                                    ContextID = model.ID,
                                    Context = model
                                })
                            {
                                LinkEnabled = true,
                                LinkHRef = "\", URL=\"qdlink/" + model.ContextID.ToString() + "/tm1.model",
                                NodeStyle = Diagram.TM1Styles.Model
                            });
                    }
                }
            }
            else
            {
                if (conf.Enabled)
                {
                    Diagram.AddNode(
                            new DiagramNode(
                                new Application
                                {
                                    ID = model.ConnectionID,
                                    Name = String.IsNullOrWhiteSpace(ConnectionName) ? model.Name : ConnectionName,
                                    ContextID = model.ID,
                                    Context = model
                                })
                            {
                                LinkEnabled = true,
                                LinkHRef = "\", URL=\"qdlink/" + model.ContextID.ToString() + "/tm1.model",
                                NodeStyle = Diagram.TM1Styles.ModelDisabled
                            });
                }
            }
        }

        #endregion
        /// <summary>
        /// Null or empty input yields an empty list, so the joins in CalculateDiagram always have a
        /// list to read. Unless automated mapping is enabled, mappings whose type equals the
        /// Automatic name, compared case-insensitively, are dropped.
        /// </summary>
        public void AddEnvironmentMappingsByApp(IEnumerable<EnvironmentByAppMapping> mappingLinks)
        {
            if (mappingLinks != null && mappingLinks.Count() > 0)
            {
                if (this.Configuration.AutomatedMappingEnabled)
                {
                    EnvironmentMappingsByApp = mappingLinks.ToList();
                }
                else
                {
                    EnvironmentMappingsByApp = mappingLinks.Where(m => !m.MappingType.Equals(MappingTypes.Automatic.ToString(), StringComparison.InvariantCultureIgnoreCase)).ToList();
                }
            }
            else
                EnvironmentMappingsByApp = new List<EnvironmentByAppMapping>();
        }

        public void CalculateDiagram()
        {
            Diagram.Name = $"Ecosystem diagram {this.Name}";

            Diagram.DoubleArrowFlows = true;
            //General styles
            Diagram.DiagramStyle =
                new ElementStyle { DelimiterCharacter = ';' }
                .FromString("rankdir=LR;remincross=true;compound=true");
                
            Diagram.SetStyle(Diagram.TM1Styles.Application, typeof(Application));
            Diagram.SetStyle(Diagram.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));
            Diagram.SetStyle(Diagram.TM1Styles.OdbcDataSource, typeof(OdbcDataSource));
            Diagram.SetStyle(Diagram.TM1Styles.OtherDataSource, typeof(OtherDataSource));
            Diagram.SetStyle(Diagram.TM1Styles.TextDataSource, typeof(TextDataSource));

            // Both joins are inner joins, so a mapping is dropped when either its source or its
            // target connection has no DiagramConnections entry. A connection ID listed twice
            // multiplies the mapping. Each result carries the enabled and collapsed flags of both
            // ends.
            var combinedConfigToMappings =
                this.EnvironmentMappingsByApp.Join(
                    this.Configuration.DiagramConnections,
                    m => m.sConnectionID,
                    sC => sC.ConnectionID,
                    (m, sC) => new { m, sC })
                .Join(
                    this.Configuration.DiagramConnections,
                    c => c.m.tConnectionID,
                    tC => tC.ConnectionID, (c, tC) => new { c.m, sEnabled = c.sC.Enabled, sCollapsed = c.sC.Collapsed, tEnabled = tC.Enabled, tCollapsed = tC.Collapsed });


            foreach (var appDiagram in ApplicationDiagrams.Values)
            {
                // Spaces become underscores in the cluster name, while the label keeps the
                // original name; for example "Sales Model" gives the name Sales_Model.
                var cluster = new NodeCluster(appDiagram.Name.Replace(" ", "_"))
                {
                    NodeStyle =
                        new ElementStyle { DelimiterCharacter = ';' }
                        .FromString($"color=\"grey\";style=\"dashed\";fontname=\"verdana\";label=\"{appDiagram.Name}\"")
                };
                Diagram.AddCluster(cluster);
                
                foreach (var Flow in appDiagram.Diagram.Flows)
                {
                    // Flows touching a process data source are skipped entirely while external
                    // flows are disabled. Other flows are skipped if either end has an excluded
                    // type.
                    if ((Flow.SourceNode.Node is IProcessDataSource || Flow.TargetNode.Node is IProcessDataSource) && !Configuration.ExternalFlowsEnabled)
                        //do nothing
                        continue;
                    if (!_excludedDatasources.Any(exl => exl == Flow.SourceNode.Node.GetType() || exl == Flow.TargetNode.Node.GetType()))
                        Diagram.Flows.Add(Flow);
                }

                foreach (var Node in appDiagram.Diagram.Nodes)
                {
                    // Process data source nodes go only into Diagram, never into the cluster, and
                    // only when external flows are enabled and their type is not excluded. All
                    // other nodes are added to both Diagram and the cluster.
                    if (Node.Node is IProcessDataSource)
                    {
                        if (this.Configuration.ExternalFlowsEnabled)
                        {
                            if (!_excludedDatasources.Any(exl => exl == Node.Node.GetType()))
                                Diagram.AddNode(Node);
                        }
                        continue;
                    }

                    Diagram.AddNode(Node);
                    cluster.AddNode(Node);
                }
            }

            foreach (var effectiveMappingLink in combinedConfigToMappings)
            {
                // A collapsed side, or one without an application ID, resolves to the
                // connection-level node; otherwise the application node is looked up by its ID.
                var sourceNode = Diagram.GetNode(
                    effectiveMappingLink.sCollapsed || effectiveMappingLink.m.sAppID == null ? effectiveMappingLink.m.sConnectionID : effectiveMappingLink.m.sAppID.Value);
                var targetNode = Diagram.GetNode(
                    effectiveMappingLink.tCollapsed || effectiveMappingLink.m.tAppID == null ? effectiveMappingLink.m.tConnectionID : effectiveMappingLink.m.tAppID.Value);
                
                var clusterName = "";

                // For an expanded, enabled source without an application ID whose model has an
                // application diagram, an invisible GhostNode is placed in the cluster named after
                // the connection. It is added only to that cluster, not through Diagram.AddNode,
                // and clusterName remembers that cluster for lhead.
                if (!effectiveMappingLink.sCollapsed && effectiveMappingLink.sEnabled && effectiveMappingLink.m.sAppID == null)
                {
                    if (ApplicationDiagrams.ContainsKey(effectiveMappingLink.m.sContextID))
                    {
                        sourceNode = new DiagramNode(
                            new Cube
                            {
                                ID = effectiveMappingLink.m.sProcessID,
                                Name = "GhostNode",
                                ContextID = effectiveMappingLink.m.sContextID
                            })
                            {
                                NodeStyle = new ElementStyle().FromString("style=invis,shape = point, width = 0")
                            };
                        var cluster = Diagram.GetClusterByName(effectiveMappingLink.m.sConnectionName);
                        cluster.AddNode(sourceNode);
                        clusterName = cluster.Name;
                    }
                }
                else if (effectiveMappingLink.sCollapsed || ApplicationDiagrams.Count() == 0)
                {
                    sourceNode = Diagram.GetNode(effectiveMappingLink.m.sConnectionID);
                }
                // Mirrors the source handling. If both ends become ghosts, clusterName ends up
                // holding the target's cluster.
                if (!effectiveMappingLink.tCollapsed && effectiveMappingLink.tEnabled && effectiveMappingLink.m.tAppID == null)
                {
                    if (ApplicationDiagrams.ContainsKey(effectiveMappingLink.m.tContextID))
                    {
                        targetNode = new DiagramNode(
                            new Cube
                            {
                                ID = effectiveMappingLink.m.tProcessID,
                                Name = "GhostNode",
                                ContextID = effectiveMappingLink.m.tContextID
                            })
                            {
                                NodeStyle = new ElementStyle().FromString("style = invis, shape = point, width = 0 ")
                            };
                        var cluster = Diagram.GetClusterByName(effectiveMappingLink.m.tConnectionName);
                        cluster.AddNode(targetNode);
                        clusterName = cluster.Name;
                    }
                }
                else if (effectiveMappingLink.tCollapsed ||  ApplicationDiagrams.Count() == 0)
                {
                    targetNode = Diagram.GetNode(effectiveMappingLink.m.tConnectionID);
                }
                // Mappings whose endpoints cannot be resolved draw nothing.
                if (sourceNode != null && targetNode != null)
                {
                    // A ghost endpoint adds lhead=cluster_<name> to the mapping-type style, so the
                    // arrow ends at the cluster border instead of at the invisible point.
                    var style = (sourceNode.Node.Name == "GhostNode" || targetNode.Node.Name == "GhostNode")
                        ? Diagram.ExternalMappingTypeStyle(effectiveMappingLink.m.MappingType).AddStyle("lhead=cluster_" + clusterName)
                        : Diagram.ExternalMappingTypeStyle(effectiveMappingLink.m.MappingType);

                    // Without a target data source the mapping is one direct flow. With one that
                    // exists in Diagram, the flow is split into source to data source and data
                    // source to target. If the data source node is not found, it falls back to one
                    // direct flow.
                    if (!effectiveMappingLink.m.tDataSourceID.HasValue)
                    {
                        Diagram.AddFlow(sourceNode, targetNode, null, style, "SummaryFlow");
                    }
                    else
                    {
                        var dataSourceNode = Diagram.GetNode(effectiveMappingLink.m.tDataSourceID.Value);
                        if (dataSourceNode != null)
                        {
                            Diagram.AddFlow(sourceNode, dataSourceNode, null, style, "SummaryFlow");
                            Diagram.AddFlow(dataSourceNode, targetNode, null, style, "SummaryFlow");
                        }
                        else
                        {
                            Diagram.AddFlow(sourceNode, targetNode, null, style, "SummaryFlow");
                        }
                    }
                }
            }    
        }
    }
}

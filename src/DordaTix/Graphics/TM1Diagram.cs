using System.Collections.Generic;
using System.Linq;
using TM1;
using RalroRex.Diagrams;
using RalroRex;

namespace DordaTix.Graphics
{
    /// <summary>
    /// Diagram for planning-cube models; control objects are those whose name starts with '}', and
    /// can be hidden from nodes and flows.
    /// </summary>
    public class TM1Diagram : Diagram
    {
        public TM1Diagram() : base("")
        {
            //Needed to restrict the subsets of data that is passed from the application for rendering
            this.ControlObjectsON = true;
        }

        public bool ControlObjectsON { get; set; }

        /// <summary>
        /// Builds a new Styles on every read, so each style lookup returns fresh ElementStyle
        /// instances that can be changed without touching others.
        /// </summary>
        public Styles TM1Styles
        {
            get
            {
                return new Styles();
            }
        }

        /// <summary>
        /// Override the DOT generation for TM1
        /// </summary>
        /// <returns></returns>
        public new string ToDot()
        {
            // As in ApplyFilters, a flow is dropped if either end is a control object, so no flow
            // points at a node that is hidden.
            if (!ControlObjectsON)
            {
                // Every node is cast to xTransport, so a node of another type throws
                // InvalidCastException here.
                this.Nodes = Nodes.Where(p => !((xTransport)p.Node).Name.StartsWith("}"));
                this.Flows = this.Flows.Where(y => !((xTransport)y.SourceNode.Node).Name.StartsWith("}") && !((xTransport)y.TargetNode.Node).Name.StartsWith("}")).ToList();
            }

            // Declared with 'new', so this filtering runs only when the call is made through a
            // TM1Diagram reference, not through a Diagram reference.
            return base.ToDot();
        }

        /// <summary>
        /// Flows are filtered before nodes, so each flow is tested while its ends are still in the
        /// node set.
        /// </summary>
        public void ApplyFilters()
        {
            if (!ControlObjectsON)
            {
                //Control objects start with a '}', so remove the flows that touch a control object
                this.Flows = this.Flows.Where(y => !((xTransport)y.SourceNode.Node).Name.StartsWith("}") && !((xTransport)y.TargetNode.Node).Name.StartsWith("}")).ToList();

                //Remove the control objects themselves, to show no control objects in the diagrams
                this.Nodes = Nodes.Where(p => !((xTransport)p.Node).Name.StartsWith("}"));
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive "Automatic" gives the solid style; any other value, null
        /// included, gives the dashed manual style.
        /// </summary>
        public ElementStyle ExternalMappingTypeStyle(string mappingtype)
        {
            if (mappingtype == "Automatic")
                return TM1Styles.CrossServerAutomatedFlow;
            else
                return TM1Styles.CrossServerManualFlow;
        }

        /// <summary>
        /// For each cross-server mapping, draws a connector node for the other server's model and
        /// links it to the local data source or text file.
        /// </summary>
        public void AddExternalMappingToDiagram(IList<EnvironmentByAppMapping> ExternalMappings)
        {
            foreach (var externalMapping in ExternalMappings)
            {
                // Reset per mapping, so one mapping's nodes are never carried into the next.
                DiagramNode SourceNode = null, TargetNode = null, ConnectorNode = null;

                //Get Source for manual mapping is persistance processID != Null
                if (externalMapping.MappingType == MappingTypes.Manual.ToString())
                {
                    // SourceNode and TargetNode are always null at this point, so only the process
                    // ID decides these lookups.
                    if (SourceNode == null && externalMapping.sProcessID != null)
                        SourceNode = GetNode(externalMapping.sProcessID);

                    if (TargetNode == null && externalMapping.tProcessID != null)
                        TargetNode = GetNode(externalMapping.tProcessID);
                }
                else
                {
                    // Get the Source
                    if (externalMapping.sDataSourceID != null)
                        SourceNode = GetNode(externalMapping.sDataSourceID.Value);

                    if (externalMapping.tDataSourceID != null)
                        TargetNode = GetNode(externalMapping.tDataSourceID.Value);

                    // Data source IDs come first; the cube ID is used only when no data source
                    // node was found.
                    if (SourceNode == null && externalMapping.sCubeID != null)
                        SourceNode = GetNode(externalMapping.sCubeID.Value);

                    if (TargetNode == null && externalMapping.tCubeID != null)
                        TargetNode = GetNode(externalMapping.tCubeID.Value);
                }

                //Source Check - If we know the source but not the target, the connection node has to be added in the target space
                if (SourceNode != null)
                {
                    // Only data-source or text-file ends get a connector; cube and process ends
                    // found above draw nothing.
                    if ((SourceNode.Node is IProcessDataSource) || (SourceNode.Node is TextFile))
                    {
                        // A connector already in the diagram is reused, so many mappings to one
                        // server share one node.
                        ConnectorNode = GetNode(externalMapping.tConnectionID);

                        if (ConnectorNode == null)
                        {
                            TM1.Application connectionNode = new TM1.Application();
                            connectionNode.ID = externalMapping.tConnectionID;
                            connectionNode.Name = externalMapping.tConnectionName;
                            connectionNode.ContextID = externalMapping.tConnectionID;

                            // The link text begins by closing the href quote and opening a URL
                            // attribute, so it depends on how the base diagram wraps LinkHRef in
                            // quotes.
                            ConnectorNode = new DiagramNode(connectionNode) { LinkEnabled = true, LinkHRef = @""", URL=""qdlink/" + externalMapping.tContextID + "/tm1.model", NodeStyle = new ElementStyle().FromString(TM1Styles.Model.ToString()) };
                            base.AddNode(ConnectorNode);
                        }

                        // The mapping type picks the style (solid for automatic, dashed
                        // otherwise); the last argument is the flow's URL format.
                        base.AddFlow(SourceNode, ConnectorNode, null, ExternalMappingTypeStyle(externalMapping.MappingType), "SummaryFlow");
                    }
                }

                //Target Check - If source and target is known for a source then only one connector is needed
                if (TargetNode != null)
                {
                    if ((TargetNode.Node is IProcessDataSource) || (TargetNode.Node is TextFile))
                    {
                        // The connector stands for the source server, so it is looked up and built
                        // by the s-connection fields.
                        ConnectorNode = GetNode(externalMapping.sConnectionID);

                        if (ConnectorNode == null)
                        {
                            TM1.Application connectionNode = new TM1.Application();
                            connectionNode.ID = externalMapping.sConnectionID;
                            connectionNode.Name = externalMapping.sConnectionName;
                            connectionNode.ContextID = externalMapping.sConnectionID;

                            ConnectorNode = new DiagramNode(connectionNode) { LinkEnabled = true, LinkHRef = @""", URL=""qdlink/" + externalMapping.sContextID + "/tm1.model", NodeStyle = new ElementStyle().FromString(TM1Styles.Model.ToString()) };
                            base.AddNode(ConnectorNode);
                        }

                        // The flow runs from the connector into the local target.
                        base.AddFlow(ConnectorNode, TargetNode, null, ExternalMappingTypeStyle(externalMapping.MappingType), "SummaryFlow");
                    }
                }
            }
        }
    }
}

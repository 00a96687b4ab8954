using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace RalroRex.Diagrams
{
    /// <summary>
    /// Nodes and flows are kept in dictionaries keyed by node ID and flow hash, so adding the same
    /// node or flow again is ignored.
    /// </summary>
    public class Diagram : ElementStyle
    {
        #region Variables
        public DiagramNode ContextNode;
        private static object _factLock = new object();
        #endregion

        #region Constructor
        public Diagram( string Name = "" )
        {
            this.Name = Name;
            Clusters = new List<NodeCluster>();
            Nodes = new List<DiagramNode>();
            _nodes = new ConcurrentDictionary<Guid, DiagramNode>();
            _flows = new ConcurrentDictionary<string, Flow>();
            Flows = new List<Flow>();
            NodeStyles = new Dictionary<string, ElementStyle>();
            FlowStyles = new Dictionary<string, ElementStyle>();
            Layout = LayoutType.dot;
            ShowNodesWithoutFlows = false;
            Leyend = new Leyend();
        }
        #endregion

        #region Properties
        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }


        public ElementStyle DiagramStyle
        {
            get;
            set;
        }

        public DiagramNode FocusNode
        {
            get;
            set;
        }

        private ConcurrentDictionary<Guid, DiagramNode> _nodes { get; set; }

        public IEnumerable<DiagramNode> Nodes
        {
            get
            {
                return this._nodes.Values;
            }
            set
            {
                // Throws on duplicate node IDs in the assigned sequence. Assigning replaces the
                // whole set.
                this._nodes = new ConcurrentDictionary<Guid, DiagramNode>( value.ToDictionary( k => k.Node.ID, v => v ) );
            }
        }

        private ConcurrentDictionary<string, Flow> _flows { get; set; }
        public IList<NodeCluster> Clusters
        {
            get;
            set;
        }
        public IList<string> ClusteredTypes
        {
            get;
            set;
        }
        public IList<Flow> Flows
        {
            get;
            set;
        }
        public bool DoubleArrowFlows
        {
            get;
            set;
        }
        public LayoutType Layout
        {
            get;
            set;
        }
        public bool ShowNodesWithoutFlows
        {
            get;
            set;
        }

        /// <summary>
        /// Used for node styles of a diagram based on node type
        /// </summary>
        public Dictionary<string, ElementStyle> NodeStyles = new Dictionary<string, ElementStyle>();

        /// <summary>
        /// Used for relationship (i.e. arrow) styles of a diagram based on node type based and flow type
        /// </summary>
        public Dictionary<string, ElementStyle> FlowStyles = new Dictionary<string, ElementStyle>();
        public Leyend Leyend
        {
            get;
            set;
        }
        #endregion

        #region Functions

        /// <summary>
        /// Sets the style of a node and flow relationship to another node. 
        /// <br />-If NodeType is provided only SourceNodeType relationships will adopt this arrow (relationship) style.
        /// <br />-If NodeType and TargetNodeType are provided, only relationships between these nodes using this relationship will use this style.
        /// <br />-If Node, SourceType and TargetNodeType are not provided, no changes will be made
        /// Recommend way to set styles as it creates a pure Dictionary with fewest chance of duplication
        /// </summary>
        /// <param name="Style">The ElementStyle</param>
        /// <param name="NodeType">The SourceNodeType</param>
        /// <param name="TargetNodeType">The TargetNodeType</param>
        /// <param name="isInvalid">If this Node is invalid</param>
        public ElementStyle SetStyle( ElementStyle Style, Type NodeType, Type TargetNodeType = null, bool isInvalid = false )
        {
            if( NodeType != null )
            {
                if( TargetNodeType != null )
                {
                    //This is NodeType to its own relationship
                    FlowStyles[NodeType.FullName + "-" + TargetNodeType.FullName] = Style;
                }
                else
                {
                    if( isInvalid )
                        NodeStyles[NodeType.FullName + "_invalid"] = Style;
                    else
                        NodeStyles[NodeType.FullName] = Style;
                }
            }
            return Style;
        }

        /// <summary>
        /// Sets the style of a node and flow relationship to another node. 
        /// <br />-If Node is provided only this node will adopt the style.
        /// <br />-If Node and TargetNode is provided, only flows from the node to the targetnode with this style will adopt the style.
        /// <br />-If node and targetnode are not provided, no changes will be made.
        /// Not recommend way to set styles because it will create lots of duplicates in the dictionary where SetStyle does not.
        /// </summary>
        /// <param name="Style">An ElementStyle Object.</param>
        /// <param name="Node">The source xObject of the style.</param>
        /// <param name="TargetNode">The target xObject of the style.</param>
        public ElementStyle SetStyle( ElementStyle Style, xObject Node, xObject TargetNode = null )
        {
            if( Node != null )
            {
                if( TargetNode != null )
                {
                    FlowStyles[Node.LogicalName + "-" + TargetNode.LogicalName] = Style;
                }
                else
                {
                    NodeStyles[Node.LogicalName] = Style;
                }
            }

            return Style;
        }

        /// <summary>
        /// Returns the style of a node to the targetnode
        /// </summary>
        public ElementStyle GetStyle( xObject Node, xObject TargetNode = null, bool IsInvalid = false )
        {
            ElementStyle Style = null;
            if( Node != null )
            {
                if( TargetNode != null )
                {
                    FlowStyles.TryGetValue( Node.LogicalName + "-" + TargetNode.LogicalName, out Style );
                }
                else
                {
                    if( IsInvalid )
                        NodeStyles.TryGetValue( Node.LogicalName + "_invalid", out Style );
                    else
                        NodeStyles.TryGetValue( Node.LogicalName, out Style );
                }
            }

            return Style;
        }

        /// <summary>
        /// Get the path to the icon image to display along with the diagram node. This will retrieve the image from the diagram node style
        /// or from the default style set by the diagram based on the xObject type if the image is not set at the node level of the diagram.
        /// </summary>
        /// <param name="dNode">The diagram to retrieve the icon for from its style or the type from the keys in the diagram style dictionaries.</param>
        public string GetDiagramNodeIconPath( DiagramNode dNode )
        {
            string iconPath = string.Empty;
            //Grab the node style first.
            if( dNode.NodeStyle != null )
            {
                // An image on the node's own style wins. Otherwise the diagram-level style for the
                // node is used.
                iconPath = dNode.NodeStyle.Style.ContainsKey( "image" ) ? dNode.NodeStyle.Style["image"] : GetImagePathFromDiagramStyle( dNode.Node );

            }
            else
            {
                //Otherwise, get the style preset from the diagram to use for the node, by node type.
                iconPath = GetImagePathFromDiagramStyle( dNode.Node );
            }
            return iconPath;
        }


        public string GetImagePathFromDiagramStyle( xObject Node, xObject TargetNode = null, bool IsInvalid = false )
        {
            string iconPath = string.Empty;
            //Don't show templated  object's images
            if( Node.Name == "GhostNode" )
            {
                return iconPath;
            }
            ElementStyle Style = GetStyle( Node, TargetNode, IsInvalid );
            if( Style != null && Style.Style.ContainsKey( "image" ) )
            {
                iconPath = Style.Style["image"];
            }
            return iconPath;
        }

        public DiagramNode SetFocusNode( DiagramNode Node )
        {
            FocusNode = AddNode( Node );
            return FocusNode;
        }
        public DiagramNode AddNode( DiagramNode Node, string Style = "" )
        {
            Node.Diagram = this;
            // The first node added for an ID is kept, while the later node's Diagram is still set.
            // The returned Node may not be the stored instance.
            if( !_nodes.ContainsKey( Node.Node.ID ) )
            {
                _nodes.TryAdd( Node.Node.ID, Node );
            }
            return Node;
        }

        public NodeCluster AddCluster( NodeCluster Cluster )
        {
            Cluster.Diagram = this;
            Clusters.Add( Cluster );
            return Cluster;
        }
        public bool RemoveClusterNode( DiagramNode node )
        {
            bool result = false;
            // Rebuilds the node set without the given ID. It always returns true, and clusters
            // still hold the node.
            Nodes = Nodes.Where( x => x.Node.ID != node.Node.ID ).ToList();
            return true;
        }

        public bool RemoveClusterByName( string clusterName )
        {
            bool result = false;
            NodeCluster cluster = Clusters.FirstOrDefault( x => x.Name == clusterName );
            if( cluster != null )
            {
                Clusters.Remove( cluster );
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Risky code that ignores case and doesn't check for structure; anomalous
        /// </summary>
        public NodeCluster GetClusterByName( string Name )
        {
            return Clusters.Where( x => x.Name.Equals( Name, StringComparison.InvariantCultureIgnoreCase ) ).FirstOrDefault();
        }

        public Flow AddFlow( xObject SourceNode, xObject TargetNode, xRelationship RelationshipFlow = null, ElementStyle style = null, string groupName = "" )
        {
            if( SourceNode != null && TargetNode != null )
            {
                DiagramNode dSource = new DiagramNode( SourceNode );
                AddNode( dSource );
                DiagramNode dTarget = new DiagramNode( TargetNode );
                AddNode( dTarget );
                Flow dFlow = new Flow( dSource, dTarget, RelationshipFlow ) { Diagram = this, GroupName = groupName };
                // The duplicate check uses the flow's own hash as the string key, so equality is
                // decided by Flow.GetHashCode.
                if( !_flows.ContainsKey( dFlow.GetHashCode() ) )
                {
                    Flows.Add( dFlow );
                    _flows[dFlow.GetHashCode()] = dFlow;
                }
                // The style is applied even when the flow was a duplicate, but only to the new
                // instance returned, not to the stored one.
                if( style != null )
                    dFlow.ElementStyle = style;
                return dFlow;
            }
            return null;
        }

        public Flow AddFlow( DiagramNode SourceNode, DiagramNode TargetNode, xRelationship RelationshipFlow = null, ElementStyle style = null, string groupName = "" )
        {

            Flow dFlow = new Flow( SourceNode, TargetNode, RelationshipFlow ) { Diagram = this, GroupName = groupName };
            if( style != null )
                dFlow.ElementStyle = style;
            // Unlike the xObject overload, this returns null for a duplicate flow.
            if( !_flows.ContainsKey( dFlow.GetHashCode() ) )
            {
                Flows.Add( dFlow );
                _flows[dFlow.GetHashCode()] = dFlow;
                return dFlow;
            }
            return null;
        }

        public void AddFlowListToNode( IEnumerable<xObject> SourceNodes, DiagramNode TargetNode = null, xRelationship RelationshipFlow = null, string groupName = "", ElementStyle style = null )
        {
            int cnt = SourceNodes.Count();
            xObject sourceObj;
            for( int i = 0; i < cnt; i++ )
            {
                // ElementAt on a general IEnumerable may re-enumerate each time, which makes large
                // lazy inputs quadratic.
                sourceObj = SourceNodes.ElementAt( i );
                if( sourceObj != null )
                {
                    // Falls back to FocusNode. Without either target, sources are skipped and are
                    // not added.
                    DiagramNode tNode = TargetNode ?? FocusNode;
                    if( tNode != null )
                    {
                        DiagramNode dNode = new DiagramNode( sourceObj );
                        AddNode( dNode );
                        dNode.AddFlow( tNode.Node, RelationshipFlow, style, FlowCategory.ToFocusNode, groupName );
                    }
                }
            }
        }

        public void AddFlowNodeToList( IEnumerable<xObject> TargetNodes, DiagramNode SourceNode = null, xRelationship RelationshipFlow = null, string groupName = "", ElementStyle style = null )
        {
            int cnt = TargetNodes.Count();
            for( int i = 0; i < cnt; i++ )
            {
                DiagramNode source = SourceNode ?? FocusNode;
                if( source != null )
                {
                    // Re-adds the source on every iteration. This is harmless because AddNode
                    // ignores existing IDs.
                    AddNode( source );
                    DiagramNode node = new DiagramNode( TargetNodes.ElementAt( i ) );
                    AddNode( node );
                    source.AddFlow( node.Node, RelationshipFlow, style, FlowCategory.FromFocusNode, groupName );
                }
            }
        }

        public DiagramNode GetNode( Guid NodeID )
        {
            try
            {
                if( _nodes.ContainsKey( NodeID ) )
                    return _nodes[NodeID];

                return null;
            }
            catch( Exception )
            {
                return null;
            }
        }

        public void RemoveNode( Guid NodeID )
        {
            DiagramNode _result;
            _nodes.TryRemove( NodeID, out _result );
        }
        #endregion

        #region Method Overrides
        public string ToDot()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sbDot = new System.Text.StringBuilder();


            // Computed but not used in the output.
            string pathToSkin = System.IO.Path.GetDirectoryName( new Uri( Assembly.GetExecutingAssembly().CodeBase ).LocalPath ) + "\\Resources\\skin";
            //Add the basic Dot template for this Diagram
            sb.Append( "digraph \"\" {" + Environment.NewLine );
            sb.Append( string.Format( "graph [layout={0};]", Layout ) + Environment.NewLine );
            if( DiagramStyle != null )
                sb.Append( DiagramStyle.ToString() + Environment.NewLine );
            else
                sb.Append( "rankdir = LR;ranksep = 0.3;splines = true;" + Environment.NewLine );


            // The focus node is emitted first and again in the Nodes loop if it was added, so the
            // DOT can declare it twice.
            if( FocusNode != null )
                sb.Append( FocusNode.ToDot() );

            //Iterate over nodes, including groups, and build the output, use builder method
            //Create the clusters and group all cluster nodes
            foreach( DiagramNode node in Nodes )
                sb.Append( node.ToDot() );

            for( int i = 0; i < Clusters.Count; i++ )
            {
                sb.Append( Clusters[i].ToDot() );
            }


            sb.AppendLine();
            //Iterate over the flows
            if( DoubleArrowFlows )
            {
                // Maps each flow's source-target-group key to whether it has been emitted. This
                // collapses an A→B and B→A pair into one arrow marked as a double arrow.
                Dictionary<string, bool> flowsList = new Dictionary<string, bool>();

                //Build up the list
                foreach( Flow dFlow in Flows.Distinct() )
                {
                    // Keys concatenate LogicalName and ID with no separator, which is unique only
                    // while IDs are Guids of fixed format.
                    string hashKey = dFlow.SourceNode.Node.LogicalName + dFlow.SourceNode.Node.ID + dFlow.TargetNode.Node.LogicalName + dFlow.TargetNode.Node.ID + dFlow.GroupName;
                    if( !flowsList.ContainsKey( hashKey ) )
                        flowsList.Add( hashKey, false );
                }

                //Output the results
                for( int i = 0; i < Flows.Count; i++ )
                {
                    Flow dFlow = Flows[i];
                    string hashKey = dFlow.SourceNode.Node.LogicalName + dFlow.SourceNode.Node.ID + dFlow.TargetNode.Node.LogicalName + dFlow.TargetNode.Node.ID + dFlow.GroupName;
                    // Once an emitted flow has marked its reverse key as true, the reverse flow is
                    // never written, and the pair is shown by one double-arrow flow.
                    if( !flowsList[hashKey] )
                    {
                        flowsList[hashKey] = true;
                        if( flowsList.ContainsKey( dFlow.TargetNode.Node.LogicalName + dFlow.TargetNode.Node.ID + dFlow.SourceNode.Node.LogicalName + dFlow.SourceNode.Node.ID + dFlow.GroupName ) )
                        {
                            if( !flowsList[dFlow.TargetNode.Node.LogicalName + dFlow.TargetNode.Node.ID + dFlow.SourceNode.Node.LogicalName + dFlow.SourceNode.Node.ID + dFlow.GroupName] )
                            {
                                dFlow.HasDoubleArrowFlow = true;
                                flowsList[dFlow.TargetNode.Node.LogicalName + dFlow.TargetNode.Node.ID + dFlow.SourceNode.Node.LogicalName + dFlow.SourceNode.Node.ID + dFlow.GroupName] = true;
                            }
                            sb.Append( dFlow.ToDot() );
                        }
                        else
                        {
                            sb.Append( dFlow.ToDot() );
                        }
                    }
                }
            }
            else
            {
                for( int i = 0; i < Flows.Count; i++ )
                    sb.Append( Flows[i].ToDot() );
            }
            sb.AppendLine();
            sb.Append( "}" + Environment.NewLine );
            return sb.ToString();
        }

        public void FillLeyend()
        {
            foreach( Flow diagramFlow in Flows )
            {
                // Throws if any flow has no ElementStyle.
                Leyend.AddKey( diagramFlow.ElementStyle.URLFormat, diagramFlow.ElementStyle.GetDotColour() );
            }
        }
        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace RalroRex.Diagrams
{
    public class NodeCluster
    {
        private Diagram _diagram;
        #region Constructor
        public NodeCluster( string Name = "" )
        {
            this.Name = Name;
            // Assigning ClusterNodes creates the empty map, and AddNode relies on that map
            // existing.
            ClusterNodes = new List<DiagramNode>();
            NodeStyle = new ElementStyle();
        }
        #endregion

        #region Properties
        public Diagram Diagram
        {
            get
            {
                return this._diagram;
            }
            set
            {
                this._diagram = value;
            }
        }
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
        public IEnumerable<DiagramNode> ClusterNodes
        {
            get
            {
                return _clusterNodes.Values;
            }
            set
            {
                // ToDictionary throws an ArgumentException if two nodes share an object ID,
                // whereas AddNode keeps the first and ignores later ones.
                _clusterNodes = new ConcurrentDictionary<Guid, DiagramNode>( value.ToDictionary( k => k.Node.ID, v => v ) );
            }
        }
        private ConcurrentDictionary<Guid, DiagramNode> _clusterNodes { get; set; }
        public ElementStyle NodeStyle
        {
            get;
            set;
        }

        #endregion

        #region Functions
        public DiagramNode AddNode( DiagramNode Node, string Style = "" )
        {
            // Until the cluster is attached to a diagram, the node is neither stored nor
            // registered and is returned unchanged.
            if( _diagram != null )
            {
                Node.Diagram = _diagram;
                if( !_clusterNodes.ContainsKey( Node.Node.ID ) )
                {
                    _clusterNodes.TryAdd( Node.Node.ID, Node );
                }
                Diagram.AddNode( Node );
            }

            return Node;
        }

        public NodeCluster AddNodes( IList<xObject> ClusterNodes, string Style = "" )
        {
            for( int i = 0; i < ClusterNodes.Count; i++ )
            {
                var dNode = new DiagramNode( ClusterNodes[i] );
                if( dNode != null )
                {
                    if( dNode != null )
                        AddNode( dNode );
                }
            }
            return this;
        }

        public string ToDot()
        {
            // An empty cluster yields an empty string, so no empty frame is drawn.
            return ClusterNodes.Count() > 0 ? "subgraph cluster_" + Name + " { " + NodeStyle.ToString() + Environment.NewLine +
                                                string.Join( Environment.NewLine, ClusterNodes.Select( x => x.ToDot() ) ) + " } " : string.Empty;
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}

using System;
using System.Reflection;

namespace RalroRex.Diagrams
{
    public class DiagramNode : IEquatable<DiagramNode>
    {
        #region Variables
        private string _linkHref;
        public xObject Node;
        private Diagram _diagram;
        #endregion

        #region Constructors
        public DiagramNode( xObject Node, string Style = "" )
        {
            this.Node = Node;

            if( !string.IsNullOrWhiteSpace( Style ) )
                NodeStyle = new ElementStyle().FromString( Style );

            LinkEnabled = true;
            if( Node.Context != null )
                _linkHref = "\", URL=\"qdlink/" + Node.ContextID + "/" + Node.Context.LogicalName.Replace( "TM1.", "" ).ToLower() + "/" + Node.LogicalName.Replace( "TM1.", "" ).ToLower() + "/" + Node.ID;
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

        public bool LinkEnabled
        {
            get;
            set;
        }
        /// <summary>
        /// The link to go to when clicking on the node.
        /// </summary>
        public string LinkHRef
        {
            get
            {
                return _linkHref;
            }
            set
            {
                _linkHref = value;
            }
        }
        public ElementStyle NodeStyle
        {
            get;
            set;
        }

        #endregion

        #region Functions
        /// <summary>
        /// The flow always runs from this node to a fresh DiagramNode for TargetNode. The diagram
        /// stores the flow but does not add that target to its node map. _diagram must be set, or
        /// the call throws a NullReferenceException.
        /// </summary>
        public Flow AddFlow( xObject TargetNode, xRelationship RelationshipFlow, ElementStyle Style, FlowCategory FlowCategory = RalroRex.Diagrams.FlowCategory.Random, string GroupName = "" )
        {
            DiagramNode dTargetNode = new DiagramNode( TargetNode );
            Flow dFlow = new Flow( this, dTargetNode, RelationshipFlow ) { Diagram = _diagram, FlowCategory = FlowCategory, GroupName = GroupName };
            if( Style != null )
                dFlow.ElementStyle = Style;
            // The diagram keeps its own flow instance, so the category is set on that one, and it
            // is returned unless the diagram held the same flow already.
            Flow storedFlow = _diagram.AddFlow( this, dTargetNode, RelationshipFlow, Style, GroupName );
            if( storedFlow == null )
                return dFlow;
            storedFlow.FlowCategory = FlowCategory;
            return storedFlow;
        }
        #endregion

        #region Method Overrides
        public string GetTooltip()
        {
            //This would make an object far more plug-able if we set the base properties for an object with the tooltip
            PropertyInfo pDescription = Node.GetType().GetProperty( "Description" );
            // Quotes are escaped because the tooltip is placed inside a quoted DOT attribute. Name
            // is escaped as well, here and in the label.
            var name = Node.Name.Replace( "\"", "\\\"" );
            // The tooltip is just the escaped name when there is no Description property or when
            // its value is null or empty; for example, name Sales with description Monthly gives
            // "Sales: Monthly".
            if( pDescription == null )
            {
                return name;
            }
            else if( string.IsNullOrEmpty( pDescription.GetValue( Node )?.ToString() ) )
                return name;
            return name + ": " + pDescription.GetValue( Node ).ToString().Replace( "\"", "\\\"" );
        }
        public string ToDot()
        {
            if( Node != null )
            {
                //get Styles
                bool IsInvalid = Node.ValueBoolean( "isInvalid" );
                ElementStyle Style = _diagram.GetStyle( Node, null, IsInvalid );

                // The style is taken from the node's own style if that has at least one entry,
                // then from the diagram style for the logical name, then from the object's
                // ObjectStyle string.
                string _style;

                //set the style
                if( NodeStyle != null && NodeStyle.Style.Count > 0 )
                    _style = NodeStyle.ToString();
                else if( Style != null )
                    _style = Style.ToString();
                else
                    _style = Node.ObjectStyle;

                string link = string.Empty;
                if( !IsInvalid && LinkEnabled )
                    link = _linkHref;

                // A diagram style with URLActive false removes the link even when LinkEnabled is
                // true; with no diagram style the link is kept.
                if (Style !=null)
                {
                    if( !Style.URLActive  )
                        link = string.Empty;
                }


                //Build up the content of the node.
                return "node[" + _style + "]" +
                    "\"" + Node.ID + "\"" +
                    "[label=\"" + Node.Name.Replace( "\"", "\\\"" ) + "\" " +
                    "tooltip=\"" + GetTooltip() + link + "\"];" +
                    Environment.NewLine;
            }
            else
            {
                return "";
            }

        }
        public bool Equals( DiagramNode other )
        {
            if( other == null )
            {
                return false;
            }

            // When either object has an empty ContextID, nodes match on Name and LogicalName
            // alone, so objects from different contexts can compare equal; otherwise the ContextID
            // must match too. All comparisons are ordinal and case-sensitive.
            if( Node.ContextID == Guid.Empty || other.Node.ContextID == Guid.Empty )
            {
                return other != null && Node.Name.Equals( other.Node.Name )
                    && Node.LogicalName.Equals( other.Node.LogicalName );
            }
            else
            {
                return Node.Name.Equals( other.Node.Name )
                    && Node.LogicalName.Equals( other.Node.LogicalName )
                    && Node.ContextID.Equals( other.Node.ContextID );
            }
        }

        public override string ToString()
        {
            return Node.Name;
        }
        #endregion
    }
}

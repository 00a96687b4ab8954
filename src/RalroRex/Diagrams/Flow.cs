using System;
using System.Linq;

namespace RalroRex.Diagrams
{
    public class Flow
    {
        private Diagram _diagram;
        private string _groupname = "";
        public Flow(DiagramNode SourceNode, DiagramNode TargetNode , xRelationship FlowType)
        {
            this.SourceNode = SourceNode;
            this.TargetNode = TargetNode;
            this.FlowType = FlowType;
            // initialize the style - this contains things like colour etc
            this.ElementStyle = new ElementStyle() { URLActive = false };
            HasDoubleArrowFlow = false;
        }
        /// <summary>
        /// What diagram does this flow belong to
        /// </summary>
        public Diagram Diagram
        {
            get { return _diagram; }
            set { _diagram = value; }
        }
        /// <summary>
        /// Joins the two node IDs and the group with no separator; GetHashCode below builds the
        /// same parts separated by underscores.
        /// </summary>
        public string FlowKey()
        {
            return SourceNode.Node.ID.ToString() + TargetNode.Node.ID.ToString() + GroupName;
        }
        public string Name { get; set; }

        // Name of the Group - used for filtering flows
        public string GroupName { get { return string.IsNullOrWhiteSpace(_groupname) ? "Default" : _groupname ; } set { _groupname = value; } }
        
        public DiagramNode SourceNode { get; set; }

        public DiagramNode TargetNode { get; set; }
        // What flow type is it
        public xRelationship FlowType { get; set; }

        // What flow category is it
        public FlowCategory FlowCategory { get; set; }

        public ElementStyle ElementStyle { get; set; }

        public bool HasDoubleArrowFlow { get; set; }

        /// <summary>
        /// This hides object.GetHashCode with a string return, so it runs only when called through
        /// a Flow-typed reference. Hash-based collections still call the inherited int version.
        /// </summary>
        public string GetHashCode()
        {
            return string.Format("{0}_{1}_{2}" , SourceNode.Node.ID.ToString() , TargetNode.Node.ID.ToString() , GroupName);
        }
        public string ToDot()
        {
            string _dotgraphtext = string.Empty;
            // let's get a colour
            ElementStyle _style = _diagram.GetStyle(this.SourceNode.Node, this.TargetNode.Node, false);
            string styleasstring;
            if (this.ElementStyle != null && this.ElementStyle.Style.Count > 0)
            {
                styleasstring = this.ElementStyle.ToString();
            }
            else
            {
                if (_style != null)
                {
                    styleasstring = _style.ToString();
                }
                else
                {
                    styleasstring = "color = \"darkgreen\"";
                }
            }
            // Bidirectional flows get arrowheads at both ends.
            if (HasDoubleArrowFlow)
                styleasstring += ",dir=\"both\"";

            // ElementStyle is dereferenced here, so it must be non-null. Example: source "A",
            // target "B", no URLFormat and a one-way flow give URL="FlowLink/A/B/Unidirectional".
            if (this.ElementStyle.URLActive)
            {
                styleasstring += string.Format(",  URL=\"{0}/{1}/{2}/{3}\"", 
                                                string.IsNullOrWhiteSpace(this.ElementStyle.URLFormat) ? "FlowLink" : this.ElementStyle.URLFormat, 
                                                    this.SourceNode.Node.Name, this.TargetNode.Node.Name,
                                                    HasDoubleArrowFlow? "Bidirectional" : "Unidirectional");
            }
            // A tooltip already in the style string is kept. Otherwise "A <> B" marks a two-way
            // flow and "A > B" a one-way flow.
            if (HasDoubleArrowFlow && !styleasstring.Contains("tooltip"))
                styleasstring += string.Format(",tooltip=\"{0} <> {1}\"", this.SourceNode.Node.Name, this.TargetNode.Node.Name);
            else if (!styleasstring.Contains("tooltip"))
                styleasstring += string.Format(",tooltip=\"{0} > {1}\"", this.SourceNode.Node.Name, this.TargetNode.Node.Name);


            // Both listed categories emit the same edge from source ID to target ID. Any other
            // category returns an empty string, so that flow adds nothing to the graph.
            switch (this.FlowCategory)
            {
                case FlowCategory.ToFocusNode:
                    _dotgraphtext = "\"" + this.SourceNode.Node.ID + "\" -> \"" + this.TargetNode.Node.ID + "\""
                        + "[" + styleasstring + "];" + Environment.NewLine;
                    break;

                case FlowCategory.FromFocusNode:
                    _dotgraphtext = "\"" + this.SourceNode.Node.ID + "\" -> \"" + this.TargetNode.Node.ID + "\""
                        + "[" + styleasstring + "];" + Environment.NewLine;
                    break;

                default:
                    break;
            }
            return _dotgraphtext;
        }

        public override string ToString()
        {
            return this.SourceNode.Node.Name + " -> " + this.TargetNode.Node.Name;
        }
    }

    
}

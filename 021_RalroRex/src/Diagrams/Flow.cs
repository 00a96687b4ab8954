using System;
using System.Linq;
using System.Web;

namespace RalroRex.Diagrams
{
    public class Flow
    {
        private Diagram _diagram;
        private string _groupname = "";

        public Flow(DiagramNode SourceNode, DiagramNode TargetNode, xRelationship FlowType)
        {
            this.SourceNode = SourceNode;
            this.TargetNode = TargetNode;
            this.FlowType = FlowType;
            // Flows start with links switched off, unlike the ElementStyle default.
            this.ElementStyle = new ElementStyle { URLActive = false };
            this.HasDoubleArrowFlow = false;

        }
        public Diagram Diagram
        {
            get { return _diagram; }
            set { _diagram = value; }
        }
        /// <summary>
        /// Concatenates the two IDs and the group with no separator. GetHashCode builds the same
        /// parts joined by underscores.
        /// </summary>
        public string FlowKey()
        {
            return SourceNode.Node.ID.ToString() + TargetNode.Node.ID.ToString() + GroupName;
        }
        public string Name { get; set; }
        /// <summary>
        /// A null or whitespace group reads back as "Default".
        /// </summary>
        public string GroupName { get { return string.IsNullOrWhiteSpace(this._groupname) ? "Default" : this._groupname; } set { this._groupname = value; } }

        public DiagramNode SourceNode { get; set; }

        public DiagramNode TargetNode { get; set; }

        public xRelationship FlowType { get; set; }

        public FlowCategory FlowCategory { get; set; }

        public ElementStyle ElementStyle { get; set; }
        public bool HasDoubleArrowFlow { get; set; }

        /// <summary>
        /// Custom hash generation function for flows
        /// </summary>
        public string GetHashCode()
        {
            return string.Format("{0}_{1}_{2}", SourceNode.Node.ID.ToString(), TargetNode.Node.ID.ToString(), GroupName);
        }

        public string ToDot()
        {
            string srtStr = string.Empty;
            ElementStyle nodestyle = _diagram.GetStyle(SourceNode.Node, TargetNode.Node, false);
            string flowcolour = ElementStyle != null && ElementStyle.Style.Count > 0 ? ElementStyle.ToString() : nodestyle != null ? nodestyle.ToString() : "color = \"darkgreen\"";

            if (HasDoubleArrowFlow)
                flowcolour += ",dir=\"both\"";

            // With no URLFormat, nodes named A and B and a double arrow, this adds
            // URL="FlowLink/A/B/Bidirectional".
            if (this.ElementStyle.URLActive)
                flowcolour += string.Format(",  URL=\"{0}/{1}/{2}/{3}\"", string.IsNullOrWhiteSpace(this.ElementStyle.URLFormat) ? "FlowLink" : this.ElementStyle.URLFormat, SourceNode.Node.Name, TargetNode.Node.Name, HasDoubleArrowFlow ? "Bidirectional" : "Unidirectional");

            // A tooltip already present anywhere in the style text is kept. Otherwise "A <> B" or
            // "A > B" is added.
            if (HasDoubleArrowFlow && !flowcolour.Contains("tooltip"))
                flowcolour += string.Format(",tooltip=\"{0} <> {1}\"", SourceNode.Node.Name, TargetNode.Node.Name);
            else if (!flowcolour.Contains("tooltip"))
                flowcolour += string.Format(",tooltip=\"{0} > {1}\"", SourceNode.Node.Name, TargetNode.Node.Name);



            // Both categories emit the same quoted-ID edge. Any other category returns an empty
            // string, so the flow is left out of the output.
            switch (this.FlowCategory)
            {
                case FlowCategory.ToFocusNode:
                    srtStr = "\"" + SourceNode.Node.ID.ToString() + "\" -> \"" + TargetNode.Node.ID.ToString() + "\"[" + flowcolour + "];" + System.Environment.NewLine;
                    break;
                case FlowCategory.FromFocusNode:
                    srtStr = "\"" + SourceNode.Node.ID.ToString() + "\" -> \"" + TargetNode.Node.ID.ToString() + "\"[" + flowcolour + "];" + System.Environment.NewLine;
                    break;
                default:
                    break;
            }
            return srtStr;
        }

        public override string ToString()
        {
            return SourceNode.Node.Name + " -> " + TargetNode.Node.Name;
        }
    }
}

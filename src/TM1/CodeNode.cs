using System;
using System.Collections.Generic;

/// <summary>
///   This code is used like a node tree to hold information about 
/// a QDL source file. R&D spent a few weeks arguing about which 
/// scheme to use. CodeNode was decided because of the ability to 
/// look forward as they come. The concept of a tree is basic to 
/// compiler theory.
/// </summary>

namespace TM1
{
    /// <summary>
    /// Node of the parse tree for one source file: a symbol code, its literal value, an optional
    /// processing strategy, and the child nodes it owns through ChildNodes.
    /// </summary>
    public class CodeNode
    {
        /// <summary>
        /// Only Code is required. ProcessChildren starts true, both Multiline flags start false and
        /// ChildNodes starts empty, so callers can add children straight away without a null check.
        /// </summary>
        public CodeNode(string Code, string Value = "", string MappedProperty = "", Type TargetDataType = null, string ChildrenCode = "", ICodeNodeProcess ProcessStrategy = null, CodeNode Parent = null, int Deepness = 0, int numberOfParameters = 0)
        {
            this.Code = Code;
            this.MappedProperty = MappedProperty;
            this.Value = Value;
            this.TargetDataType = TargetDataType;
            this.ChildrenCode = ChildrenCode;
            ProcessChildren = true;
            ChildNodes = new List<CodeNode>();
            ProcessingStrategy = ProcessStrategy;
            this.Parent = Parent;
            this.Deepness = Deepness;
            Multiline = false;
            MultilineByCharacters = false;
            NumberOfParameters = numberOfParameters;
        }

        /// <summary>
        /// the numeric code of the terminal symbol
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// the literal value represented by the node
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Code to use to transfer the current nodes value to the sqeuence of values
        /// The next assigned to the xobject
        /// </summary>
        public string MappedProperty { get; set; }

        /// <summary>
        /// The type to covnet the processed string to
        /// the datatype of the property
        /// </summary>
        public Type TargetDataType { get; set; }

        public string ChildrenCode { get; set; }

        public bool ProcessChildren { get; set; }
        public bool Multiline { get; set; }

        public bool MultilineByCharacters { get; set; }

        /// <summary>
        /// Holds the number of parameters that the function expects.
        /// This becomes valid when the current node needs to be processed.
        /// Manages how many lines of parameters to consume
        /// </summary>
        public int NumberOfParameters { get; set; }

        /// <summary>
        /// The parent
        /// </summary>
        public CodeNode Parent { get; set; }
        /// <summary>
        /// The structured tree. 
        /// Any item in this list represents another (can have its own tree, when mulitline)
        /// </summary>
        public List<CodeNode> ChildNodes { get; set; }
        /// <summary>
        /// Puts a new code node on the tree
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        public CodeNode AddChildNode(CodeNode Node)
        {
            // CodeNode does not override Equals, so Contains matches this exact instance only.
            // Re-adding a node that is already present moves it to the end of the list instead of
            // listing it twice.
            if (ChildNodes.Contains(Node)) // dont allow duplicates
            {
                ChildNodes.Remove(Node);
            }
            // A null node is accepted and handed straight back, so callers can test the result to
            // see whether a child was actually added.
            if (Node != null)
            {
                ChildNodes.Add(Node);
                // Only Parent is updated when a node is attached; Deepness keeps whatever value it
                // was built with.
                Node.Parent = this; 
            }
            return Node; // return the node so we can know if there was a child
        }

        public bool HasChildren { get { return ChildNodes.Count > 0; } }
        /// <summary>
        /// How deep is the code fragment
        /// </summary>
        public int Deepness { get; set; }

        /// <summary>
        /// strategy for processing a code node
        /// </summary>
        public ICodeNodeProcess ProcessingStrategy { get; set; }

        /// <summary>
        /// Adds a copy of this node to its own children, carrying only code, value, mapped property
        /// and target type, so the copy has no strategy, parent or children. Nothing is added when
        /// Code is blank or whitespace.
        /// </summary>
        public void SetProcessingStrategy(ICodeNodeProcess ProcessingStrategy)
        {
            this.ProcessingStrategy = ProcessingStrategy;
            // process stratgies should be removed from the node tree before saving the script.
            // when the script is reloaded, the various code elements need to parsed and the associated
            // stratgies loaded back again.
            var foundChild = new CodeNode(Code, Value, MappedProperty, TargetDataType);
            if (ChildNodes.Contains(foundChild))  //super node child nodes dont allow duplicates
            {
                ChildNodes.Remove(foundChild);
            }

            // add the copy as a child node
            if (!string.IsNullOrWhiteSpace(Code))
            {
                 ChildNodes.Add(foundChild);
            }
        }

        /// <summary>
        /// A node with no strategy leaves the target untouched, so only nodes that were given a
        /// strategy contribute anything to the object model.
        /// </summary>
        public void ProcessNode(RalroRex.xObject Target)
        {
            if (ProcessingStrategy != null)
            {
                ProcessingStrategy.ProcessNode(this, Target);
            }
        }
        public override string ToString()
        {
            return Code;
        }

        /// <summary>
        /// The clone shares the same ChildNodes list and Parent reference as the source, so adding
        /// a child to either node shows up in both.
        /// </summary>
        public CodeNode Clone()
        {
            return (CodeNode)MemberwiseClone(); //shallow copy, child nodes are shared
        }

        /// <summary>
        /// Validate the value of the current node
        /// 1. How many lines to consume
        /// 2. Is the value valid for the current datatype
        /// </summary>
        /// <param name="currLineLength"></param>
        /// <returns></returns>
        public bool ValidateCurrentNode(int currLineLength)
        {
            // we only want these under special circumstances
            if (NumberOfParameters== 0 ) //if no parameters
            {
                // With zero expected parameters there is nothing to consume, so the node is always
                // valid.
                return true;
            }
            // consume parameters
            else if (currLineLength > NumberOfParameters && Value.GetType() != TargetDataType)
            {
                // Fails only when the line holds more items than NumberOfParameters and the
                // runtime type of Value differs from TargetDataType. Value is a string, so any
                // target type other than string fails on an over-long line.
                return false;
            }
            else
            {
                return true;
            }

        }
    }
}

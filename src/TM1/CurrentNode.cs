/*
 * Pairs a code node with a target object, as queued by ProcessRoot's breadth-first walk.
 */
using RalroRex;

namespace TM1
{
    public class CurrentNode
    {
        public CurrentNode(CodeNode Node, xObject Target)
        {
            this.Node = Node;
            this.Target = Target;
        }

        public CodeNode Node { get; set; }
        public xObject Target{ get; set; }
    }
}

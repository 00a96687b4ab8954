/*
 * Walks a node's tree breadth-first with a queue, having each node not coded "Root" process itself
 * against the given target.
 */
using System.Collections.Generic;
using System.Linq;
using RalroRex;

namespace TM1
{
    public class ProcessRoot : ICodeNodeProcess
    {
        public void ProcessNode(CodeNode Node, xObject Target)
        {
            var FNextNodes = new Queue<CurrentNode>();

            FNextNodes.Enqueue(new CurrentNode(Node, Target));

            while (FNextNodes.Any())
            {
                var CurrentNode = FNextNodes.Dequeue();
                xObject TargetObj = null;

                // The tree's top node has code "Root" and is skipped, but its children are still
                // queued.
                if (CurrentNode.Node.Code != "Root")
                    CurrentNode.Node.ProcessNode(Target);


                foreach (var item in CurrentNode.Node.ChildNodes)
                    FNextNodes.Enqueue(new CurrentNode(item, TargetObj));
            }
        }
    }
}

/*
 * Walks the node's child tree depth-first, passing each child the target of its parent level; a
 * child with code "275" requires that target to be a Subset, as the cast throws otherwise.
 */
using TM1;

namespace TM1
{
    public class ProcessSubset : ICodeNodeProcess
    {
        public void ProcessNode(CodeNode Node, RalroRex.xObject Target)
        {
            ProcessSubsetFunction(Node, Target, 0);
        }



        private void ProcessSubsetFunction(CodeNode Node, RalroRex.xObject Target, int level)
        {
            var tCur = Target;

            // Every child is visited, whatever its code.
            foreach (var item in Node.ChildNodes)
            {  
                switch (item.Code)
                {
                    case "275":
                        var currSub = (Subset)Target;
                        tCur = currSub;
                        break;
                    default:
                        break;
                }

                ProcessSubsetFunction(item, tCur, level + 1);
            }
        }
    }
}

/*
 * Fills a Process's variables from the children of one node, by that node's own code: under "577"
 * each child value becomes a new variable, and under "578" child values become the types of
 * existing variables.
 */
using System;
using TM1;

namespace TM1
{
    public class ProcessVariables : ICodeNodeProcess
    {
        public void ProcessNode(CodeNode Node, RalroRex.xObject Target)
        {
            // 1. add variables to prcoess
            // 2. checkthe datatype and set to third node next to variable name
            int nbrOfV = 0;
            foreach (var item in Node.ChildNodes)
            {
                var tProcess1 = (Process)Target;
                switch (Node.Code)
                {
                    case "577":
                        tProcess1.AddVariable(item.Value, "", "", 0, 0, "");
                        break;
                    case "578":
                        if (tProcess1.Variables.Count > 0)
                            tProcess1.Variables[nbrOfV].Type = item.Value;
                        break;
                    default:
                        break;
                }
                // The index counts every child, so the second child of a "578" node sets
                // Variables[1].
                nbrOfV++;
            }

        }
    }
}

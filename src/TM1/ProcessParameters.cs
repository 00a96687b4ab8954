/*
 * Adds one Process parameter per child node, splitting its value at the first comma into name and
 * default, e.g. "pA,x,y" gives pA and x,y; with no comma the value serves as both.
 */
using System;
using TM1;

namespace TM1
{
    public class ProcessParameters : ICodeNodeProcess
    {
        public void ProcessNode(CodeNode Node, RalroRex.xObject Target)
        {
            foreach (var item in Node.ChildNodes)
            {

                var tProcess1 = (Process)Target;
                var s = item.Value.Split(new[] { ',' }, 2);
                var defaultValue = s.Length > 1 ? s[1] : s[0];

                tProcess1.AddParameter(s[0].Replace("\"", "").Trim(), "", defaultValue.Replace("\"", "").Trim());
            }
        }
    }
}

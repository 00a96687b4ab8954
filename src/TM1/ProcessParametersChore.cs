/*
 * Walks a chore's code-node tree and records the values given to each chore process's parameters.
 * A "6" node adds a process to the chore, loads that process's declared parameters into
 * TempParameters and resets the position counter. Each following line-break node then supplies the
 * next parameter's value. These fields keep their state across nodes and calls, so value lines
 * need an earlier "6" node to set TempParameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalroRex;

namespace TM1
{
    public class ProcessParametersChore : ICodeNodeProcess
    {
        #region ICodeNodeProcess Members

        private int CurrentParamProcessed =0;

        IList<ProcessParameter> TempParameters;

        public void ProcessNode(CodeNode Node, xObject Target)
        {
            ProcessChoreProcessParameters(Node, Target);
        }

        /// <summary>
        /// Chore needs special handling to preserve the script part.
        /// </summary>
        /// <param name="Node"></param>
        public void ProcessChoreProcessParameters(CodeNode Node, xObject Target)
        {
            xObject b = Target;
            foreach (CodeNode cn in Node.ChildNodes)
            {
                switch (cn.Code)
                {
                    case "6":
                        Chore ch = (Chore)Target;
                        // Quotes are removed and whitespace trimmed from the process name, and
                        // parameter values get the same cleanup.
                        ChoreProcess cp = ch.AddChoreProcess(cn.Value.Replace("\"", "").Trim());
                        b = cp;
                        TempParameters = cp.Process.Parameters;
                        CurrentParamProcessed = 0;
                        break;
                    case "532": Chore ch1 = (Chore)Target; b = ch1; break;
                    case "560":
                        ChoreProcess cp1 = (ChoreProcess)Target;
                        b = cp1;
                        break;
                    // Lines keyed by a line break (Environment.NewLine in FileCodes) carry parameter
                    // values, matched to parameters by position.
                    case "\r\n":
                    case "\n":
                        ChoreProcess cp2 = (ChoreProcess)Target;
                        int count = TempParameters.Count();

                        if(count >0) //do not add - would mess up piping of parameters.
                        {
                            // With 2 parameters, the first two values go to positions 0 and 1 and
                            // the counter reaches 2. A third value passes 2 >= 2, but
                            // ElementAtOrDefault(2) is null, so the value is dropped and the
                            // counter moves to 3; later values fail the check and are skipped.
                            if (count >= CurrentParamProcessed)
                            {
                                if (TempParameters.ElementAtOrDefault(CurrentParamProcessed) != null)
                                {
                                    cp2.AddParameterValue(TempParameters[CurrentParamProcessed].Name, cn.Value.Replace("\"", "").Trim());
                                }
                                CurrentParamProcessed = CurrentParamProcessed + 1;
                            }
                        }
                        b = cp2;
                        break;

                }//end of switch
                // The switch has no default case, so an unmatched code keeps the previous b, and
                // nodes under a "6" node see its ChoreProcess as Target.
                ProcessChoreProcessParameters(cn, b);
            }
        }
        #endregion
      }
}

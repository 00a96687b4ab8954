/*
 * Applies one data-source node to a Process target, chosen by the node's code. Code "570" sets the
 * data source name. When the data source type is VIEW or SUBSET, it also looks up the cube or
 * dimension named by the data source location and relates the process to the named view or subset
 * if both are found. Code "571" only sets the name, and only when the value is nonblank.
 */
using System;
using TM1;

namespace TM1
{
    public class DataSourceLocationProcessing : ICodeNodeProcess
    {
        public void ProcessNode(CodeNode Node, RalroRex.xObject Target)
        {
            // The target must be a Process; any other type makes this cast throw.
            var tProcess = (Process)Target;
            switch (Node.Code)
            {
                case "570":
                    tProcess.DataSourceName = Node.Value.Replace("\"","");

                    // Quotes are removed and spaces trimmed before the exact, case-sensitive
                    // compare, so a quoted VIEW with a trailing space still matches.
                    if (tProcess.DataSourceType.Replace("\"", "").Trim() == "VIEW")
                    {
                        var cube = Target.Context.GetObject<Cube>(tProcess.DataSourceLocation.Replace("\"", "").Trim());
                        if (cube != null)
                        {
                            if (!string.IsNullOrWhiteSpace(Node.Value))
                            {
                                // The lookup uses the trimmed name, while DataSourceName above
                                // keeps any surrounding spaces.
                                var tmpView = cube.GetView( Node.Value.Replace("\"", "").Trim());


                                if (tmpView != null)
                                    Target.AddRelationship(typeof(ProcessDataSourceLocationRelationship),
                                                           tmpView);
                            }

                        }
                    }
                    else if (tProcess.DataSourceType.Replace("\"", "").Trim()== "SUBSET")
                    {
                        var dimension = Target.Context.GetObject<Dimension>(tProcess.DataSourceLocation.Replace("\"", "").Trim());
                        if (dimension != null)
                        {
                            if (!string.IsNullOrWhiteSpace(Node.Value))
                            {
                                var tmpSubset = dimension.GetSubset( Node.Value.Replace("\"", "").Trim());

                                if (tmpSubset != null)
                                    Target.AddRelationship(typeof(ProcessDataSourceLocationRelationship), tmpSubset);
                            }

                        }
                    }

                    break;
                case "571":
                    if (!string.IsNullOrWhiteSpace(Node.Value))
                        tProcess.DataSourceName = Node.Value.Replace("\"","");
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Walks a code-node tree recursively and builds an application: groups go under the application,
 * and items go under a group. For each child, the code picks the object that the child's own
 * children will attach to, then recurses with it. Each case casts the current Target to the type
 * its code expects, so nodes must arrive in that nesting or the cast throws.
 */
using RalroRex;

namespace TM1 
{
    /// <summary>
    /// Read in any directory structure. Path as identifier.
    /// Read in applications. 
    /// directory.QDR relationship will have to be fixed in the final parse step.
    /// second and third level will not have their path fixed
    /// </summary>
    public class ProcessApplications : ICodeNodeProcess
    {

        #region ICodeNodeProcess Members

        public void ProcessNode(CodeNode Node, xObject Target)
        {
            ProcessApplication(Node, Target,0);
        }
        #endregion

        /// <summary>
        /// Process a directory and its applications.
        /// </summary>
        /// <param name="Node"></param>
        private void ProcessApplication(CodeNode Node, xObject Target,int level)
        {
            // b is not reset for each child, so a child whose code falls to the default case
            // recurses with whatever b the previous sibling left. For example, an unknown node
            // after a "3011" node is read against the new group.
            xObject b = Target;
            foreach (CodeNode cn in Node.ChildNodes)
            {
                switch (cn.Code)
                {
                    #region directories
                    case "3000":
                    case "3006":
                    case "3010":
                        Application d = (Application)Target;
                        b = d;
                        break;
                    case "3001":
                    case "3002":
                    case "3003":
                    case "3004":
                    case "3005":
                        Application a = (Application)Target;
                        // The node's MappedProperty names the property that receives the value, so
                        // that mapping decides which field codes 3001 to 3005 set, and codes 4001
                        // to 4006 below work the same way.
                        a.SetData(cn.MappedProperty, cn.Value);
                        b = a;
                        break;
                    case "7":
                        Application h = (Application)Target;
                        h.AddCube(cn.Value);
                        b = h;
                        break;
                #endregion
                #region applications
                    case  "3011" : Application e= (Application)Target;
                                // The new group becomes the target for this node's children, so
                                // 3012 and 4000 nodes nested under it apply to that group.
                                ApplicationGroup f=e.AddApplicationGroup(cn.Value, "", "");
                                b= f;
                                break;
                    case "3012" : ApplicationGroup g = (ApplicationGroup)Target;
                        g.Description = cn.Value; 
                        b= g;
                        break;
                    case "4000" : ApplicationGroup i = (ApplicationGroup)Target;
                        ApplicationItem j = i.AddApplicationItem(cn.Value,"","","","","");
                        b= j;
                        break;
                    case "4001" :
                    case "4002" :
                    case "4003" :
                    case "4004" : 
                    case "4005" : 
                    case "4006" : ApplicationItem c = (ApplicationItem)Target;
                        c.SetData(cn.MappedProperty, cn.Value);b=c;
                         break;
                #endregion
                    default : break;
                }
                ProcessApplication(cn, b, level + 1);
            }
        }

    }
}

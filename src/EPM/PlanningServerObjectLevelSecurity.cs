/*
 * An xRelationship subtype with two constructors; the second runs the base constructor and then
 * assigns the given xContext to Context.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    public class PlanningServerObjectLevelSecurity : xRelationship
    {
        public PlanningServerObjectLevelSecurity() : base() { }
        public PlanningServerObjectLevelSecurity(xContext Model)
            : base()
        {
            this.Context = Model;
        }
    }
}

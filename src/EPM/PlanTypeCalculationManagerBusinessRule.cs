/*
 * An xRelationship subtype with no members of its own beyond a parameterless base constructor.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    public class PlanTypeCalculationManagerBusinessRule : xRelationship
    {
        public PlanTypeCalculationManagerBusinessRule() : base() { }
    }
}

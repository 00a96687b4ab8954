/*
 * An xRelationship subtype that adds only a parameterless base constructor.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    public class PlanTypeCalculation : xRelationship
    {
        public PlanTypeCalculation() : base() { }
    }
}

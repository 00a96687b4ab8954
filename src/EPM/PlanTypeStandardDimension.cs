/*
 * An xRelationship subtype that adds nothing beyond a parameterless base constructor.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    public class PlanTypeStandardDimension : xRelationship
    {
        public PlanTypeStandardDimension() : base() { }
    }
}

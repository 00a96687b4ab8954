/*
 * An xRelationship subtype with no members of its own, marked IsComparable = true through
 * CoreClassObject.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningServerApplicationPreferences : xRelationship
    {
        public PlanningServerApplicationPreferences() : base() { }
    }
}

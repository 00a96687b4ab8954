/*
 * An xRelationship subtype flagged IsComparable = true by CoreClassObject, with no members.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningServerMenu : xRelationship
    {
        public PlanningServerMenu() : base() { }
    }
}

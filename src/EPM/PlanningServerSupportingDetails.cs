/*
 * An xRelationship subtype without members, flagged IsComparable = true by CoreClassObject.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningServerSupportingDetails : xRelationship
    {
        public PlanningServerSupportingDetails() : base() { }
    }
}

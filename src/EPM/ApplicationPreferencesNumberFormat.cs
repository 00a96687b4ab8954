/*
 * An empty xRelationship subclass whose CoreClassObject attribute sets IsComparable to true.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class ApplicationPreferencesNumberFormat : xRelationship
    {
        public ApplicationPreferencesNumberFormat() : base() { }
    }
}

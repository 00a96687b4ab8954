/*
 * An xRelationship subtype with no members of its own, flagged IsComparable = true by
 * CoreClassObject.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;


namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class ApplicationSettingsOutOfOfficeOptions : xRelationship
    {
        public ApplicationSettingsOutOfOfficeOptions() : base() { }
    }
}

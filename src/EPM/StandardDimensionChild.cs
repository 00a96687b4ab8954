/*
 * An xRelationship subtype with no members, flagged IsComparable = true by CoreClassObject.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class StandardDimensionChild : xRelationship
    {
        public StandardDimensionChild() : base() { }
    }
}

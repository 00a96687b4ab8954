/*
 * Empty relationship type that adds nothing to xRelationship beyond its own class.
 */
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class StatementIf : xRelationship
    {
    }
}

/*
 * Empty relationship type; Loop.Parent looks it up to find the owning Statement.
 */
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class StatementLoop : xRelationship
    {
    }
}

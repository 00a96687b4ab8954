/*
 * Empty relationship type; Statement.Parent looks it up to find an owning Loop.
 */
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class LoopStatement : xRelationship
    {
    }
}

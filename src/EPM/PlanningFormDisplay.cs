/*
 * Relationship marker type: inherits everything from xRelationship and adds nothing.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormDisplay : xRelationship
    {
    }
}

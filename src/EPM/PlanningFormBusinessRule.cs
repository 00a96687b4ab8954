/*
 * Adds no members to xRelationship; the class type itself marks the link.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormBusinessRule : xRelationship
    {
    }
}

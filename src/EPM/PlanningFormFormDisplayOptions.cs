/*
 * Empty xRelationship subclass whose type alone identifies the link kind.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormFormDisplayOptions : xRelationship
    {
    }
}

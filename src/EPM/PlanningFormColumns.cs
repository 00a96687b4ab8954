/*
 * Member-less xRelationship subclass used as a distinct relationship type key.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormColumns : xRelationship
    {
    }
}

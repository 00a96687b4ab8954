/*
 * Relationship type Pages.Parent uses to locate the owning PlanningForm.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormPages : xRelationship
    {
    }
}

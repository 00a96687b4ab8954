/*
 * Relationship type Rows.Parent passes when finding its PlanningForm.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormRows : xRelationship
    {
    }
}

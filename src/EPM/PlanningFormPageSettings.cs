/*
 * Relationship type that PageSettings.Parent passes to find its owning form.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormPageSettings : xRelationship
    {
    }
}

/*
 * Query.Parent finds its owning form through links of this type.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormQuery : xRelationship
    {
    }
}

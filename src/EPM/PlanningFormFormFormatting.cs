/*
 * Adds no state to xRelationship; it exists only as a distinct type.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormFormFormatting : xRelationship
    {
    }
}

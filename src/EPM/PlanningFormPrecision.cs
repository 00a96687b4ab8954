/*
 * Empty relationship type that Precision.Parent searches to reach its form.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormPrecision : xRelationship
    {
    }
}

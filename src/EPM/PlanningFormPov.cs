/*
 * Pov.Parent looks up links of this empty relationship type.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormPov : xRelationship
    {
    }
}

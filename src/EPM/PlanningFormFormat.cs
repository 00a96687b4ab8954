/*
 * Empty relationship subtype; its class identity is all it contributes.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormFormat : xRelationship
    {
    }
}

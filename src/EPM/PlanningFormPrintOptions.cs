/*
 * Empty xRelationship subtype; its type alone marks this link kind.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormPrintOptions : xRelationship
    {
    }
}

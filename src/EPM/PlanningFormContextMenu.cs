/*
 * Bare xRelationship subtype; links are told apart by this type.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormContextMenu : xRelationship
    {
    }
}

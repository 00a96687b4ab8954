/*
 * Comparable relationship type with no members; all behaviour comes from xRelationship.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerBusinessRuleCalculationManagerRule : xRelationship
    {

    }
}

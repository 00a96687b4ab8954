/*
 * Memberless comparable relationship type; its behaviour is inherited entirely from xRelationship.
 */
using EPM;
using RalroRex;
using RalroRex.Common;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerBusinessRuleCalculationManagerVariable : xRelationship
    {
        
    }
}

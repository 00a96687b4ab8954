/*
 * Matches the type name IXmlObject.Process builds when a CalculationManagerFormula links an
 * Expression child.
 */
using EPM;
using RalroRex;
using RalroRex.Common;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerFormulaExpression : xRelationship
    {
        
    }

    
}

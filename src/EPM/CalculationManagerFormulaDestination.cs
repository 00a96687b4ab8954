/*
 * Matches the type name IXmlObject.Process builds when a CalculationManagerFormula links a
 * Destination child.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerFormulaDestination : xRelationship
    {

    }
}

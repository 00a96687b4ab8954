/*
 * Matches the type name IXmlObject.Process builds when a CalculationManagerDimension links an
 * Expression child.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerDimensionExpression : xRelationship
    {

    }
}

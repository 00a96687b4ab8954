/*
 * Empty xRelationship subtype used purely as a link type.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class RowsFormDimension : xRelationship
    {
    }
}

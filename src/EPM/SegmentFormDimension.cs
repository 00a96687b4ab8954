/*
 * Empty xRelationship subtype; the type alone marks this relationship.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class SegmentFormDimension : xRelationship
    {
    }
}

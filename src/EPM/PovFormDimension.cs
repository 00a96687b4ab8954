/*
 * Empty xRelationship subtype; its type is its only distinguishing feature.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PovFormDimension : xRelationship
    {
    }
}

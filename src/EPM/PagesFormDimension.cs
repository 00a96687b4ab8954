/*
 * Empty xRelationship subtype; only its type distinguishes this link kind.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PagesFormDimension : xRelationship
    {
    }
}

/*
 * SmartViewOptions.Parent finds its form through links of this type.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormSmartViewOptions : xRelationship
    {
    }
}

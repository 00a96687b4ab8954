/*
 * PrintDisplay.Parent resolves its form through links of this type.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormPrintDisplay : xRelationship
    {
    }
}

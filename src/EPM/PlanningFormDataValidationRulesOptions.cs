/*
 * Empty xRelationship subtype, comparable through CoreClassObject but adding no data.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class PlanningFormDataValidationRulesOptions : xRelationship
    {
    }
}

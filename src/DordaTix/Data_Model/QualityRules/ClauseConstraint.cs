/*
 * Whether a quality-rule clause tests a field or a related entity.
 */
namespace DordaTix.Data_Model.QualityRules
{
    public enum ClauseConstraint
    {
        Field,
        RelatedEntity
    }
}

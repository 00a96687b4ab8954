/*
 * Selects among seven subset properties, numbered 0 to 6, from Name to Filter.
 */
namespace Integration.Services.Api.Subsets
{
    public enum SubsetProperties
    {
        Name = 0,
        UniqueName = 1,
        Expression = 2,
        Attributes = 3,
        Hierarchy = 4,
        MdxSetExpression = 5,
        Filter = 6
    }
}

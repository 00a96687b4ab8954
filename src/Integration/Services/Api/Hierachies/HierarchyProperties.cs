/*
 * Selects among six hierarchy properties, numbered 0 to 5, from Name to Attributes.
 */
namespace Integration.Services.Api.Hierachies
{
    public enum HierarchyProperties
    {
        Name = 0,
        UniqueName = 1,
        Cardinality = 2,
        Structure = 3,
        Visible = 4,
        Attributes = 5
    }
}

/*
 * Selects among five dimension properties, numbered 0 to 4, from Name to Hierarchies.
 */
namespace Integration.Services.Api.Dimensions
{
    public enum DimensionProperties
    {
        Name = 0,
        UniqueName = 1,
        AllLeavesHierarchyName = 2,
        Attributes = 3,
        Hierarchies = 4
    }
}

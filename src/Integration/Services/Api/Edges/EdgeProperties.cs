/*
 * Selects an edge's parent name, component name or weight, numbered 0 to 2.
 */
namespace Integration.Services.Api.Edges
{
    public enum EdgeProperties
    {
        ParentName = 0,
        ComponentName = 1,
        Weight = 2
    }
}

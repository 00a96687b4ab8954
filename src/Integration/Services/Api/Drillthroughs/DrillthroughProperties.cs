/*
 * Holds one drillthrough property, Name, numbered 0.
 */
namespace Integration.Services.Api.Drillthroughs
{
    public enum DrillthroughProperties
    {
        Name = 0
    }
}

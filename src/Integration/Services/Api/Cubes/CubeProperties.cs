/*
 * Selects among five cube properties, numbered 0 to 4, from Name to LastDataUpdate.
 */
namespace Integration.Services.Api.Cubes
{
    public enum CubeProperties
    {
        Name = 0,
        Rules = 1,
        DrillthroughRules = 2,
        LastSchemaUpdate = 3,
        LastDataUpdate = 4
    }
}

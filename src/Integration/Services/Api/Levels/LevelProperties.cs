/*
 * Selects among five level properties, numbered 0 to 4, from Number to Type.
 */
namespace Integration.Services.Api.Levels
{
    public enum LevelProperties
    {
        Number = 0,
        Name = 1,
        UniqueName = 2,
        Cardinality = 3,
        Type = 4
    }
}

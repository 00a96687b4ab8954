/*
 * Holds a single cellset property, ID, with value 0.
 */
namespace Integration.Services.Api.Cellset
{
    public enum CellsetProperties
    {
        ID = 0
    }
}

/*
 * Holds a single cellset axis tuple property, Ordinal, with value 0.
 */
namespace Integration.Services.Api.Cellset
{
    public enum CellsetAxisTupleProperties
    {
        Ordinal = 0
    }
}

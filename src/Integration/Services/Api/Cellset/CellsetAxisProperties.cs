/*
 * Selects one of two cellset axis properties, Ordinal (0) or Cardinality (1).
 */
namespace Integration.Services.Api.Cellset
{
    public enum CellsetAxisProperties
    {
        Ordinal = 0,
        Cardinality = 1
    }
}

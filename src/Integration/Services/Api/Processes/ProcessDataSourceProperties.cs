/*
 * Selects among six process data source properties, numbered 0 to 5, from Type to DataSourceQuery.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDataSourceProperties
    {
        Type = 0,
        DataSourceNameForClient = 1,
        DataSourceNameForServer = 2,
        View = 3,
        Subset = 4,
        DataSourceQuery = 5
    }
}

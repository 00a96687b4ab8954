/*
 * Exposes a data source and its location, both typed only as object.
 */
namespace TM1
{
    public interface IDataSourceLocation
    {
        object DataSourceLocation { get; set; }
        object DataSource { get; set; }
    }
}

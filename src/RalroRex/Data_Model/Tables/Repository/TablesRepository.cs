/*
 * Checks for a table by formatting the escaped table name into the TABLE_EXISTS query.
 */
using SqlServerDataAccess.Repository;

namespace RalroRex.Data_Model.Tables.Repository;

public class TablesRepository : BaseRepository
{
    public TablesRepository()
    {
    }

    /// <summary>
    /// Returns the raw scalar unchanged; how to read it depends on what the query selects.
    /// </summary>
    public object CheckTableExists(string tableName)
    {
        return ExecuteScalar(string.Format(Queries.TABLE_EXISTS, EscapeLiteral(tableName)));
    }

    /// <summary>
    /// Doubles single quotes so the name can sit inside a SQL string literal; null stays null.
    /// </summary>
    private static string EscapeLiteral(string value)
    {
        return value?.Replace("'", "''");
    }
}

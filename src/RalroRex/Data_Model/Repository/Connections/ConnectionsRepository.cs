/*
 * Reads connection rows and writes back a connection's password, message-log delta URL or
 * audit-log delta URL. Each update formats the connection ID and an escaped text value into a
 * query from Queries and runs it through the base Query helper.
 */
namespace RalroRex.Data_Model.Repository.Connections;
using Fenletia.Connections;
using SqlServerDataAccess.Repository;
using System.Collections.Generic;
using System.Data;

public class ConnectionsRepository : BaseRepository
{
    //Read
    public IEnumerable<Connection> GetAll()
    {
        return Query<Connection>(RalroRex.Data_Model.Connections.Repository.Queries.ALL_CONNECTIONS, null);
    }

    public void UpdatePassword(Connection connection)
    {
        using (IDbConnection dbConnection = CreateConnection())
        {
            dbConnection.Open();
            // Only the password goes through EscapeLiteral; the ID is formatted into the query as
            // it stands. The update statement is run through Query, and the returned rows are
            // discarded.
            string query = string.Format(RalroRex.Data_Model.Connections.Repository.Queries.UPDATE_CONNECTION_PASSWORD, connection.ID, EscapeLiteral(connection.Password));
            _ = Query<Connection>(query, null);
        }
    }

    public void UpdateDeltaUrl(Connection connection)
    {
        using (IDbConnection dbConnection = CreateConnection())
        {
            dbConnection.Open();
            string query = string.Format(RalroRex.Data_Model.Connections.Repository.Queries.UPDATE_DELTA_URL, connection.ID, EscapeLiteral(connection.MessageLogDeltaUrl));
            _ = Query<Connection>(query);
        }
    }

    public void UpdateAuditDeltaUrl(Connection connection)
    {
        using (IDbConnection dbConnection = CreateConnection())
        {
            dbConnection.Open();
            string query = string.Format(RalroRex.Data_Model.Connections.Repository.Queries.UPDATE_AUDIT_DELTA_URL, connection.ID, EscapeLiteral(connection.AuditLogDeltaUrl));
            _ = Query<Connection>(query);
        }
    }

    /// <summary>
    /// Doubles each single quote so the value fits inside a SQL string literal; for example, it's
    /// becomes it''s. A null value stays null.
    /// </summary>
    private static string EscapeLiteral(string value)
    {
        return value?.Replace("'", "''");
    }
}

/*
 * Reads snapshot ids, the snapshot count and models through SQL templates held in Queries, and
 * deletes snapshots in two steps. BuildDeleteSnapshots asks the database for the list of delete
 * statements for a context id. DeleteSnapshotByQueries then runs that list, in order, inside one
 * transaction on a single connection. Callers are expected to pass the first method's result to
 * the second.
 */
using SqlServerDataAccess.Repository;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using TM1;
using RalroRex.Common;

namespace DordaTix.Data_Model.Repository
{
    public class SnapshotsRepository : BaseRepository
    {
        public IEnumerable<Guid> GetIds()
        {
            return Query<Guid>(Queries.GET_MODEL_IDS, null);
        }

        public int GetCount()
        {
            // First throws if the count query returns no row.
            return Query<int>(Queries.GET_SNAPSHOTS_COUNT, null).First();
        }

        public IEnumerable<Model> GetModelById(Guid snapshotId)
        {
            var query = string.Format(Queries.GET_MODEL_BY_ID, snapshotId);
            return Query<Model>(query, null);
        }

        public List<string> BuildDeleteSnapshots(string contextId)
        {
            // Doubling single quotes lets the context id sit inside a quoted literal in the
            // template without ending it early.
            var query = string.Format(Queries.GET_SNAPSHOT_DELETION_QUERIES, contextId.ToString().Replace("'", "''"));

            return Query<string>(query, null);
        }

        public bool DeleteSnapshotByQueries(List<string> queries, IQDLogger logger)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();
                    // The transaction makes the statement list all-or-nothing: if any statement
                    // throws, Commit is skipped and disposing the transaction rolls back the
                    // earlier deletes. An empty list commits nothing and returns true.
                    using (var transaction = connection.BeginTransaction())
                    {
                        foreach (var query in queries)
                        {
                            DeleteSnapshotByQuery(query, (SqlConnection)connection, (SqlTransaction)transaction);
                        }
                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                    // The failure is logged at Info level along with the full exception text.
                    logger.Info(String.Format("Failed to delete snapshot - error: {0}", ex));
                    return false;
            }

            return true;
        }

        private void DeleteSnapshotByQuery(string query, SqlConnection connection, SqlTransaction transaction)
        {
            using (var cmd = new SqlCommand(query, connection))
            {
                // Every command on a connection with an open transaction must be enlisted in it,
                // or SqlCommand refuses to execute.
                cmd.Transaction = transaction;
                cmd.ExecuteNonQuery();
            }
        }
    }
}

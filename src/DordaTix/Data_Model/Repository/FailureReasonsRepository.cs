/*
 * Looks up a single failure reason, either by ID or by name, using parameterized queries. Each
 * lookup writes any exception to the console and rethrows it.
 */
using System;
using System.Linq;
using Integration.Services.Api.FailureReasons;
using SqlServerDataAccess.Repository;

namespace DordaTix.Data_Model.Repository
{
    public class FailureReasonsRepository : BaseRepository
    {
        public FailureReason GetFailureReasonByID(string ID)
        {
            try
            {
                using (var conn = CreateConnection())
                {
                    conn.Open();
                    using (var connection = CreateConnection())
                    {
                        connection.Open();
                        // The anonymous object supplies the parameter value under the name ID.
                        // FirstOrDefault yields null when no row matches and the first row when
                        // several do.
                        return Query<FailureReason>(Queries.GET_FAILURE_REASON_BY_ID, new { ID }).FirstOrDefault();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // A bare throw rethrows the same exception and keeps its original stack trace, so
                // callers still see the failure.
                throw;
            }
        }

        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        public FailureReason GetFailureReasonByName(string Name)
        {
            try
            {
                using (var conn = CreateConnection())
                {
                    conn.Open();
                    using (var connection = CreateConnection())
                    {
                        connection.Open();
                        // Same as the ID lookup, but the parameter is bound under the name Name.
                        return Query<FailureReason>(Queries.GET_FAILURE_REASON_BY_NAME, new { Name }).FirstOrDefault();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
    }
}

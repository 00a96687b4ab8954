/*
 * Reads and writes deployment history rows through BaseRepository. The getters fill query
 * templates from Queries with an object type number, a URL, or both, and Insert writes all given
 * records in one parameterized statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using FileReader;
using DordaTix.Data_Model.Repository;
using SqlServerDataAccess.Repository;
using TM1.Deployment;

namespace TM1.Repository
{
    public class DeploymentObjectHistoryRepository : BaseRepository
    {
        public IEnumerable<DeploymentObjectHistory> GetAll()
        {
            return Query<DeploymentObjectHistory>(Queries.ALL_DEPLOYMENT_OBJECT_HISTORY, null);
        }

        public IEnumerable<DeploymentObjectHistory> GetByType(ObjectType type)
        {
            // The ObjectType goes into the SQL text as its integer value.
            var query = String.Format(Queries.ALL_DEPLOYMENT_OBJECT_HISTORY_FOR_TYPE, (int) type);
            return Query<DeploymentObjectHistory>(query, null);
        }

        public IEnumerable<DeploymentObjectHistory> GetByUrl(String url)
        {
            // Single quotes are doubled, so a'b becomes a''b, because the URL is formatted into
            // the SQL text rather than passed as a parameter. A null URL formats as an empty
            // string.
            var query = String.Format(Queries.ALL_DEPLOYMENT_OBJECT_HISTORY_FOR_URL, url?.Replace("'", "''"));
            return Query<DeploymentObjectHistory>(query, null);
        }

        public IEnumerable<DeploymentObjectHistory> GetByTypeAndUrl(ObjectType type, string url)
        {
            var query = String.Format(Queries.ALL_DEPLOYMENT_OBJECT_HISTORY_FOR_TYPE_AND_URL, (int) type, url?.Replace("'", "''"));
            return Query<DeploymentObjectHistory>(query, null);
        }

        public Boolean Insert(IEnumerable<DeploymentObjectHistory> history)
        {
            using (IDbConnection conn = CreateConnection())
            {
                conn.Open();

                var parameters = new List<SqlParameter>();

                String query = null;
                // Builds one INSERT ... SELECT with a UNION SELECT per record. Two records give
                // SELECT @Server0, @Deploy0, @Run0 UNION SELECT @Server1, @Deploy1, @Run1. UNION
                // drops identical rows, so duplicate records are inserted once.
                for (int i = 0; i < history.Count(); i++)
                {
                    if (query.IsNullOrEmpty())
                    {
                        query = String.Format("INSERT INTO DeploymentObjectHistory (ServerUrl, DeploymentObjectId, RunDate) SELECT {0}, {1}, {2}", "@Server" + i, "@Deploy" + i, "@Run" + i);
                    }
                    else
                    {
                        query += String.Format(" UNION SELECT {0}, {1}, {2}", "@Server" + i, "@Deploy" + i, "@Run" + i);
                    }

                    parameters.Add(new SqlParameter("@Server" + i, history.ElementAt(i).ServerUrl));
                    parameters.Add(new SqlParameter("@Deploy" + i, history.ElementAt(i).DeploymentObjectId));
                    parameters.Add(new SqlParameter("@Run" + i, history.ElementAt(i).RunDate));
                }

                // An empty history leaves query null, so no command is sent, and the method still
                // returns true.
                if (query != null)
                {
                    // The cast requires CreateConnection to return a SqlConnection.
                    using (var command = new SqlCommand(query, (SqlConnection)conn))
                    {
                        command.Parameters.AddRange((parameters.ToArray()));

                        command.ExecuteNonQuery();
                    }
                }

            }

            return true;
        }
    }
}

/*
 * Reads and writes SearchUIQuery rows in the SearchUIQueries table. Reads build their SQL text
 * from the given ids and go through the inherited Query helper. Writes open their own connection
 * from CreateConnection, bind values as SqlParameters and run a SqlCommand, which needs that
 * connection to be a SqlConnection. Create first checks for an existing row with the same
 * QueryName and inserts only if none is found. Both Create and Update return a bool instead of
 * throwing, so any exception comes back as false.
 */
using Dapper;
using SqlServerDataAccess.Repository;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using RALVIFEN.Search;

namespace DordaTix.Data_Model.Repository
{
    public class SearchUIQueryRepository : BaseRepository
    {
        public IEnumerable<SearchUIQuery> GetAll()
        {
            var command = "SELECT * FROM SearchUIQueries";
            return Query<SearchUIQuery>(command, null);
        }

        /// <summary>
        /// Returns the profile's own queries together with every query whose ProfileId is NULL, so
        /// rows with no ProfileId show up for all profiles.
        /// </summary>
        public IEnumerable<SearchUIQuery> Get(Guid profileId)
        {
            var command = string.Format(@"SELECT * FROM SearchUIQueries WHERE ProfileId = '{0}' OR ProfileId IS NULL", profileId.ToString());
            return Query<SearchUIQuery>(command, null);
        }

        public SearchUIQuery GetById(Guid id)
        {
            var command = string.Format(@"SELECT * FROM SearchUIQueries WHERE QueryID = '{0}'", id);
            // Single throws when no row, or more than one row, has this id.
            return Query<SearchUIQuery>(command, null).Single();
        }

        public bool Create(SearchUIQuery query)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();
                    var parameters = new List<SqlParameter>();
                    parameters.Add(new SqlParameter("@QueryName", query.QueryName));
                    // A null description is sent as DBNull.Value because a SqlParameter whose
                    // Value is null counts as not supplied, and the command would fail.
                    parameters.Add(new SqlParameter("@QueryDescription", (object)query.QueryDescription ?? DBNull.Value));
                    parameters.Add(new SqlParameter("@QueryGroup", query.QueryGroup));
                    parameters.Add(new SqlParameter("@Query", query.Query));
                    parameters.Add(new SqlParameter("@IsVendorQuery", query.IsVendorQuery));

                    // Runs through Dapper's Query extension on the open connection. TOP 1 makes
                    // the count either 0 or 1.
                    var sql = "SELECT TOP 1 * FROM SearchUIQueries WHERE QueryName = @QueryName";
                    var queryResult = connection.Query(sql, new { QueryName = query.QueryName }).Count();

                    // A duplicate name returns false without inserting, which the caller cannot
                    // tell apart from a failed insert.
                    if (queryResult != 0)
                    {
                        return false;
                    }

                    string insertQuery = null;

                    // Without a ProfileId, that column is left out of the insert entirely instead
                    // of being bound as a parameter.
                    if (!query.ProfileId.HasValue)
                    {
                        insertQuery = string.Format("INSERT INTO SearchUIQueries (QueryId, QueryName, QueryGroup, Query, IsVendorQuery, QueryDescription) SELECT {0}, {1}, {2}, {3}, {4}, {5}", "@QueryId", "@QueryName", "@QueryGroup", "@Query", "@IsVendorQuery", "@QueryDescription");
                        // The generated QueryId is not written back to the query object, so the
                        // caller does not learn the new row's id.
                        parameters.Add(new SqlParameter("@QueryId", Guid.NewGuid()));
                    }
                    else
                    {
                        insertQuery = string.Format("INSERT INTO SearchUIQueries (QueryId, QueryName, QueryGroup, Query, IsVendorQuery, QueryDescription, ProfileId) SELECT {0}, {1}, {2}, {3}, {4}, {5}, {6}", "@QueryId", "@QueryName", "@QueryGroup", "@Query", "@IsVendorQuery", "@QueryDescription", "@ProfileId");
                        parameters.Add(new SqlParameter("@QueryId", Guid.NewGuid()));
                        parameters.Add(new SqlParameter("@ProfileId", query.ProfileId));
                    }

                    // The cast throws if CreateConnection returns some other connection type; the
                    // catch turns that into false.
                    using (var cmd = new SqlCommand(insertQuery, (SqlConnection)connection))
                    {
                        cmd.Parameters.AddRange(parameters.ToArray());
                        cmd.ExecuteNonQuery();
                    }

                    return true;
                }
            }
            catch (Exception) { }

            // Reached only after an exception, because both successful and duplicate paths return
            // earlier.
            return false;
        }

        public bool Update(SearchUIQuery query)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();
                    var parameters = new List<SqlParameter>();
                    // Matches the row by QueryId and rewrites every editable column except
                    // ProfileId, which keeps its stored value.
                    var updateQuery = string.Format("UPDATE SearchUIQueries SET QueryName = {0}, QueryGroup = {1}, Query = {2}, IsVendorQuery = {3}, QueryDescription = {4} WHERE QueryId = {5}", "@QueryName", "@QueryGroup", "@Query", "@IsVendorQuery", "@QueryDescription", "@QueryId");
                    parameters.Add(new SqlParameter("@QueryId", query.QueryID));
                    parameters.Add(new SqlParameter("@QueryName", query.QueryName));
                    parameters.Add(new SqlParameter("@QueryDescription", (object)query.QueryDescription ?? DBNull.Value));
                    parameters.Add(new SqlParameter("@QueryGroup", query.QueryGroup));
                    parameters.Add(new SqlParameter("@Query", query.Query));
                    parameters.Add(new SqlParameter("@IsVendorQuery", query.IsVendorQuery));

                    using (var cmd = new SqlCommand(updateQuery, (SqlConnection)connection))
                    {
                        cmd.Parameters.AddRange(parameters.ToArray());
                        // The affected-row count is ignored, so Update still returns true when no
                        // row has that QueryId.
                        cmd.ExecuteNonQuery();
                    }

                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }
    }
}

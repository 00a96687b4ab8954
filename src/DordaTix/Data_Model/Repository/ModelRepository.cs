/*
 * Queries and modifies TM1 model snapshots. It lists snapshots, checks whether one exists, sets
 * per-object unique names, deletes single object rows, and rewrites a model's generate date. Most
 * statements read from the Queries constants or are built inline from the IDs passed in.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using TM1;
using Integration.Services.Helpers;
using SqlServerDataAccess.Repository;
using Dapper;

namespace DordaTix.Data_Model.Repository
{
    public class ModelRepository: BaseRepository
    {
        public IEnumerable<Model> GetAll()
        {
            return Query<Model>(Queries.ALL_MODELS);
        }

        public bool CheckIfModelExists(Guid snapshotId)
        {
            // The inner query yields a row only when a matching model exists, so Any is true
            // exactly in that case.
            return Query<object>("select 1 where exists (select 1 from context.TM1_Model where ID = @snapshotId)", new { snapshotId }).Any();
        }

        public void UpdateUniqueName(string table, string uniqueName, Guid id)
        {
            // A table name cannot be a SQL parameter, so it is formatted into the statement. The
            // name and ID are still bound as parameters.
            string sql = string.Format("update object.{0} SET UniqueName = @uniqueName WHERE ID = @id", table);
            Execute(sql, new { uniqueName, id });
        }

        public string GetNameFromContextId(Guid contextId)
        {
            try
            {
                // Joins the model's ContextID to a connection ID and filters on the model's own ID
                // column.
                string query = $"select C.Name from context.TM1_Model M " +
                $"inner join dbo.Connections C on M.ContextID = C.ID " +
                $"where M.ID = '{contextId}'";

                return Query<string>(query).FirstOrDefault();
            }
            catch (Exception)
            {
                // Any query failure is reported as null, the same value returned when no row
                // matches.
                return null;
            }
        }

        public void DeleteFromModel(Guid contextId, Guid objectId, string schema, string tableName) {
            // Both the schema and the table are formatted into the statement, so they choose which
            // table the delete runs against.
            string query = $"delete from {schema}.{tableName} where contextid = '{contextId}' and id = '{objectId}'";
            Execute(query);
        }

        public IEnumerable<Model> GetSnapshotsByConnectionId(Guid ConnectionId)
        {
            try
            {
                using (var conn = CreateConnection())
                {
                    conn.Open();
                    string query = string.Format(Queries.ALL_MODELS_BY_CONNECTION_ID, ConnectionId);

                    return Query<Model>(query);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public void Update(Model model)
        {
            try
            {
                using (var conn = CreateConnection())
                {
                    conn.Open();
                    // The date is formatted with the invariant culture, so the month is always an
                    // English abbreviation such as Jan, whatever culture the machine uses.
                    string query = string.Format(Queries.UPDATE_GENERATE_DATE_TO_UTC_FOR_MODELS,
                        model.GenerateDate.ToString("yyyy-MMM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), model.ID);

                    // Query is used only to run the statement. Its result is discarded.
                    Query<Model>(query);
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

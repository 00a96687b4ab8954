/*
 * Reads, inserts and updates model generation history rows in context.TM1_Model_History.
 */
using System.Collections.Generic;
using DordaTix.Data_Model.Objects;
using SqlServerDataAccess.Repository;

namespace DordaTix.Data_Model.Repository
{
    public class ModelHistoryRepository : BaseRepository
    {
        public List<ModelHistory> Get()
        {
            // The inner join drops history rows whose connection no longer exists. Results are
            // grouped by connection name, with the newest generation first within each group.
            string query = "select mh.* from context.TM1_Model_History mh " +
                           "inner join dbo.Connections c on mh.ConnectionID = c.ID " +
                           "order by c.Name asc, GenerationDate desc";

            return Query<ModelHistory>(query);
        }

        public void Update(ModelHistory history)
        {
            // The GenerationStatus column is filled from the GenerationStatusString property, not
            // from a property named GenerationStatus.
            string sql = "update context.TM1_Model_History set " +
                "ContextId = @ContextId, Duration = @Duration, " +
                "GenerationStatus = @GenerationStatusString, Error = @Error, " +
                "Warnings = @Warnings where Id = @Id";

            Execute(sql, history);
        }

        public ModelHistory Save(ModelHistory history)
        {
             string sql = "insert into context.TM1_Model_History " +
                          " (ConnectionId, ContextId, GenerationDate, Duration, GenerationStatus, TriggeredBy) " +
                          "output inserted.Id " +
                          "values (@ConnectionId, @ContextId, @GenerationDate, @Duration, @GenerationStatusString, @TriggeredBy)";

            // OUTPUT inserted.Id returns the new row's identity. It is written back onto the same
            // history instance, which is then returned.
            history.Id = (int)ExecuteScalar(sql, history);

            return history;
        }
    }
}

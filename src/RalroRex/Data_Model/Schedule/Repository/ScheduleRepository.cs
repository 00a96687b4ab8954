/*
 * Loads, saves and deletes Schedule rows through the base repository. The constructor sets
 * TableName to "Schedule" for the base methods. Save decides between insert and update by whether
 * ScheduleId is empty.
 */
namespace RalroRex.Data_Model.Schedule.Repository;
using SqlServerDataAccess.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

public class ScheduleRepository : BaseRepository
{
    public ScheduleRepository()
    {
        TableName = "Schedule";
    }

    public Schedule GetForConnection(Guid ConnectionId)
    {
        // Returns the first schedule matching the connection, or null when there is none.
        return QueryFirstOrDefault<Schedule>(string.Format(Queries.LOAD_SCHEDULE_FOR_CONNECTION, ConnectionId));
    }

    /// <summary>
    /// Formats the connection ID and the numeric schedule type into the query and returns the first
    /// match or null. Any exception is written to the console and then rethrown unchanged.
    /// </summary>
    public Schedule GetScheduleForConnectionByType(Guid ConnectionId, int scheduleType)
    {
        try
        {
            using (IDbConnection dbConnection = CreateConnection())
            {
                dbConnection.Open();
                string query = string.Format(Queries.GET_SCHEDULE_FOR_CONNECTION_BY_ID_AND_TYPE, ConnectionId, scheduleType);

                using (IDbConnection dbConnection2 = CreateConnection())
                {
                    dbConnection2.Open();
                    return QueryFirstOrDefault<Schedule>(query);
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            throw;
        }
    }

    public List<Schedule> GetAll()
    {
        return Query<Schedule>(Queries.LOAD_ALL_SCHEDULES).ToList();
    }

    /// <summary>
    /// An empty ScheduleId means a new row: a fresh Guid is assigned to the object before the
    /// insert, so the caller can read the new ID afterwards. Any other ID goes to Update.
    /// </summary>
    public void Save(Schedule schedule)
    {
        if (schedule.ScheduleId == Guid.Empty)
        {
            schedule.ScheduleId = Guid.NewGuid();
            _ = Save(new List<Schedule> { schedule });
        }
        else
        {
            Update(schedule);
        }

    }

    public void Update(Schedule schedule)
    {
        base.Update(schedule);
    }

    /// <summary>
    /// Runs the delete query for the given connection ID and discards any rows returned.
    /// </summary>
    public void Delete(Guid ConnectionId)
    {
        _ = Query<Schedule>(string.Format(Queries.DELETE_SCHEDULE_FOR_CONNECTION, ConnectionId));
    }


}

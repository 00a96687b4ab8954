/*
 * Reads and writes rows of the Schedules table with Dapper and Dapper.Contrib, keyed by connection
 * id and schedule type. Each method opens its own connection and disposes it before returning, so
 * no state is shared between calls. The table must be created by CreateTable before the other
 * methods can run against it. Create stamps the connection and type onto the object before
 * inserting it, and Update writes back an object that was already loaded.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using Hyperion.Owin.Web.Models;
using System.Linq;

namespace Hyperion.Owin.Web.Repositories
{
    /// <summary>
    /// There is one schedule per connection and ScheduleType. Lookups filter on both values.
    /// </summary>
    public class ScheduleRepository : BaseRepository, IEntityRepository
    {
        public Schedule FindByConnection(int connectionId, ScheduleType scheduleType)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // The enum is sent as its integer value. No matching row gives null; several
                // rows throw.
                return conn.QuerySingleOrDefault<Schedule>("select * from Schedules where connectionId = @connectionId and scheduletype = @scheduleType", new { connectionId = connectionId, scheduleType = (int)scheduleType });
            }
        }

        public Schedule Create(Schedule schedule, int connectionId, ScheduleType scheduleType)
        {
            // The caller's connection and type override whatever the schedule object already held.
            schedule.ConnectionId = connectionId;
            schedule.ScheduleType = scheduleType;
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Insert(schedule);
            }
            // The same object is returned, now holding the connection id and type it was inserted
            // with.
            return schedule;
        }

        /// <summary>
        /// Dapper.Contrib finds the row to update by the model's key property, so the schedule must
        /// carry the id it was loaded with.
        /// </summary>
        public Schedule Update(Schedule schedule)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Update(schedule);
            }
            return schedule;
        }

        public int Delete(int connectionId)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // Deletes the schedules of every type for the connection.
                conn.Query("delete from Schedules where connectionId = @connectionId", new { connectionId = connectionId });
            }
            // The id passed in is returned, not the number of rows removed, so a connection with
            // no schedules returns the same value.
            return connectionId;
        }

        public void CreateTable()
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // There is no "if not exists" here, unlike ServerConfig, so SQLite throws when
                // this runs against an existing Schedules table.
                conn.Execute(@"create table Schedules (
                                scheduleid integer primary key autoincrement, 
                                connectionid integer, 
                                frequency integer, 
                                minute integer, 
                                hour integer, 
                                timezoneoffset integer, 
                                enabled integer, 
                                sunday integer,
                                monday integer,
                                tuesday integer,
                                wednesday integer,
                                thursday integer,
                                friday integer,
                                saturday integer,
                                day integer
                            )");
            }
        }
    }
}

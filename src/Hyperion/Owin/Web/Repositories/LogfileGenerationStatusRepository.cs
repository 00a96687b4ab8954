/*
 * Reads and writes log-file generation status rows in LogfileGenerationStatuses through Dapper.
 * Each call opens a fresh connection from DatabaseConnection and disposes it before returning.
 * Paged reads turn a PaginateModel into LIMIT offset, count. The autoincrement create statement is
 * SQLite syntax. CreateTable has to run once before the other calls and fails if the table already
 * exists.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using System.Collections.Generic;
using System.Linq;
using Hyperion.Owin.Web.Models;

namespace Hyperion.Owin.Web.Repositories
{
    public class LogfileGenerationStatusRepository : BaseRepository, IEntityRepository
    {
        public IEnumerable<LogfileStatus> GetAll()
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // Dapper's Query buffers all rows by default, so the results are complete before
                // the connection is disposed.
                return conn.Query<LogfileStatus>("select * from LogfileGenerationStatuses");
            }
        }

        public LogfileStatus Get(int logfileGenerationStatusId)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // QuerySingle throws when no row or more than one row matches, so an unknown id
                // surfaces as an exception rather than null.
                return conn.QuerySingle<LogfileStatus>("select * from LogfileGenerationStatuses where logfilegenerationStatusId = @logfileGenerationStatusId", new { logfileGenerationStatusId = logfileGenerationStatusId });
            }
        }

        public IEnumerable<LogfileStatus> Get(PaginateModel pagination)
        {
            if (pagination == null) pagination = new PaginateModel();
            // Rows come back newest first, and a null pagination falls back to page 1 of 20. For
            // example, CurrentPage 3 with PageSize 20 gives offset 40, returning rows 41 to 60.
            string sql = "select * from LogfileGenerationStatuses order by LogfileGenerationDate desc limit @offset, @pageSize";
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                return conn.Query<LogfileStatus>(sql, new { offset = (pagination.CurrentPage - 1) * pagination.PageSize, pageSize = pagination.PageSize });
            }
        }

        public IEnumerable<LogfileStatus> GetByConnection(int connectionId, PaginateModel pagination = null)
        {
            using (var conn = DatabaseConnection())
            {
                // The LIMIT clause is appended only when pagination is given. Without it, every
                // row for the connection is returned, and offset and pageSize are still sent but
                // not used by the SQL. Unlike the paged Get, no ordering is applied here.
                string paginateStr = "";
                if (pagination != null)
                {
                    paginateStr = " limit @offset, @pageSize";
                }
                conn.Open();
                return conn.Query<LogfileStatus>("select * from LogfileGenerationStatuses where ConnectionId = @connectionId" + paginateStr, new
                {
                    connectionId = connectionId,
                    offset = pagination == null ? 0 : (pagination.CurrentPage - 1) * pagination.PageSize,
                    pageSize = pagination == null ? 0 : pagination.PageSize
                });
            }
        }

        public LogfileStatus Update(LogfileStatus status)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // Dapper.Contrib updates the row matched by LogfileGenerationStatusId, and the
                // same instance passed in is returned.
                conn.Update(status);
            }
            return status;
        }

        public LogfileStatus Create(LogfileStatus status)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // Dapper.Contrib inserts every mapped property except the key column; the instance
                // passed in is returned.
                conn.Insert(status);
            }
            return status;
        }

        public void CreateTable()
        {
            using(var conn = DatabaseConnection())
            {
                conn.Open();
                // The lowercase column names are matched to LogfileStatus properties
                // case-insensitively by Dapper. The date column is text, so ordering by it
                // compares strings.
                conn.Execute(@"create table LogfileGenerationStatuses (
                        logfilegenerationstatusid integer primary key autoincrement, 
                        connectionid integer not null, 
                        connectionname varchar(100) not null,
                        username varchar(100), 
                        logfilegenerationdate varchar(100) not null,
                        message varchar(512) not null,
                        logfilegenerationstatuses integer not null
                    )");
            }
        }
    }
}

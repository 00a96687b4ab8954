/*
 * Reads and writes generation status records through Dapper, opening one short-lived connection
 * per call. Paged reads build a limit clause from the page model. Get sorts newest first by
 * generation date, while GetByConnection filters by connection and pages only when a page model is
 * given.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using Hyperion.Owin.Web.Models;
using System.Collections.Generic;

namespace Hyperion.Owin.Web.Repositories
{
	public class GenerationStatusRepository : BaseRepository, IEntityRepository
	{
		public IEnumerable<GenerationStatus> GetAll()
		{
			using (var c = DatabaseConnection())
			{
				c.Open();
				return c.Query<GenerationStatus>("select * from GenerationStatuses");
			}
		}
		public GenerationStatus Get(int generationStatusId)
		{
			using (var c = DatabaseConnection())
			{
				c.Open();
				// QuerySingle throws when no row, or more than one row, matches, rather than
				// returning null.
				return c.QuerySingle<GenerationStatus>("select * from GenerationStatuses where generationStatusId = @generationStatusId", new { generationStatusId });
			}
		}

		public IEnumerable<GenerationStatus> Get(PaginateModel pagination)
		{
			// A null page model falls back to PaginateModel's defaults.
			if (pagination == null) pagination = new PaginateModel();

			// The offset is (page - 1) * size. Page 3 with size 20 gives "limit 40, 20", which
			// skips 40 rows. Both numbers go into the SQL text rather than being bound as
			// parameters. Dates are stored as varchar, so the order follows their text.
			var sql = $"select * from GenerationStatuses order by GenerationDate desc limit {(pagination.CurrentPage - 1) * pagination.PageSize}, {pagination.PageSize}";
			using (var c = DatabaseConnection())
			{
				c.Open();
				return c.Query<GenerationStatus>(sql);
			}
		}

		public IEnumerable<GenerationStatus> GetByConnection(int connectionId, PaginateModel pagination = null)
		{
			using (var c = DatabaseConnection())
			{
                var additional = "";
                // Without a page model every row for the connection is returned. With one, the
                // same offset formula as Get applies, but no ordering clause is added.
                if (pagination!=null) {
                    // paginate for performance
                    additional =  $" limit {(pagination.CurrentPage - 1) * pagination.PageSize}, {pagination.PageSize}";
                }
				c.Open();
				return c.Query<GenerationStatus>("select * from GenerationStatuses where ConnectionId = @connectionId" + additional, new { connectionId });
			}
		}
		public GenerationStatus Update(GenerationStatus status)
		{
			using (var c = DatabaseConnection())
			{
				c.Open();
				c.Update(status);
			}

			return status;
		}

		public GenerationStatus Create(GenerationStatus status)
		{
			using (var c = DatabaseConnection())
			{
				c.Open();
				c.Insert(status);
			}

			return status;
		}

		public void CreateTable()
		{
			using (var connection = DatabaseConnection())
			{
				connection.Open();

				connection.Execute(
					@"create table GenerationStatuses (
                        generationstatusid integer primary key autoincrement, 
                        connectionid integer not null, 
                        connectionname varchar(100) not null,
                        username varchar(100), 
                        generationdate varchar(100) not null,
                        message varchar(512) not null,
                        generationstatuses integer not null
                    )");
			}
		}
	}
}

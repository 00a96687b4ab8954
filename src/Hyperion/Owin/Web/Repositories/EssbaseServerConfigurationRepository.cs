/*
 * Stores Essbase server configurations for each connection through Dapper, and keeps each
 * configuration's planning package in step by calling the planning configuration repository after
 * its own rows are written. Update compares an old list and a new list by id. Old rows with no
 * match are deleted, new rows with id zero are inserted through Create, and matched rows are
 * updated along with their packages. Each method opens and disposes its own connection.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using Hyperion.Contracts;
using Hyperion.Owin.Web.Services;
using System.Collections.Generic;
using System.Linq;

namespace Hyperion.Owin.Web.Repositories
{
	public class EssbaseServerConfigurationRepository : BaseRepository, IEntityRepository
	{
		/// <summary>
		/// Receives every package write. The parameterless constructor builds its own instance, and
		/// the other constructor takes one supplied by the caller.
		/// </summary>
		private readonly PlanningConfigurationRepository _planningConfigurationRepository;

		public EssbaseServerConfigurationRepository()
		{
			_planningConfigurationRepository = new PlanningConfigurationRepository();
		}
		public EssbaseServerConfigurationRepository(PlanningConfigurationRepository planningConfigurationRepository)
		{
			_planningConfigurationRepository = planningConfigurationRepository;
		}

		public IEnumerable<EssbaseServerConfiguration> FindByConnection(int connectionId)
		{
			using (var c = DatabaseConnection())
			{
				c.Open();
				return c.Query<EssbaseServerConfiguration>("select * from EssbaseServerConfigurations where connectionId = @connectionId", new { connectionId });
			}
		}
		public void Update(IEnumerable<EssbaseServerConfiguration> from, IEnumerable<EssbaseServerConfiguration> to, int connectionId)
		{
			from = from ?? Enumerable.Empty<EssbaseServerConfiguration>();
			to = to ?? Enumerable.Empty<EssbaseServerConfiguration>();
			// Example: from has ids {1,2} and to has ids {2,0}. Deletions is {1}, updates is {2},
			// and creations is the entry with id 0. These are lazy queries, so each is evaluated
			// only when it is enumerated below.
			var deletions = from.Where(x => !to.Select(y => y.EssbaseServerConfigurationId).Contains(x.EssbaseServerConfigurationId));
			var updates = to.Where(x => from.Select(y => y.EssbaseServerConfigurationId).Contains(x.EssbaseServerConfigurationId));
			var creations = to.Where(x => x.EssbaseServerConfigurationId == 0);
			Create(creations, connectionId);
			Delete(deletions);

			using (var connection = DatabaseConnection())
			{
				connection.Open();
				foreach (var essbaseServerConfiguration in updates)
				{
					connection.Update(essbaseServerConfiguration);
					// update their planning configurations
					_planningConfigurationRepository.Update(from.First(x => x.EssbaseServerConfigurationId == essbaseServerConfiguration.EssbaseServerConfigurationId).Package, essbaseServerConfiguration.Package, connectionId, essbaseServerConfiguration.EssbaseServerConfigurationId);
				}
			}
		}

		public void Delete(IEnumerable<EssbaseServerConfiguration> deletions)
		{
			using (var connection = DatabaseConnection())
			{
				connection.Open();
				foreach (var essbaseServerConfiguration in deletions)
				{
					connection.Delete(essbaseServerConfiguration);
				}
			}
		}

		public int Delete(int connectionId)
		{
			using (var connection = DatabaseConnection())
			{
				connection.Open();
				// Removes every row for the connection in one statement and does not touch
				// planning configurations. The method returns the connection id it was given, not
				// a row count.
				connection.Query("delete from EssbaseServerConfigurations where connectionId = @connectionId", new { connectionId });
			}

			return connectionId;
		}
		public IEnumerable<EssbaseServerConfiguration> Create(IEnumerable<EssbaseServerConfiguration> essbaseServerConfigurations, int connectionId)
		{
			// Materialised once so that the same objects are stamped, inserted and then read for
			// their ids. Enumerating a lazy source again could yield different instances.
			var serverConfigurations = essbaseServerConfigurations.ToList();
			foreach (var serverConfiguration in serverConfigurations)
			{
				serverConfiguration.ConnectionId = connectionId;
			}

			using (var connection = DatabaseConnection())
			{
				connection.Open();

				foreach (var essbaseServerConfiguration in serverConfigurations)
				{
					connection.Insert(essbaseServerConfiguration);
				}
			}
			// Runs only after every insert, so each package is created with its server row's id.
			// Entries without a package are skipped.
			foreach (var essbaseServerConfiguration in serverConfigurations)
			{
				if (essbaseServerConfiguration.Package != null) _planningConfigurationRepository.Create(essbaseServerConfiguration.Package, connectionId, essbaseServerConfiguration.EssbaseServerConfigurationId);
			}

			return serverConfigurations;
		}
		public void CreateTable()
		{
			using (var connection = DatabaseConnection())
			{
				connection.Open();

				// There is no package column. The autoincrement integer key supplies the id that
				// Create hands to the planning repository.
				connection.Execute(
					@"create table EssbaseServerConfigurations (
                        essbaseserverconfigurationid integer primary key autoincrement, 
                        username varchar(100) not null, 
                        password varchar(100) not null, 
                        instancename varchar(100) not null, 
                        japiurl varchar(512) not null,
                        connectionid integer not null
                    )");
			}
		}
	}
}

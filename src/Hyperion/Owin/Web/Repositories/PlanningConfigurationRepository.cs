/*
 * Manages the planning export configurations of a connection, optionally linked to an Essbase
 * server configuration, in PlanningConfigurations. Create stamps each item with its owning ids and
 * trims a trailing path separator from ExportLocation before inserting. Update reconciles the
 * stored set against an edited set by creating, deleting and updating rows. Every method opens its
 * own connection, so the steps of Update do not share a transaction.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using Hyperion.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace Hyperion.Owin.Web.Repositories
{
    public class PlanningConfigurationRepository : BaseRepository, IEntityRepository
    {
        public IEnumerable<PlanningConfiguration> FindByConnection(int connectionId)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                return conn.Query<PlanningConfiguration>("select * from PlanningConfigurations where connectionId = @connectionId", new { connectionId = connectionId });
            }
        }

        /// <summary>
        /// ConnectionId and EssbaseServerConfigurationId are overwritten on the passed object, so
        /// omitting the last argument sets the Essbase link to null.
        /// </summary>
        public PlanningConfiguration Create(PlanningConfiguration configuration, int connectionId, int? essbaseServerConfigurationId = null)
        {
            configuration.ConnectionId = connectionId;
            configuration.EssbaseServerConfigurationId = essbaseServerConfigurationId;
            SanitizePath(configuration);
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Insert(configuration);
            }
            return configuration;
        }

        /// <summary>
        /// Every item is stamped and trimmed first, then the whole sequence is inserted in one
        /// Dapper.Contrib call; the same, now mutated, sequence is returned.
        /// </summary>
        public IEnumerable<PlanningConfiguration> Create(IEnumerable<PlanningConfiguration> configurations, int connectionId, int? essbaseServerConfigurationId = null)
        {
            foreach (var config in configurations)
            {
                config.ConnectionId = connectionId;
                config.EssbaseServerConfigurationId = essbaseServerConfigurationId;
                SanitizePath(config);
            }
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Insert(configurations);
            }
            return configurations;
        }

        /// <summary>
        /// from is the stored set and to is the edited set, matched by PlanningConfigurationId. A
        /// null to deletes everything in from, while a null from throws. Example: from {1, 2} and
        /// to {2, 0} creates the id-0 item, deletes 1 and updates 2. An item in to whose nonzero id
        /// is not in from is ignored. The three LINQ queries are lazy, evaluated inside Create,
        /// Delete and the loop, in that order.
        /// </summary>
        public void Update(IEnumerable<PlanningConfiguration> from, IEnumerable<PlanningConfiguration> to, int connectionId, int? essbaseServerConfigurationId = null)
        {
            to = to ?? Enumerable.Empty<PlanningConfiguration>();
            var deletions = from.Where(x => !to.Select(y => y.PlanningConfigurationId).Contains(x.PlanningConfigurationId));
            var updates = to.Where(x => from.Select(y => y.PlanningConfigurationId).Contains(x.PlanningConfigurationId));
            var creations = to.Where(x => x.PlanningConfigurationId == 0);
            Create(creations, connectionId, essbaseServerConfigurationId);
            Delete(deletions);
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                foreach (var u in updates)
                {
                    SanitizePath(u);
                    // Updated rows also take the passed Essbase id, so omitting it clears their
                    // link.
                    u.EssbaseServerConfigurationId = essbaseServerConfigurationId;
                    conn.Update(u);
                }
            }
        }

        public void Delete(IEnumerable<PlanningConfiguration> deletions)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                foreach (var d in deletions)
                {
                    // Dapper.Contrib deletes by key, so only PlanningConfigurationId matters on
                    // each item.
                    conn.Delete(d);
                }
            }
        }

        public int Delete(int connectionId)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // Removes every configuration of the connection and returns the id passed in, not
                // a row count.
                conn.Query("delete from PlanningConfigurations where connectionId = @connectionId", new { connectionId = connectionId });
            }
            return connectionId;
        }

        private void SanitizePath(PlanningConfiguration config)
        {
            // Only one trailing slash or backslash is removed, so "C:\exports\" becomes
            // "C:\exports". A null ExportLocation throws.
            if (config.ExportLocation.EndsWith("/") || config.ExportLocation.EndsWith("\\")) config.ExportLocation = config.ExportLocation.Remove(config.ExportLocation.Length - 1);
        }

        public void CreateTable()
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Execute(@"create table PlanningConfigurations (
                        planningconfigurationid integer primary key autoincrement, 
                        exportlocation varchar(512) not null, 
                        exportname varchar(100) not null, 
                        updatepackage integer not null, 
                        connectionid integer not null, 
                        essbaseserverconfigurationid integer
                    )");
            }
        }
    }
}

/*
 * Stores connections in the Connections table and keeps their child records (planning
 * configurations, Essbase server configurations, the planning analytics connection and the two
 * schedules) in step through child repositories it creates itself. Reads attach the child records
 * to the connection. Creates insert the row first so the children can be keyed by its id. Updates
 * give each child repository the old and new sets, and deletes remove the children before the row.
 * Which children are stored depends on the connection's Type string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Dapper.Contrib.Extensions;
using Hyperion.Contracts;
using Hyperion.Owin.Web.Models;
using Hyperion.Owin.Web.Services;

namespace Hyperion.Owin.Web.Repositories
{
    public class ConnectionRepository : BaseRepository, IEntityRepository
    {
        private readonly EssbaseServerConfigurationRepository _essbaseServerConfigurationRepository;
        private readonly PlanningConfigurationRepository _planningConfigurationRepository;
        private readonly PlanningAnalyticsConnectionRepository _planningAnalyticsConnectionRepository;
        private readonly ScheduleRepository _scheduleRepository;

        public ConnectionRepository()
        {
            _planningConfigurationRepository = new PlanningConfigurationRepository();
            _planningAnalyticsConnectionRepository = new PlanningAnalyticsConnectionRepository();
            // The Essbase repository is given the same planning configuration repository instance.
            _essbaseServerConfigurationRepository = new EssbaseServerConfigurationRepository(_planningConfigurationRepository);
            _scheduleRepository = new ScheduleRepository();
        }

        public IEnumerable<Connection> GetAll()
        {
            using (var connection = DatabaseConnection())
            {
                connection.Open();
                // Dapper buffers this query by default, so the planning analytics connections set
                // in the loop stay on the returned objects.
                var connections = connection.Query<Connection>("select * from Connections order by Name");
                foreach (var c in connections)
                {
                    c.PlanningAnalyticsConnection = _planningAnalyticsConnectionRepository.FindByConnection(c.ConnectionId);
                }
                return connections;
            }
        }

        public Connection Find(int id)
        {
            using (var c = DatabaseConnection())
            {
                c.Open();
                // QuerySingle throws when no row matches, so callers such as Update fail for an
                // unknown id.
                var connection = c.QuerySingle<Connection>($"select * from Connections where connectionid = {id}");
                var configurations = _planningConfigurationRepository.FindByConnection(connection.ConnectionId);
                var essbaseServerConfigurations = _essbaseServerConfigurationRepository.FindByConnection(connection.ConnectionId);

                // for each server configuration, find all it's configurations
                foreach (var configuration in configurations.Where(x => x.EssbaseServerConfigurationId.HasValue))
                {
                    // A configuration tied to an Essbase server is moved into that server's
                    // Package list. One whose server id has no match is attached nowhere, because
                    // PlanningConfigurations below keeps only configurations without a server id.
                    var essbaseConfiguration = essbaseServerConfigurations.FirstOrDefault(x=>x.EssbaseServerConfigurationId == configuration.EssbaseServerConfigurationId);
                    if (essbaseConfiguration != null)
                    {
                        if (essbaseConfiguration.Package == null) essbaseConfiguration.Package = new List<PlanningConfiguration>();
                        essbaseConfiguration.Package.Add(configuration);
                    }
                }

                connection.EssbaseServerConfigurations = essbaseServerConfigurations;
                connection.PlanningConfigurations = configurations.Where(x => !x.EssbaseServerConfigurationId.HasValue);
                connection.PlanningAnalyticsConnection = _planningAnalyticsConnectionRepository.FindByConnection(connection.ConnectionId);
                // Both schedules are loaded by type, giving the Schedule and LfsaSchedule pair
                // that the controller builds jobs from.
                connection.Schedule = _scheduleRepository.FindByConnection(connection.ConnectionId, ScheduleType.Documentation);
                connection.LfsaSchedule = _scheduleRepository.FindByConnection(connection.ConnectionId, ScheduleType.Logfiles);

                return connection;
            }
        }

        public Connection Find(string name)
        {
            using (var c = DatabaseConnection())
            {
                c.Open();
                // Returns null when no name matches, and loads only the row, without child
                // records.
                return c.QueryFirstOrDefault<Connection>("select * from Connections where name = @name", new { name });
            }
        }


        public Connection Create(Connection c)
        {
            SanitizePath(c);
            using (var connection = DatabaseConnection())
            {
                connection.Open();
                // The child rows below are created with c.ConnectionId as it stands after this
                // insert.
                connection.Insert(c);
            }

            try
            {
                // Planning and Essbase configurations are stored only for HYP connections, and the
                // planning analytics connection only for TM1; schedules are stored for any type.
                if (c.PlanningConfigurations != null && c.Type == "HYP") _planningConfigurationRepository.Create(c.PlanningConfigurations, c.ConnectionId);
                if (c.PlanningAnalyticsConnection != null && c.Type == "TM1") _planningAnalyticsConnectionRepository.Create(c.PlanningAnalyticsConnection, c.ConnectionId);
                if (c.EssbaseServerConfigurations != null && c.Type == "HYP") _essbaseServerConfigurationRepository.Create(c.EssbaseServerConfigurations, c.ConnectionId);
                if (c.Schedule != null) _scheduleRepository.Create(c.Schedule, c.ConnectionId, ScheduleType.Documentation);
                if (c.LfsaSchedule != null) _scheduleRepository.Create(c.LfsaSchedule, c.ConnectionId, ScheduleType.Logfiles);
            }
            catch (Exception e)
            {
                // A failing child insert removes the connection and any children already written,
                // so no half-created connection stays behind; the exception is then rethrown.
                Delete(c.ConnectionId);
                Program.Logger.Fatal("Failed to create new connection.");
                throw e;
            }

            return c;
        }

        public Connection Update(Connection c)
        {
            // The stored state is loaded first so each child repository can compare the old and
            // new sets. An unknown id throws here, before anything changes.
            var from = Find(c.ConnectionId);
            SanitizePath(c);
            using (var connection = DatabaseConnection())
            {
                connection.Open();
                _planningConfigurationRepository.Update(from.PlanningConfigurations, c.PlanningConfigurations, c.ConnectionId);
                _planningAnalyticsConnectionRepository.Update(from.PlanningAnalyticsConnection, c.PlanningAnalyticsConnection);
                _essbaseServerConfigurationRepository.Update(from.EssbaseServerConfigurations, c.EssbaseServerConfigurations, c.ConnectionId);
                if (c.Schedule != null) _scheduleRepository.Update(c.Schedule);
                if (c.LfsaSchedule != null)
                {
                    // A log file schedule this connection cannot run is saved disabled. Because c
                    // is returned, the controller then removes its job.
                    if (!IsAllowedLFSASchedule(c))
                    {
                        c.LfsaSchedule.Enabled = false;
                    }
                    _scheduleRepository.Update(c.LfsaSchedule);
                }

                connection.Update(c);
            }

            return c;
        }

        /// <summary>
        /// Log file schedules are refused for EPM connections, for local integrations, and for a
        /// planning analytics connection of any type other than PlanningAnalytics. A connection
        /// without a planning analytics connection is allowed.
        /// </summary>
        private bool IsAllowedLFSASchedule(Connection c)
        {
            if (c.Type == "EPM")
            {
                return false;
            }
            else if (c.FenletiaIntegrationType == IntegrationType.Local)
            {
                return false;
            }
            else if (c.PlanningAnalyticsConnection != null && c.PlanningAnalyticsConnection.ConnectionType != (int)PlanningAnalyticsConnectionType.PlanningAnalytics)
            {
                return false;
            }
            return true;

        }
        public int Delete(int connectionId)
        {
            using (var c = DatabaseConnection())
            {
                c.Open();
                // Children are deleted first, then the connection row.
                _planningConfigurationRepository.Delete(connectionId);
                _planningAnalyticsConnectionRepository.Delete(connectionId);
                _essbaseServerConfigurationRepository.Delete(connectionId);
                _scheduleRepository.Delete(connectionId);
                c.Query("delete from Connections where connectionId = @connectionId", new { connectionId });
            }

            return connectionId;
        }

        private void SanitizePath(Connection connection)
        {
            // Removes only one trailing slash or backslash: C:\Tools\ becomes C:\Tools, while
            // C:\Tools\\ keeps one.
            if (connection.UtilityLocation != null && (connection.UtilityLocation.EndsWith("/") || connection.UtilityLocation.EndsWith("\\"))) connection.UtilityLocation = connection.UtilityLocation.Remove(connection.UtilityLocation.Length - 1);
        }

        public void CreateTable()
        {
            using (var connection = DatabaseConnection())
            {
                connection.Open();

                // connectionid autoincrements, so each inserted connection receives a new id from
                // SQLite.
                connection.Execute(
                    @"create table Connections (
                        connectionid integer primary key autoincrement, 
                        name varchar(100) not null, 
                        description varchar(100), 
                        type varchar(3) not null, 
                        fenletiaserverurl varchar(200) not null, 
                        fenletiaapikey varchar(50) not null, 
                        utilitylocation varchar(512), 
                        lastgenerated varchar(100)
                    )");
            }
        }
    }
}

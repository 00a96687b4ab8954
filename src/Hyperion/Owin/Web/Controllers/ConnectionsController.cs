/*
 * Exposes the HTTP API for connections: listing, reading, creating, updating and deleting them
 * through ConnectionRepository, and checking planning analytics credentials before a connection is
 * saved. After a create or update, both the documentation schedule and the log file schedule of
 * the saved connection are passed to UpdateSchedule. UpdateSchedule turns each one into a Hangfire
 * recurring job with a UTC cron expression, or removes that job when the schedule is disabled. Job
 * ids are built from the connection id and a fixed suffix per schedule type, so this code keeps at
 * most one job of each type per connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Hyperion.Contracts;
using Hyperion.Helpers;
using Hyperion.Owin.Web.Models;
using Hyperion.Owin.Web.Jobs;
using Hyperion.Owin.Web.Repositories;
using Hyperion.Owin.Web.Validators;
using Hangfire;
using Integration.Services.Api;
using Integration.Services.Api.Cubes;
using Integration.Services.Clients;
using Integration.Services.Clients.v1.Cubes;
using Newtonsoft.Json;
using RalroRex;
using RalroRex.Encryption;

namespace Hyperion.Owin.Web.Controllers
{
    [ModelStateFilter]
    public class ConnectionsController : System.Web.Http.ApiController
    {
        private readonly ConnectionRepository _connectionRepository;

        /// <summary>
        /// Each controller instance builds its own repository, which in turn creates its own child
        /// repositories.
        /// </summary>
        public ConnectionsController()
        {
            _connectionRepository = new ConnectionRepository();
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/connections")]
        public IEnumerable<Connection> Get()
        {
            return _connectionRepository.GetAll();
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/connections/{id:int}")]
        public Connection Get(int id)
        {
            try
            {
                Program.Logger.Debug($"Accessing Connection {id}");
                // Find throws when no row matches the id. The exception is logged and rethrown
                // with a bare throw, which keeps its original stack trace.
                return _connectionRepository.Find(id);
            } catch (Exception e)
            {
                Program.Logger.Fatal (e, "Error accessing connection");
                throw;
            }
        }
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/connections")]
        public Connection Create(Connection connection)
        {
            // The jobs are keyed by the ConnectionId of the saved object, so they are registered
            // only after the insert has produced it.
            var updatedConnection = _connectionRepository.Create(connection);
            UpdateSchedule(updatedConnection.ConnectionId, updatedConnection.Name, updatedConnection.Schedule);
            // Both schedules go through the same method. Each call acts only on the job matching
            // that schedule's ScheduleType, and a null schedule is skipped.
            UpdateSchedule(updatedConnection.ConnectionId, updatedConnection.Name, updatedConnection.LfsaSchedule);

            return updatedConnection;
        }

        [System.Web.Http.HttpPut]
        [System.Web.Http.Route("api/connections/{id}")]
        public Connection Update(int id, Connection connection)
        {
            // The repository may switch LfsaSchedule off for connections that cannot run log file
            // jobs, so the schedules are read from its result. In that case the call below removes
            // the log file job.
            var updatedConnection = _connectionRepository.Update(connection);
            UpdateSchedule(updatedConnection.ConnectionId, updatedConnection.Name, updatedConnection.Schedule);
            UpdateSchedule(updatedConnection.ConnectionId, updatedConnection.Name, updatedConnection.LfsaSchedule);

            return updatedConnection;
        }


        [System.Web.Http.HttpDelete]
        [System.Web.Http.Route("api/connections/{id}")]
        public int Delete(int id)
        {
            // Returns the id that was asked for, whether or not a row existed.
            return _connectionRepository.Delete(id);
        }

        // validate planning analytics connection
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/connections/validate")]
        public bool Validate(PlanningAnalyticsConnection planningAnalyticsConnection)
        {
            var serverConfigRepository = new ServerConfigRepository();

            // Get both the salt value from ServerConfig Repo
            var salt = serverConfigRepository.FindByName("EncryptionSalt");
            var encryptionPassword = serverConfigRepository.FindByName("EncryptionPassword");

            // The encryption settings are checked before the connection type, so even a file
            // connection gets an exception rather than false when they are missing.
            if (string.IsNullOrEmpty(salt) || string.IsNullOrEmpty(encryptionPassword))
            {
                var message = $"Cannot save connection. Encryption details not set.";

                Program.Logger.Fatal(message);

                throw new Exception(message);
            }

            var didValidate = true;

            try
            {
                // File connections need no login: validation only checks that the configuration
                // directory exists.
                if (planningAnalyticsConnection.ConnectionType == (int)PlanningAnalyticsConnectionType.File)
                {
                    return Directory.Exists(planningAnalyticsConnection.ConfigurationDirectory);
                }

                // Generate a decrypted password
                var password = "";

                try
                {
                    // An id of 0 means the connection has not been saved yet, so the password
                    // arrives as typed. A saved connection holds the stored ciphertext, which is
                    // decrypted with the configured password joined to GetFancyString() and the
                    // salt.
                    password = planningAnalyticsConnection.PlanningAnalyticsConnectionId == 0
                        ? planningAnalyticsConnection.Password // Not encrypted
                        : AesEncryption.Decrypt(planningAnalyticsConnection.Password, encryptionPassword + serverConfigRepository.GetFancyString(), salt, EncryptionType.v2); // Encrypted
                }
                catch (Exception)
                {
                    // A password that cannot be decrypted is reported as a failed validation
                    // instead of an error.
                    Program.Logger.Fatal("Failure with reading password. Please contact support@vendor.example.");

                    return false;
                }

                var auth = new AuthenticationDetails
                {
                    Type = (AuthenticationType)planningAnalyticsConnection.AuthenticationType,
                    CamNamespace = planningAnalyticsConnection.CamNamespace,
                    Password = password,
                    Url = planningAnalyticsConnection.ConnectionString,
                    Username = planningAnalyticsConnection.UserName,
                    IgnoreSslErrors = planningAnalyticsConnection.IgnoreCertificateErrors
                };

                var cubesClient = new CubesClient(auth);

                var cubesQuery = new CubeQuery();

                // The cube query serves only as a login probe: its result is discarded, and the
                // only thing that matters is whether it throws.
                var query = cubesQuery
                    .Select(default(CubeProperties))
                    .AddParameter(default(ODataParameter), "1");

                try
                {
                    query.Execute(cubesClient);
                } catch(Exception e)
                {
                    Program.Logger.Fatal("Validation failed. Please check that your username and password are correct and that the machine you are trying to connect to is online.");

                    return false;
                }

                if (didValidate)
                {
                    var success = new LogoutClient(auth).Logout();
                }
            }
            catch (Exception)
            {
                // Any other exception, such as one thrown while building the clients or logging
                // out, also yields false.
                Program.Logger.Fatal("Validation failed. Please check that your username and password are correct and that the machine you are trying to connect to is online.");

                return false;
            }

            return true;
        }


        /// <summary>
        /// Update the recurring job for a schedule, with the time converted to UTC; a connection
        /// saved without that schedule has none to update
        /// </summary>
        private void UpdateSchedule(int connectionId, string connectionName, Schedule schedule)
        {
            if (schedule == null) return;

            if (schedule.Enabled)
            {
                // The fixed date only carries the hour and minute. ToUniversalTime treats this
                // unspecified-kind value as local time, so the offset applied is the one in force
                // on that date.
                var dt = new DateTime(2020, 3, 1, schedule.Hour, schedule.Minute, 0);
                DateTime utc = dt.ToUniversalTime();
                // The UTC time can fall on the day before or after the local one; the days move with it.
                var dayShift = (utc.Date - dt.Date).Days;

                var utcHour = utc.Hour;

                
                var CronString = "";

                if (schedule.Frequency == ScheduleFrequency.Weekly)
                {
                    // Weekdays are shifted by dayShift and wrapped into 0-6. Example at UTC+2:
                    // local 01:30 on days 1,3 becomes 23:30 UTC the day before, giving (1-1+7)%7=0
                    // and (3-1+7)%7=2, so the cron reads "30 23 * * 0,2".
                    var days = schedule.GetCronString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => (int.Parse(x) + dayShift + 7) % 7);
                    CronString = $"{utc.Minute} {utcHour} * * {string.Join(",", days)}";
                }
                else
                {
                    var day = schedule.Day + dayShift;
                    // Month days that fall outside the range wrap. Day 1 shifted back becomes 0
                    // and maps to L, the last day of the month; day 31 shifted forward becomes 32
                    // and maps to 1.
                    CronString = $"{utc.Minute} {utcHour} {(day < 1 ? "L" : day > 31 ? "1" : day.ToString())} * *";
                }

                //Documentation

                if (schedule.ScheduleType == ScheduleType.Documentation)
                {
                    // AddOrUpdate with the same id replaces the earlier job, so changing the time
                    // does not leave a second job behind.
                    RecurringJob.AddOrUpdate(
                    // Generating Documentation jobid
                    $"{connectionId}-Generating Documentation",
                    // Job description
                    () => new GenerationJob().GenerateTM1Async(connectionId, connectionName),
                    // Cron for the given scheduled time
                    CronString
                    );
                }

                //Logfiles

                if (schedule.ScheduleType == ScheduleType.Logfiles)
                {
                    RecurringJob.AddOrUpdate(
                    // Generating Logfiles jobid
                    $"{connectionId}-Generating Logfiles for TM1",
                    // Job description
                    () => new LogfileGenerationJob().GenerateLogfilesForTM1Async(connectionId, connectionName),
                    // Cron for the given scheduled time
                    CronString
                    );
                }
            }
            else
            {
                // The removal ids must match the ids used when adding, or a disabled schedule
                // keeps running.
                if (schedule.ScheduleType == ScheduleType.Documentation)
                {
                    RecurringJob.RemoveIfExists($"{connectionId}-Generating Documentation");
                }

                if (schedule.ScheduleType == ScheduleType.Logfiles)
                {
                    RecurringJob.RemoveIfExists($"{connectionId}-Generating Logfiles for TM1");
                }
            }
        }
    }
}

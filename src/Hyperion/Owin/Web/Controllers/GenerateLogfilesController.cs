/*
 * Web API endpoints for logfile generation: two GET routes list LogfileStatus records, for all
 * connections or one, and a POST route starts a run. The POST loads the connection and saves a
 * Running status with a UTC date and the server's Windows identity as username. It then enqueues
 * LogfileGenerationJob.GenerateLogfilesForTM1Async with that status ID through Hangfire. The job
 * later loads the same record and sets it to Success or Error, so clients poll the history routes
 * for the outcome.
 */
using System;
using Hyperion.Owin.Web.Jobs;
using Hyperion.Owin.Web.Models;
using Hyperion.Owin.Web.Repositories;
using System.Linq;
using System.Security.Principal;
using Hangfire;

namespace Hyperion.Owin.Web.Controllers
{
    public class GenerateLogfilesController : System.Web.Http.ApiController
    {
        private readonly ConnectionRepository _connectionRepository;
        private readonly LogfileGenerationStatusRepository _logfileGenerationStatusRepository;

        public GenerateLogfilesController()
        {
            _connectionRepository = new ConnectionRepository();
            _logfileGenerationStatusRepository = new LogfileGenerationStatusRepository();
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/generateLogfiles/logfilehistory")]
        public IOrderedEnumerable<LogfileStatus> LogfileHistory([System.Web.Http.FromUri] PaginateModel options)
        {
            var generationStatusList = _logfileGenerationStatusRepository.Get(options);
            // The date sort runs in memory after ToList, so it orders only what Get returned,
            // newest first.
            return generationStatusList.ToList().OrderByDescending(x => x.LogfileGenerationDate);
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/generateLogfiles/connection/{connectionId}/logfilehistory")]
        public IOrderedEnumerable<LogfileStatus> LogfileConnectionHistory([System.Web.Http.FromUri]PaginateModel options, int connectionId)
        {
            var generationStatusList = _logfileGenerationStatusRepository.GetByConnection(connectionId, options);
            // Same in-memory newest-first ordering, limited to the records the repository returned
            // for this connection.
            return generationStatusList.ToList().OrderByDescending(x => x.LogfileGenerationDate);
        }


        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/generateLogfiles/{connectionId}")]
        public LogfileStatus GenerateLogfiles(int connectionId)
        {
            // Get the connection to build
            var connection = _connectionRepository.Find(connectionId);

            // Null unless the identity lookup succeeds, in which case the record stores the
            // process account name.
            string username = null;

            try
            {
                username = WindowsIdentity.GetCurrent().Name;
            }
            catch (Exception e)
            {
                // A failed lookup is only logged; generation still goes ahead with a null
                // username.
                Program.Logger.Info("Failed to get username out of request");
            }

            // Create a generation status
            var start = new LogfileStatus
            {
                LogfileGenerationStatuses = LogfileGenerationStatuses.Running,
                ConnectionId = connectionId,
                LogfileGenerationDate = DateTime.UtcNow,
                ConnectionName = connection.Name,
                Username = username,
                Message = "Preparing your logfiles"
            };

            // Create the generation status
            var status = _logfileGenerationStatusRepository.Create(start);

            // Instantiate a background generation job
            var job = new LogfileGenerationJob();

            // The enqueued call carries the new status ID, so the background job updates this
            // record instead of creating its own.
            if (connection.Type == "EPM")
            {
            }
            else
            {
                // Do the TM1 build
                BackgroundJob.Enqueue(() => job.GenerateLogfilesForTM1Async(connectionId, connection.Name, status.LogfileGenerationStatusId, null, null));
            }

            // The record is still Running when returned; the job sets the final state later.
            return status;
        }
    }
}

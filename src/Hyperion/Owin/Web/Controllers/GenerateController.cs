/*
 * Web API endpoints for documentation generation status records: two GET routes return stored
 * records, for all connections or one connection, and a POST route starts a generation. The POST
 * loads the connection and saves a Running status stamped with the current UTC time. It then hands
 * the new status ID to a Hangfire background job and returns the record at once, so the caller can
 * follow progress through the history routes. Both repositories are created with the controller
 * and shared by its actions.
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
    public class GenerateController : System.Web.Http.ApiController
    {
        private readonly ConnectionRepository _connectionRepository;
        private readonly GenerationStatusRepository _generationStatusRepository;

        /// <summary>
        /// Repositories are built directly for each controller instance rather than passed in.
        /// </summary>
        public GenerateController()
        {
            _connectionRepository = new ConnectionRepository();
            _generationStatusRepository = new GenerationStatusRepository();
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/generate/history")]
        public IOrderedEnumerable<GenerationStatus> History([System.Web.Http.FromUri] PaginateModel options)
        {
            var generationStatusList = _generationStatusRepository.Get(options);
            // ToList runs the repository query once, then the descending date sort happens in
            // memory, so it orders only the records that Get returned, newest first.
            return generationStatusList.ToList().OrderByDescending(x => x.GenerationDate);
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/generate/connection/{connectionId}/history")]
        public IOrderedEnumerable<GenerationStatus> ConnectionHistory([System.Web.Http.FromUri]PaginateModel options, int connectionId)
        {
            var generationStatusList = _generationStatusRepository.GetByConnection(connectionId, options);
            // As in History, sorting follows the repository call and covers only the records it
            // returned for this connection.
            return generationStatusList.ToList().OrderByDescending(x => x.GenerationDate);
        }

        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/generate/{connectionId}")]
        public GenerationStatus Generate(int connectionId)
        {
            // Get the connection to build
            var connection = _connectionRepository.Find(connectionId);

            // Stays null if the identity lookup below throws, and the status is then saved with a
            // null Username.
            string username = null;

            try
            {
                // WindowsIdentity.GetCurrent gives the account the server process or thread runs
                // under, not a value read from the HTTP request.
                username = WindowsIdentity.GetCurrent().Name;
            } catch(Exception e)
            {
                Program.Logger.Info("Failed to get username out of request");
            }

            // Create a generation status
            var start = new GenerationStatus
            {
                GenerationStatuses = GenerationStatuses.Running,
                ConnectionId = connectionId,
                GenerationDate = DateTime.UtcNow,
                ConnectionName = connection.Name,
                Username = username,
                Message = "Preparing your documentation"
            };

            // Create the generation status
            var status = _generationStatusRepository.Create(start);

            // Instantiate a background generation job
            var job = new GenerationJob();
            
            // Hangfire stores the enqueued call with its argument values, including the status ID
            // just created, and runs it later on a worker; that ID is how the job finds this
            // record.
            if (connection.Type == "EPM")
            {
            }
            else
            {
                // Do the TM1 build
                BackgroundJob.Enqueue(() => job.GenerateTM1Async(connectionId, connection.Name, status.GenerationStatusId, null, null));
            }

            // Returned before the background job has run, so the client sees the Running record
            // with its "Preparing" message.
            return status;
        }
    }
}

/*
 * Turns chores read from the server into model Chore objects and attaches security groups'
 * permissions to them. Calls must follow an order. Load fetches the chores with their tasks and
 * stores them. Populate converts the stored list, doing nothing if Load has not run, and fills the
 * shared chore cache by name. LoadSecurity then links permissions only for chores already in that
 * cache. Every step is gated on the "CHO" setting, and security also on "QSON".
 */
using Integration.Services.Api;
using Integration.Services.Api.Chores;
using Integration.Services.Api.Cellset;
using Integration.Services.Api.MDXViews;
using Integration.Services.Api.Processes;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Clients.v1.Chores;
using Integration.Services.Clients.v1.Files;
using Integration.Services.Clients.v1.Processes;
using Integration.Services.Helpers;
using Fenletia.Connections;
using DordaTix.Interpreters.Api;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TM1;
using RalroRex.Common;

namespace TM1.Api
{
    public class ChoreInterpreter : BaseInterpreter
    {
        private readonly Model _model;
        /// <summary>
        /// Cache owned by the caller and shared with it: Populate adds to it and LoadSecurity reads
        /// it; for a repeated name the first chore stays.
        /// </summary>
        private readonly Dictionary<string, Chore> _choreCache;
        private readonly IQDLogger _logger;
        private readonly string[] _settings;
        /// <summary>
        /// Batch size for the security query, passed with the chore count to ExecuteBatchView.
        /// </summary>
        private readonly int _paBatchSize;
        private readonly Connection _connection;
        private IEnumerable<Integration.Services.Api.Chores.Chore> _chores;

        public ChoreInterpreter(Connection connection, Model model, Dictionary<string, Chore> choreCache, IQDLogger logger, string[] settings, int paBatchSize = 10, bool agent = false) : base(logger, agent)
        {
            _connection = connection;
            _choreCache = choreCache;
            _logger = logger;
            _settings = settings;
            _model = model;
            _paBatchSize = paBatchSize;
        }

        /// <summary>
        /// Returns an empty list unless the CHO setting is present. A nonblank choreName loads
        /// only that chore. Each chore comes with its tasks and the names of their processes.
        /// </summary>
        public IEnumerable<Integration.Services.Api.Chores.Chore> Load(AuthenticationDetails details, string choreName = null)
        {
            if (!_settings.Contains("CHO"))
                return new List<Integration.Services.Api.Chores.Chore>();

            var client = new ChoresClient(details);
            var query = new ChoreQuery();
            if (!String.IsNullOrEmpty(choreName))
                query = query.Single($"'{choreName}'");

            // Each chore is fetched with its tasks and each task's process, with only the process
            // Name selected.
            _chores = query.ExpandChoreTasks(x => x.ExpandProcess(y => y.Select<SingleProcessQuery>(ProcessProperties.Name))).Execute(client);

            _logger.Info($"Loaded {_chores.Count()} Chores");

            return _chores;
        }

        /// <summary>
        /// Builds one model Chore, adds it to the model when one is set and returns it; the chore
        /// cache is not touched here.
        /// </summary>
        public Chore PopulateSingle(Integration.Services.Api.Chores.Chore chore)
        {
            var c = new Chore(_model)

            {
                Name = chore.Name,
                Frequency = chore.Frequency,
                SourceFile = chore.Name + ".cho",
                ChoreActive = chore.Active
            };
            _logger.Info("Processing Chore " + c.Name);

            if (!c.Name.StartsWith("}"))
                c.UniqueName = c.Name;

            // Convert Frequency
            //</section Frequency> # If First 2 Numbers Minutes, last 4 Hours
            c.Frequency = "00" + Regex.Replace(chore.Frequency, "[^0-9.]", "");
            // Fourteen digits, year to second on a 24-hour clock.
            c.ChoreDate = chore.StartTime.ToString("yyyyMMddHHmmss");

            _model?.AddObject(c);

            // A null task list is tolerated, and tasks without a process add nothing.
            if (chore.Tasks != null)
            {
                foreach (var task in chore.Tasks)
                {
                    if (task.Process != null)
                        c.AddChoreProcess(task.Process.Name);
                }
            }
            

            return c;
        }

        public void Populate()
        {
            if (!_settings.Contains("CHO") || _chores == null)
                return; //if no chores ignore

            // Chores with empty names are skipped; a repeated name is still passed to
            // PopulateSingle, but the cache keeps the first.
            foreach (var chore in _chores.Where(c => !String.IsNullOrEmpty(c.Name)))
            {
                var c = PopulateSingle(chore);

                if (!_choreCache.ContainsKey(c.Name))
                    _choreCache.Add(c.Name, c);
            }

            _logger.Info($"Populated {_chores.Count()} Chores");
        }

        public void LoadSecurity(AuthenticationDetails details)
        {
            try
            {
                if (!_settings.Contains("QSON")||!_settings.Contains("CHO")) //ie no AF2- Ignore
                    return; 
                // The chore count comes back as text from Chores/$count; text that is not an
                // integer makes int.Parse throw, and the catch records a failure.
                var choreCount = new FileClient(details).Get("Chores/$count").Content;
                var c = new MDXClient(details);

                var chobatchMdx = new MDXView { MDX = Queries.CHORE_SECURITY_BATCH };
                var cb = new CellsetQuery().ExecuteBatchView(chobatchMdx, c, int.Parse(choreCount), _paBatchSize);


                foreach (var cellset in cb)
                {
                    var cellsetHelper = new CellsetHelper(cellset);
                    if (cellsetHelper.Any())
                    {

                        do
                        {

                            var permission = (string)cellsetHelper.Current.Value;
                            // Empty permissions are skipped; continue goes to the MoveNext
                            // condition, so the scan moves on.
                            if (string.IsNullOrEmpty(permission)) continue;
                            if (!cellsetHelper.CurrentRow.Any() || cellsetHelper.CurrentRow.First() == null ||
                                !cellsetHelper.CurrentColumn.Any() || cellsetHelper.CurrentColumn.First() == null)
                                break;

                            // Row member is the chore name and column member the security group
                            // name; the relationship is added only if both the chore and the group
                            // are known.
                            if (_choreCache.ContainsKey(cellsetHelper.CurrentRow.First().Name))
                            {
                                var relate =
                                    (CoreObjectSecurity)_model.SecurityGroups
                                        .FirstOrDefault(x => x.Name == cellsetHelper.CurrentColumn.First().Name)
                                        ?.AddRelationship(typeof(CoreObjectSecurity),
                                                         _choreCache[cellsetHelper.CurrentRow.First().Name]);
                                //Core object security
                                if (relate != null)
                                    relate.PermissionLevel = permission;
                            }
                        } while (cellsetHelper.MoveNext());
                    }
                }

                // Reports the server's chore count, not how many permissions were linked.
                _logger.Info($"Loaded security details for {choreCount} Chores"); 
            }
            catch (Exception x)
            {
                _logger.Info("Failed to load chore security" + x);
                //Log all on single line on warning
                LogFailureReasonWarning(Integration.Services.Api.FailureReasons.Failures.ChoreSecurityFailure,_model);
            }


        }
    }

}

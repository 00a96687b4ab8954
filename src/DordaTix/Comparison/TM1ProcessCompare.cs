/*
 * Compares one TM1 process from a snapshot model against the live process on the server behind the
 * model's connection. Compare decrypts the stored connection, derives authentication details and
 * pipe-split filter settings, and locates the snapshot process by exact name. It then has
 * LoadObject read the live process into a fresh model. LoadObject hands a ProcessInterpreter this
 * instance's process, cube and dimension caches, populates and hashes the model, and logs out
 * afterwards. The verdict from TM1Compare is copied into the returned result.
 */
using Integration.Services.Api;
using Integration.Services.Clients;
using Fenletia.Connections;
using System;
using System.Collections.Generic;
using System.Linq;
using TM1;
using TM1.Api;
using RalroRex;
using RalroRex.Common;
using RalroRex.Data_Model.Connections;
using RalroRex.Encryption;
using FenleTia.TM1.Cache;
using System.Web;
using QDConnection = Fenletia.Connections.Connection;

namespace DordaTix.Comparison
{
    public class TM1ProcessCompare : ISingleObjectCompare
    {
        /// <summary>
        /// The caches belong to the instance and are shared by every ProcessInterpreter it builds,
        /// so they persist between loads.
        /// </summary>
        private readonly Dictionary<string, Process> _processCache;
        private readonly Dictionary<string, Cube> _cubeCache;
        private readonly Dictionary<string, Dimension> _dimensionCache;
        private readonly IQDLogger _logger;
        private readonly GlobalCredentials _globalCredentials;

        public TM1ProcessCompare(IQDLogger logger, GlobalCredentials globalCredentials)
        {
            _dimensionCache = new Dictionary<string, Dimension>();
            _cubeCache = new Dictionary<string, Cube>();
            _dimensionCache = new Dictionary<string, Dimension>();
            _processCache = new Dictionary<string, Process>();
            _logger = logger;
            _globalCredentials = globalCredentials;
        }

        public TM1Compare.ComparisonResult Compare(Guid id, Model model, IPersistance db, string Profile)
        {
            var connection = db.GetConnection<QDConnection>(model.ConnectionID, Profile);

            // Decrypt the connection's encrypted credentials before trying to use them to establish a connection
            PasswordHelper.DecryptPassword(connection, _globalCredentials);

            var details = new AuthenticationDetails
            {
                Url = connection.DataBaseDirectory,
                Username = connection.Username,
                Password = connection.Password,
                Type = (AuthenticationType)connection.AuthenticationType,
                CamNamespace = connection.CamNamespace,
                IgnoreSslErrors = connection.IgnoreSSLErrors
            };

            var settings = connection.FileFilteringExpression.Split('|');

            // This object comes from the snapshot model, and its name is used for both the
            // snapshot and the live lookup.
            var liveObject = model.GetObject(id);

            // Case-sensitive, and yields null when the snapshot has no process of that name.
            var snapshotProcess = model.Processes.FirstOrDefault(c => c.Name == liveObject.Name);

            // The cast relies on LoadObject returning an entry from the loaded model's process
            // list.
            var liveProcess = (Process)LoadObject(details, liveObject.Name, settings, connection);    

            var diffs = new Dictionary<string, Dictionary<string, TM1Compare.ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
            var tm1Compare = new TM1Compare();
            var result = tm1Compare.Compare(snapshotProcess, liveProcess);

            return new TM1Compare.ComparisonResult
            {
                AreEqual = result.AreEqual,
                Properties = result.Properties,
                Differences = diffs
            };
        }

        public xObject LoadObject(AuthenticationDetails details, string processName, string[] settings, QDConnection connection)
        {
            var model = new Model();
           
            try
            {
				var processInterpreter = new ProcessInterpreter(connection, model, _processCache, _cubeCache, _dimensionCache, _logger, settings);

                // Populate follows Load, and UpdateHashValues runs only after the model is
                // populated.
                processInterpreter.Load(details, processName);
                processInterpreter.Populate();
                model.UpdateHashValues();
                _logger.Info($"Loaded Process - {processName}");

            }
            catch (HttpException ex)
            {
                // An inner message of "Unknown" is logged as not found; other HttpExceptions are
                // logged as load failures. Both are rethrown.
                if (ex.InnerException?.Message == "Unknown")
                {
                    _logger.Fatal(ex, $"Process - {processName} cannot be found");
                    throw;
                }
                // Reached for any HttpException whose inner message is not "Unknown". The message
                // includes the process name so the failing process can be identified in the logs.
                _logger.Fatal(ex, $"Failed to load Process ({processName}) for Comparison, we either do not have access or it no longer exists.");
                throw;
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex, $"Failed to load Process ({processName}) for Comparison, we either do not have access or it no longer exists.");
                throw;
            }
            finally
            {
                // Logout is attempted whether loading succeeded or an exception is being rethrown.
                new LogoutClient(details).Logout();
            }

            // Case-insensitive, and First throws if the model has no such process.
            return model.Processes.First(x => x.Name.Equals(processName, StringComparison.InvariantCultureIgnoreCase));

        }

        /// <summary>
        /// Loads the stored model for the id and returns the process with exactly this name, or
        /// null when none matches.
        /// </summary>
        public Process GetSnapshotProcess(Guid id, IPersistance db, string profile, string processName)
        {
            var model = ModelExtensions.GetModel(id, db, _logger, true, true, profile, true);

            var process = model.Processes.FirstOrDefault(c => c.Name == processName);

            return process;
        }
    }
}

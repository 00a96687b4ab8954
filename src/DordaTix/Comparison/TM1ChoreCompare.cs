/*
 * Compares one chore as stored in a snapshot model with the same chore read live from the TM1
 * server that the model's connection points to. Compare fetches and decrypts the connection, turns
 * it into authentication details and filter settings, and picks the snapshot chore by name. It
 * then calls LoadObject to read the live chore into a fresh model and hands both chores to
 * TM1Compare. LoadObject logs out whether or not loading succeeds. Its chore cache lives as long
 * as this instance, so repeated loads through one comparer share it.
 */
using Integration.Services.Api;
using Integration.Services.Clients;
using Fenletia.Connections;
using System.Collections.Generic;
using System.Linq;
using TM1;
using TM1.Api;
using RalroRex;
using RalroRex.Common;
using RalroRex.Data_Model.Connections;
using RalroRex.Encryption;
using FenleTia.TM1.Cache;
using System;
using System.Web;
using QDConnection = Fenletia.Connections.Connection;

namespace DordaTix.Comparison
{
    public class TM1ChoreCompare : ISingleObjectCompare
    {
        /// <summary>
        /// Passed to every ChoreInterpreter this instance creates, so it outlives a single
        /// LoadObject call.
        /// </summary>
        private readonly Dictionary<string, Chore> _choreCache;
        private readonly IQDLogger _logger;
        private readonly GlobalCredentials _globalCredentials;

        public TM1ChoreCompare(IQDLogger logger, GlobalCredentials globalCredentials)
        {
            _logger = logger;
            _globalCredentials = globalCredentials;
            _choreCache = new Dictionary<string, Chore>();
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

            // FileFilteringExpression holds pipe-separated settings: for example "a|b" becomes
            // ["a", "b"], which is given unchanged to the interpreter.
            var settings = connection.FileFilteringExpression.Split('|');

            var snapshotObject = model.GetObject(id);

            // Exact, case-sensitive name match that yields null when the snapshot has no chore of
            // that name, while the live lookup in LoadObject ignores case.
            var snapshotChore = model.Chores.FirstOrDefault(c => c.Name == snapshotObject.Name);

            var liveChore = (Chore)LoadObject(details, snapshotObject.Name, settings, connection);

            var diffs = new Dictionary<string, Dictionary<string, TM1Compare.ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
            var tm1Compare = new TM1Compare();
            var result = tm1Compare.Compare(snapshotChore, liveChore);

            return new TM1Compare.ComparisonResult
            {
                AreEqual = result.AreEqual,
                Properties = result.Properties,
                Differences = diffs
            };
        }

        public xObject LoadObject(AuthenticationDetails details, string choreName, string[] settings, QDConnection connection)
        {
            var model = new Model();
          
            try
            {
                var choreInterpreter = new ChoreInterpreter(connection, model, _choreCache, _logger, settings);

                // Load runs before Populate, and the chore is then read from the model that was
                // passed to the interpreter.
                choreInterpreter.Load(details, choreName);
                choreInterpreter.Populate();

                _logger.Info($"Loaded Chore - {choreName}");

            }
            catch (HttpException ex)
            {
                // An inner message of "Unknown" means the chore cannot be found. Any other
                // HttpException is logged as a load failure and rethrown.
                if (ex.InnerException?.Message == "Unknown")
                {
                    _logger.Fatal(ex, $"Chore - {choreName} cannot be found");
                    throw;
                }
                else
                {
                    _logger.Fatal(ex, "Failed to load Chore for Comparison");
                    throw;
                }
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex, "Failed to load Chore for Comparison");
                throw;
            }
            finally
            {
                // Runs after a successful load and before every rethrown failure, so logout is
                // attempted either way.
                new LogoutClient(details).Logout();
            }

            // First throws if the populated model holds no chore with that name in any casing.
            return model.Chores.First(x => x.Name.Equals(choreName, StringComparison.InvariantCultureIgnoreCase));

        }

        /// <summary>
        /// Reads a whole stored model for the id and returns the chore with exactly this name, or
        /// null when none matches.
        /// </summary>
        public Chore GetSnapshotChore(Guid id, IPersistance db, string profile, string choreName)
        {
            var model = ModelExtensions.GetModel(id, db, _logger, true, true, profile, true);

            var chore = model.Chores.FirstOrDefault(c => c.Name == choreName);

            return chore;
        }
    }
}

/*
 * Compares one dimension from a snapshot model with the same dimension read live from the TM1
 * server behind the model's connection. Compare decrypts the stored connection, builds
 * authentication details and pipe-split filter settings, and then calls LoadObject, passing null
 * as its connection argument. LoadObject loads and populates the dimension into a fresh model,
 * updates its hashes and logs out afterwards. TM1Compare's verdict is then repackaged into the
 * returned result.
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
    public class TM1DimensionCompare : ISingleObjectCompare
    {
        /// <summary>
        /// Both caches persist across LoadObject calls on this instance and are handed to every
        /// DimensionInterpreter it creates.
        /// </summary>
        private readonly Dictionary<string, Dimension> _dimensionCache;
        private readonly Dictionary<string, Subset> _subsetCache;
        private readonly IQDLogger _logger;
        private readonly GlobalCredentials _globalCredentials;

        public TM1DimensionCompare(IQDLogger logger, GlobalCredentials globalCredentials)
        {
            _dimensionCache = new Dictionary<string, Dimension>();
            _subsetCache = new Dictionary<string, Subset>();
            _globalCredentials = globalCredentials;
            _logger = logger;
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
            // Despite the name, this is the snapshot model's object, and its name drives both the
            // snapshot lookup and the live load.
            var liveObject = model.GetObject(id);
            // Case-sensitive, and null when the snapshot has no dimension of that name.
            var snapshotDimension = model.Dimensions.FirstOrDefault(c => c.Name == liveObject.Name);
            var liveDimension = (Dimension)LoadObject(details, liveObject.Name, settings, null);
            var diffs = new Dictionary<string, Dictionary<string, TM1Compare.ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
            var tm1Compare = new TM1Compare();
            var result = tm1Compare.Compare(snapshotDimension, liveDimension);

            return new TM1Compare.ComparisonResult
            {
                AreEqual = result.AreEqual,
                Properties = result.Properties,
                Differences = diffs
            };
        }

        public xObject LoadObject(AuthenticationDetails details, string dimensionName, string[] settings, QDConnection connection)
        {
            var model = new Model();
           
            try
            {
				var dimensionInterpreter = new DimensionInterpreter(connection, model, _dimensionCache, _subsetCache, _logger, settings);

                // Load precedes Populate, and hashes are refreshed only after both have run.
                dimensionInterpreter.Load(details, dimensionName);
                dimensionInterpreter.Populate();
                model.UpdateHashValues();
                _logger.Info($"Loaded Dimension - {dimensionName}");

            }
            catch (HttpException ex)
            {
                // A missing dimension is logged before the error is passed on to the caller.
                if (ex.InnerException?.Message == "Unknown")
                {
                    _logger.Fatal(ex, $"Dimesnsion - {dimensionName} cannot be found");
                }
                // Only the "Unknown" case is logged. Any other HttpException is rethrown here
                // without logging, because the general Exception handler below does not catch
                // exceptions thrown from a sibling catch block.
                throw;
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex, "Failed to load Dimension for Comparison");
                throw;
            }
            finally
            {
                // Logout is attempted after success and failure alike.
                new LogoutClient(details).Logout();
            }

            // Ignores case, and throws when no loaded dimension carries the name.
            return model.Dimensions.First(x => x.Name.Equals(dimensionName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Loads the stored model for the id and returns the dimension with exactly this name, or
        /// null.
        /// </summary>
        public Dimension GetSnapshotDimension(Guid id, IPersistance db, string profile, string dimensionName)
        {
            var model = ModelExtensions.GetModel(id, db, _logger, true, true, profile, true);

            var dimension = model.Dimensions.FirstOrDefault(c => c.Name == dimensionName);

            return dimension;
        }


    }
}

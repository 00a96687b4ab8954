/*
 * Compares one cube from a snapshot model with its live counterpart on the TM1 server named by the
 * model's connection. Compare decrypts the connection, builds authentication details and
 * pipe-split filter settings, and finds the snapshot cube by exact name. It loads the live cube
 * through LoadObject and returns TM1Compare's result unchanged. LoadObject reads the cube, then
 * each of its dimensions, into one fresh model. The cube and dimension interpreters share the
 * dimension and subset caches held by this instance.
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
    public class TM1CubeCompare : ISingleObjectCompare
    {
        /// <summary>
        /// The three caches live as long as this comparer, so a second LoadObject call on the same
        /// instance works with whatever the first one stored in them.
        /// </summary>
        private readonly Dictionary<string, Cube> _cubeCache;
        private readonly Dictionary<string, Dimension> _dimensionCache;
        private readonly Dictionary<string, Subset> _subsetCache;
        private readonly IQDLogger _logger;
        private readonly GlobalCredentials _globalCredentials;

        public TM1CubeCompare(IQDLogger logger, GlobalCredentials globalCredentials)
        {			
            _dimensionCache = new Dictionary<string, Dimension>();
            _subsetCache = new Dictionary<string, Subset>();
            _cubeCache = new Dictionary<string, Cube>();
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
            var snapshotObject = model.GetObject(id);
            // Case-sensitive match that is null when the snapshot has no cube of that name.
            var snapshotCube = model.Cubes.FirstOrDefault(c => c.Name == snapshotObject.Name);
            var liveCube = (Cube)LoadObject(details, snapshotObject.Name, settings, connection);
            var diffs = new Dictionary<string, Dictionary<string, TM1Compare.ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
            var tm1Compare = new TM1Compare();
            var result = tm1Compare.Compare(snapshotCube, liveCube, true);

            return result;
        }

        public xObject LoadObject(AuthenticationDetails details, string cubeName, string[] settings, QDConnection connection)
        {
            var model = new Model();
       
            try
            {
				// Both interpreters write into the same model and are given the same dimension and
				// subset dictionaries, so whatever the dimension interpreter stores lands in
				// dictionaries the cube interpreter also holds.
				var cubeInterpreter = new CubeInterpreter(connection, model, _cubeCache, _dimensionCache, _subsetCache, _logger, settings);
				var dimensionInterpreter = new DimensionInterpreter(connection, model, _dimensionCache, _subsetCache, _logger, settings);
                var cubes = cubeInterpreter.Load(details, cubeName);
                // Only the first cube returned is used, and First throws if Load returned none.
                var cube = cubes.First();

                // Each dimension named by the loaded cube is loaded and populated before the cube
                // itself is populated.
                foreach (var dimension in cube.Dimensions)
                {
	                dimensionInterpreter.Load(details, dimension.Name);
					dimensionInterpreter.Populate();
				}

                cubeInterpreter.Populate();
                // Hash values are updated only after the cube and all its dimensions are
                // populated.
                model.UpdateHashValues();
                _logger.Info($"Loaded Cube - {cubeName}");
            }
            catch (HttpException ex)
            {
                // An inner message of "Unknown" is reported as a missing cube; other
                // HttpExceptions are logged as load failures. Both are rethrown.
                if (ex.InnerException?.Message == "Unknown")
                {
                    _logger.Fatal(ex, $"Cube - {cubeName} cannot be found");
                    throw;
                }
                // Reached for any HttpException whose inner message is not "Unknown".
                _logger.Fatal(ex, "Failed to load Cube for Comparison");
                throw;
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex, "Failed to load Cube for Comparison");
                throw;
            }
            finally
            {  
                // Logout is attempted whether the load succeeded or threw.
                new LogoutClient(details).Logout();
            }

            // Case-insensitive lookup that throws if the model lacks the named cube.
            return model.Cubes.First(x => x.Name.Equals(cubeName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Loads the stored model for the id and returns the cube with exactly this name, or null.
        /// </summary>
        public Cube GetSnapshotCube(Guid id, IPersistance db, string profile, string cubeName)
        {
            var model = ModelExtensions.GetModel(id, db, _logger, true, true, profile, true);

            var cube = model.Cubes.FirstOrDefault(c => c.Name == cubeName);

            return cube;       
        }
    }
}

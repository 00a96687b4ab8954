/*
 * Compares a native view from a snapshot model with the same view on the live server. Compare
 * resolves the connection from the snapshot model's connection ID, decrypts its credentials and
 * builds authentication details. It then calls LoadObject with the name of the view's parent cube.
 * LoadObject loads that cube and its dimensions into a new model and logs out in its finally
 * block, even when loading fails. The view is then picked from the live cube and passed to
 * TM1Compare together with the snapshot view.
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
using QDConnection = Fenletia.Connections.Connection;

namespace DordaTix.Comparison
{
    /// <summary>
    /// A native view is compared by loading its parent cube live and finding the view by logical
    /// name and name.
    /// </summary>
    public class TM1NativeViewCompare : ISingleObjectCompare
    {
        /// <summary>
        /// _cubeCache is created in the constructor and passed to CubeInterpreter.
        /// </summary>
        private readonly Dictionary<string, Cube> _cubeCache;
        /// <summary>
        /// These caches are never cleared here. Every LoadObject call hands them to both
        /// interpreters, so they carry over from one comparison to the next on this instance.
        /// </summary>
        private readonly Dictionary<string, Dimension> _dimensionCache;
        private readonly Dictionary<string, Subset> _subsetCache;
        private readonly IQDLogger _logger;
        private readonly GlobalCredentials _globalCredentials;

        public TM1NativeViewCompare(IQDLogger logger, GlobalCredentials globalCredentials)
        {	
            _cubeCache = new Dictionary<string, Cube>();
            _dimensionCache = new Dictionary<string, Dimension>();
            _subsetCache = new Dictionary<string, Subset>();                     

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

            // For example, an expression of "a|b" yields the two settings "a" and "b".
            var settings = connection.FileFilteringExpression.Split('|');

            var obj = model.GetObject(id);

            // Throws InvalidCastException when the ID does not refer to a NativeView.
            var BaselineNativeView = (NativeView)obj;

            // The parent cube is used only for its name, which selects the cube to load live.
            var parentCube = BaselineNativeView.Parent;

            // Null is passed for the connection, so both interpreters are built with a null
            // connection.
            var liveCube = (Cube)LoadObject(details, parentCube.Name, settings, null);

            // View is null when the live cube has no view with both names matching.
            var view = liveCube.Views.FirstOrDefault(r => r.LogicalName == BaselineNativeView.LogicalName
                                                                        && r.Name == BaselineNativeView.Name);

            var diffs = new Dictionary<string, Dictionary<string, TM1Compare.ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
            var tm1Compare = new TM1Compare();
            var result = tm1Compare.Compare(BaselineNativeView, view);

            return result;
        }

        public xObject LoadObject(AuthenticationDetails details, string cubeName, string[] settings, QDConnection connection)
        {
            // The model gets its own new ID, unlike the parameterless constructor used by the
            // other comparers.
            var model = new Model(Guid.NewGuid());
            
            try
            {
				var cubeInterpreter = new CubeInterpreter(connection, model, _cubeCache, _dimensionCache, _subsetCache, _logger, settings);
				var dimensionInterpreter = new DimensionInterpreter(connection, model, _dimensionCache, _subsetCache, _logger, settings);
                var cubes = cubeInterpreter.Load(details, cubeName);
                // First throws InvalidOperationException when Load returns no cubes. Only the
                // dimensions of the first returned cube are loaded.
                var cube = cubes.First();   

                // Each dimension is loaded and populated in turn, before the cube itself is
                // populated.
                foreach (var dimension in cube.Dimensions)
                {
	                dimensionInterpreter.Load(details, dimension.Name);
					dimensionInterpreter.Populate();
				}

                cubeInterpreter.Populate();
                // Hashes are recomputed only after the dimensions and the cube have all been
                // populated.
                model.UpdateHashValues();
                _logger.Info($"Loaded Cube - {cubeName}");

            }
            catch (Exception ex)
            {
                _logger.Fatal(ex, "Failed to load Cube for Comparison");
                throw;
            }
            finally
            {
                new LogoutClient(details).Logout();
            }

            // The match ignores case and throws InvalidOperationException when the model holds no
            // cube of that name.
            return model.Cubes.First(x => x.Name.Equals(cubeName, StringComparison.InvariantCultureIgnoreCase));
        }

        public Cube GetSnapshotCube(Guid id, IPersistance db, string profile, string cubeName)
        {
            // Rebuilds the stored snapshot model for this ID. The case-sensitive lookup below
            // returns null when no cube has that name.
            var model = ModelExtensions.GetModel(id, db, _logger, true, true, profile, true);

            var cube = model.Cubes.FirstOrDefault(c => c.Name == cubeName);

            return cube;
        }
    }
}

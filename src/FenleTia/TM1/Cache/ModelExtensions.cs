using FileReader;
using DordaTix.Data_Model.Repository.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using TM1;
using RalroRex;
using RalroRex.Cache;

using System.Data;
using RalroRex.Common;
using RalroRex.Data_Model.Attributes;

using RalroRex.Profile;

using Fenletia.Connections;

namespace FenleTia.TM1.Cache
{
    /// <summary>
    /// Provides extensions methods for the TM1.Model object
    /// </summary>
    public static class ModelExtensions
    {
        /// <summary>
        /// One lock shared by Populate and the attribute reloads in GetModel.
        /// </summary>
        private static object Lock = new object();

        /// <summary>
        /// Populates the modeling.
        /// </summary>
        /// <param name="contextId">The context id.</param>
        /// <param name="db">The database.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="hasSpecialPermissions">if set to <c>true</c> [has special permissions].</param>
        /// <param name="profile">The profile.</param>
        /// <param name="includeExternalMappings">if set to <c>false</c> [include external mappings].</param>
        /// <returns></returns>
        public static Model Populate(Guid contextId, IPersistance db, IQDLogger logger, bool hasSpecialPermissions, string profile, bool includeExternalMappings)
        {
            // The whole load runs under the lock, so snapshot loads for different contexts also
            // wait on each other.
            lock (Lock)
            {
                var cacheKey = SnapshotCacheKey(contextId, profile, hasSpecialPermissions);
                var cache = HttpRuntime.Cache[cacheKey];
                if (cache != null)
                {
                    return (Model)cache;
                }

                var model = db.GetSnapshotByProfile<Model>(contextId, profile, hasSpecialPermissions, "");

                if (model.IncludeUserDefinedVariables)
                {
                    // The return value is ignored; the call sets model.UserDefinedVariables
                    // itself.
                    GetUserDefinedVariablesByConnection(model,model.ConnectionID,db);
                }

                if (includeExternalMappings)
                {
                    // A mapping failure is only logged, and the model is cached with whatever
                    // ExternalMappings it had.
                    try
                    {
                    
                       // An empty profile uses a placeholder name so its cache key differs from
                       // the empty-environment form of CreateCacheKey.
                       if(profile != string.Empty) {
                                model.ExternalMappings = GetExternalMappingsByProfileByEnvironment(profile,model.ConnectionID,db);
                       } else {
                                //No profile sent so we need to pass along a fake profile name
                                model.ExternalMappings = GetExternalMappingsByProfileByEnvironment("@@##NoProfile##@@",model.ConnectionID,db);
                       }
                    }
                    catch (Exception ex)
                    {
                        logger.Info(ex, "Failed to load the external mappings.");
                    }
                }

                // A null snapshot would make Cache.Add throw here, before GetModel gets to its
                // "Invalid snapshot" check.
                HttpRuntime.Cache.Add(cacheKey, model, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheExtensions.CacheLength), CacheItemPriority.Normal, null);

                return model;
            }
        }

        /// <summary>
        /// Gets a model from the cache.  If not there then the model is loaded and stored.
        /// </summary>
        /// <param name="contextId">The context id.</param>
        /// <param name="db">The database.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="includeExternalMappings">if set to <c>false</c> [include external mappings].</param>
        /// <param name="hasSpecialPermissions">if set to <c>true</c> [has special permissions].</param>
        /// <param name="profile">The profile.</param>
        /// <param name="reloadAttributes">if set to <c>true</c> [reload attributes].</param>
        /// <returns></returns>
        /// <exception cref="Exception">Invalid snapshot</exception>
        public static Model GetModel(Guid contextId, IPersistance db, IQDLogger logger, bool includeExternalMappings, bool hasSpecialPermissions, string profile, bool reloadAttributes = true)
        {
            Model model;
            var cacheKey = SnapshotCacheKey(contextId, profile, hasSpecialPermissions);
            var cache = HttpRuntime.Cache[cacheKey];
           
            if (cache == null)
            {
                // Populate checks the cache again under the lock, so a race between this read and
                // the load is harmless.
                model = Populate(contextId, db, logger, hasSpecialPermissions, profile, includeExternalMappings);
            }
            else
            {
                model = (Model)cache;
            }

            if (model == null) throw new Exception("Invalid snapshot");

            // Runs on cache hits too, so the shared cached model gets its attribute dictionaries
            // swapped under the lock on every call by default.
            if (reloadAttributes)
            {
                lock (Lock)
                {
                    ReloadAttributes(model);
                    ReloadObjectTypes(model);
                }
            }

            return model;
        }

        /// <summary>
        /// Reloads Object Types.
        /// </summary>
        /// <param name="model">The model.</param>
        public static void ReloadObjectTypes(xContext model)
        {
            var cacheKey = "ConnectionAttributesTypes-" + model.ConnectionID.ToString();
            AttributesRepository attributeRepository = new AttributesRepository();
            // Attribute types are cached per connection under their own key, separate from the
            // per-context model cache.
            var attribs = CacheExtensions.GetFromCache<FenletiaAttribute>(cacheKey, () => attributeRepository.GetAttributes(model.ConnectionID));

            var d = new Dictionary<Guid, FenletiaAttribute>();

            foreach (var a in attribs)
            {
                foreach (var o in a.ObjectAttributes)
                {
                    // Dictionary.Add throws if two attributes list the same object-attribute ID.
                    d.Add(o.ID, a);
                }
            }

            model.AttributeTypeDict = d;
            
        }

        /// <summary>
        /// Reloads Attributes.
        /// </summary>
        /// <param name="model">The model.</param>
        public static void ReloadAttributes(xContext model)
        {
            
            var cacheKey = "ConnectionAttributes-" + model.ConnectionID.ToString();
            ModelAttributeRepository modelAttributeRepository = new ModelAttributeRepository();
            var attribs = CacheExtensions.GetFromCache<ModelAttribute>(cacheKey, () => modelAttributeRepository.GetModelAttributes(model.ConnectionID));

            // Capacity is the number of attributes, an upper bound on the number of distinct
            // names.
            var d = new Dictionary<string, List<ModelAttribute>>(attribs.Count());

            foreach (ModelAttribute ma in attribs)
            {
                // Groups attributes by UniqueName; duplicates go into the same list, in source
                // order.
                if(!d.ContainsKey(ma.UniqueName)) {
                    d.Add(ma.UniqueName,new List<ModelAttribute>());
                }

                d[ma.UniqueName].Add(ma);
            }

            model.Attributes = d;
        }


        /// <summary>
        /// Drops the external mappings cache by profile by environment.
        /// </summary>
        /// <param name="currentProfile">The current profile.</param>
        public static void DropExternalMappingsCacheByProfileByEnvironment(string currentProfile)
        {
            // With no environment this makes "ProfileExternalMappings_<profile>_", a prefix that
            // matches every environment key for the profile.
            var cacheKey = CreateCacheKey(currentProfile);
            List<string> keysToRemove = new List<string>();
            // Keys are collected first and removed after, because removing while enumerating the
            // cache is not done here.
            System.Collections.IDictionaryEnumerator d = HttpRuntime.Cache.GetEnumerator();

             while (d.MoveNext())
        {
            // A prefix match also catches profiles whose names start with this one, e.g. "Sales"
            // also drops "Sales2".
            if(d.Key.ToString().StartsWith(cacheKey)) keysToRemove.Add(d.Key.ToString());
        }

        for (int i=0;i<keysToRemove.Count; i++)
            HttpRuntime.Cache.Remove(keysToRemove[i]);
        }

       
        /// <summary>
        /// Creates the cache key.
        /// </summary>
        /// <param name="profileName">Name of the profile.</param>
        /// <param name="connectionId">The connection id.</param>
        /// <param name="db">The database.</param>
        /// <returns></returns>
        public static string CreateCacheKey(string profileName, string connectionId, IPersistance db)
        {
           var environmentId = GetEnvironmentIDByConnectionID(connectionId, db);
           return CreateCacheKey(profileName, environmentId);
        }

        /// <summary>
        /// Creates the cache key.
        /// </summary>
        /// <param name="ProfileName">Name of the profile.</param>
        /// <param name="EnvironmentID">The environment identifier.</param>
        /// <returns></returns>
        public static string CreateCacheKey(string ProfileName, string EnvironmentID = "")
        {

             // Example: ("Finance", "abc") gives "ProfileExternalMappings_Finance_abc"; an empty
             // ID gives "ProfileExternalMappings_Finance_".
             if(EnvironmentID != string.Empty)
             return "ProfileExternalMappings_" + ProfileName + "_" + EnvironmentID;
             else 
             return "ProfileExternalMappings_" + ProfileName + "_";

        }

        /// <summary>
        /// Gets the environment identifier by connection identifier.
        /// </summary>
        /// <param name="ConnectionID">The connection identifier.</param>
        /// <param name="db">The database.</param>
        /// <returns></returns>
        public static string GetEnvironmentIDByConnectionID(string ConnectionID, IPersistance db) {
            // Throws NullReferenceException when no connection has this ID.
            return db.GetObjects<Connection>("dbo", "Connections", string.Empty,
               new string[] { string.Format("ID = '{0}'", EscapeSqlLiteral(ConnectionID)) }).FirstOrDefault().EnvironmentID_FK.ToString();
        }


        /// <summary>
        /// Gets the a connection name by connection identifier.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="db">The database.</param>
        /// <returns></returns>
        public static string GetConnectionNameByConnectionID(this Model model,IPersistance db)
        {

            // Throws NullReferenceException when no connection matches the model's ConnectionID.
            return db.GetObjects<Connection>("dbo", "Connections", string.Empty,
              new string[] { string.Format("ID = '{0}'", model.ConnectionID) }).FirstOrDefault().Name.ToString();
        }


        /// <summary>
        /// Determines if Cache key exists.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <returns></returns>
        public static bool IsCacheExist(string cacheKey) {
            return HttpRuntime.Cache[cacheKey] != null;
        }

        /// <summary>
        /// Filters the by connection identifier
        /// </summary>
        /// <param name="mappingList">The mapping list.</param>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="db">The database.</param>
        /// <param name="currentProfile">The current profile.</param>
        /// <returns></returns>
        public static IList<EnvironmentByAppMapping> FilterByConnection(this IList<EnvironmentByAppMapping> mappingList,string connectionId,IPersistance db,string currentProfile)
        {
            //Filter out the list if necessary

            if (!currentProfile.IsNullOrEmpty())
            {
                // With a profile, only mappings whose source and target are both this connection
                // are kept; without one, either side matching is enough.
                return mappingList.Where(x => x.sConnectionID.ToString() == connectionId && x.tConnectionID.ToString() == connectionId).ToList();
            }
            else
                return mappingList.Where(x =>  x.sConnectionID.ToString() == connectionId || x.tConnectionID.ToString() == connectionId).ToList();

        }

        /// <summary>
        /// Gets the environment mappings by environment identifier by profile.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        /// <param name="db">The database.</param>
        /// <param name="profileName">Name of the profile.</param>
        /// <returns></returns>
        public static IList<EnvironmentByAppMapping> GetEnvironmentMappingsByEnvironmentIDByProfile(string environmentId, IPersistance db, string profileName)
        {
            List<EnvironmentByAppMapping> myMappingsListForEnvByProfile;
            // Without a profile, all mappings to and from the environment are read.
            if (profileName.IsNullOrEmpty())
            {
                //Get the data just based on the environment....this will get all mapping objects to and from the environment
                myMappingsListForEnvByProfile = db.GetMappingsByApplication<EnvironmentByAppMapping>(new Guid(environmentId), true).ToList();
            }
            else
            {
                myMappingsListForEnvByProfile = db.GetMappingsByApplication<EnvironmentByAppMapping>(new Guid(environmentId), true, profileName).ToList();

                myMappingsListForEnvByProfile = myMappingsListForEnvByProfile.ToList();
            }
            return myMappingsListForEnvByProfile;

        }

        /// <summary>
        /// Adds the update cache for external mappings by profile by environment identifier.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="db">The database.</param>
        /// <param name="profileName">Name of the profile.</param>
        public static void AddUpdateCacheForExternalMappingsByProfileByEnvironmentID(string connectionId,IPersistance db, string profileName)
        {

            // Resolving the key queries the database for the environment even when the cache
            // already holds the entry.
            var cacheKey = CreateCacheKey(profileName, connectionId, db);

            //First see if cache exists for this profile and environment...
            var cacheExists = IsCacheExist(cacheKey);
            
            // An existing entry is left as it is; despite the name this never refreshes cached
            // data.
            if (!cacheExists)
            {
                // Add new cache key 
                var environmentId = GetEnvironmentIDByConnectionID(connectionId, db);

                IList<EnvironmentByAppMapping> myMappingsListForEnvByProfile =
                    GetEnvironmentMappingsByEnvironmentIDByProfile(environmentId, db, profileName);

                myMappingsListForEnvByProfile = myMappingsListForEnvByProfile.FilterByConnection(connectionId.ToString(), db, profileName);


                HttpRuntime.Cache.Add(cacheKey, myMappingsListForEnvByProfile, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheExtensions.CacheLength), CacheItemPriority.Normal, null);

            }
        }
      

        

        /// <summary>
        /// Gets the external mappings by profile by environment.
        /// </summary>
        /// <param name="currentProfile">The current profile.</param>
        /// <param name="currentConnectionId">The current connection id.</param>
        /// <param name="db">The database.</param>
        /// <returns></returns>
        public static IList<EnvironmentByAppMapping> GetExternalMappingsByProfileByEnvironment(string currentProfile, Guid currentConnectionId, IPersistance db)
        {
            // The key is worked out twice, here and inside the add call, each time with a database
            // lookup.
            string cacheKey = CreateCacheKey(currentProfile,currentConnectionId.ToString(), db);
            //Profile does not exist ... lets check environment.  If environment doesn't exist add it to cache and return.  Returns either cache or new data

          
            AddUpdateCacheForExternalMappingsByProfileByEnvironmentID(currentConnectionId.ToString(), db, currentProfile);
            // The entry can expire between the add and this read, so the result may be null.
            return HttpRuntime.Cache[cacheKey] as IList<EnvironmentByAppMapping>;
           
          
        }

        
        /// <summary>
        /// Gets the allowed profiles.
        /// </summary>
        /// <param name="CurrentProfile">The current profile.</param>
        /// <param name="db">The database.</param>
        /// <returns></returns>
        public static Tuple<bool, IEnumerable<Profile>> GetAllowedProfiles(string CurrentProfile, IPersistance db)
        {
            bool allConnections = false;

            // A blank profile gets no allowed connections and allConnections false.
            if (!string.IsNullOrWhiteSpace(CurrentProfile))
            {
                var connections = Task.Factory.StartNew(() => db.GetObjects<Profile>("dbo", "ProfileSettings", string.Empty,
                    new string[] { "(SettingName = 'allowed_connection' OR SettingName = 'allConnections')",
                        string.Format("ProfileName = '{0}'", EscapeSqlLiteral(CurrentProfile))}).AsQueryable()).Result;

                //Determine if the profile has a setting for all connections to be shown which overrides anything else.
                //Otherwise create a list of allowed connection ids based off the allowed_connection setting.
                var allConnectons = connections.FirstOrDefault(s => s.SettingName.Equals("allConnections", StringComparison.InvariantCultureIgnoreCase));
                // Only the exact value "true" (any case) turns on allConnections; other values
                // count as false.
                if (allConnectons != null && string.Compare(allConnectons.SettingValue, "true", StringComparison.OrdinalIgnoreCase) == 0)
                    allConnections = true;

                //Filter out any settings named allConnections as they are saved as a profile setting.
                if (!allConnections)    //We only need to filter if allConnections is false
                    connections = connections.Where(s => s.SettingName != "allConnections").AsQueryable();

                return new Tuple<bool, IEnumerable<Profile>>(allConnections, connections);
            }

            //By this point we have exited the allConnections check and will just return this empty list.
            return new Tuple<bool, IEnumerable<Profile>>(false, new List<Profile>());
        }

       
        /// <summary>
        /// Gets a list of user defined variables by the connection.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="db">The database.</param>
        /// <returns></returns>
        public static IList<GlobalVarMappingRule> GetUserDefinedVariablesByConnection(this Model model, Guid connectionId, IPersistance db)
        {
             
          
            try
            {
                // The table name "GlobalVarialbleMappings" is spelled as in the database query and
                // must stay so.
                var userDefinedVariables = db.GetObjects<GlobalVarMappingRule>("dbo", "GlobalVarialbleMappings","",
                    new string[] { string.Format("ConnectionID = '{0}'",connectionId.ToString()) }).ToList();
                // A null model is allowed; the variables are still returned.
                if (model != null) model.UserDefinedVariables = userDefinedVariables;
                return userDefinedVariables;
            }
            catch (Exception)
            {
                throw;
            }

        }

        public static IList<GlobalVarMappingRule> GetUserDefinedVariablesByConnection(this Fenletia.Connections.Connection connection, IPersistance db)
        {

            
            
            try
            {
                var userDefinedVariables = db?.GetObjects<GlobalVarMappingRule>("dbo", "GlobalVarialbleMappings","",
                   new string[] { string.Format("ConnectionID = '{0}'", connection.ID.ToString()) }).ToList();     

                return userDefinedVariables;
            }
            catch (Exception)
            {
                throw;
            }

        }

        public static IList<GlobalVarMappingRule> GetUserDefinedVariablesByConnection(Guid connectionId, IPersistance db)
        {
            var userDefinedVariables = db.GetObjects<GlobalVarMappingRule>("dbo", "GlobalVarialbleMappings","",
                   new string[] { string.Format("ConnectionID = '{0}'", connectionId.ToString()) }).ToList();     

                return userDefinedVariables;
           

        }

        /// <summary>
        /// Gets the include user defined variables setting value.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="db">The database.</param>
        /// <param name="currentProfile">The current profile.</param>
        /// <returns></returns>
        public static bool GetIncludeUserDefinedVariablesSettingValue(this Model model, IPersistance db, string currentProfile = "")
        {
           
          

            try
            {
                // Runs the query on a task and blocks on Result, so exceptions surface as
                // AggregateException.
                var allSettings = Task.Factory.StartNew(() => db.GetObjects<Profile>("dbo", "ProfileSettings", string.Empty,
                    new string[] { string.Format("(SettingName = 'EnableVarMappingRule' and ProfileName = '{0}')",EscapeSqlLiteral(currentProfile))})
                    .FirstOrDefault()).Result;

                // A missing setting or any value other than "true" (any case) gives false.
                if (allSettings != null && string.Compare(allSettings.SettingValue, "true", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The cache key of a model snapshot: the context ID, profile and permission level, so
        /// each profile gets its own snapshot. Populate and GetModel share it.
        /// </summary>
        private static string SnapshotCacheKey(Guid contextId, string profile, bool hasSpecialPermissions)
        {
            return contextId.ToString() + "_" + profile + "_" + hasSpecialPermissions.ToString();
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubling single quotes keeps the value inside the quoted SQL literal; null passes
            // through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }


    }
}

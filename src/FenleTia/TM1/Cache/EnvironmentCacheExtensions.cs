/*
 * Caches TM1 environments and environment mappings in HttpRuntime.Cache, loading them from
 * IPersistance on a miss and removing them on request. Environments are keyed by profile and
 * environment ID, and mappings by environment ID, state and type. Both kinds expire after
 * CacheExtensions.CacheLength minutes without access. Every method locks on the same static
 * object.
 */
using FileReader;
using FenleTia.TM1.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;
using System.Web;
using System.Web.Caching;
using TM1;
using RalroRex;
using RalroRex.Cache;

using RalroRex.Profile;

namespace FenleTia.TM1.Cache
{
    public static class EnvironmentCacheExtensions
    {


       
        public static TM1Environment GetEnvironmentCache(Guid environmentId, IPersistance db,string profile)
            {

            TM1Environment model;

            // The lock-free read serves hits cheaply, and the second read inside the lock stops
            // two threads that both missed from loading the same environment twice.
            if (HttpRuntime.Cache[profile+"-"+environmentId.ToString()] == null)
            {
                lock (Lock)
                {
                    if (HttpRuntime.Cache[profile + "-" + environmentId.ToString()] != null)
                    {
                        model = HttpRuntime.Cache[profile + "-" + environmentId.ToString()] as TM1Environment;
                    }
                    else
                    {

                        // Only the first environment with a matching ID in that profile's list is
                        // taken.
                        model = db.GetEnvironments<TM1Environment>(profile).FirstOrDefault(x => x.ID == environmentId);
                        // Sliding expiration: each read pushes the expiry back by CacheLength
                        // minutes.
                        HttpRuntime.Cache.Add(profile+"-"+environmentId.ToString(), model, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheExtensions.CacheLength), CacheItemPriority.Normal, null);
                    }
                }
            }
            else
            {
                model = HttpRuntime.Cache[profile+"-"+environmentId.ToString()] as TM1Environment;
            }
            
           

            


            return model;
        }

        public static void ClearEnvironmentCache(Guid EnvironmentID,string profile)
        {
            // The removal runs under the lock, so a clear cannot fall between another thread's
            // locked re-check and its add.
            if (HttpRuntime.Cache[profile + "-" + EnvironmentID.ToString()] != null)
            {
                lock (Lock)
                {
                    HttpRuntime.Cache.Remove(profile + "-" + EnvironmentID.ToString());
                }
            }
           
        }


       //Gets an EnvironmentMapping based on mapping configurations for an environment
       public async static Task<IQueryable<EnvironmentMapping>> GetEnvironmentMappingsCache(IPersistance db,
            Guid environmentId, string mappingState = "All", string mappingType = "All")
        {

           

            // Each state and type asked for is cached under its own key.
            var cacheKey = "EnvironmentMappings_" + environmentId.ToString() + "_" + mappingState + "_" + mappingType;
            if (HttpRuntime.Cache[cacheKey] == null)
            {

                lock (Lock)
                {
                    // The lock guards only this re-check; the load below runs outside it because
                    // await is not allowed inside a lock block.
                    if (HttpRuntime.Cache[cacheKey] != null)
                        {
                    return HttpRuntime.Cache[cacheKey] as IQueryable<EnvironmentMapping>;

                        }
                }

                // The query runs on a thread pool task, and AsQueryable wraps the returned
                // mappings so they can be cached and returned as IQueryable.
                var currentEnviromentMappings = await Task.Factory.StartNew(() => db.GetMappings<EnvironmentMapping>(environmentId, mappingState, mappingType).AsQueryable());

               

                // Cache.Add keeps an entry that is already present. If two callers load at once,
                // the cache holds the first result, and the later caller returns its own copy.
                HttpRuntime.Cache.Add(cacheKey, currentEnviromentMappings, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheExtensions.CacheLength), CacheItemPriority.Normal, null);

                return currentEnviromentMappings;
            }
            else
            {
                return HttpRuntime.Cache[cacheKey] as IQueryable<EnvironmentMapping>;
            }
        }


        public static void ClearEnvironmentMappingsCache(Guid EnvironmentID)
        {
            // Every state and type cached for the environment is removed.
            lock (Lock)
            {
                // ToList copies the matching keys first, so the cache is not changed while it is
                // being enumerated.
                foreach (var cacheKey in HttpRuntime.Cache.Cast<System.Collections.DictionaryEntry>().Select(x => (string)x.Key).Where(x => x.StartsWith("EnvironmentMappings_" + EnvironmentID.ToString() + "_")).ToList())
                    HttpRuntime.Cache.Remove(cacheKey);
            }
        }

         private static object Lock = new object();
    }
}

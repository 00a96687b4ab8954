/*
 * Wraps the ASP.NET HttpRuntime.Cache in read-through helpers. Each GetFromCache overload builds a
 * key and returns the stored object when present; otherwise it runs the supplied loader and stores
 * a non-null result with a sliding expiration. All overloads and ClearFromCache share one static
 * lock, so only one loader runs at a time across every key. The key is re-read after the lock is
 * taken, so a caller that waited does not load the same value again. Null results are returned but
 * never stored, so the loader runs again on the next call.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;


namespace FenleTia.TM1.Cache
{
	public static class CacheExtensions
	{
		/// <summary>
		/// Sliding expiration in minutes for every overload except the one taking
		/// cacheLengthSeconds; it is read at each Add, so changing it affects only items added
		/// afterwards.
		/// </summary>
		public static int CacheLength = 60;
		/// <summary>
		/// One process-wide lock for all keys, so a slow loader for one key also delays misses on
		/// every other key.
		/// </summary>
		static object Lock = new Object();

	    
 

		public static T GetFromCache<T>(string cacheIdPrefix,string id, Func<string, T> getFromDatabase)
		{
			// A null or whitespace prefix yields the bare id as key; otherwise prefix and id are
			// joined with no separator, so prefix "user" with id "42" and prefix "user4" with id
			// "2" both give "user42".
			string cacheId = string.IsNullOrWhiteSpace(cacheIdPrefix) ? id : cacheIdPrefix + id;

			if (HttpRuntime.Cache[cacheId] != null)
			{
				// If the entry under this key holds a different type, this cast throws
				// InvalidCastException.
				return (T)HttpRuntime.Cache[cacheId];
			}
			else
			{
				lock (Lock)
				{
					//check again once we have gotten the lock
					if (HttpRuntime.Cache[cacheId] != null)
					{
						return (T)HttpRuntime.Cache[cacheId];
					}


                    // The loader receives the id without the prefix.
                    T result = getFromDatabase(id);

					// For a non-nullable value type T this test is always true, so default values
					// such as 0 are cached too.
					if (result != null)
                    {

						// Cache.Add keeps an existing entry rather than replacing it; because the
						// key was checked under the lock, it is normally absent here.
						HttpRuntime.Cache.Add(cacheId,
							result,
							null,
							System.Web.Caching.Cache.NoAbsoluteExpiration,
                            TimeSpan.FromMinutes(CacheLength),
							CacheItemPriority.Normal,
							null);
						
						
					}
                    return result;
				}
			}
		}
		/// <summary>
		/// The enumerable is stored as returned, so a deferred query would run again each time a
		/// caller enumerates the cached value.
		/// </summary>
		public static IEnumerable<T> GetFromCache<T>(string cacheIdPrefix, string id, Func<string , IEnumerable<T>> getFromDatabase)
		{
		    string cacheId = string.IsNullOrWhiteSpace(cacheIdPrefix) ? id : cacheIdPrefix + id;

			if (HttpRuntime.Cache[cacheId] != null)
			{
				return (IEnumerable<T>)HttpRuntime.Cache[cacheId];
			}
			else
			{
				lock (Lock)
				{
					//check again once we have gotten the lock
					if (HttpRuntime.Cache[cacheId] != null)
					{
						return (IEnumerable<T>)HttpRuntime.Cache[cacheId];
					}


				    IEnumerable<T> result = getFromDatabase(id);

					if (result != null)
                    {

						HttpRuntime.Cache.Add(cacheId,
                            result,
							null,
							System.Web.Caching.Cache.NoAbsoluteExpiration,
                            TimeSpan.FromMinutes(CacheLength),
							CacheItemPriority.Normal,
							null);
						
						
					}
                    return result;
				}
			}
		}

		/// <summary>
		/// The key is used exactly as given, and the loader takes no arguments.
		/// </summary>
		public static IEnumerable<T> GetFromCache<T>(string cacheId, Func<IEnumerable<T>> getFromDatabase)
		{
			if (HttpRuntime.Cache[cacheId] != null)
			{
				return (IEnumerable<T>)HttpRuntime.Cache[cacheId];
			}
			else
			{
				lock (Lock)
				{
					//check again once we have gotten the lock
					if (HttpRuntime.Cache[cacheId] != null)
					{
						return (IEnumerable<T>)HttpRuntime.Cache[cacheId];
					}

					var result = getFromDatabase();

					if (result != null)
					{
						HttpRuntime.Cache.Add(cacheId,
							result,
							null,
							System.Web.Caching.Cache.NoAbsoluteExpiration,
							TimeSpan.FromMinutes(CacheLength),
							CacheItemPriority.Normal,
							null);
					}

					return result;
				}
			}
		}


		public static T GetFromCache<T>(string cacheIdPrefix, Guid id, Func<Guid, T> getFromDatabase)
		{
			// Guid.ToString() gives the hyphenated 36-character form, so prefix "order" yields
			// "order" followed by that text.
			string cacheId = string.IsNullOrWhiteSpace(cacheIdPrefix) ? id.ToString() : cacheIdPrefix + id.ToString();

			if (HttpRuntime.Cache[cacheId] != null)
			{
				return (T)HttpRuntime.Cache[cacheId];
			}
			else
			{
				lock (Lock)
				{
					//check again once we have gotten the lock
					if (HttpRuntime.Cache[cacheId] != null)
					{
						return (T)HttpRuntime.Cache[cacheId];
					}


					T result = getFromDatabase(id);

					if (result != null)
					{

						HttpRuntime.Cache.Add(cacheId,
							result,
							null,
							System.Web.Caching.Cache.NoAbsoluteExpiration,
							TimeSpan.FromMinutes(CacheLength),
							CacheItemPriority.Normal,
							null);


					}
					return result;
				}
			}
		}

		public static T GetFromCache<T>(string cacheId, Func<T> cachedFunction)
		{
			if (HttpRuntime.Cache[cacheId] != null)
			{
				return (T)HttpRuntime.Cache[cacheId];
			}
			else
			{
				lock (Lock)
				{
					//check again once we have gotten the lock
					if (HttpRuntime.Cache[cacheId] != null)
					{
						return (T)HttpRuntime.Cache[cacheId];
					}

					var result = cachedFunction();

					if (result != null)
					{
						HttpRuntime.Cache.Add(cacheId,
							result,
							null,
							System.Web.Caching.Cache.NoAbsoluteExpiration,
							TimeSpan.FromMinutes(CacheLength),
							CacheItemPriority.Normal,
							null);
					}

					return result;
				}
			}
		}

        public static T GetFromCache<T>(string cacheId, Func<T> cachedFunction, int cacheLengthSeconds)
        {
            if (HttpRuntime.Cache[cacheId] != null)
            {
                return (T)HttpRuntime.Cache[cacheId];
            }
            else
            {
                lock (Lock)
                {
                    //check again once we have gotten the lock
                    if (HttpRuntime.Cache[cacheId] != null)
                    {
                        return (T)HttpRuntime.Cache[cacheId];
                    }


                    var result = cachedFunction();

                    if (result != null)
                    {

                        HttpRuntime.Cache.Add(cacheId,
                            result,
                            null,
                            System.Web.Caching.Cache.NoAbsoluteExpiration,
                            TimeSpan.FromSeconds(cacheLengthSeconds),
                            CacheItemPriority.Normal,
                            null);


                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Taking the shared lock means a removal waits until any running loader finishes, so it
        /// cannot interleave with a load in progress.
        /// </summary>
        public static void ClearFromCache(string CacheID)
        {
            lock (Lock)
            {
                if (HttpRuntime.Cache[CacheID] != null)
                {
                    System.Web.HttpRuntime.Cache.Remove(CacheID);
                }


            }
        }

    }
}

/*
 * Memoises expensive lookups in the ASP.NET process-wide HttpRuntime cache. Every GetFromCache and
 * AddToCache overload follows the same pattern: read the key without locking, and on a miss take
 * one static lock, check again, run the supplied loader and store its result unless it is null.
 * The overloads differ only in how the key is formed, what the loader receives and how the entry
 * expires: sliding by CacheLength minutes, sliding by a given number of seconds, or absolute.
 * ClearFromCache removes an entry under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;

namespace RalroRex.Cache
{
    public static class CacheExtensions
    {
        /// <summary>
        /// Sliding expiry in minutes for the overloads that take no length of their own. It is read
        /// at each insert, so changing it affects only entries stored afterwards.
        /// </summary>
        public static int CacheLength = 60;
        /// <summary>
        /// One lock serves all keys, so a slow loader for one key blocks misses on every other key
        /// and also blocks ClearFromCache. Hits are read outside the lock and are not blocked.
        /// </summary>
        private static object Lock = new object();

        public static T GetFromCache<T>(string cacheIdPrefix, string id, Func<string, T> getFromDatabase)
        {
            // The key is a plain concatenation with no separator, e.g. prefix "User" and id "42"
            // give "User42". A null or whitespace prefix is dropped, so "  " and "42" give "42".
            var cacheItemId = string.IsNullOrWhiteSpace(cacheIdPrefix) ? id : cacheIdPrefix + id;

            if (HttpRuntime.Cache[cacheItemId] == null)
            {
                lock (Lock)
                {
                    // A second check inside the lock is needed because another thread may have
                    // loaded this key while this one waited. Returning that entry keeps the loader
                    // from running twice.
                    if (HttpRuntime.Cache[cacheItemId] != null)
                    {
                        return (T)HttpRuntime.Cache[cacheItemId];
                    }
                    else
                    {
                        T toCache = getFromDatabase(id);

                        // Null results are not cached, so a missing record is fetched again on
                        // every call. For a value-type T this test is always true, so defaults
                        // such as 0 are cached.
                        if (toCache != null)
                        {
                            // With sliding expiry, the entry is evicted after CacheLength minutes
                            // without a read, so an entry that is read often can stay in the cache
                            // indefinitely.
                            HttpRuntime.Cache.Add(cacheItemId, toCache, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheLength), CacheItemPriority.Normal, null);
                        }

                        return toCache;
                    }
                }
            }
            else
            {
                // The cast throws InvalidCastException if another caller stored a different type
                // under the same key, so each key must hold only one type.
                return (T)HttpRuntime.Cache[cacheItemId];
            }
        }

        /// <summary>
        /// This overload is chosen over the T overload when the loader returns
        /// IEnumerable&lt;T&gt;. The sequence object itself is stored, so a deferred query would
        /// run again each time the cached value is enumerated.
        /// </summary>
        public static IEnumerable<T> GetFromCache<T>(string cacheIdPrefix, string id, Func<string, IEnumerable<T>> getFromDatabase)
        {
            var cacheItemId = string.IsNullOrWhiteSpace(cacheIdPrefix) ? id : cacheIdPrefix + id;

            if (HttpRuntime.Cache[cacheItemId] == null)
            {
                lock (Lock)
                {
                    if (HttpRuntime.Cache[cacheItemId] != null)
                    {
                        return (IEnumerable<T>)HttpRuntime.Cache[cacheItemId];
                    }
                    else
                    {
                        var toCache = getFromDatabase(id);

                        if (toCache != null)
                        {
                            HttpRuntime.Cache.Add(cacheItemId, toCache, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheLength), CacheItemPriority.Normal, null);
                        }

                        return toCache;
                    }
                }
            }
            else
            {
                return (IEnumerable<T>)HttpRuntime.Cache[cacheItemId];
            }
        }

        /// <summary>
        /// The caller supplies the complete key, and the loader takes no arguments.
        /// </summary>
        public static IEnumerable<T> GetFromCache<T>(string cacheId, Func<IEnumerable<T>> getFromDatabase)
        {
            if (HttpRuntime.Cache[cacheId] == null)
            {
                lock (Lock)
                {
                    if (HttpRuntime.Cache[cacheId] != null)
                    {
                        return (IEnumerable<T>)HttpRuntime.Cache[cacheId];
                    }
                    else
                    {
                        var toReturn = getFromDatabase();

                        if (toReturn != null)
                        {
                            HttpRuntime.Cache.Add(cacheId, toReturn, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheLength), CacheItemPriority.Normal, null);
                        }

                        return toReturn;
                    }
                }
            }
            else
            {
                return (IEnumerable<T>)HttpRuntime.Cache[cacheId];
            }
        }


        public static T GetFromCache<T>(string cacheIdPrefix, Guid id, Func<Guid, T> getFromDatabase)
        {
            // The Guid is formatted with ToString(), giving the hyphenated 36-character form,
            // before the same prefix rule as the string overload is applied.
            var cacheItemId = string.IsNullOrWhiteSpace(cacheIdPrefix) ? id.ToString() : cacheIdPrefix + id.ToString();

            if (HttpRuntime.Cache[cacheItemId] == null)
            {
                lock (Lock)
                {
                    if (HttpRuntime.Cache[cacheItemId] != null)
                    {
                        return (T)HttpRuntime.Cache[cacheItemId];
                    }
                    else
                    {
                        T toCache = getFromDatabase(id);

                        if (toCache != null)
                        {
                            HttpRuntime.Cache.Add(cacheItemId, toCache, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheLength), CacheItemPriority.Normal, null);
                        }

                        return toCache;
                    }
                }
            }
            else
            {
                return (T)HttpRuntime.Cache[cacheItemId];
            }
        }


        public static T GetFromCache<T>(string cacheId, Func<T> cachedFunction)
        {
            if (HttpRuntime.Cache[cacheId] == null)
            {
                lock (Lock)
                {
                    if (HttpRuntime.Cache[cacheId] != null)
                    {
                        return (T)HttpRuntime.Cache[cacheId];
                    }
                    else
                    {
                        T toReturn = cachedFunction();

                        if (toReturn != null)
                        {
                            HttpRuntime.Cache.Add(cacheId, toReturn, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheLength), CacheItemPriority.Normal, null);
                        }

                        return toReturn;
                    }
                }
            }
            else
            {
                return (T)HttpRuntime.Cache[cacheId];
            }
        }

        /// <summary>
        /// Behaves the same as GetFromCache(cacheId, cachedFunction): an existing entry is returned
        /// untouched rather than replaced.
        /// </summary>
        public static T AddToCache<T>(string cacheId, Func<T> cachedFunction)
        {
            if (HttpRuntime.Cache[cacheId] == null)
            {
                lock (Lock)
                {
                    if (HttpRuntime.Cache[cacheId] != null)
                    {
                        return (T)HttpRuntime.Cache[cacheId];
                    }
                    else
                    {
                        T toReturn = cachedFunction();

                        if (toReturn != null)
                        {
                            HttpRuntime.Cache.Add(cacheId, toReturn, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(CacheLength), CacheItemPriority.Normal, null);
                        }

                        return toReturn;
                    }
                }
            }
            else
            {
                return (T)HttpRuntime.Cache[cacheId];
            }
        }


        /// <summary>
        /// Works like the Func&lt;T&gt; overload but uses a sliding window of cacheLengthSeconds,
        /// e.g. 30 evicts the entry after 30 seconds without a read.
        /// </summary>
        public static T GetFromCache<T>(string cacheId, Func<T> cachedFunction, int cacheLengthSeconds)
        {
            if (HttpRuntime.Cache[cacheId] == null)
            {
                lock (Lock)
                {
                    if (HttpRuntime.Cache[cacheId] != null)
                    {
                        return (T)HttpRuntime.Cache[cacheId];
                    }
                    else
                    {
                        T toReturn = cachedFunction();

                        if (toReturn != null)
                        {
                            HttpRuntime.Cache.Add(cacheId, toReturn, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromSeconds(cacheLengthSeconds), CacheItemPriority.Normal, null);
                        }

                        return toReturn;
                    }
                }
            }
            else
            {
                return (T)HttpRuntime.Cache[cacheId];
            }
        }


        /// <summary>
        /// Passes functionInput to the loader. The caller must still encode that input in cacheId,
        /// or different inputs will share one entry.
        /// </summary>
        public static T GetFromCache<U, T>(string cacheId, Func<U, T> cachedFunction, U functionInput, int cacheLengthSeconds)
        {
            if (HttpRuntime.Cache[cacheId] == null)
            {
                lock (Lock)
                {
                    if (HttpRuntime.Cache[cacheId] != null)
                    {
                        return (T)HttpRuntime.Cache[cacheId];
                    }
                    else
                    {
                        T toReturn = cachedFunction(functionInput);

                        if (toReturn != null)
                        {
                            // Uses absolute expiry in UTC, e.g. 300 evicts the entry five minutes
                            // after insert however often it is read. TimeSpan.Zero turns sliding
                            // expiry off, which the cache requires whenever an absolute time is
                            // set.
                            HttpRuntime.Cache.Add(cacheId, toReturn, null, DateTime.UtcNow.AddSeconds(cacheLengthSeconds), TimeSpan.Zero, CacheItemPriority.Normal, null);
                        }

                        return toReturn;
                    }
                }
            }
            else
            {
                return (T)HttpRuntime.Cache[cacheId];
            }
        }

        /// <summary>
        /// Removal takes the shared lock, so it waits for any load in progress and never runs
        /// between a load's check and its insert.
        /// </summary>
        public static void ClearFromCache(string CacheID)
        {
            lock (Lock)
            {
                if (HttpRuntime.Cache[CacheID] != null)
                {
                    HttpRuntime.Cache.Remove(CacheID);
                }
            }
        }
    }
}

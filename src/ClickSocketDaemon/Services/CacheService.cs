/*
 * Wraps the process-wide MemoryCache.Default, keyed by the name of a CacheKeys value, so every
 * CacheService instance shares the same entries.
 */
using System;
using System.Runtime.Caching;

namespace ClickSocketDaemon.Services
{
    public class CacheService : ICacheService
    {
        private static readonly MemoryCache _cache = MemoryCache.Default;

        public void SetCache<T>(CacheKeys key, T value, int expirationInSeconds)
        {
            // Expiry is absolute: an entry set for 60 seconds disappears 60 seconds after this
            // call, however often it is read.
            var policy = new CacheItemPolicy
            {
                AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(expirationInSeconds)
            };
            _cache.Set(key.ToString(), value, policy);
        }

        public T GetCache<T>(CacheKeys key)
        {
            // A missing or expired key yields null, which becomes null for a reference-type T and
            // makes the cast throw for a value-type T.
            return (T)_cache.Get(key.ToString());
        }

        public void RemoveCache(CacheKeys key)
        {
            _cache.Remove(key.ToString());
        }

        public bool ExistsInCache(CacheKeys key)
        {
            return _cache.Contains(key.ToString());
        }
    }
}

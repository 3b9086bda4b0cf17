using Microsoft.Extensions.Caching.Memory;

namespace Common.Services.Cache
{
    /// <summary>
    /// ICacheService over the process's memory cache. A null result of the factory is returned but
    /// not stored, so a failed fetch is tried again on the next call.
    /// </summary>
    public class CacheService : ICacheService
    {
        private readonly IMemoryCache _memoryCache;

        public CacheService(IMemoryCache memoryCache)
        {
            _memoryCache = memoryCache;
        }

        public async Task<T> GetOrSet<T>(string key, Func<Task<T>> factory, TimeSpan expiration)
        {
            if (_memoryCache.TryGetValue(key, out T? value))
            {
                return value!;
            }
            value = await factory();
            if (value != null)
            {
                _memoryCache.Set(key, value, expiration);
            }
            return value;
        }

        public Task<T> GetOrSet<T>(string key, Func<Task<T>> factory, double expirationDays)
        {
            return GetOrSet(key, factory, TimeSpan.FromDays(expirationDays));
        }

        public void Remove(string key)
        {
            _memoryCache.Remove(key);
        }
    }
}

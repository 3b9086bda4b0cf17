namespace Common.Services.Cache
{
    /// <summary>
    /// Keeps values under string keys for a while, fetching them through a factory on a miss.
    /// </summary>
    public interface ICacheService
    {
        Task<T> GetOrSet<T>(string key, Func<Task<T>> factory, TimeSpan expiration);
        Task<T> GetOrSet<T>(string key, Func<Task<T>> factory, double expirationDays);
        void Remove(string key);
    }
}

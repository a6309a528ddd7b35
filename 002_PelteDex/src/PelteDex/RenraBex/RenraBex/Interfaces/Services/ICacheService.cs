using System;
using System.Collections.Generic;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for cache service operations
    /// Provides memory and persistent caching capabilities
    /// </summary>
    public interface ICacheService
    {
        /// <summary>
        /// Gets an item from the cache
        /// </summary>
        /// <typeparam name="T">Type of cached item</typeparam>
        /// <param name="key">Cache key</param>
        /// <returns>Cached item or default if not found</returns>
        T Get<T>(string key);

        /// <summary>
        /// Stores an item in the cache
        /// </summary>
        /// <typeparam name="T">Type of item to cache</typeparam>
        /// <param name="key">Cache key</param>
        /// <param name="value">Item to cache</param>
        /// <param name="absoluteExpirationMinutes">Optional expiration time in minutes (default: 60)</param>
        void Set<T>(string key, T value, int absoluteExpirationMinutes = 60);

        /// <summary>
        /// Removes an item from the cache
        /// </summary>
        /// <param name="key">Cache key</param>
        void Remove(string key);

        /// <summary>
        /// Checks if an item exists in the cache
        /// </summary>
        /// <param name="key">Cache key</param>
        /// <returns>True if item exists</returns>
        bool Exists(string key);

        /// <summary>
        /// Clears all items from the cache
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets an item from the cache or creates it if it doesn't exist
        /// </summary>
        /// <typeparam name="T">Type of cached item</typeparam>
        /// <param name="key">Cache key</param>
        /// <param name="factory">Factory function to create the item if not in cache</param>
        /// <param name="absoluteExpirationMinutes">Optional expiration time in minutes (default: 60)</param>
        /// <returns>Cached or newly created item</returns>
        T GetOrSet<T>(string key, Func<T> factory, int absoluteExpirationMinutes = 60);

        /// <summary>
        /// Gets cache usage statistics
        /// </summary>
        /// <returns>Cache statistics</returns>
        Dictionary<string, object> GetStatistics();

        /// <summary>
        /// Gets all cache keys
        /// </summary>
        /// <returns>Collection of all cache keys</returns>
        List<string> GetAllKeys();

        /// <summary>
        /// Removes items matching a pattern
        /// </summary>
        /// <param name="pattern">Pattern to match (supports wildcards)</param>
        /// <returns>Number of items removed</returns>
        int RemoveByPattern(string pattern);
        
        /// <summary>
        /// Gets an item from Redis cache
        /// </summary>
        /// <typeparam name="T">Type of cached item</typeparam>
        /// <param name="key">Cache key</param>
        /// <returns>Cached item or default if not found</returns>
        T GetFromRedis<T>(string key);
        
        /// <summary>
        /// Stores an item in Redis cache
        /// </summary>
        /// <typeparam name="T">Type of item to cache</typeparam>
        /// <param name="key">Cache key</param>
        /// <param name="value">Item to cache</param>
        /// <param name="absoluteExpirationMinutes">Optional expiration time in minutes (default: 60)</param>
        void SetInRedis<T>(string key, T value, int absoluteExpirationMinutes = 60);
        
        /// <summary>
        /// Forces a reconfiguration and recreation of the Redis connection
        /// Useful when connection settings change or to recover from connection issues
        /// </summary>
        void ReconfigureRedisConnection();
    }
}

// ApiService (cache and network piece): the members ApiService.cs and API.cs call
// (Get_RedisProducts, Get_RedisConfig, GetPIAItemsFromCache, HasNetworkConnection, IsInternetConnected).
// The three cache readers do what their plain-string copies in TelnoBex/Classes/Internal.cs do
// (GetProductsFromCacheInternal, GetConfigFromCacheInternal, GetPIAItemsFromCacheInternal), through one reader on ApiService's own LazyConnection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using StackExchange.Redis;

internal sealed partial class ApiService
{
    /// <summary>
    /// The key is "R" + cacheVersion + "_Products". A body that cannot be parsed counts as a miss
    /// and returns null, so the caller falls back to the live request.
    /// </summary>
    internal static List<ProductNew> Get_RedisProducts(string cacheVersion, ref Dictionary<string, string> log)
    {
        return ReadCache("R" + cacheVersion + "_Products", "Products", ProductNew.FromJson, ref log);
    }

    /// <summary>
    /// The cache key is "R" + cacheVersion + "_Config". Returns null when the key is missing, the
    /// JSON does not parse, or the connection fails.
    /// </summary>
    internal static Config Get_RedisConfig(string cacheVersion, ref Dictionary<string, string> log)
    {
        return ReadCache("R" + cacheVersion + "_Config", "Config", Config.FromJson, ref log);
    }

    /// <summary>
    /// The prefix is fixed at "R2023_" instead of coming from a cache version.
    /// </summary>
    internal static List<ItemCompact> GetPIAItemsFromCache(string cacheString, ref Dictionary<string, string> log)
    {
        return ReadCache("R2023_" + cacheString, $"{Guid.NewGuid()} - {cacheString}", ItemCompact.ItemsFromJson, ref log);
    }

    /// <summary>
    /// Reads one JSON value from the Redis cache, logging the server, key, idle time and hit; a missing key, a body that
    /// does not parse or a failed connection gives null.
    /// </summary>
    private static T ReadCache<T>(string name, string serverLogKey, Func<string, T> parse, ref Dictionary<string, string> log) where T : class
    {
        log.Clear();
        try
        {
            IDatabase cache = LazyConnection.Value.GetDatabase();
            RedisValue cachedJson = cache.StringGet(name);
            log.Add(serverLogKey, LazyConnection.Value?.Configuration?.Split(',')?.FirstOrDefault());
            log.Add("Cache Name", name);
            log.Add("Cache Idle Time", cache.KeyIdleTime(name)?.ToString());
            log.Add("Cache Has Value", cachedJson.HasValue.ToString());
            log.Add("Debug", "false");
            if (cachedJson.HasValue)
            {
                try
                {
                    return parse(cachedJson.ToString());
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }
        catch (Exception ex)
        {
            log.Add(Guid.NewGuid().ToString(), ex.Message);
            return null;
        }
    }

    /// <summary>
    /// The cheapest reachability step: whether any network interface is up. No host is contacted.
    /// </summary>
    internal static bool HasNetworkConnection()
    {
        return NetworkInterface.GetIsNetworkAvailable();
    }

    /// <summary>
    /// Whether the PC has a network connection; no host is contacted.
    /// </summary>
    internal static bool IsInternetConnected()
    {
        return HasNetworkConnection();
    }
}

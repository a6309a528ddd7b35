// ApiService (cache and network piece): the members ApiService.cs and API.cs call but no copy of ApiService in the repo holds
// (Get_RedisProducts, Get_RedisConfig, GetPIAItemsFromCache, HasNetworkConnection, IsInternetConnected).
// The three cache readers are the bodies of their plain-string copies in TelnoBex/Classes/Internal.cs
// (GetProductsFromCacheInternal, GetConfigFromCacheInternal, GetPIAItemsFromCacheInternal), read through ApiService's own LazyConnection.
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
        log.Clear();
        try
        {
            IDatabase cache = LazyConnection.Value.GetDatabase();

            string cacheString = "R" + cacheVersion + "_Products";
            RedisValue cachedCsv = cache.StringGet(cacheString);
            log.Add("Products", LazyConnection.Value?.Configuration?.Split(',')?.FirstOrDefault());
            log.Add("Cache Name", cacheString);
            log.Add("Cache Idle Time", cache.KeyIdleTime(cacheString)?.ToString());
            log.Add("Cache Has Value", cachedCsv.HasValue.ToString());
            log.Add("Debug", "false");
            if (cachedCsv.HasValue)
            {
                try
                {
                    return ProductNew.FromJson(cachedCsv.ToString());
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
    /// The cache key is "R" + cacheVersion + "_Config". Returns null when the key is missing, the
    /// JSON does not parse, or the connection fails.
    /// </summary>
    internal static Config Get_RedisConfig(string cacheVersion, ref Dictionary<string, string> log)
    {
        string name = string.Empty;
        log.Clear();
        try
        {
            IDatabase cache = LazyConnection.Value.GetDatabase();

            name = "R" + cacheVersion + "_Config";
            RedisValue cachedCsv = cache.StringGet(name);
            log.Add("Config", LazyConnection.Value?.Configuration?.Split(',')?.FirstOrDefault());
            log.Add("Cache Name", name);
            log.Add("Cache Idle Time", cache.KeyIdleTime(name)?.ToString());
            log.Add("Cache Has Value", cachedCsv.HasValue.ToString());
            log.Add("Debug", "false");
            if (cachedCsv.HasValue)
            {
                try
                {
                    return Config.FromJson(cachedCsv.ToString());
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
    /// The prefix is fixed at "R2023_" instead of coming from a cache version.
    /// </summary>
    internal static List<ItemCompact> GetPIAItemsFromCache(string cacheString, ref Dictionary<string, string> log)
    {
        string name = string.Empty;
        log.Clear();
        try
        {
            IDatabase cache = LazyConnection.Value.GetDatabase();
            name = "R2023_" + cacheString;
            RedisValue cachedCsv = cache.StringGet(name);
            log.Add($"{Guid.NewGuid()} - {cacheString}", LazyConnection.Value?.Configuration?.Split(',')?.FirstOrDefault());
            log.Add("Cache Name", name);
            log.Add("Cache Idle Time", cache.KeyIdleTime(name)?.ToString());
            log.Add("Cache Has Value", cachedCsv.HasValue.ToString());
            log.Add("Debug", "false");
            if (cachedCsv.HasValue)
            {
                try
                {
                    return ItemCompact.ItemsFromJson(cachedCsv.ToString());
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

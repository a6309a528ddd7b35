/*
 * Provides a two-tier cache: an in-process dictionary of values with UTC expiry times, mirrored to
 * a Redis server through a lazily created StackExchange.Redis connection held in a static field
 * that all instances share. Public members pass straight to internal workers. Writes go to the
 * local dictionary first and then to Redis. Lookups and removals check the local tier first and
 * reach Redis only when IsRedisAvailable passes, which every Redis call here checks first. Most
 * failures are logged and swallowed, so callers get false, 0, default or an empty list instead of
 * an exception.
 */
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using StackExchange.Redis;
using TelnoBex.Services;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using System.Net.Sockets;


internal sealed partial class RedisCacheService : ICacheService
{
    private readonly ILogger logger;
    /// <summary>
    /// Local tier keyed by cache key; entries stay here after expiry until PurgeExpiredEntries or a
    /// removal drops them.
    /// </summary>
    private readonly ConcurrentDictionary<string, CacheEntry> localCache = new ConcurrentDictionary<string, CacheEntry>();

    /// <summary>
    /// Counters updated by the set, remove and clear paths and read by GetHitRatio.
    /// </summary>
    private readonly CacheStatistics statistics = new CacheStatistics();
    /// <summary>
    /// Static, so each new instance's InitializeConnection replaces the connection factory for
    /// every instance.
    /// </summary>
    private static Lazy<ConnectionMultiplexer> lazyConnection;

    /// <summary>
    /// A null logger throws before any connection setup; otherwise the Redis connection factory is
    /// installed immediately.
    /// </summary>
    internal RedisCacheService(ILogger logger)
    {
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));

        this.InitializeConnection();
    }

    /// <summary>
    /// Stores in both tiers with the same lifetime; a null or empty key, or a null item, stores
    /// nothing.
    /// </summary>
    public void Set<T>(string key, T item, int minutes = 60)
    {
        this.SetLocal(key, item, minutes);
    }
    public void Remove(string key)
    {
        this.RemoveLocal(key);
    }
    public bool Exists(string key)
    {
        bool exists = this.CheckExists(key);
        return exists;
    }
    public void Clear()
    {
        this.ClearAll();
    }
    public Dictionary<string, object> GetStatistics()
    {
        Dictionary<string, object> result = this.BuildStatistics();
        return result;
    }
    public List<string> GetAllKeys()
    {
        List<string> keys = this.ListAllKeys();
        return keys;
    }
    public int RemoveByPattern(string pattern)
    {
        int removedCount = this.RemoveMatching(pattern);
        return removedCount;
    }

    /// <summary>
    /// Writes only to Redis, leaving the local dictionary untouched.
    /// </summary>
    public void SetInRedis<T>(string key, T item, int minutes = 60)
    {
        this.StoreInRedis(key, item, minutes);
    }

    /// <summary>
    /// Only wraps the connect call in a Lazy, so the success message is logged before any network
    /// contact; Connect runs on the first access to Value, and its exceptions surface in that
    /// caller, not in this try.
    /// </summary>
    internal void InitializeConnection()
    {
        try
        {
            logger.Debug("Инициализация подключения к Redis");


            lazyConnection = new Lazy<ConnectionMultiplexer>(() =>
            {
                // abortConnect=false lets Connect return a multiplexer that keeps retrying in the
                // background instead of throwing when the server is down at startup.
                string connectString = $"{MainService.RedisServer}:{MainService.RedisPort}, abortConnect=false";
                ConfigurationOptions options = StackExchange.Redis.ConfigurationOptions.Parse(connectString);
                ConnectionMultiplexer ConnectMult = StackExchange.Redis.ConnectionMultiplexer.Connect(options);
                return ConnectMult;
            });

            logger.Info("Подключение к Redis успешно инициализировано");
        }
        catch (Exception ex)
        {
            logger.Error("Ошибка при инициализации подключения к Redis", ex);
        }
    }
    /// <summary>
    /// Puts the value in the local dictionary and then in Redis, and counts one set even if the
    /// Redis write was skipped or failed inside StoreInRedis.
    /// </summary>
    internal void SetLocal<T>(string key, T item, int minutes)
    {
        try
        {
            if (string.IsNullOrEmpty(key) || item == null)
            {
                this.logger.Warning("Попытка установить кэш с пустым ключом или значением");

            }
            else
            {
                DateTime now = DateTime.UtcNow;
                // Expiry is absolute UTC time, e.g. minutes = 60 at 10:00 UTC gives 11:00 UTC;
                // zero or negative minutes make the entry count as expired at once.
                DateTime expiresAt = now.AddMinutes(minutes);

                CacheEntry entry = new CacheEntry(item, expiresAt);
                // Replaces any existing entry for the key unconditionally, so the latest write
                // wins.
                this.localCache.AddOrUpdate(key, entry, (existingKey, existingEntry)
                    => entry);

                this.StoreInRedis(key, item, minutes);

                CacheStatistics stats = statistics;
                stats.SetSets((stats.GetSets() + 1));

                this.logger.Debug($"Кэш установлен для ключа: {key}, истекает: {expiresAt}");
            }
        }
        catch (Exception ex)
        {
            this.logger.Error("Ошибка при установке кэша для ключа: " + key, ex);
        }
    }
    /// <summary>
    /// The local entry is always dropped; the Redis key is deleted only when Redis passes the
    /// availability check, and the remove counter grows even when the key was absent.
    /// </summary>
    internal void RemoveLocal(string key)
    {
        try
        {
            bool isEmpty = string.IsNullOrEmpty(key);
            if (isEmpty)
            {
                this.logger.Warning("Попытка удалить кэш с пустым ключом");

            }
            else
            {
                localCache.TryRemove(key, out CacheEntry removedEntry);

                bool redisAvailable = this.IsRedisAvailable();
                if (redisAvailable)
                {
                    IDatabase database = lazyConnection.Value.GetDatabase();
                    database.KeyDelete(key);
                }

                CacheStatistics stats = statistics;
                stats.SetRemoves((stats.GetRemoves() + 1));

                this.logger.Debug("Кэш удален для ключа: " + key);

            }
        }
        catch (Exception ex)
        {
            this.logger.Error("Ошибка при удалении кэша для ключа: " + key, ex);
        }
    }
    /// <summary>
    /// Returns true for a live local entry without contacting Redis; an expired local entry falls
    /// through to a Redis KeyExists check and is not removed here.
    /// </summary>
    internal bool CheckExists(string key)
    {
        bool result;

        try
        {
            bool isEmpty = string.IsNullOrEmpty(key);
            if (isEmpty)
            {

                result = false;
            }
            else
            {
                bool foundLocally = localCache.TryGetValue(key, out CacheEntry entry) && !entry.IsExpired();
                if (foundLocally)
                    result = true;
                else
                {
                    bool redisAvailable = this.IsRedisAvailable();
                    if (redisAvailable)
                    {
                        IDatabase database = lazyConnection.Value.GetDatabase();
                        result = database.KeyExists(key);
                    }
                    else
                        result = false;
                }
            }
        }
        catch (Exception ex)
        {
            this.logger.Error("Ошибка при проверке наличия кэша для ключа: " + key, ex);
            result = false;
        }

        return result;
    }
    /// <summary>
    /// Empties the local dictionary and, when Redis is reachable, flushes the whole Redis database
    /// on the first endpoint, including keys this service never wrote.
    /// </summary>
    internal void ClearAll()
    {
        try
        {
            this.logger.Info("Очистка кэша");


            this.localCache.Clear();

            bool redisAvailable = this.IsRedisAvailable();
            if (redisAvailable)
            {
                IServer server = lazyConnection.Value.GetServer(lazyConnection.Value.GetEndPoints().First());
                server.FlushDatabase();
            }

            CacheStatistics stats = statistics;
            stats.SetClears((stats.GetClears() + 1));

            this.logger.Info("Кэш очищен");
        }
        catch (Exception ex)
        {
            this.logger.Error("Ошибка при очистке кэша", ex);
        }
    }
    /// <summary>
    /// Merges local and Redis keys through a HashSet, so a key present in both tiers appears once;
    /// unexpired and expired local keys are both included.
    /// </summary>
    internal List<string> ListAllKeys()
    {
        try
        {
            HashSet<string> allKeys = new HashSet<string>();
            foreach (string localKey in localCache.Keys)
                allKeys.Add(localKey);

            bool redisAvailable = this.IsRedisAvailable();
            if (redisAvailable)
            {
                IServer server = lazyConnection.Value.GetServer(lazyConnection.Value.GetEndPoints().First());
                // Enumerates keys on the first endpoint only.
                foreach (RedisKey redisKey in server.Keys())
                    allKeys.Add(redisKey);
            }


           return allKeys.ToList();
        }
        catch (Exception ex)
        {
            this.logger.Error("Ошибка при получении списка ключей", ex);
            return new List<string>();
        }
    }
    /// <summary>
    /// Matches local keys by ordinal substring and Redis keys by the glob *pattern*, so characters
    /// such as * or ? are literal locally but wildcards in Redis.
    /// </summary>
    internal int RemoveMatching(string pattern)
    {
        int removedCount = 0;
        int result;

        try
        {
            bool isEmpty = string.IsNullOrEmpty(pattern);

            if (isEmpty)
            {
                this.logger.Warning("Попытка удалить кэш по пустому шаблону");
                result = 0;
            }
            else
            {
                this.logger.Debug("Удаление кэша по шаблону: " + pattern);

                List<string> matchingKeys = localCache.Keys
                    .Where(key => key.Contains(pattern))
                    .ToList();

                // A key removed from both tiers adds 2, e.g. pattern "user" with "user:1" in both
                // gives a count of 2.
                foreach (string matchingKey in matchingKeys)
                {

                    bool removedLocally = localCache.TryRemove(matchingKey, out CacheEntry removedEntry);
                    if (removedLocally)
                        removedCount++;
                }

                if (this.IsRedisAvailable())
                {
                    IServer server = lazyConnection.Value.GetServer(lazyConnection.Value.GetEndPoints().First());
                    IDatabase database = lazyConnection.Value.GetDatabase();

                    List<RedisKey> redisKeys = server.Keys(pattern: "*" + pattern + "*").ToList<RedisKey>();
                    foreach (RedisKey redisKey in redisKeys)
                    {

                        bool removedFromRedis = database.KeyDelete(redisKey);
                        if (removedFromRedis)
                            removedCount++;
                    }
                }

                this.logger.Info($"Удалено {removedCount} записей кэша по шаблону: {pattern}");
                result = removedCount;
            }
        }
        catch (Exception ex)
        {
            this.logger.Error("Ошибка при удалении кэша по шаблону: " + pattern, ex);
            // On failure the keys already removed stay removed and their count is returned.
            result = removedCount;
        }

        return result;


    }
    /// <summary>
    /// Returns default(T) for an empty key, an unavailable Redis, a missing value or any parse
    /// error; strings are returned raw and the listed types use their own FromJson readers.
    /// </summary>
    internal T GetFromRedis<T>(string key)
    {
        T result;

        try
        {
            if (string.IsNullOrEmpty(key) || !this.IsRedisAvailable())
            {
                return default(T);

            }

            IDatabase Db = lazyConnection.Value.GetDatabase();
            RedisValue redisValue = Db.StringGet(key);

            bool noValue = !redisValue.HasValue;
            if (noValue)
            {
                result = default(T);

            }
            else
            {
                bool isString = typeof(T) == typeof(string);
                if (isString)
                    result = (T)(object)redisValue.ToString();
                else if (typeof(T) == typeof(List<ProductNew>))
                {
                    result = (T)(object)ProductNew.FromJson(redisValue.ToString());
                }
                else if (typeof(T) == typeof(Config))
                {
                    result = (T)(object)Config.FromJson(redisValue.ToString());
                }
                else if (typeof(T) == typeof(List<Item>))
                {
                    result = (T)(object)Item.ItemsFromJson(redisValue.ToString());
                }
                else if (typeof(T) == typeof(List<ItemCompact>))
                {
                    result = (T)(object)ItemCompact.ItemsFromJson(redisValue.ToString());
                }
                else
                    result = System.Text.Json.JsonSerializer.Deserialize<T>(redisValue.ToString());
            }
        }
        catch (Exception ex)
        {
            this.logger.Error("Ошибка при получении кэша из Redis для ключа: " + key, ex);
            result = default(T);
        }

        return result;

    }
    /// <summary>
    /// Serialization mirrors GetFromRedis: strings are stored raw rather than JSON-quoted, two
    /// types use their own serializers, and everything else goes through System.Text.Json; the
    /// Redis TTL equals the local lifetime.
    /// </summary>
    internal void StoreInRedis<T>(string key, T item, int minutes)
    {
        try
        {
            bool skip = string.IsNullOrEmpty(key) || item == null || !this.IsRedisAvailable();
            if (!skip)
            {
                IDatabase Db = lazyConnection.Value.GetDatabase();

                TimeSpan timeSpan = TimeSpan.FromMinutes((double)minutes);
                string jsonValue;

                if (item is string itemStr)
                {
                    jsonValue = itemStr;
                }
                else if (item is List<ProductNew> itemnew)
                {
                    jsonValue = SerializeProductNew.ToJson(itemnew);
                }
                else if (item is Config itemnew2)
                {
                    jsonValue = SerializeConfig.ToJson(itemnew2);
                }
                else
                {
                    jsonValue = JsonSerializer.Serialize(item);
                }

                Db.StringSet(key, jsonValue, timeSpan);
                this.logger.Debug($"Кэш установлен в Redis для ключа: {key}, истекает через {minutes} минут");
            }
        }
        catch (Exception ex)
        {
            this.logger.Error("Ошибка при установке кэша в Redis для ключа: " + key, ex);
        }
    }
    /// <summary>
    /// Any exception, including a TCP timeout, yields false and is logged only at Debug level.
    /// </summary>
    internal bool IsRedisAvailable()
    {
        bool result;

        try
        {
            bool notEnabled = !this.IsRedisEnabled();
            if (notEnabled)
                result = false;
            else
            {
                // Probes port 6380 on the configured host with a one-second limit; a timeout
                // throws and lands in the catch below.
                this.VerifyTcpConnection(MainService.RedisServer, 6380);

                // Before the shared connection has been created this path returns true after the
                // TCP probe alone; afterwards it opens a separate short-lived connection with
                // one-second timeouts and reports whether it is connected.
                if (lazyConnection != null && lazyConnection.IsValueCreated)
                {
                    string connectString = $"{MainService.RedisServer}:{MainService.RedisPort}, abortConnect=false";
                    ConfigurationOptions options = StackExchange.Redis.ConfigurationOptions.Parse(connectString);
                    options.KeepAlive = 180;
                    options.ConnectRetry = 3;
                    options.ConnectTimeout = 1000;
                    options.SyncTimeout = 1000;
                    options.AbortOnConnectFail = false;
                    ConnectionMultiplexer testConnection = StackExchange.Redis.ConnectionMultiplexer.Connect(options);

                    try
                    {
                        IDatabase database = testConnection.GetDatabase();
                        RedisKey healthCheckKey = "___HEALTH_CHECK_TEST___";
                        result = database.IsConnected(healthCheckKey);
                    }
                    finally
                    {
                        // The test connection is disposed even when the IsConnected call throws.
                        testConnection?.Dispose();
                    }
                }
                else
                    result = true;
            }
        }
        catch (Exception ex)
        {
            this.logger.Debug("Redis недоступен: " + ex.Message);
            result = false;
        }

        return result;
    }
    /// <summary>
    /// Waits at most one second for the connect; EndConnect then rethrows any socket error from the
    /// attempt, and the using statement closes the client either way.
    /// </summary>
    internal void VerifyTcpConnection(string host, int port)
    {
        using TcpClient tcpClient = new TcpClient();
        Stopwatch stopwatch = Stopwatch.StartNew();
        IAsyncResult asyncResult = tcpClient.BeginConnect(host, port, null, null);
        bool connected = asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1));
        bool timedOut = !connected;
        if (timedOut)
        {

            throw new Exception("Таймаут подключения к Redis");
        }
        tcpClient.EndConnect(asyncResult);
    }
    /// <summary>
    /// Percentage of requests served by either tier, e.g. 30 local hits + 10 Redis hits over 50
    /// requests gives 80.0; zero requests gives 0.0 instead of dividing by zero.
    /// </summary>
    internal double GetHitRatio()
    {
        double result;

        long hits = statistics.GetLocalHits() + statistics.GetRedisHits();
        long total = statistics.GetTotalRequests();

        bool noRequests = total == 0L;
        if (noRequests)
            result = 0.0;
        else
            result = (double)hits / (double)total * 100.0;


        return result;
    }
    /// <summary>
    /// Collects expired keys into a list before removing them, so the dictionary is not changed
    /// while the query reads it; Redis is not touched because its TTLs expire keys on their own.
    /// </summary>
    internal void PurgeExpiredEntries()
    {
        try
        {
            List<string> expiredKeys = localCache
                .Where(entry => entry.Value.IsExpired())
                .Select(entry => entry.Key)
                .ToList();

            foreach (string expiredKey in expiredKeys)
                localCache.TryRemove(expiredKey, out CacheEntry removedEntry);

            bool anyRemoved = expiredKeys.Count > 0;
            if (anyRemoved)
                this.logger.Debug($"Удалено {expiredKeys.Count} устаревших записей кэша");
        }
        catch (Exception ex)
        {
            this.logger.Error("Ошибка при очистке устаревших записей", ex);
        }
    }
    /// <summary>
    /// ClearAll runs before reinitialization, so the flush goes through the old connection; in
    /// local-only mode the old connection factory stays in place.
    /// </summary>
    internal void ResetConnection()
    {
        try
        {
            this.ClearAll();

            if (!MainService.IsUsedLocalCacheOnly)
                this.InitializeConnection();

            logger.Info("Подключение Redis успешно переконфигурировано");
        }
        catch (Exception ex)
        {
            logger.Error("Ошибка при переконфигурации подключения Redis", ex);
        }
    }

    public void ReconfigureRedisConnection()
    {
        this.ResetConnection();
    }

    /// <summary>
    /// Immutable pair of a cached value and its absolute UTC expiry.
    /// </summary>
    internal sealed class CacheEntry
    {
        private readonly object value;

        private readonly DateTime expiresAt;

        public CacheEntry(object value, DateTime expiresAt)
        {
            this.value = value;
            this.expiresAt = expiresAt;
        }

        public object GetValue()
        {
            return this.value;
        }

        public DateTime GetExpiry()
        {
            return this.expiresAt;
        }

        public bool IsExpired()
        {
            // Strictly greater, so an entry is still valid at the exact instant of its expiry.
            return DateTime.UtcNow > this.GetExpiry();
        }
    }
    /// <summary>
    /// Plain counters behind get/set pairs; callers increment a counter by reading it and writing
    /// back the value plus one.
    /// </summary>
    internal sealed class CacheStatistics
    {
        public long GetTotalRequests()
        {
            return this.totalRequests;
        }
        public void SetTotalRequests(long value)
        {
            totalRequests = value;
        }

        public long GetLocalHits()
        {
            return this.localHits;
        }

        public void SetLocalHits(long value)
        {
            localHits = value;
        }

        public long GetRedisHits()
        {
            return this.redisHits;
        }

        public void SetRedisHits(long value)
        {
            redisHits = value;
        }

        public long GetMisses()
        {
            return this.misses;
        }

        public void SetMisses(long value)
        {
            misses = value;
        }
        public long GetSets()
        {
            return this.sets;
        }
        public void SetSets(long value)
        {
            sets = value;
        }
        public long GetRemoves()
        {
            return this.removes;
        }
        public void SetRemoves(long value)
        {
            removes = value;
        }
        public long GetClears()
        {
            return this.clears;
        }
        public void SetClears(long value)
        {
            clears = value;
        }

        private long totalRequests;

        private long localHits;

        private long redisHits;

        private long misses;

        private long sets;

        private long removes;

        private long clears;
    }
}

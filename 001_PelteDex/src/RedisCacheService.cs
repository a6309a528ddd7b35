using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json;
using StackExchange.Redis;
using TelnoBex.Classes;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;

/// <summary>
/// Cache service implementation that combines local in-memory and Redis caching.
/// </summary>
internal sealed partial class RedisCacheService : ICacheService
{
    /// <summary>
    /// Logger used by the cache service.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Shared Redis connection multiplexer instance.
    /// </summary>
    private static Lazy<ConnectionMultiplexer> _redisConnection;

    /// <summary>
    /// In-memory cache keyed by entry name.
    /// </summary>
    private readonly ConcurrentDictionary<string, CacheEntry> _memoryCache = new();

    /// <summary>
    /// Shared cache statistics tracker.
    /// </summary>
    private readonly CacheStatistics _statistics = new();

    /// <summary>
    /// Creates a cache service instance.
    /// </summary>
    /// <param name="logger">Logger instance.</param>
    internal RedisCacheService(ILogger logger)
    {
        // InitializeConnection only builds the lazy connection, so construction does not contact
        // Redis.
        _logger = logger ?? throw new ArgumentNullException(StringTable.zs(-511039649));
        InitializeConnection();
    }

    /// <summary>
    /// Sets an entry in both local and Redis caches.
    /// </summary>
    public void Set<T>(string key, T value, int ttlMinutes = 60)
    {
        this.SetLocal<T>(key, value, ttlMinutes);
    }

    /// <summary>
    /// Removes an entry from both local and Redis caches.
    /// </summary>
    public void Remove(string key)
    {
        RemoveEntry(key);
    }

    /// <summary>
    /// Checks whether an entry exists in the local or Redis cache.
    /// </summary>
    public bool Exists(string key)
    {
        bool result = KeyExists(key);
        return result;
    }

    /// <summary>
    /// Clears all entries from both local and Redis caches.
    /// </summary>
    public void Clear()
    {
        ClearAll();
    }

    /// <summary>
    /// Gets cache performance statistics for local and Redis caches.
    /// </summary>
    public Dictionary<string, object> GetStatistics()
    {
        Dictionary<string, object> result = BuildStatistics();
        return result;
    }

    /// <summary>
    /// Gets cache entry names.
    /// </summary>
    public List<string> GetAllKeys()
    {
        List<string> result = ListAllKeys();
        return result;
    }

    /// <summary>
    /// Removes cache entries by wildcard pattern.
    /// </summary>
    public int RemoveByPattern(string pattern)
    {
        int result = RemoveMatching(pattern);
        return result;
    }

    /// <summary>
    /// Stores a value specifically in Redis cache.
    /// </summary>
    public void SetInRedis<T>(string key, T value, int ttlMinutes = 60)
    {
        this.StoreInRedis<T>(key, value, ttlMinutes);
    }

    /// <summary>
    /// Clears the caches and re-creates the Redis connection.
    /// </summary>
    public void ReconfigureRedisConnection()
    {
        Reconnect();
    }

    /// <summary>
    /// Initializes the lazily created Redis connection multiplexer.
    /// </summary>
    internal void InitializeConnection()
    {
        try
        {
            _logger.Debug(StringTable.zs(-511039662));

            // Parsing and connecting run on the first read of Value, not here, so their failures
            // surface at that read. The field is static, so replacing it switches every instance.
            _redisConnection = new Lazy<ConnectionMultiplexer>(() =>
            {
                var options = ConfigurationOptions.Parse(StringTable.zs(-511039866));
                return ConnectionMultiplexer.Connect(options);
            });

            _logger.Info(StringTable.zs(-511039570));
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511039490), ex);
        }
    }

    /// <summary>
    /// Stores a value in both local and Redis caches with TTL.
    /// </summary>
    internal void SetLocal<T>(string key, T value, int ttlMinutes)
    {
        try
        {
            if (string.IsNullOrEmpty(key) || value == null)
            {
                _logger.Warning(StringTable.zs(-511040331));
                return;
            }

            // Expiry is in UTC to match IsExpired: a 60-minute TTL set at 10:00 UTC expires at
            // 11:00 UTC. A TTL of zero or less is expired on any later check.
            DateTime expiration = DateTime.UtcNow.AddMinutes(ttlMinutes);
            var entry = new CacheEntry(value, expiration);
            _memoryCache.AddOrUpdate(key, entry, (_, _) => entry);

            // This runs after the local write. If Redis is unavailable or fails, StoreInRedis
            // returns without throwing, so the entry lives only in memory and is still counted as
            // a write.
            this.StoreInRedis<T>(key, value, ttlMinutes);

            _statistics.SetWrites(_statistics.GetWrites() + 1);
            _logger.Debug(string.Format(StringTable.zs(-511040267), key, expiration));
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511040303) + key, ex);
        }
    }

    /// <summary>
    /// Removes an entry from both local and Redis caches.
    /// </summary>
    internal void RemoveEntry(string key)
    {
        try
        {
            if (string.IsNullOrEmpty(key))
            {
                _logger.Warning(StringTable.zs(-511040206));
                return;
            }

            // Removing an absent key does nothing, but the removal counter below still increments.
            _memoryCache.TryRemove(key, out _);

            if (IsRedisAvailable())
            {
                IDatabase database = _redisConnection.Value.GetDatabase();
                database.KeyDelete(key);
            }

            CacheStatistics statistics = _statistics;
            long removals = statistics.GetRemovals();
            statistics.SetRemovals(removals + 1);
            _logger.Debug(StringTable.zs(-511040129) + key);
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511040156) + key, ex);
        }
    }

    /// <summary>
    /// Checks whether an entry exists in cache and is not expired.
    /// </summary>
    internal bool KeyExists(string key)
    {
        try
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            // Expired local entries stay until RemoveExpired or a new Set runs. Here they are
            // skipped, and the lookup falls through to Redis, where the key's own TTL applies.
            if (_memoryCache.TryGetValue(key, out var entry) && !entry.IsExpired())
            {
                return true;
            }

            if (IsRedisAvailable())
            {
                var database = _redisConnection.Value.GetDatabase();
                return database.KeyExists(key);
            }

            return false;
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511040186) + key, ex);
            return false;
        }
    }

    /// <summary>
    /// Clears all entries from both local and Redis caches.
    /// </summary>
    internal void ClearAll()
    {
        try
        {
            _logger.Info(StringTable.zs(-511040099));

            _memoryCache.Clear();

            if (IsRedisAvailable())
            {
                // FlushDatabase empties the whole selected Redis database, including keys other
                // clients wrote, and only on the first endpoint. StackExchange.Redis rejects it
                // unless the options allow admin commands, and the catch below then runs with the
                // memory cache already empty.
                IServer server = _redisConnection.Value.GetServer(_redisConnection.Value.GetEndPoints().First());
                server.FlushDatabase();
            }

            CacheStatistics statistics = _statistics;
            long clearCount = statistics.GetClears();
            statistics.SetClears(clearCount + 1);
            _logger.Info(StringTable.zs(-511040004));
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511040041), ex);
        }
    }

    /// <summary>
    /// Gets cache entry names.
    /// </summary>
    internal List<string> ListAllKeys()
    {
        // The set merges keys found in both stores. Local keys include expired entries that have
        // not been purged, and the result has no defined order.
        var keySet = new HashSet<string>();

        try
        {
            foreach (var key in _memoryCache.Keys)
            {
                keySet.Add(key);
            }

            if (IsRedisAvailable())
            {
                var server = _redisConnection.Value.GetServer(_redisConnection.Value.GetEndPoints().First());
                foreach (var redisKey in server.Keys())
                {
                    keySet.Add(redisKey);
                }
            }

            return keySet.ToList();
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511040625), ex);
            return new List<string>();
        }
    }

    /// <summary>
    /// Removes cache entries by wildcard pattern.
    /// </summary>
    internal int RemoveMatching(string pattern)
    {
        var removeCount = 0;
        try
        {
            if (string.IsNullOrEmpty(pattern))
            {
                _logger.Warning(StringTable.zs(-511040534));
                return 0;
            }

            _logger.Debug(StringTable.zs(-511041485) + pattern);

            var keysToRemove = _memoryCache.Keys.Where(key => key.Contains(pattern)).ToList();
            foreach (var key in keysToRemove)
            {
                if (_memoryCache.TryRemove(key, out _))
                {
                    // A key held in both stores is counted once per store, so a key present in
                    // both makes the method return 2.
                    ++removeCount;
                }
            }

            if (IsRedisAvailable())
            {
                var server = _redisConnection.Value.GetServer(_redisConnection.Value.GetEndPoints().First());
                var database = _redisConnection.Value.GetDatabase();

                // Redis applies its glob syntax to the pattern, wrapped in the same string on both
                // sides. The local pass uses an ordinal substring test, so characters such as ? or
                // [ act as wildcards only here.
                var redisKeys = server.Keys(pattern: StringTable.zs(-510981152) + pattern + StringTable.zs(-510981152)).ToList();
                foreach (var redisKey in redisKeys)
                {
                    // KeyDelete returns false for a key that expired or was deleted after the
                    // scan, so that key is not counted.
                    if (database.KeyDelete(redisKey))
                    {
                        ++removeCount;
                    }
                }
            }

            _logger.Info(string.Format(StringTable.zs(-511041525), removeCount, pattern));
            return removeCount;
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511041449) + pattern, ex);
            return removeCount;
        }
    }

    /// <summary>
    /// Gets a value directly from Redis cache.
    /// </summary>
    internal T GetFromRedis<T>(string key)
    {
        try
        {
            if (string.IsNullOrEmpty(key) || !IsRedisAvailable())
            {
                // A missing key, unavailable Redis and failure all return default(T). That cannot
                // be told apart from a stored default such as 0.
                return default(T);
            }

            IDatabase database = _redisConnection.Value.GetDatabase();
            RedisValue redisValue = database.StringGet(key);
            if (!redisValue.HasValue)
            {
                return default(T);
            }

            // These checks must mirror the is checks in StoreInRedis. They compare typeof(T)
            // exactly, so an IList<ProductNew> holding a List<ProductNew> is written with the
            // custom serializer but read back with JsonSerializer.
            if (typeof(T) == typeof(string))
            {
                return (T)(object)redisValue.ToString();
            }

            if (typeof(T) == typeof(List<ProductNew>))
            {
                return (T)(object)ProductNew.FromJson(redisValue.ToString());
            }

            if (typeof(T) == typeof(Config))
            {
                return (T)(object)Config.FromJson(redisValue.ToString());
            }

            // StoreInRedis has no branch for Item or ItemCompact lists and writes them with
            // JsonSerializer.Serialize, so ItemsFromJson must accept that output.
            if (typeof(T) == typeof(List<TelnoBex.PIAAPI.Classes.DataSource.Item>))
            {
                return (T)(object)TelnoBex.PIAAPI.Classes.DataSource.Item.ItemsFromJson(redisValue.ToString());
            }

            if (typeof(T) == typeof(List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact>))
            {
                return (T)(object)TelnoBex.PIAAPI.Classes.DataSource.ItemCompact.ItemsFromJson(redisValue.ToString());
            }

            return JsonSerializer.Deserialize<T>(redisValue.ToString());
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511041371) + key, ex);
            return default(T);
        }
    }

    /// <summary>
    /// Stores a value specifically in Redis cache.
    /// </summary>
    internal void StoreInRedis<T>(string key, T value, int ttlMinutes)
    {
        try
        {
            if (string.IsNullOrEmpty(key) || value == null || !IsRedisAvailable())
            {
                return;
            }

            var database = _redisConnection.Value.GetDatabase();
            TimeSpan ttl = TimeSpan.FromMinutes(ttlMinutes);

            string json;
            if (value is string stringValue)
            {
                json = stringValue;
            }
            else if (value is List<ProductNew> productList)
            {
                json = SerializeProductNew.ToJson(productList);
            }
            else if (value is Config configValue)
            {
                json = SerializeConfig.ToJson(configValue);
            }
            else
            {
                json = JsonSerializer.Serialize(value);
            }
            database.StringSet(key, json, ttl);
            _logger.Debug(string.Format(StringTable.zs(-511041405), key, ttlMinutes));
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511041335) + key, ex);
        }
    }

    /// <summary>
    /// Tests Redis connectivity.
    /// </summary>
    internal bool IsRedisAvailable()
    {
        try
        {
            if (!IsRedisNetworkAvailable())
            {
                return false;
            }

            // Throws when the port does not answer within one second, and the catch turns that
            // into false. Every Redis operation pays this probe first.
            CheckTcpReachable(StringTable.zs(-511041243), 6380);

            // Before the shared connection exists, this returns true without a round trip, so the
            // caller's first read of Value does the real connect. After that, each call opens and
            // disposes a separate test multiplexer.
            bool connectionCreated = _redisConnection != null && _redisConnection.IsValueCreated;
            if (connectionCreated)
            {
                var options = ConfigurationOptions.Parse(StringTable.zs(-511039866));
                options.KeepAlive = 180;
                options.ConnectRetry = 3;
                options.ConnectTimeout = 1000;
                options.SyncTimeout = 1000;
                // With this off, Connect returns an unconnected multiplexer instead of throwing,
                // and IsConnected then reports false.
                options.AbortOnConnectFail = false;
                using (var testRedisInstance = ConnectionMultiplexer.Connect(options))
                {
                    IDatabase database = testRedisInstance.GetDatabase();
                    return database.IsConnected(StringTable.zs(-511041158));
                }
            }

            return true;
        }
        catch (Exception ex)
        {
            _logger.Debug(StringTable.zs(-511041175) + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Checks Redis port reachability using sockets; throws when the connection times out.
    /// </summary>
    internal void CheckTcpReachable(string host, int port)
    {
        using (var tcpClient = new TcpClient())
        {
            IAsyncResult asyncResult = tcpClient.BeginConnect(host, port, null, null);
            bool connected = asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1));
            if (!connected)
            {
                throw new Exception(StringTable.zs(-511041209));
            }
            // A refused or failed connect is rethrown here as a SocketException.
            tcpClient.EndConnect(asyncResult);
        }
    }

    /// <summary>
    /// Gets hit ratio percentage.
    /// </summary>
    internal double CalculateHitRatio()
    {
        long hits = _statistics.GetLocalHits() + _statistics.GetRedisHits();
        long totalRequests = _statistics.GetTotalRequests();

        double result;
        if (totalRequests == 0)
        {
            result = 0;
        }
        else
        {
            // Percentage from 0 to 100: 30 local and 10 Redis hits out of 80 requests gives 50.0.
            // The zero branch avoids NaN from 0/0.
            result = (double)hits / totalRequests * 100;
        }
        return result;
    }

    /// <summary>
    /// Remove expired cache entries.
    /// </summary>
    internal void RemoveExpired()
    {
        try
        {
            // Only memory is purged; Redis drops keys by their TTL.
            List<string> keysToRemove = _memoryCache.Where(e => e.Value.IsExpired()).Select(e => e.Key).ToList();
            foreach (var key in keysToRemove)
            {
                _memoryCache.TryRemove(key, out _);
            }
            if (keysToRemove.Count > 0)
            {
                _logger.Debug(string.Format(StringTable.zs(-511041112), keysToRemove.Count));
            }
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511041151), ex);
        }
    }

    /// <summary>
    /// Clears the caches and triggers Redis connection initialization.
    /// </summary>
    internal void Reconnect()
    {
        try
        {
            // Clearing goes through the old connection before it is replaced. ClearAll catches its
            // own errors, so re-initialization always runs.
            ClearAll();
            InitializeConnection();
            _logger.Info(StringTable.zs(-511033492));
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511033411), ex);
        }
    }

    /// <summary>
    /// Cache statistics tracker.
    /// </summary>
    internal sealed class CacheStatistics
    {
        private long _totalRequests;
        private long _localHits;
        private long _redisHits;
        private long _misses;
        private long _writes;
        private long _removals;
        private long _clears;

        /// <summary>
        /// Gets the total number of requests.
        /// </summary>
        public long GetTotalRequests()
        {
            return _totalRequests;
        }

        /// <summary>
        /// Updates the total requests counter.
        /// </summary>
        public void SetTotalRequests(long value)
        {
            _totalRequests = value;
        }

        /// <summary>
        /// Gets the number of local cache hits.
        /// </summary>
        public long GetLocalHits()
        {
            return _localHits;
        }

        /// <summary>
        /// Updates the local hits counter.
        /// </summary>
        public void SetLocalHits(long value)
        {
            _localHits = value;
        }

        /// <summary>
        /// Gets the number of Redis cache hits.
        /// </summary>
        public long GetRedisHits()
        {
            return _redisHits;
        }

        /// <summary>
        /// Updates the Redis hits counter.
        /// </summary>
        public void SetRedisHits(long value)
        {
            _redisHits = value;
        }

        /// <summary>
        /// Gets the total number of misses.
        /// </summary>
        public long GetMisses()
        {
            return _misses;
        }

        /// <summary>
        /// Updates the misses counter.
        /// </summary>
        public void SetMisses(long value)
        {
            _misses = value;
        }

        /// <summary>
        /// Gets the total number of writes.
        /// </summary>
        public long GetWrites()
        {
            return _writes;
        }

        /// <summary>
        /// Updates the writes counter.
        /// </summary>
        public void SetWrites(long value)
        {
            _writes = value;
        }

        /// <summary>
        /// Gets the total number of removals.
        /// </summary>
        public long GetRemovals()
        {
            return _removals;
        }

        /// <summary>
        /// Updates the removals counter.
        /// </summary>
        public void SetRemovals(long value)
        {
            _removals = value;
        }

        /// <summary>
        /// Gets the total number of clears.
        /// </summary>
        public long GetClears()
        {
            return _clears;
        }

        /// <summary>
        /// Updates the clears counter.
        /// </summary>
        public void SetClears(long value)
        {
            _clears = value;
        }
    }

    /// <summary>
    /// Cached item that includes the object value and an expiration time.
    /// </summary>
    internal sealed class CacheEntry
    {
        /// <summary>
        /// Stored object value.
        /// </summary>
        private readonly object _value;

        /// <summary>
        /// Expiration time for the cached item.
        /// </summary>
        private readonly DateTime _expiration;

        /// <summary>
        /// Creates a new cached item.
        /// </summary>
        /// <param name="value">Value to store.</param>
        /// <param name="expiration">Expiration timestamp.</param>
        public CacheEntry(object value, DateTime expiration)
        {
            _value = value;
            _expiration = expiration;
        }

        /// <summary>
        /// Gets the stored value.
        /// </summary>
        public object GetValue()
        {
            return _value;
        }

        /// <summary>
        /// Gets the expiration time.
        /// </summary>
        public DateTime GetExpiry()
        {
            return _expiration;
        }

        /// <summary>
        /// Indicates whether the item is expired.
        /// </summary>
        public bool IsExpired()
        {
            var now = DateTime.UtcNow;
            // Strictly greater, so an entry is still live at its exact expiry instant.
            return now > GetExpiry();
        }
    }
}

/*
 * A two-tier cache: values live in an in-process dictionary with per-entry expiry times and are
 * mirrored to Redis with a matching time-to-live. Public ICacheService members delegate to
 * internal methods, each of which catches its own exceptions, logs them, and returns a neutral
 * result instead of throwing. Every Redis step is gated by IsRedisAvailable, which probes the
 * server on each call, so with Redis down the memory tier keeps working alone. Reads check memory
 * first and fall back to Redis. Operation counts are kept in a shared CacheStatistics object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using StackExchange.Redis;

internal sealed partial class HybridCacheService : ICacheService
{
	/// <summary>
	/// Immutable pairing of a cached value with its absolute UTC expiry.
	/// </summary>
	internal sealed class CacheEntry
	{
		private readonly object Value;

		private readonly DateTime ExpirationTime;

		public CacheEntry(object value, DateTime expirationTime)
		{
			Value = value;
			ExpirationTime = expirationTime;
		}

		public object GetValue()
		{
			return Value;
		}

		public DateTime GetExpiry()
		{
			return ExpirationTime;
		}

		/// <summary>
		/// Strictly greater than, so an entry is still live at the exact instant it expires.
		/// </summary>
		public bool IsExpired()
		{
			return DateTime.UtcNow > GetExpiry();
		}
	}

	/// <summary>
	/// Plain counters with no synchronization; callers update them by reading a value and writing
	/// back the value plus one.
	/// </summary>
	internal sealed class CacheStatistics
	{
		private long totalRequests;

		private long hits;

		private long misses;

		private long evictions;

		private long sets;

		private long removals;

		private long clears;

		public long GetTotalRequests()
		{
			return totalRequests;
		}

		public void SetTotalRequests(long value)
		{
			totalRequests = value;
		}

		public long GetHits()
		{
			return hits;
		}

		public void SetHits(long value)
		{
			hits = value;
		}

		public long GetMisses()
		{
			return misses;
		}

		public void SetMisses(long value)
		{
			misses = value;
		}

		public long GetEvictions()
		{
			return evictions;
		}

		public void SetEvictions(long value)
		{
			evictions = value;
		}

		public long GetSets()
		{
			return sets;
		}

		public void SetSets(long value)
		{
			sets = value;
		}

		public long GetRemovals()
		{
			return removals;
		}

		public void SetRemovals(long value)
		{
			removals = value;
		}

		public long GetClears()
		{
			return clears;
		}

		public void SetClears(long value)
		{
			clears = value;
		}
	}

	/// <summary>
	/// Key to entry map for the memory tier; expired entries stay here until PurgeExpired removes
	/// them or a write replaces them.
	/// </summary>
	private readonly ConcurrentDictionary<string, CacheEntry> _memoryCache = new ConcurrentDictionary<string, CacheEntry>();

	private readonly PelteDex.RenraBex.RenraBex.Core.Utils.ILogger _logger;

	/// <summary>
	/// Static, so every instance shares one connection and each new instance replaces it.
	/// </summary>
	private static Lazy<ConnectionMultiplexer> _redisConnection;

	private readonly CacheStatistics _statistics = new CacheStatistics();

	internal HybridCacheService(PelteDex.RenraBex.RenraBex.Core.Utils.ILogger logger)
	{
		_logger = logger ?? throw new ArgumentNullException(StringLookup.cob(996136044));
		InitializeConnection();
	}

	public void Set<T>(string key, T value, int expirationMinutes = 60)
	{
		SetInMemory(key, value, expirationMinutes);
	}

	public void Remove(string key)
	{
		RemoveKey(key);
	}

	public bool Exists(string key)
	{
		bool result = ExistsInMemory(key);
		return result;
	}

	public void Clear()
	{
		ClearAll();
	}

	public Dictionary<string, object> GetStatistics()
	{
		Dictionary<string, object> result = BuildStatistics();
		return result;
	}

	public List<string> GetAllKeys()
	{
		List<string> result = LoadAllKeys();
		return result;
	}

	public int RemoveByPattern(string pattern)
	{
		int result = RemoveMatchingKeys(pattern);
		return result;
	}

	public void SetInRedis<T>(string key, T value, int expirationMinutes = 60)
	{
		WriteToRedis(key, value, expirationMinutes);
	}

	public void ReconfigureRedisConnection()
	{
		RecreateConnection();
	}

	internal void InitializeConnection()
	{
		try
		{
			_logger.Debug(StringLookup.cob(996136049));
			// The Lazy defers ConnectionMultiplexer.Connect until the first .Value access, so a
			// connect failure surfaces in whichever method first uses the connection, not in this
			// try block.
			Lazy<ConnectionMultiplexer> lazy = new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(ConfigurationOptions.Parse(StringLookup.cob(996136133))));
			_redisConnection = lazy;
			_logger.Info(StringLookup.cob(996135965));
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996136397), ex);
		}
	}

	/// <summary>
	/// Write-through: memory is updated first, then Redis. The sets counter increases even when
	/// WriteToRedis skips Redis or fails, because that method logs and swallows its own errors.
	/// </summary>
	internal void SetInMemory<T>(string key, T value, int expirationMinutes)
	{
		try
		{
			if (string.IsNullOrEmpty(key) || value == null)
			{
				_logger.Warning(StringLookup.cob(996136202));
				return;
			}
			// With expirationMinutes = 60, an entry written at 10:00 UTC expires at 11:00, and
			// Redis receives a 60-minute TTL for the same key.
			DateTime expirationTime = DateTime.UtcNow.AddMinutes(expirationMinutes);
			CacheEntry item = new CacheEntry(value, expirationTime);
			// Both the add and the update branch store the new entry, so rewriting a key resets
			// its expiry.
			_memoryCache.AddOrUpdate(key, item, (string _, CacheEntry _) => item);
			WriteToRedis(key, value, expirationMinutes);
			CacheStatistics cacheStatistics = _statistics;
			long sets = cacheStatistics.GetSets();
			cacheStatistics.SetSets(sets + 1);
			_logger.Debug(StringLookup.cob(996141770) + key + StringLookup.cob(996141796) + expirationTime + StringLookup.cob(996077524));
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996141814) + key, ex);
		}
	}

	internal void RemoveKey(string key)
	{
		try
		{
			if (string.IsNullOrEmpty(key))
			{
				_logger.Warning(StringLookup.cob(996141713));
				return;
			}
			// The removal counts even if the key was absent from both tiers.
			_memoryCache.TryRemove(key, out var _);
			if (IsRedisAvailable())
			{
				IDatabase database = _redisConnection.Value.GetDatabase();
				database.KeyDelete(key);
			}
			CacheStatistics cacheStatistics = _statistics;
			long removals = cacheStatistics.GetRemovals();
			cacheStatistics.SetRemovals(removals + 1);
			_logger.Debug(StringLookup.cob(996141644) + key);
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996141659) + key, ex);
		}
	}

	internal bool ExistsInMemory(string key)
	{
		bool result = false;
		try
		{
			if (string.IsNullOrEmpty(key))
			{
				result = false;
			}
			else if (_memoryCache.TryGetValue(key, out var value) && !value.IsExpired())
			{
				result = true;
			}
			else if (IsRedisAvailable())
			{
				IDatabase database = _redisConnection.Value.GetDatabase();
				// A key that exists only in Redis reports true, but nothing copies it back into
				// memory.
				result = database.KeyExists(key);
			}
			else
			{
				result = false;
			}
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996141573) + key, ex);
			result = false;
		}
		return result;
	}

	internal void ClearAll()
	{
		try
		{
			_logger.Info(StringLookup.cob(996141602));
			_memoryCache.Clear();
			if (IsRedisAvailable())
			{
				// Only the first endpoint's server is flushed; -1 selects the client's default
				// database.
				IServer server = _redisConnection.Value.GetServer(_redisConnection.Value.GetEndPoints().First());
				server.FlushDatabase(-1, CommandFlags.None);
			}
			CacheStatistics cacheStatistics = _statistics;
			long clears = cacheStatistics.GetClears();
			cacheStatistics.SetClears(clears + 1);
			_logger.Info(StringLookup.cob(996142019));
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996142068), ex);
		}
	}

	/// <summary>
	/// Builds the union of memory keys, including expired entries, and Redis keys. The HashSet
	/// drops keys present in both tiers. Any exception discards the partial set and returns an
	/// empty list.
	/// </summary>
	internal List<string> LoadAllKeys()
	{
		HashSet<string> hashSet = new HashSet<string>();
		try
		{
			foreach (string current in _memoryCache.Keys)
			{
				hashSet.Add(current);
			}
			if (IsRedisAvailable())
			{
				IServer server = _redisConnection.Value.GetServer(_redisConnection.Value.GetEndPoints().First());
				// Database -1 again means the default database; the library pages through the
				// keyspace on the server.
				foreach (RedisKey current2 in server.Keys(-1))
				{
					hashSet.Add((string)current2);
				}
			}
			return hashSet.ToList();
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996141116), ex);
			return new List<string>();
		}
	}

	internal int RemoveMatchingKeys(string pattern)
	{
		int result = 0;
		try
		{
			if (string.IsNullOrEmpty(pattern))
			{
				_logger.Warning(StringLookup.cob(996141529));
				return 0;
			}
			_logger.Debug(StringLookup.cob(996141456) + pattern);
			// Memory matching is a plain substring test. The keys are copied to a list before any
			// removal, so the dictionary is not changed while it is being enumerated.
			List<string> list = _memoryCache.Keys.Where((string k) => k.Contains(pattern)).ToList();
			foreach (string item in list)
			{
				if (_memoryCache.TryRemove(item, out var _))
				{
					result++;
				}
			}
			if (IsRedisAvailable())
			{
				IServer server = _redisConnection.Value.GetServer(_redisConnection.Value.GetEndPoints().First());
				IDatabase database = _redisConnection.Value.GetDatabase();
				// Redis matching uses the server's own glob-style key pattern, with the same
				// lookup string placed on each side of the caller's pattern.
				List<RedisKey> list2 = server.Keys(-1, StringLookup.cob(996069145) + pattern + StringLookup.cob(996069145)).ToList();
				foreach (RedisKey item2 in list2)
				{
					// Counts from both tiers are added together, so a key held in memory and in
					// Redis counts twice: "user:1" in both gives 2.
					if (database.KeyDelete(item2))
					{
						result++;
					}
				}
			}
			_logger.Info(StringLookup.cob(996141496) + result + StringLookup.cob(996141385) + pattern);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996141431) + pattern, ex);
			// Returns the count reached before the failure, not zero.
			return result;
		}
	}

	/// <summary>
	/// Reads Redis only and never touches the memory tier. Missing keys, an empty key, an
	/// unavailable server and failed parsing all give default(T).
	/// </summary>
	internal T GetFromRedis<T>(string key)
	{
		try
		{
			if (string.IsNullOrEmpty(key) || !IsRedisAvailable())
			{
				T value = default(T);
				return value;
			}
			IDatabase database = _redisConnection.Value.GetDatabase();
			RedisValue val = database.StringGet(key);
			if (!val.HasValue)
			{
				T value2 = default(T);
				return value2;
			}
			// Types with their own JSON readers are matched exactly by type; casting through
			// object is needed to return the concrete result as T. Any other type goes to
			// System.Text.Json.
			if (typeof(T) == typeof(string))
			{
				return (T)(object)val.ToString();
			}
			if (typeof(T) == typeof(List<ProductNew>))
			{
				return (T)(object)ProductNew.FromJson(val.ToString());
			}
			if (typeof(T) == typeof(Config))
			{
				return (T)(object)Config.FromJson(val.ToString());
			}
			if (typeof(T) == typeof(List<Item>))
			{
				return (T)(object)Item.ItemsFromJson(val.ToString());
			}
			if (typeof(T) == typeof(List<ItemCompact>))
			{
				return (T)(object)ItemCompact.ItemsFromJson(val.ToString());
			}
			return JsonSerializer.Deserialize<T>(val.ToString());
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996141349) + key, ex);
			T value3 = default(T);
			return value3;
		}
	}

	internal void WriteToRedis<T>(string key, T value, int expirationMinutes)
	{
		try
		{
			// Null values, empty keys and an unavailable server cause a silent return with nothing
			// logged.
			if (string.IsNullOrEmpty(key) || value == null || !IsRedisAvailable())
			{
				return;
			}
			IDatabase db = _redisConnection.Value.GetDatabase();
			TimeSpan expiry = TimeSpan.FromMinutes(expirationMinutes);
			string serialized;
			// Strings are stored unchanged, not JSON-quoted, which matches the plain ToString read
			// in GetFromRedis.
			if (value is string text)
			{
				serialized = text;
			}
			else if (value is List<ProductNew> products)
			{
				serialized = SerializeProductNew.ToJson(products);
			}
			else if (value is Config config)
			{
				serialized = SerializeConfig.ToJson(config);
			}
			else
			{
				serialized = JsonSerializer.Serialize<T>(value);
			}
			db.StringSet(key, serialized, expiry, false, When.Always, CommandFlags.None);
			_logger.Debug(StringLookup.cob(996142787) + key + StringLookup.cob(996142821) + expirationMinutes + StringLookup.cob(996142833));
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996142721) + key, ex);
		}
	}

	/// <summary>
	/// Runs on every Redis operation. It first requires the TCP probe to succeed. It then opens a
	/// separate short-lived connection with 1000 ms timeouts only if the shared Lazy has already
	/// connected. Before that first use it reports true, leaving the real connect to the Lazy.
	/// </summary>
	internal bool IsRedisAvailable()
	{
		try
		{
			if (IsRedisEnabled())
			{
				CheckSocketConnection(StringLookup.cob(996142765), 6380);
				ConfigurationOptions val;
				if (_redisConnection != null && _redisConnection.IsValueCreated)
				{
					val = ConfigurationOptions.Parse(StringLookup.cob(996136133));
					val.KeepAlive = 180;
					val.ConnectRetry = 3;
					val.ConnectTimeout = 1000;
					val.SyncTimeout = 1000;
					val.AbortOnConnectFail = false;
					using ConnectionMultiplexer connection = ConnectionMultiplexer.Connect(val);
					// The using declaration disposes this probe connection once the check returns.
					return connection.GetDatabase().IsConnected(StringLookup.cob(996142672));
				}
				return true;
			}
			return false;
		}
		catch (Exception ex)
		{
			// Failures of the probe, including the socket timeout, are logged at debug level and
			// read as unavailable.
			_logger.Debug(StringLookup.cob(996142689) + ex.Message);
			return false;
		}
	}

	/// <summary>
	/// Waits at most one second for the TCP connect and throws on timeout. EndConnect then rethrows
	/// any error from a connect that finished in time, for example a refused connection.
	/// </summary>
	internal void CheckSocketConnection(string host, int port)
	{
		using TcpClient tcpClient = new TcpClient();
		IAsyncResult asyncResult = tcpClient.BeginConnect(host, port, null, null);
		if (!asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1.0)))
		{
			throw new Exception(StringLookup.cob(996142607));
		}
		tcpClient.EndConnect(asyncResult);
	}

	/// <summary>
	/// Returns a percentage of totalRequests, or 0.0 when that counter is zero, which avoids
	/// dividing by zero. For example, 30 hits, 10 misses and 80 requests give 50.0.
	/// </summary>
	internal double GetHitRatio()
	{
		long num = _statistics.GetHits() + _statistics.GetMisses();
		long totalRequests = _statistics.GetTotalRequests();
		if (totalRequests == 0L)
		{
			return 0.0;
		}
		return (double)num / (double)totalRequests * 100.0;
	}

	/// <summary>
	/// Removes only expired memory entries, collected into a snapshot before any removal; Redis
	/// keys expire through their own TTL.
	/// </summary>
	internal void PurgeExpired()
	{
		try
		{
			List<string> list = _memoryCache.Where((KeyValuePair<string, CacheEntry> kv) => kv.Value.IsExpired()).Select((KeyValuePair<string, CacheEntry> kv) => kv.Key).ToList();
			foreach (string item in list)
			{
				_memoryCache.TryRemove(item, out var _);
			}
			if (list.Count > 0)
			{
				_logger.Debug(StringLookup.cob(996142630) + list.Count + StringLookup.cob(996142640));
			}
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996143061), ex);
		}
	}

	internal void RecreateConnection()
	{
		try
		{
			// Clearing runs before reinitialising, so both tiers are wiped through the old
			// connection before the shared Lazy is replaced.
			ClearAll();
			InitializeConnection();
			_logger.Info(StringLookup.cob(996142182));
		}
		catch (Exception ex)
		{
			_logger.Error(StringLookup.cob(996142097), ex);
		}
	}
}

using System;
using System.Collections.Generic;
using StackExchange.Redis;
using TelnoBex.PIAAPI.API;
using System.Threading.Tasks;
using TelnoBex.PIAAPI.Classes.DataSource;

/// <summary>
/// Wraps one shared Redis connection; every lookup swallows failures and returns null instead of
/// throwing.
/// </summary>
internal sealed class RedisClient
{
	/// <summary>
	/// Connects on first use only; a failed connect rethrows on each access and is caught by the
	/// callers.
	/// </summary>
	private static readonly Lazy<ConnectionMultiplexer> lazyConnection = new Lazy<ConnectionMultiplexer>(() => { return ConnectionMultiplexer.Connect(ConnectionString); });
	internal static string ConnectionString = ResourceStrings.Lookup(-1074922872);
	public static ConnectionMultiplexer GetConnection()
	{
		return lazyConnection.Value;
	}
	/// <summary>
	/// Returns null when the key is absent, the cache is unreachable or the JSON cannot be parsed.
	/// </summary>
	internal static async Task<List<Item>> FetchItemsAsync(string dataSourceName)
	{
		try
		{
			IDatabase cache = lazyConnection.Value.GetDatabase();
			// The data-source name is wrapped by a fixed prefix and suffix to form the cache key.
			string key = ResourceStrings.Lookup(-1074923373) + dataSourceName + ResourceStrings.Lookup(-1074922058);
			RedisValue redisValue = await cache.StringGetAsync(key);
			if (redisValue.HasValue)
			{
				try
				{
					return Item.ItemsFromJson(redisValue.ToString());
				}
				catch
				{
					return null;
				}
			}
		}
		catch (Exception)
		{
		}
		return null;
	}

	/// <summary>
	/// Builds and serializes an update marker stamped with local time and machine name; nothing is
	/// written to the cache here.
	/// </summary>
	internal static void NotifyUpdated()
	{
		try
		{
			RedisUpdated message = new RedisUpdated() { UpdateTime = DateTime.Now, Source = Environment.MachineName, Version = ResourceStrings.Lookup(-1074922013) };
			string strMessage = RedisUpdatedSerialize.ToJson(message);
			if (!string.IsNullOrEmpty(strMessage))
			{
				IDatabase cache = lazyConnection.Value.GetDatabase();
			}
		}
		catch (Exception)
		{
			return;
		}
	}

	/// <summary>
	/// Reads the update marker synchronously; an empty or missing value and any error both give
	/// null.
	/// </summary>
	internal static RedisUpdated ReadLastUpdate()
	{
		string message = null;
		try
		{
			IDatabase cache = lazyConnection.Value.GetDatabase();
			message = cache.StringGet(ResourceStrings.Lookup(-1074922218));
			if (!string.IsNullOrEmpty(message))
			{
				return RedisUpdated.FromJson(message);
			}
			else
			{
				return null;
			}
		}
		catch (Exception)
		{
			return null;
		}
	}
}

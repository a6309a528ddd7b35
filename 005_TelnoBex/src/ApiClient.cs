/*
 * Sends GET requests to a configured web API through one shared RestSharp client and turns the
 * JSON replies into category, item, property-group and property models. Most calls come in pairs:
 * an async version and a blocking one that waits on ExecuteAsync with GetAwaiter().GetResult().
 * Each request asks for JSON, checks for 200 OK and passes Content to a static parser on the model
 * type. Most methods return null when the status is not OK or parsing throws, while the
 * compact-item source fetchers throw on a non-OK response. Static JSON files under the base URL
 * are fetched with a separate HttpClient helper that returns an empty string on failure.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using TelnoBex.PIAAPI.Classes.DataSourceInfo;
using TelnoBex.ZALTAVEX.Classes.DataSourcePropertyGroupInfo;
using RestSharp;
using Properties = TelnoBex.PIAAPI.Classes.DataSourceInfo.Properties;

/// <summary>
/// Holds no state other than the lazily created client, so its methods can be called in any order.
/// </summary>
internal static class ApiClient
{
	/// <summary>
	/// Lazy&lt;T&gt; with its default mode builds the client once, on the first GetClient call,
	/// even under concurrent calls. The base URL is read from settings at that moment, so changing
	/// the setting afterwards does not redirect later requests.
	/// </summary>
	private static readonly Lazy<RestClient> Client = new(() => new RestClient(new RestClientOptions(PelteDex.Properties.Settings.Default.apiBaseURL)
	{
		Encoding = Encoding.UTF8
	}, null));

	private static RestClient GetClient()
	{
		return Client.Value;
	}

	/// <summary>
	/// Unlike the item methods, the parse step here has no try block, so an exception from
	/// CategoriesFromJson reaches the awaiting caller. Any non-OK status, including redirects and
	/// other 2xx codes, gives null.
	/// </summary>
	internal static async Task<List<Category>> GetCategoriesAsync()
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json
		};
		request.AddHeader("Accept", "application/json");
		request.Resource = "api/nomenclature/categories";
		RestResponse response = await GetClient().ExecuteAsync(request, default(CancellationToken));
		if (response != null && response.StatusCode == HttpStatusCode.OK)
		{
			return Category.CategoriesFromJson(response.Content);
		}
		return null;
	}

	/// <summary>
	/// Blocking twin of GetCategoriesAsync: it has the same endpoint and the same null-on-non-OK
	/// rule, and it blocks the calling thread until the reply arrives.
	/// </summary>
	internal static List<Category> GetCategories()
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json
		};
		request.AddHeader("Accept", "application/json");
		request.Resource = "api/nomenclature/categories";
		RestResponse restResponse = GetClient().ExecuteAsync(request, default(CancellationToken)).GetAwaiter().GetResult();
		if (restResponse != null && restResponse.StatusCode == HttpStatusCode.OK)
		{
			return Category.CategoriesFromJson(restResponse.Content);
		}
		return null;
	}

	/// <summary>
	/// Sends its options as GET parameters, which RestSharp adds to the query string. For example,
	/// categoryIds [3, 7, 12] becomes categoryIds=3,7,12, and an empty list sends an empty
	/// categoryIds value. A failed request or a parse exception both end in null.
	/// </summary>
	internal static async Task<List<ItemSmall>> GetSmallItemsAsync(List<long> categoryIds)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json
		};
		request.AddHeader("Accept", "application/json");
		request.AddParameter("lang", "en", true);
		request.AddParameter("orderBy", "NameAsc", true);
		request.AddParameter("enMetric", "true", true);
		// The boolean argument asks RestSharp to URL-encode the value, so the commas are sent
		// encoded.
		request.AddParameter("categoryIds", string.Join(",", categoryIds), true);
		request.Resource = "api/nomenclature/list";
		RestResponse response = await GetClient().ExecuteAsync(request, default(CancellationToken));
		if (response != null && response.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				_ = response.Content;
				return ItemSmall.ItemListFromJson(response.Content);
			}
			catch
			{
			}
		}
		return null;
	}

	/// <summary>
	/// Same query and result rules as GetSmallItemsAsync, but the calling thread waits for the
	/// response.
	/// </summary>
	internal static List<ItemSmall> GetSmallItems(List<long> categoryIds)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json
		};
		request.AddHeader("Accept", "application/json");
		request.AddParameter("lang", "en", true);
		request.AddParameter("orderBy", "NameAsc", true);
		request.AddParameter("enMetric", "true", true);
		request.AddParameter("categoryIds", string.Join(",", categoryIds), true);
		request.Resource = "api/nomenclature/list";
		RestResponse restResponse = GetClient().ExecuteAsync(request, default(CancellationToken)).GetAwaiter().GetResult();
		if (restResponse != null && restResponse.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				_ = restResponse.Content;
				return ItemSmall.ItemListFromJson(restResponse.Content);
			}
			catch
			{
			}
		}
		return null;
	}

	/// <summary>
	/// Fetches the full item by numeric id. A missing item, an error status or malformed JSON all
	/// give null, so callers cannot tell these cases apart.
	/// </summary>
	internal static async Task<Item> GetItemAsync(long itemId)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = $"api/nomenclature/item/{itemId}"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse response = await GetClient().ExecuteAsync(request, default(CancellationToken));
		if (response != null && response.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return Item.FromJson(response.Content);
			}
			catch
			{
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the two fixed data sources one after the other, so the second request starts only after
	/// the first finishes. Items from the first source come before those from the second in the
	/// merged list.
	/// </summary>
	internal static async Task<List<ItemCompact>> GetAllCompactItemsAsync()
	{
		List<ItemCompact> items = new List<ItemCompact>();
		List<ItemCompact> boxes12To34 = await GetCompactItemsByStringAsync("RF_PIA_Boxes_12_34");
		List<ItemCompact> boxes25To69 = await GetCompactItemsByStringAsync("RF_PIA_Boxes_25_69");
		items.AddRange(boxes12To34);
		items.AddRange(boxes25To69);
		return items;
	}

	/// <summary>
	/// Thin wrapper that forwards to GetCompactItemByIdAsync, including its exception on a non-OK
	/// response.
	/// </summary>
	internal static async Task<ItemCompact> GetCompactItemAsync(long itemId)
	{
		return await GetCompactItemByIdAsync(itemId);
	}

	/// <summary>
	/// Same two-source merge as GetAllCompactItemsAsync, built through GetCompactItemsForAsync,
	/// which sends the same requests as GetCompactItemsByStringAsync.
	/// </summary>
	internal static async Task<List<ItemCompact>> GetCombinedCompactItemsAsync()
	{
		List<ItemCompact> items = new List<ItemCompact>();
		List<ItemCompact> boxes12To34 = await GetCompactItemsForAsync("RF_PIA_Boxes_12_34");
		List<ItemCompact> boxes25To69 = await GetCompactItemsForAsync("RF_PIA_Boxes_25_69");
		items.AddRange(boxes12To34);
		items.AddRange(boxes25To69);
		return items;
	}

	/// <summary>
	/// Each source has its own try block, so a failure or null for the first source still lets the
	/// second be added. The result is never null; it is empty when both fail.
	/// </summary>
	internal static List<ItemCompact> GetCompactItems(ref Dictionary<string, string> setupParams)
	{
		List<ItemCompact> items = new List<ItemCompact>();
		try
		{
			List<ItemCompact> boxes12To34 = GetCompactItemsFor("RF_PIA_Boxes_12_34", ref setupParams);
			if (boxes12To34 != null)
			{
				items.AddRange(boxes12To34);
			}
		}
		catch (Exception)
		{
		}
		try
		{
			List<ItemCompact> boxes25To69 = GetCompactItemsFor("RF_PIA_Boxes_25_69", ref setupParams);
			if (boxes25To69 != null)
			{
				items.AddRange(boxes25To69);
			}
		}
		catch (Exception)
		{
		}
		return items;
	}

	/// <summary>
	/// Reads the same item endpoint as GetItemAsync, then converts the parsed item to its compact
	/// form. A parse failure gives null, but a non-OK response throws. The thrown exception carries
	/// the resource path in its message and RestSharp's ErrorException as the inner exception.
	/// </summary>
	internal static async Task<ItemCompact> GetCompactItemByIdAsync(long itemId)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = $"api/nomenclature/item/{itemId}"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse response = await GetClient().ExecuteAsync(request, default(CancellationToken));
		if (response != null && response.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return ItemCompact.ItemCompactFromItem(ItemCompact.ItemFromJson(response.Content));
			}
			catch
			{
				return null;
			}
		}
		if (response != null)
		{
			throw new Exception("Response:" + request.Resource, response.ErrorException);
		}
		return null;
	}

	/// <summary>
	/// The source name is used twice in the path. For example, "abc" requests api/sources/abc/abc.
	/// The name is added without encoding, so it must already be a valid path segment.
	/// </summary>
	internal static async Task<List<ItemCompact>> GetCompactItemsByStringAsync(string dsn)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = "api/sources/" + dsn + "/" + dsn
		};
		request.AddHeader("Accept", "application/json");
		RestResponse response = await GetClient().ExecuteAsync(request, default(CancellationToken));
		if (response != null && response.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return ItemCompact.ItemsFromJson(response.Content);
			}
			catch
			{
				return null;
			}
		}
		if (response != null)
		{
			throw new Exception("Response:" + request.Resource, response.ErrorException);
		}
		return null;
	}

	/// <summary>
	/// Blocking form of the source fetch. It rethrows RestSharp's ErrorException instead of
	/// wrapping it. If ErrorException is null, C# throws a NullReferenceException at that
	/// statement; GetCompactItems catches either kind.
	/// </summary>
	internal static List<ItemCompact> GetCompactItemsFor(string dsn, ref Dictionary<string, string> setupParams)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = "api/sources/" + dsn + "/" + dsn
		};
		request.AddHeader("Accept", "application/json");
		RestResponse restResponse = GetClient().ExecuteAsync(request, default(CancellationToken)).GetAwaiter().GetResult();
		if (restResponse != null && restResponse.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return ItemCompact.ItemsFromJson(restResponse.Content);
			}
			catch (Exception)
			{
				return null;
			}
		}
		if (restResponse != null)
		{
			throw restResponse.ErrorException;
		}
		return null;
	}

	/// <summary>
	/// Identical in request and result rules to GetCompactItemsByStringAsync: null on a parse
	/// failure, and a wrapped exception on a non-OK response.
	/// </summary>
	internal static async Task<List<ItemCompact>> GetCompactItemsForAsync(string dsn)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = "api/sources/" + dsn + "/" + dsn
		};
		request.AddHeader("Accept", "application/json");
		RestResponse response = await GetClient().ExecuteAsync(request, default(CancellationToken));
		if (response != null && response.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return ItemCompact.ItemsFromJson(response.Content);
			}
			catch
			{
				return null;
			}
		}
		if (response != null)
		{
			throw new Exception("Response:" + request.Resource, response.ErrorException);
		}
		return null;
	}

	/// <summary>
	/// Reads the limitlessData endpoint of a source. Unlike its neighbours it returns an empty
	/// list, never null, whenever the request or parsing fails.
	/// </summary>
	internal static List<Item> GetItems(string dsn, ref Dictionary<string, string> setupParams)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = "api/sources/" + dsn + "/limitlessData"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse restResponse = GetClient().ExecuteAsync(request, default(CancellationToken)).GetAwaiter().GetResult();
		if (restResponse != null && restResponse.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return Item.ItemsFromJson(restResponse.Content);
			}
			catch (Exception)
			{
			}
		}
		return new List<Item>();
	}

	/// <summary>
	/// Fetches the item again by its Id and copies only Relations onto the caller's object; no
	/// other field is changed. On a non-OK status or a parse failure the item is left as it was.
	/// The item must be non-null, since its Id builds the path.
	/// </summary>
	internal static void RefreshItemRelations(ref Item item, ref Dictionary<string, string> setupParams)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = $"api/nomenclature/item/{item.Id}"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse restResponse = GetClient().ExecuteAsync(request, default(CancellationToken)).GetAwaiter().GetResult();
		if (restResponse != null && restResponse.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				Item fetchedItem = Item.FromJson(restResponse.Content);
				item.Relations = fetchedItem.Relations;
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Same request and null-on-failure rule as GetItemById, with a different parameter list.
	/// </summary>
	internal static Item GetItem(long id, ref Dictionary<string, string> setupParams)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = $"api/nomenclature/item/{id}"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse restResponse = GetClient().ExecuteAsync(request, default(CancellationToken)).GetAwaiter().GetResult();
		if (restResponse != null && restResponse.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return Item.FromJson(restResponse.Content);
			}
			catch (Exception)
			{
			}
		}
		return null;
	}

	/// <summary>
	/// Blocking fetch of one full item; any failure gives null.
	/// </summary>
	internal static Item GetItemById(long id)
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = $"api/nomenclature/item/{id}"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse restResponse = GetClient().ExecuteAsync(request, default(CancellationToken)).GetAwaiter().GetResult();
		if (restResponse != null && restResponse.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return Item.FromJson(restResponse.Content);
			}
			catch
			{
			}
		}
		return null;
	}

	/// <summary>
	/// Returns null on a non-OK status or a parse exception, so callers must check before
	/// iterating.
	/// </summary>
	internal static async Task<List<PropertyGroup>> GetPropertyGroupsAsync()
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = "api/propertyGroup/list"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse response = await GetClient().ExecuteAsync(request, default(CancellationToken));
		if (response != null && response.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return PropertyGroup.PropertyGroupsFromJson(response.Content);
			}
			catch
			{
			}
		}
		return null;
	}

	/// <summary>
	/// Blocking twin of GetPropertyGroupsAsync with the same endpoint and null rules.
	/// </summary>
	internal static List<PropertyGroup> GetPropertyGroups()
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = "api/propertyGroup/list"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse restResponse = GetClient().ExecuteAsync(request, default(CancellationToken)).GetAwaiter().GetResult();
		if (restResponse != null && restResponse.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return PropertyGroup.PropertyGroupsFromJson(restResponse.Content);
			}
			catch
			{
			}
		}
		return null;
	}

	/// <summary>
	/// Parses the property list with Properties.FromJson, where Properties is the alias set up in
	/// the using directives. It returns null on any failure.
	/// </summary>
	internal static async Task<List<Properties>> GetPropertyInfosAsync()
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = "api/properties/list"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse response = await GetClient().ExecuteAsync(request, default(CancellationToken));
		if (response != null && response.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return Properties.FromJson(response.Content);
			}
			catch
			{
			}
		}
		return null;
	}

	/// <summary>
	/// Blocking twin of GetPropertyInfosAsync.
	/// </summary>
	internal static List<Properties> GetPropertyInfos()
	{
		var request = new RestRequest
		{
			Method = Method.Get,
			RequestFormat = DataFormat.Json,
			Resource = "api/properties/list"
		};
		request.AddHeader("Accept", "application/json");
		RestResponse restResponse = GetClient().ExecuteAsync(request, default(CancellationToken)).GetAwaiter().GetResult();
		if (restResponse != null && restResponse.StatusCode == HttpStatusCode.OK)
		{
			try
			{
				return Properties.FromJson(restResponse.Content);
			}
			catch
			{
			}
		}
		return null;
	}

	/// <summary>
	/// The file path is resolved against the base URL with the usual URI rules. A base ending in
	/// /api/ keeps that segment, while one ending in /api loses it, and the file is then looked up
	/// one level higher. An empty download gives null.
	/// </summary>
	internal static async Task<AxisFileData> GetFileDataAsync()
	{
		string json = await DownloadTextAsync(new Uri(new Uri(PelteDex.Properties.Settings.Default.apiBaseURL), "systemdata/content/165.json").ToString());
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		return AxisFileData.FromJson(json);
	}

	/// <summary>
	/// A null or empty url falls back to the fixed file under the base URL; any other value is
	/// downloaded as given. A failed download gives null, but an exception from
	/// AxisFileData.FromJson is not caught here.
	/// </summary>
	internal static AxisFileData ParseFileData(string url)
	{
		string json = ((!string.IsNullOrEmpty(url)) ? DownloadText(url) : DownloadText(new Uri(new Uri(PelteDex.Properties.Settings.Default.apiBaseURL), "systemdata/content/165.json").ToString()));
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		return AxisFileData.FromJson(json);
	}

	/// <summary>
	/// Same fallback rule as ParseFileData, but for the product file, parsed into a ProductNew
	/// list.
	/// </summary>
	internal static List<ProductNew> GetProducts(string url)
	{
		string json = ((!string.IsNullOrEmpty(url)) ? DownloadText(url) : DownloadText(new Uri(new Uri(PelteDex.Properties.Settings.Default.apiBaseURL), "systemdata/content/168.json").ToString()));
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		return ProductNew.FromJson(json);
	}

	/// <summary>
	/// Creates and disposes a new HttpClient for each call. Any failure, such as a bad URL, a
	/// network error or a non-success status, writes the message to the console and returns an
	/// empty string, which callers treat as no data.
	/// </summary>
	internal static async Task<string> DownloadTextAsync(string url)
	{
		try
		{
			using (HttpClient httpClient = new HttpClient())
			{
				return await httpClient.GetStringAsync(url);
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message);
		}
		return string.Empty;
	}

	/// <summary>
	/// Blocks on .Result, so a failure arrives wrapped in an AggregateException, and the message
	/// printed is the wrapper's. Like the async version, it returns an empty string on any failure.
	/// </summary>
	internal static string DownloadText(string url)
	{
		try
		{
			using HttpClient httpClient = new HttpClient();
			return httpClient.GetStringAsync(url).Result;
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message);
		}
		return string.Empty;
	}
}

using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.API;
using TelnoBex.PIAAPI.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using TelnoBex.PIAAPI.Classes.DataSourceInfo;
using TelnoBex.ZALTAVEX.Classes.DataSourcePropertyGroupInfo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Category = TelnoBex.PIAAPI.Classes.DataSource.Category;
using Item = TelnoBex.PIAAPI.Classes.DataSource.Item;
using Properties = TelnoBex.PIAAPI.Classes.DataSourceInfo.Properties;
using Property = TelnoBex.PIAAPI.Classes.DataSource.Property;

namespace TelnoBex.PIAAPI
{
    /// <summary>
    /// Static facade over ApiClient and RedisClient; each method forwards one call, so null, empty
    /// and failure behaviour comes from those clients, except in GetItems(List&lt;long&gt;) and the
    /// recursive replacement walk.
    /// </summary>
    public static partial class PIAAPI
    {
        /// <summary>
        /// Gets all the products - categories
        /// </summary>
        /// <returns></returns>
        public static async Task<List<Category>> GetAllCategoriesAsync()
        {
            return await ApiClient.GetCategoriesAsync();
        }

#if false // RedisClient has no such reader, and nothing calls this wrapper
        /// <summary>
        /// cacheVersion selects which cached copy is read; the log collects messages from the Redis
        /// read.
        /// </summary>
        public static List<Category> GetAllCategoriesRedis(string cacheVersion, ref Dictionary<string,string> log)
        {
            var categories = RedisClient.GetAllCategories(cacheVersion, ref log);
            return categories;
        }
#endif

        public static List<Category> GetAllCategories()
        {
            return ApiClient.GetCategories();
        }

        /// <summary>
        /// Gets an item by id
        /// </summary>
        /// <param name="id">Id of the item</param>
        /// <returns></returns>
        public static async Task<Item> GetItemAsync(long id)
        {
            return await ApiClient.GetItemAsync(id);
        }

        public static Item GetItem(long id)
        {
            return ApiClient.GetItemById(id);
        }

        /// <summary>
        /// Loads the small items for a list of id's.
        /// </summary>
        /// <param name="ids">List of Id's</param>
        /// <returns></returns>
        public static async Task<List<ItemSmall>> GetItemsSmallAsync(List<long> ids)
        {
            return await ApiClient.GetSmallItemsAsync(ids);
        }
        public static List<ItemSmall> GetItemsSmall(List<long> ids)
        {
            return ApiClient.GetSmallItems(ids);
        }

        /// <summary>
        /// Performs "get_item" one after another for a list of id's.
        /// </summary>
        /// <param name="ids">List of Id's</param>
        /// <returns></returns>
        public static async Task<List<Item>> GetItemsAsync(List<long> ids)
        {
            var items = new List<Item>();

            foreach (var id in ids)
            {
                var item = await ApiClient.GetItemAsync(id);
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Method to load all ItemCompact.
        /// </summary>
        /// <remarks>This is obsolete method as it is not loading all DataSource properties.</remarks>
        /// <returns>All items in LiveBIM on CompactItem Format</returns>
        public static async Task<List<ItemCompact>> GetItemsAsync()
        {
            return await ApiClient.GetAllCompactItemsAsync();
        }
           
        /// <summary>
        /// Load or sync specific CompactItem
        /// </summary>
        /// <remarks>This is obsolete method as it is not loading all DataSource properties.</remarks>
        /// <param name="id">Item Id</param>
        /// <returns>Specified item</returns>
        public static async Task<ItemCompact> GetItemCompactAsync(long id)
        {
            return await ApiClient.GetCompactItemAsync(id);
        }

        /// <summary>
        /// Loads a going compact items, however it doesnt retrieve a full properties.
        /// </summary>
        /// <remarks>This is obsolete method as it is not loading all DataSource properties.</remarks>
        /// <returns>List of compact item without properties.</returns>
        public static async Task<List<ItemCompact>> GetItemsWithoutPropertiesAsync()
        {
            return await ApiClient.GetCombinedCompactItemsAsync();
        }

        /// <summary>
        /// Method to synchronously load all ItemCompact.
        /// </summary>
        /// <remarks>This is obsolete method as it is not loading all DataSource properties.</remarks>
        public static List<ItemCompact> GetItems(ref Dictionary<string, string> log)
        {
            return ApiClient.GetCompactItems(ref log);
        }

        /// <summary>
        /// Returns only the ends of each replacement chain: an item that is itself replaced is
        /// dropped in favour of its replacements, so for 1 replaced by 2 and 2 replaced by 3 the
        /// result for 1 is [3]. There is no visited set, so a cycle in the replacement data
        /// recurses until the stack overflows.
        /// </summary>
        public static List<Item> GetReplacedByRecursively(long id, ref Dictionary<string, string> log)
        {
            var replacedByFinished = new List<Item>();
            // The id is passed as text because the replacement lookup takes a string id.
            var replacedBy = GetReplacedBy(id.ToString(), ref log);
            foreach (var item in replacedBy)
            {
                // Recursion reuses the same log dictionary, so entries from every level of the
                // chain accumulate in the caller's log.
                var replacedByreplacedBy = GetReplacedByRecursively(item.Id, ref log);
                // An empty result means this item is final and is kept; a non-empty one replaces
                // it.
                if (replacedByreplacedBy.Count > 0)
                {
                    replacedByFinished.AddRange(replacedByreplacedBy);
                    continue;
                }
                replacedByFinished.Add(item);
            }
            return replacedByFinished;
        }
        
        public static List<Item> GetReplacedBy(string id, ref Dictionary<string, string> log)
        {
            return ApiClient.GetItems(id, ref log);
        }

        /// <summary>
        /// Works on the caller's item through ref, so the caller's variable is the one refreshed;
        /// the overload below instead returns a newly fetched item by id.
        /// </summary>
        public static void GetRelations(ref Item item, ref Dictionary<string, string> log)
        {
            ApiClient.RefreshItemRelations(ref item, ref log);
        }

        public static Item GetRelations(long id, ref Dictionary<string, string> log)
        {
            return ApiClient.GetItem(id, ref log);
        }

        /// <summary>
        /// Comparison lowercases the input, so "PANEL" and "panel" both match; null makes every
        /// comparison false and returns false.
        /// </summary>
        private static bool IsPermitedItemType(string value)
        {
            return (value?.ToLower() == "frame_type" 
                || value?.ToLower() == "panel" 
                || value?.ToLower() == "panel_type" 
                || value?.ToLower() == "panel_finish");
        }

        /// <summary>
        /// Null or empty input returns a new empty list instead of throwing; ids whose lookup
        /// returns null are skipped, so the result can be shorter than the input and indexes need
        /// not line up.
        /// </summary>
        public static List<Item> GetItems(List<long> ids)
        {
            if (ids == null || ids.Count == 0)
            {
                return new List<Item>();
            }

            var items = new List<Item>();
            // Requests are made one at a time in input order, so duplicate ids are fetched and
            // added again.
            foreach(var id in ids)
            {
                var item = ApiClient.GetItemById(id);
                if (item != null)
                {
                    items.Add(item);
                }             
            }
            return items;
        }

#if false // RedisClient has no such reader, and nothing calls this wrapper
        public static List<Item> GetAllItemsRedis(string cacheVersion, ref Dictionary<string, string> log)
        {
            var results = RedisClient.GetAllProductItems(cacheVersion, ref log);
            return results;
        }
#endif

        public async static Task<List<Item>> GetAllItemsRedisAsync(string cacheVersion)
        {
            return await RedisClient.FetchItemsAsync(cacheVersion);
        }

        /// <summary>
        /// Loads a list of compact property groups
        /// </summary>
        /// <returns></returns>
        public static async Task<List<PropertyGroup>> GetPropertyGroupsAsync()
        {         
            return await ApiClient.GetPropertyGroupsAsync();
        }

        public static List<PropertyGroup> GetPropertyGroups()
        {
            return ApiClient.GetPropertyGroups();
        }

#if false // RedisClient has no such reader, and nothing calls this wrapper
        public static List<PropertyGroup> GetAllPropertyGroupsRedis(string cacheVersion, ref Dictionary<string, string> log)
        {
            var properties = RedisClient.GetAllPropertyGroups(cacheVersion, ref log);
            return properties;
        }
#endif

        public static async Task<List<Properties>> GetPropertiesAsync()
        {
            return await ApiClient.GetPropertyInfosAsync();
        }

        public static List<Properties> GetProperties()
        {
            return ApiClient.GetPropertyInfos();
        }

#if false // RedisClient has no such reader, and nothing calls this wrapper
        /// <summary>
        /// Returns Property objects from the cache, while GetProperties returns Properties from the
        /// API, so the two sources are not interchangeable.
        /// </summary>
        public static List<Property> GetAllPropertiesRedis(string cacheVersion, ref Dictionary<string, string> log)
        {
            var properties = RedisClient.GetAllProperties(cacheVersion, ref log);
            return properties;
        }
#endif

        /// <summary>
        /// An empty url leaves the choice of address to ApiClient.
        /// </summary>
        public static AxisFileData GetFilesFromOldAPI(string url = "")
        {
            return ApiClient.ParseFileData(url);
        }

        public static List<ProductNew> GetProductsFromOldAPI(string url = "")
        {
            return ApiClient.GetProducts(url);
        }

        public static async Task<AxisFileData> GetFilesFromOldAPIAsync()
        {
            return await ApiClient.GetFileDataAsync();
        }

        public static RedisUpdated GetRedisUpdatedTime()
        {
            return RedisClient.ReadLastUpdate();
        }

        /// <summary>
        /// Sets the store's last-update marker that GetRedisUpdatedTime reads back.
        /// </summary>
        public static void SetRedisUpdatedTime()
        {
            RedisClient.NotifyUpdated();
        }
    }
}

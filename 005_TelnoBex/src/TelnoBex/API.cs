using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using Newtonsoft.Json;
using RestSharp;

namespace TelnoBex
{
    /// <summary>
    /// Axis API
    /// </summary>
    public static class API
    {

        /// <summary>
        /// Get config list of some urls and filters
        /// </summary>
        /// <param name="token">system token</param>
        /// <param name="json">json string, NEW REFERENCE</param>
        /// <param name="url">url</param>
        /// <param name="useCache">use local cache file</param>
        /// <param name="cacheVersion">local cache version</param>
        ///<param name="log">log message, keys: time, message</param>
         ///<param name="config"> json string from external source</param>
        /// <returns>Config</returns>
        public static Config GetConfig(Token token, ref string json, string url, bool useCache,
            string cacheVersion,ref Dictionary<string, string>log, string config = null)
        {
            // Thin pass-through; the ref parameters let the service replace the caller's json
            // string and log dictionary, so callers must read them back after the call rather than
            // keep the old references.
            return ApiService.FetchConfig(token, ref json, url, useCache, cacheVersion, ref log, config);
        }
        /// <summary>
        /// Gets the acquired Token to be used in other functions.
        /// </summary>
        /// <returns>token</returns>
        public static Token GetToken()
        {
            // Returns a fresh Token on every call; nothing here caches or reuses one, so any
            // acquisition cost is paid per call.
            return new Token();
        }

        /// <summary>
        /// Gets a token from the token server with the given client key and secret.
        /// </summary>
        public static Token GetToken(string key, string secret, string url)
        {
            return ApiService.FetchToken(key, secret, url);
        }

        /// <summary>
        /// Check if redis api is healthy
        /// </summary>
        public static bool IsRedisConnected()
        {
            // Delegates the health check entirely; this wrapper adds no timeout or retry of its
            // own.
            return ApiService.IsRedisAvailable();
        }
        /// <summary>
        ///     Is PC connected to internet
        /// </summary>
        /// <returns> true if connected</returns>
        public static bool IsInternetConnected()
        {
            return ApiService.IsInternetConnected();
        }

        /// <summary>
        /// gets new token for authentication tests
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="secret">The secret.</param>
        /// <param name="url">The URL.</param>
        /// <param name="apiVersion">The version.</param>
        /// <param name="revitVersion">The revit version.</param>
        /// <returns>TokenTest.</returns>
        public static TokenTest GetTokenTest(string key, string secret, string url, string apiVersion, string revitVersion)
        {
            // Unlike GetToken, this takes explicit key, secret and URL so credentials can be
            // tested before they are stored.
            return ApiService.TestToken(key, secret, url, apiVersion, revitVersion);
        }

      

        /// <summary>
        /// json string, NEW REFERENCE
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="json">json string, NEW REFERENCE</param>
        /// <param name="url">The URL.</param>
        /// <param name="useCache">if set to <c>true</c> [use cache].</param>
        /// <param name="cacheVersion">The cache version.</param>
        /// <param name="log">log messages, keys: time, message</param>
        /// <param name="cacheusedsuccessfully">whether cache was succesfully read</param>
        /// <param name="foundpiadata">wheter pia items needed to be updated from online </param>
        /// <param name="product">The product.</param>
        /// <returns>List&lt;ProductNew&gt;.</returns>
        public static List<ProductNew> GetProducts(Token token, ref string json, string url, bool useCache,
            string cacheVersion, ref Dictionary<string, string>log, ref bool cacheusedsuccessfully, ref bool foundpiadata,  string product=null)
        {
            // Both ref flags are written by the service; callers should initialise them before the
            // call but read the outcome from them afterwards. A null product is passed through
            // unchanged.
            return ApiService.FetchProducts(token, ref json, url, useCache, cacheVersion, ref log, ref cacheusedsuccessfully, ref foundpiadata, product);
        }
        /// <summary>
        /// Same as GetProducts above, each product returned carrying the given config.
        /// </summary>
        public static List<ProductNew> GetProducts(Token token, ref string json, Config config, string url, bool useCache,
            string cacheVersion, ref Dictionary<string, string> log, ref bool cacheusedsuccessfully, ref bool foundpiadata, string product = null)
        {
            var products = GetProducts(token, ref json, url, useCache, cacheVersion, ref log, ref cacheusedsuccessfully, ref foundpiadata, product);
            products?.ForEach(p => p.Config = config);
            return products;
        }
        /// <summary>
        /// Gets the PIA items from cache.
        /// </summary>
        /// <param name="cacheString">The cache string.</param>
        /// <param name="log">The log.</param>
        /// <returns>List&lt;ItemCompact&gt;.</returns>
        public static List<ItemCompact> GetPIAItemsFromCache(string cacheString, ref Dictionary<string, string> log)
        {
            // Reads only from the given cache string; the log dictionary is passed by ref so the
            // service may replace it.
            return ApiService.GetPIAItemsFromCache(cacheString, ref log);
        }
       /// <summary>
       /// No parameters: the service decides what content to download and from where.
       /// </summary>
       public static string GetContent()
        {
            return ApiService.DownloadContent();
        }
        /// <summary>
        /// Get Image as base64 string
        /// </summary>
        /// <param name="name"></param>
        /// <returns>BASE64 string</returns>
        public static string GetImageBase64String(string name)
        {
            // The name is used as a cache key; the result is the base64 text of the image, not
            // decoded bytes.
            return ApiService.GetCachedString(name);
        }
        /// <summary>
        /// Save json string from API that is get by Refresh button
        /// </summary>
        /// <param name="path"></param>
        /// <returns>True or False</returns>
        public static bool SaveJson(string path)
        {
            // Overload taking only a path: the service supplies the content, unlike
            // SaveJson(BindingList, string) below.
            return ApiService.DownloadToFile(path);

        }
        /// <summary>
        /// Save XML file by path. File extension is also added to file name (*.axis)
        /// </summary>
        /// <param name="localProducts">List of products that User has. User is able to customize Version with grid.</param>
        /// <param name="path">Directory and filename</param>
        /// <returns>True or False</returns>
        public static bool SaveXML(BindingList<ProductNew> localProducts, string path)
        {
            // The returned bool reports success; failures are not raised to the caller through
            // this wrapper.
            return ApiService.SaveProductsXml(localProducts, path);
        }


        /// <summary>
        /// Save json
        /// </summary>
        /// <param name="localProducts"></param>
        /// <param name="path"></param>
        /// <returns>True or False</returns>
        public static bool SaveJson(BindingList<ProductNew> localProducts, string path)
        {
            // Same product list as SaveXML but written as JSON; the two formats are saved by
            // separate service calls.
            return ApiService.SaveProductsJson(localProducts, path);
        }

        /// <summary>
        /// Save config json
        /// </summary>
        /// <param name="config"></param>
        /// <param name="path"></param>
        /// <returns>True or False</returns>
        public static bool SaveConfigJson(Config config, string path)
        {
            return ApiService.SaveConfigJson(config, path);
        }

        /// <summary>
        /// Save json string to file
        /// </summary>
        /// <param name="json"></param>
        /// <param name="path"></param>
        /// <returns>True or False</returns>
        public static bool SaveJsonFile(string json, string path)
        {
            // Writes the given text as is; the json string is not validated here.
            return ApiService.WriteTextFile(json, path);
        }

        /// <summary>
        /// Save config files
        /// </summary>
        /// <param name="config"></param>
        /// <param name="path"></param>
        /// <returns>True or False</returns>
        public static bool SaveConfigXML(Config config, string path)
        {
            return ApiService.SaveConfigXml(config, path);
        }
        /// <summary>
        /// Loads products from selected local path.
        /// </summary>
        /// <param name="lpath">The local path.</param>
        /// <param name="rootDir">The root dir.</param>
        /// <returns>Products.</returns>
        public static BindingList<ProductNew> LoadXML(string lpath, string rootDir)
        {
            // rootDir is passed alongside the file path, so relative references in the file can be
            // resolved against it.
            return ApiService.LoadProductsXml(lpath, rootDir);
        }
        /// <summary>
        /// Loads products from selected source.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="lpath">The local path.</param>
        /// <param name="rootDir">The root dir.</param>
        /// <returns>Products.</returns>
        public static BindingList<ProductNew> LoadJson(Config config, string lpath, string rootDir)
        {
            // This overload takes a Config so its filters can be applied while loading; the
            // overload without a config loads unfiltered.
            return ApiService.LoadProductsWithConfig(config, lpath, rootDir);
        }
        /// <summary>
        /// Loads products from selected source.
        /// </summary>
        /// <param name="lpath">The local path.</param>
        /// <remarks>Config is not loaded (no filters)</remarks>
        /// <returns>Prodcuts.</returns>
        public static BindingList<ProductNew> LoadJson(string lpath)
        {
            // No config and no root directory are passed, so no filters are applied.
            return ApiService.LoadProducts(lpath);
        }

        /// <summary>
        /// Load config file from XML path
        /// </summary>
        /// <param name="path"></param>
        /// <returns>Config</returns>
        public static Config LoadConfigXML(string path)
        {
            return ApiService.LoadConfigXml(path);
        }

        /// <summary>
        /// Load config from Json path
        /// </summary>
        /// <param name="config"></param>
        /// <param name="path"></param>
        public static bool LoadConfigJSON(out Config config, string path) 
        {
            // Try-pattern: the bool reports success and config is always assigned through out,
            // even on failure.
            return ApiService.TryLoadConfigJson(out config, path);
        }
        /// <summary>
        /// Send support request email.
        /// </summary>
        /// <param name="sr">The sr.</param>
        /// <returns>HttpStatusCode.</returns>
        public static HttpStatusCode PostSupportRequest(SupportRequest sr)
        {
            // Returns the HTTP status rather than throwing, so callers must check it for failure.
            return ApiService.SendSupportRequest(sr);
        }
    }
}

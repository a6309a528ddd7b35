/*
 * Fetches product lists and configuration from a Redis cache through StackExchange.Redis or,
 * failing that, from REST endpoints through RestSharp, and saves or loads them as JSON or XML
 * files. One lazily created ConnectionMultiplexer is shared by every cache read. The product,
 * config and item readers build a key, clear the caller's log dictionary, fill it with diagnostics
 * and return null on a miss. The live fetchers put their client into a static field before the
 * request, so GetConfig relies on GetConfigInternal having set _restClientConfig first. Every HTTP
 * call blocks on RestSharp's async methods, and IsRedisConnected probes the cache host on its own
 * short-timeout connection.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.Http;
using System.Xml;
using System.IO;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using AzureBlobRestAPI.DataTypes.Classes;
using System.Diagnostics.CodeAnalysis;
using StackExchange.Redis;
using System.Web;
using RestSharp.Authenticators;
using TelnoBex.PIAAPI.Classes.DataSource;
namespace TelnoBex.Classes
{
    /// <summary>
    /// Holds only static members, so the clients, the cache connection and the connection string
    /// are shared by the whole process.
    /// </summary>
    internal class Internal
    {
        #region SETTINGS
        //ConnectToRedis
        internal static string _cacheConnection = "syncTimeout=60000,cache-server.example:6380,password=<REDIS_PASSWORD>,ssl=True,abortConnect=False,sslprotocols=tls12";
        /// <summary>
        /// Built on the first read of Connection or _lazyConnection.Value and reused afterwards.
        /// Lazy&lt;T&gt; with a factory is thread-safe by default, so concurrent first calls get a
        /// single multiplexer. If the factory throws, Lazy caches that exception and every later
        /// access rethrows it.
        /// </summary>
        private static Lazy<ConnectionMultiplexer> _lazyConnection = new Lazy<ConnectionMultiplexer>(() =>
        {
            return ConnectionMultiplexer.Connect(ConfigurationOptions.Parse(_cacheConnection));
        });
        public static ConnectionMultiplexer Connection => _lazyConnection.Value;
        /// <summary>
        /// Probed on port 6380 by IsRedisConnected; it has to name the same server as
        /// _cacheConnection for the probe to say anything about the cache.
        /// </summary>
        internal static string _redisConnectionCheckURL = "cache-server.example";
        // Internal Clients
        internal static RestClient _restClient = new RestClient("https://api-server.example/api/cad/revit/old");
        internal const string _c_url = "https://api-server.example/api/cad/revit/old";
        /// <summary>
        /// Replaced on every uncached GetProductsInternal call, so it always holds the endpoint of
        /// the most recent live fetch.
        /// </summary>
        internal static RestClient _productsClient;
        /// <summary>
        /// Assigned by GetConfigInternal and read by GetConfig; calling GetConfig before any
        /// assignment leaves it null.
        /// </summary>
        internal static RestClient _restClientConfig;
        #endregion
        /// <summary>
        /// Returns the cached list when useCache is set and the cache yields a non-null list; on
        /// that path json is left untouched. Otherwise it GETs product, or url when product is null
        /// or empty, with "TokenType AccessToken" as the Authorization header. It stores the raw
        /// body in json and parses it. A request that does not complete returns an empty list
        /// rather than throwing.
        /// </summary>
        internal static List<ProductNew> GetProductsInternal(Token token, ref string json, Config Config, string url, bool useCache, string cacheVersion, ref Dictionary<string, string> log, ref bool cacheUsedSuccessfully, ref bool foundpiadata, string product = null)
        {
            // Reset before any cache work, so a miss or a failure reports false. foundpiadata gets
            // no reset: it keeps the caller's value unless a cached product carries PIADATA.
            cacheUsedSuccessfully = false;
            if (useCache)
            {
                try
                {
                    // The cache reader clears log first, so entries the caller added before this
                    // call are discarded.
                    List<ProductNew> products = GetProductsFromCacheInternal(cacheVersion, ref log);
                    if (products != null)
                    {
                        // One product with non-null PIADATA flags the whole list. A product with
                        // null Properties makes this check throw, which lands in the catch below
                        // and falls through to the live endpoint.
                        if (products.Where(x => x.Properties.PIADATA != null).FirstOrDefault() != null)
                        {
                            foundpiadata = true;
                        }
                        log.Add("Redis Cache Read Products", "Success");
                        cacheUsedSuccessfully = true;
                        return products;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the cache path is only logged; the method then falls
                    // through to the live request instead of failing.
                    log.Add("Redis Cache Read Exception", ex.Message);
                }
            }
            // Reached whenever the cache gave nothing, including when useCache is false. In that
            // case log was not cleared, so the caller's dictionary must not already hold this key,
            // or Add throws. When url is used, product is null and the message ends after the
            // colon.
            log.Add("Redis Cache Read False", "Reading Live API Endpoint: " + product);
            if (!string.IsNullOrEmpty(product))
            {
                _productsClient = new RestClient(product);
            }
            else
            {
                _productsClient = new RestClient(url);
            }
            List<ProductNew> res = new List<ProductNew>();
            try
            {
                //STOPWATCH
                Stopwatch stopWatch = Stopwatch.StartNew();
                
                RestRequest request = new RestRequest();
                // The null-conditionals keep a null token from throwing; the header then becomes a
                // single space.
                request.AddHeader("Authorization", token?.TokenType + " " + token?.AccessToken);
                request.Method = Method.Get;
                var response = _productsClient.ExecuteAsync(request);
                // Blocks the calling thread until the request finishes, so response.Result below
                // reads an already completed task.
                response.ConfigureAwait(false).GetAwaiter().GetResult();
                // Error, TimedOut and Aborted statuses skip parsing entirely, so res stays an
                // empty list and the caller gets no exception.
                if (response.Result.ResponseStatus == ResponseStatus.Completed)
                {
                    try
                    {
                        // An empty body is reported as 404 whatever the server actually sent. For
                        // example, a 204 with no content becomes HttpException 404 carrying the
                        // full request URI.
                        if (string.IsNullOrEmpty(response.Result.Content))
                        {
                            throw new HttpException((int)HttpStatusCode.NotFound, string.Format("HTTP ERROR 404: '{0}' Not Found", _productsClient.BuildUri(request)));
                        }
                        // Catches a 404 that does carry a body. Other non-success statuses with a
                        // body go on to parsing.
                        if (response.Result.StatusCode == HttpStatusCode.NotFound)
                        {
                            throw new HttpException((int)HttpStatusCode.NotFound, string.Format("HTTP ERROR 404: '{0}' Not Found", _productsClient.BuildUri(request)));
                        }
                        // json is a ref parameter and is written before parsing, so the caller
                        // already has the raw body even if FromJson then throws.
                        json = response.Result.Content;
                        res = ProductNew.FromJson(response.Result.Content);

                    }
                    catch
                    {
                        throw;
                    }
                }
                stopWatch.Stop();
                long elapsedMs = stopWatch.ElapsedMilliseconds;
                // The timing only goes to the console and is skipped when an exception propagates.
                Console.WriteLine("RestSharp(ms): " + elapsedMs);
            }
            catch
            {
                throw;
            }
            return res;
        }
        /// <summary>
        /// Same order as GetProductsInternal: cache first, then the live endpoint, with config taking
        /// priority over url. Cache errors are swallowed without a log entry.
        /// </summary>
        internal static Config GetConfigInternal(Token token, ref string json, string url, bool useCache, string cacheVersion, ref Dictionary<string, string> log, string config = null)
        {
            Config res = null;
            if (useCache)
            {
                try
                {
                    // Any cache failure ends up as a null result here, so the method falls back to
                    // the live endpoint. The cache reader still clears and fills log.
                    res = GetConfigFromCacheInternal(cacheVersion, ref log);
                    if (res != null)
                    {
                        return res;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            // The chosen endpoint goes into the static _restClientConfig, which GetConfig reads,
            // so this assignment must come before that call.
            if (!string.IsNullOrEmpty(config))
            {
                _restClientConfig = new RestClient(new RestClientOptions(config) { Encoding = System.Text.Encoding.UTF8 });
            }
            else
            {
                _restClientConfig = new RestClient(new RestClientOptions(url) { Encoding = System.Text.Encoding.UTF8 });
            }
            try
            {
                // Unlike GetProductsInternal, no log entry marks the switch to the live endpoint,
                // and a request that does not complete yields null rather than an empty result.
                return GetConfig(token, ref json);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Reads the string under "R" + cacheVersion + "_Config" and parses it with
        /// Config.FromJson; for example, cacheVersion "5" gives key R5_Config and a null
        /// cacheVersion gives R_Config. It returns null on a miss, on unparseable JSON or on any
        /// cache error. log is cleared first and then holds either the diagnostics or one
        /// GUID-keyed error message.
        /// </summary>
        internal static Config GetConfigFromCacheInternal(string cacheVersion, ref Dictionary<string, string> log)
        {
            string name = string.Empty;
            log.Clear();
            try
            {
                var cacheConnection = _lazyConnection.Value;
                IDatabase cache = cacheConnection.GetDatabase();

                name = "R" + cacheVersion + "_Config";
                RedisValue cachedJson = cache.StringGet(name);
                // Logs the first comma-separated element of the shared multiplexer's configuration
                // string, to show which server was queried.
                log.Add($"Config", _lazyConnection.Value?.Configuration?.Split(',')?.FirstOrDefault());
                log.Add("Cache Name", name);
                // KeyIdleTime is a second round trip. It returns null for a missing key, which
                // ?.ToString() turns into a null log value.
                log.Add("Cache Idle Time", cache.KeyIdleTime(name)?.ToString());
                log.Add("Cache Has Value", cachedJson.HasValue.ToString());
                log.Add("Debug", "false");
                // A value that is present but not valid config JSON is treated as a miss, and no
                // log entry records the parse failure.
                if (cachedJson.HasValue)
                {
                    try
                    {
                        return Config.FromJson(cachedJson.ToString());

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
                // A fresh GUID key keeps this Add from colliding with the fixed keys already
                // written before the failure.
                log.Add(Guid.NewGuid().ToString(), ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Looks up name exactly as given, without the version prefix the other readers build, and
        /// returns the stored string. It returns an empty string both on a miss and on any cache
        /// error, so callers cannot tell the two apart.
        /// </summary>
        internal static string GetImageBase64StringInternal(string name)
        {
            try
            {
                IDatabase cache = _lazyConnection.Value.GetDatabase();
                RedisValue cachedImage = cache.StringGet(name);
                if (cachedImage.HasValue)
                {
                    return cachedImage.ToString();
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Same pattern as the config reader, with key "R" + cacheVersion + "_Products" and
        /// ProductNew.FromJson. GetProductsInternal treats a null result as a miss and goes to the
        /// live endpoint.
        /// </summary>
        internal static List<ProductNew> GetProductsFromCacheInternal(string cacheVersion, ref Dictionary<string, string> log)
        {
            log.Clear();
            try
            {

                var cacheConnection = _lazyConnection.Value;
                IDatabase cache = cacheConnection.GetDatabase();

                string cacheString = "R" + cacheVersion + "_Products";
                RedisValue cachedJson = cache.StringGet(cacheString);
                log.Add($"Products", _lazyConnection.Value?.Configuration?.Split(',')?.FirstOrDefault());
                log.Add("Cache Name", cacheString);
                log.Add("Cache Idle Time", cache.KeyIdleTime(cacheString)?.ToString());
                log.Add("Cache Has Value", cachedJson.HasValue.ToString());
                log.Add("Debug", "false");
                if (cachedJson.HasValue)
                {
                    try
                    {
                        return ProductNew.FromJson(cachedJson.ToString());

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
        /// The key prefix is a fixed literal rather than one built from a version argument, so the
        /// same cacheString always maps to the same key whatever version the other readers use.
        /// </summary>
        internal static List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact> GetPIAItemsFromCacheInternal(string cacheString, ref Dictionary<string, string> log)
        {
            string name = string.Empty;
            log.Clear();
            try
            {
                var cacheConnection = _lazyConnection.Value;
                IDatabase cache = cacheConnection.GetDatabase();
                name = "R2023_" + cacheString;
                RedisValue cachedJson = cache.StringGet(name);
                // This log key joins a new GUID with cacheString, so it differs on every call. The
                // fixed keys that follow cannot collide only because log was just cleared.
                log.Add($"{Guid.NewGuid()} - {cacheString}", _lazyConnection.Value?.Configuration?.Split(',')?.FirstOrDefault());
                log.Add("Cache Name", name);
                log.Add("Cache Idle Time", cache.KeyIdleTime(name)?.ToString());
                log.Add("Cache Has Value", cachedJson.HasValue.ToString());
                log.Add("Debug", "false");
                if (cachedJson.HasValue)
                {
                    try
                    {
                        return TelnoBex.PIAAPI.Classes.DataSource.ItemCompact.ItemsFromJson(cachedJson.ToString());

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
        /// Sends a GET through _restClientConfig, sets json to the raw body and returns the parsed
        /// Config. Any non-200 status or an empty body raises HttpException with the status code. A
        /// request that does not complete returns null and leaves json unchanged.
        /// </summary>
        internal static Config GetConfig(Token token, ref string json)
        {
            try
            {
                Config config = null;
                //indicate you want to receive Json
                var request = new RestRequest();
                request.Method = Method.Get;
                request.RequestFormat = DataFormat.Json;
                request.AddHeader("Authorization", token?.TokenType + " " + token?.AccessToken);
                _restClientConfig.Execute<Config>(request);
                var response = _restClientConfig.ExecuteAsync(request);
                response.ConfigureAwait(false).GetAwaiter().GetResult();
                if (response.Result.ResponseStatus == ResponseStatus.Completed)
                {
                    if (string.IsNullOrEmpty(response.Result.Content) || response.Result.StatusCode != HttpStatusCode.OK)
                    {
                        // For example, a 500 response produces the message HttpException 500:
                        // 'URI' InternalServerError, where URI is the full request address.
                        throw new HttpException((int)response.Result.StatusCode, string.Format("{0} {1}: '{2}' {3}", "HttpException", (int)response.Result.StatusCode, _restClientConfig.BuildUri(request), response.Result.StatusCode.ToString()));
                    }
                    if (response.Result.StatusCode == HttpStatusCode.NotFound)
                    {
                        throw new HttpException((int)response.Result.StatusCode, string.Format("{0} {1}: '{2}' {3}", "HttpException", (int)response.Result.StatusCode, _restClientConfig.BuildUri(request), response.Result.StatusCode.ToString()));
                    }
                    json = response.Result.Content;
                    config = Config.FromJson(response.Result.Content);
                }
                return config;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the body of a bare GET to _restClient's base address without checking
        /// ResponseStatus or the HTTP status.
        /// </summary>
        internal static string GetContent()
        {
            var request = new RestRequest();
            request.Method = Method.Get;
            var response = _restClient.ExecuteAsync(request);
            response.ConfigureAwait(false).GetAwaiter().GetResult();
            return response.Result.Content;
        }
        /// <summary>
        /// Downloads the same resource as GetContent and writes it to path, replacing any existing
        /// file. It returns true only when the request succeeded and the write went through.
        /// Failures while creating the directory or deleting the old file are ignored.
        /// </summary>
        internal static bool SaveJson(string path)
        {
            var request = new RestRequest();
            request.Method = Method.Get;
            var response = _restClient.ExecuteAsync(request);
            response.ConfigureAwait(false).GetAwaiter().GetResult();
            // This runs before the status check, so the directory is created even when the
            // download fails. For a bare file name, GetDirectoryName gives an empty string,
            // CreateDirectory throws, and the empty catch lets the write go ahead in the current
            // directory.
            string directoryName = Path.GetDirectoryName(path);
            if (!Directory.Exists(directoryName))
            {
                try
                {
                    Directory.CreateDirectory(directoryName);
                }
                catch (Exception e)
                {

                }
            }
            // IsSuccessful also requires a 2xx status, so a completed 404 is rejected here before
            // the old file is touched.
            if (response.Result.ResponseStatus != ResponseStatus.Completed || !response.Result.IsSuccessful)
            {
                return false;
            }
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception e)
                {

                }
            }
            // If the old file could not be deleted it still exists, so nothing is written and the
            // method returns false.
            if (!File.Exists(path))
            {
                try
                {
                    File.WriteAllText(path, response.Result.Content);
                    return true;
                }
                catch (Exception e)
                {
                }
            }
            return false;
        }
        internal static bool SaveXML(BindingList<ProductNew> localProducts, string path)
        {
            try
            {
                // Here a bare file name makes CreateDirectory throw, and the catch returns false
                // without writing anything.
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }
                XmlSerializer serializer = new XmlSerializer(typeof(BindingList<ProductNew>));

                // FileMode.Create truncates any existing file before serialization starts. The
                // parameterless UTF8Encoding writes no byte-order mark.
                TextWriter textWriter = new StreamWriter(new FileStream(path, FileMode.Create), new UTF8Encoding());
                serializer.Serialize(textWriter, localProducts);
                textWriter.Close();
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        internal static bool SaveJson(BindingList<ProductNew> localProducts, string path)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }
                // SerializeProductNew.ToJson takes a List, so the BindingList is copied first.
                var json = SerializeProductNew.ToJson(localProducts.ToList());
                // File.WriteAllText with Encoding.UTF8 starts the file with a byte-order mark,
                // unlike the XML writers.
                File.WriteAllText(path, json, System.Text.Encoding.UTF8);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        internal static bool SaveConfigJson(Config config, string path)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }
                // Same directory handling and BOM-prefixed UTF-8 output as the product JSON
                // writer, but serialized through SerializeConfig.ToJson.
                var json = SerializeConfig.ToJson(config);
                File.WriteAllText(path, json, System.Text.Encoding.UTF8);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        internal static bool SaveJsonFile(string json, string path)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }
                // Writes json exactly as given; any I/O or path error becomes false.
                File.WriteAllText(path, json, System.Text.Encoding.UTF8);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        internal static bool SaveConfigXML(Config config, string path)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }
                // XML counterpart of SaveConfigJson, with the same truncation and BOM-less
                // encoding as SaveXML.
                XmlSerializer serializer = new XmlSerializer(typeof(Config));

                TextWriter textWriter = new StreamWriter(new FileStream(path, FileMode.Create), new UTF8Encoding());
                serializer.Serialize(textWriter, config);
                textWriter.Close();
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns only the products whose family file exists on disk. An empty lpath or a missing
        /// file gives an empty list, while malformed XML throws.
        /// </summary>
        internal static BindingList<ProductNew> LoadXML(Config config, string lpath, string rootDir, string rfaPath)
        {
            var storedProducts = new BindingList<ProductNew>();
            BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
            if (String.IsNullOrEmpty(lpath))
            {
                return localProducts;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(BindingList<ProductNew>));
            lpath = Path.GetFullPath(lpath);
            if (Directory.Exists(Path.GetDirectoryName(lpath)) && File.Exists(lpath))
            {
                using (StreamReader reader = new StreamReader(lpath))
                {
                    try
                    {
                        // DtdProcessing.Ignore with a null XmlResolver means no DTD or external
                        // entity is fetched while reading.
                        localProducts = (BindingList<ProductNew>)serializer.Deserialize(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
            }
            foreach (ProductNew product in localProducts)
            {
                // rootDir is joined by plain concatenation, so it needs a trailing backslash. For
                // example, rootDir C:\Lib\ with ProductSystem Pipe and Filename Valve checks
                // C:\Lib\Families\Pipe\Valve.rfa. A product with null Files throws here.
                var rfalocal = $@"{rootDir}Families\{product.ProductSystem}\{product.Files.Filename}.rfa";
                if (File.Exists(rfalocal))
                {
                    storedProducts.Add(product);
                }
            }
            return storedProducts;
        }
        internal static BindingList<ProductNew> LoadJson(Config config, string lpath, string rootDir)
        {
            var storedProducts = new BindingList<ProductNew>();
            BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
            if (String.IsNullOrEmpty(lpath))
            {
                return localProducts;
            }
            lpath = Path.GetFullPath(lpath);
            if (Directory.Exists(Path.GetDirectoryName(lpath)) && File.Exists(lpath))
            {
                string jsonString = File.ReadAllText(lpath);
                // If ProductNew.FromJson returns null, the BindingList constructor throws
                // ArgumentNullException.
                localProducts = new BindingList<ProductNew>(ProductNew.FromJson(jsonString));
            }
            foreach (ProductNew product in localProducts)
            {
                // Every parsed product gets config, including those the file check then drops.
                product.Config = config;
                // The null-conditionals mean a product without Files yields a path ending in
                // \.rfa, which normally does not exist, so the product is dropped instead of
                // throwing as in LoadXML.
                var rfalocal = $@"{rootDir}Families\{product.ProductSystem}\{product?.Files?.Filename}.rfa";
                if (File.Exists(rfalocal))
                {
                    storedProducts.Add(product);
                }
            }
            return storedProducts;
        }
        /// <summary>
        /// Unfiltered variant: returns every parsed product with no file check and no Config
        /// assignment.
        /// </summary>
        internal static BindingList<ProductNew> LoadJson(string lpath)
        {
            BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
            if (String.IsNullOrEmpty(lpath))
            {
                return localProducts;
            }
            lpath = Path.GetFullPath(lpath);
            if (Directory.Exists(Path.GetDirectoryName(lpath)) && File.Exists(lpath))
            {
                string jsonString = File.ReadAllText(lpath);
                localProducts = new BindingList<ProductNew>(ProductNew.FromJson(jsonString));
            }
            return localProducts;
        }
        /// <summary>
        /// Returns a new default Config for an empty path or a missing file, so callers cannot tell
        /// those cases from a file holding defaults. Malformed XML throws.
        /// </summary>
        internal static Config LoadConfigXML(string path)
        {
            var config = new Config();
            if (String.IsNullOrEmpty(path))
            {
                return config;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(Config));
            path = Path.GetFullPath(path);
            if (Directory.Exists(Path.GetDirectoryName(path)) && File.Exists(path))
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    try
                    {
                        config = (Config)serializer.Deserialize(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
            }
            return config;
        }
        /// <summary>
        /// The return value only reports whether the file existed. It returns true with a default
        /// Config when the JSON is invalid or parses to null, and false with config null when path
        /// is empty or the file is missing. Read errors from ReadAllText are not caught.
        /// </summary>
        internal static bool LoadConfigJSON(out Config config, string path)
        {
            config = null;
            if (String.IsNullOrEmpty(path))
            {
                return false;
            }
            path = Path.GetFullPath(path);
            if (Directory.Exists(Path.GetDirectoryName(path)) && File.Exists(path))
            {
                string jsonString = File.ReadAllText(path);

                try
                {
                    config = Config.FromJson(jsonString);
                    if (config == null)
                    {
                        config = new Config();
                    }
                }
                catch
                {
                    config = new Config();
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Posts the request fields as multipart form data to a fixed endpoint, attaching the file
        /// at sr.Attatchment when it is set, and returns only the HTTP status. Null fields are sent
        /// as empty strings, and the response body is not inspected.
        /// </summary>
        internal static System.Net.HttpStatusCode PostSupportRequest(SupportRequest sr)
        {
            var client = new RestClient(new RestClientOptions("https://api-server.example/api/cad/revit/support") { Encoding = System.Text.Encoding.UTF8 });
            //indicate you want to receive Json
            var request = new RestRequest();
            request.Method = Method.Post;
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("name", sr.Name ?? string.Empty, true);
            request.AddParameter("email", sr.Email ?? string.Empty, true);
            request.AddParameter("subject", sr.Subject ?? string.Empty, true);
            request.AddParameter("description", sr.Description ?? string.Empty, true);
            request.AddHeader("Content-Type", "multipart/form-data");
            if (!string.IsNullOrEmpty(sr.Attatchment)) { request.AddFile("file", sr.Attatchment); }
            var response = client.ExecuteAsync<SupportRequest>(request);
            response.ConfigureAwait(false).GetAwaiter().GetResult();
            return response.Result.StatusCode;
        }
        /// <summary>
        /// Builds an HTTP Basic credential from key and secret; for example, key k and secret s
        /// give the header "Basic azpz". The request also sends the two version headers and returns
        /// the deserialized body, which is null when it could not be deserialized.
        /// </summary>
        internal static TokenTest GetTokenTest(string key, string secret, string url, string apiVersion, string revitVersion)
        {
            var authInfo = key + ":" + secret;
            // Encoding.ASCII replaces any non-ASCII character with '?', so such credentials are
            // altered before encoding.
            authInfo = Convert.ToBase64String(Encoding.ASCII.GetBytes(authInfo));
            authInfo = "Basic " + authInfo;
            var client = new RestClient(new RestClientOptions(url) { Encoding = System.Text.Encoding.UTF8 });
            //indicate you want to receive Json
            var request = new RestRequest();
            request.Method = Method.Post;
            request.RequestFormat = DataFormat.Json;
            request.AddHeader("Authorization", authInfo ?? string.Empty);
            request.AddHeader("Api-Version", apiVersion ?? string.Empty);
            request.AddHeader("Revit-Version", revitVersion ?? string.Empty);
            var response = client.ExecuteAsync<TokenTest>(request);
            response.ConfigureAwait(false).GetAwaiter().GetResult();
            return response.Result.Data;
        }
        /// <summary>
        /// Runs two independent checks: a one-second TCP probe, then a fresh multiplexer built from
        /// _cacheConnection. The multiplexer is disposed on return, and the shared _lazyConnection
        /// is neither used nor warmed. Any exception in either step gives false.
        /// </summary>
        internal static bool IsRedisConnected()
        {
            //Check connectivity to Redis
            try
            {
                CheckPortConnectivity(_redisConnectionCheckURL, 6380);
            }
            catch (Exception e)
            {
                return false;
            }
            //Check if we can connect with Redis
            try
            {
                // Parse returns a new options object, so these shorter timeouts apply only to this
                // probe and not to the shared connection.
                var configurationOptionsUsedInTheRedisCache = ConfigurationOptions.Parse(_cacheConnection);
                configurationOptionsUsedInTheRedisCache.KeepAlive = 180;
                configurationOptionsUsedInTheRedisCache.ConnectRetry = 3;
                configurationOptionsUsedInTheRedisCache.ConnectTimeout = 1000;
                configurationOptionsUsedInTheRedisCache.SyncTimeout = 1000;
                // With AbortOnConnectFail false, Connect returns even when the server is
                // unreachable, so the answer comes from IsConnected rather than from an exception.
                configurationOptionsUsedInTheRedisCache.AbortOnConnectFail = false;
                using (var redisConnection = ConnectionMultiplexer.Connect(configurationOptionsUsedInTheRedisCache))
                {
                    var redisDatabase = redisConnection.GetDatabase();
                    string dummyKey = "dummyKey";
                    // IsConnected reports whether the server that would handle this key has a live
                    // connection; the key does not need to exist.
                    return redisDatabase.IsConnected(dummyKey);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //Timeout after 1 second
        private static void CheckPortConnectivity(string host, int port)
        {
            // Waits at most 1000 ms for the connection. A timeout throws, and EndConnect rethrows
            // a refused or failed connection, so returning normally means the port accepted the
            // connection.
            int timeoutMS = 1000;
            using (var tcpClient = new TcpClient())
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var result = tcpClient.BeginConnect(host, port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeoutMS)))
                {
                    throw new Exception("Failed to connect.");
                }
                tcpClient.EndConnect(result);
            }
        }
    }
}

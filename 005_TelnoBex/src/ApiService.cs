/*
 * Fetches product lists, client config, tokens and downloads from a web API and a Redis cache, and
 * keeps JSON and XML copies on disk for offline use. When asked to, FetchProducts and FetchConfig
 * first try the cache through Get_RedisProducts and Get_RedisConfig. If that yields nothing, they
 * fall back to HTTP GET requests whose Authorization header is built from a Token, such as one
 * returned by FetchToken. Successful API bodies are also copied out through ref strings, and the
 * Save and Load methods write and read such data as files. The static RestClient fields are shared
 * state, and FetchConfig sets ConfigClient before FetchConfigWithToken reads it. IsRedisAvailable
 * probes the server with a short-lived connection, while GetCachedString uses one lazily created
 * connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using TelnoBex;
using TelnoBex.Classes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using StackExchange.Redis;
using Environment = System.Environment;
using File = System.IO.File;

internal sealed partial class ApiService
{
    /// <summary>
    /// The one shared multiplexer used by GetRedisConnection and GetCachedString. It connects only
    /// on the first read of Value. Under Lazy's default thread-safe mode, an exception thrown by
    /// Connect is cached, so every later read rethrows it rather than retrying.
    /// </summary>
    private static readonly Lazy<ConnectionMultiplexer> LazyConnection;

    // General
    internal static RestClient ProductClient;
    /// <summary>
    /// Replaced on every FetchConfig call and read by FetchConfigWithToken. Calling
    /// FetchConfigWithToken directly uses whichever client was set last, or fails if FetchConfig
    /// has never run.
    /// </summary>
    internal static RestClient ConfigClient;
    internal static string RedisConnectionString = PelteDex.Properties.Settings.Default.RedisConnectionString;
    /// <summary>
    /// Keeps the text before the first ':' or ','. For example, "A:6380,ssl=true" gives "A", the
    /// host that CheckRedisSocket dials.
    /// </summary>
    internal static string RedisHost = RedisConnectionString.Split(':', ',')[0];
    /// <summary>
    /// Resolved by the Uri rules for relative paths. If the base path ends in '/', "downloads" is
    /// appended; otherwise it replaces the last path segment.
    /// </summary>
    internal static RestClient DownloadClient = new RestClient(new Uri(new Uri(PelteDex.Properties.Settings.Default.apiBaseURL), "downloads"));

    /// <summary>
    /// Static field initializers run first in declaration order, so the settings-derived fields are
    /// ready here. Only the factory is stored; no connection is opened.
    /// </summary>
    static ApiService()
    {
       // The lazy initialization of Redis connection
       LazyConnection = new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(ConfigurationOptions.Parse(RedisConnectionString)));
    }
   
    //Get Products Online - Or Offline
    #region Get Product
    
    /// <summary>
    /// Loads Product List From NetApi
    /// </summary>
    /// <param name="p_Token"></param>
    /// <param name="p_CachedProduct"></param>
    /// <param name="p_ProductsClient"></param>
    /// <param name="_useProxy"></param>
    /// <param name="p_Proxy"></param>
    /// <returns></returns>
    internal static List<ProductNew> FetchProducts(Token p_Token, ref string p_CachedProduct, string p_ProductsClient, bool _useProxy, string p_Proxy, ref Dictionary<string,string> p_Response, ref bool p_proxyUsed, ref bool _updatedFamilies, string console)
    {

       #region Redis Cache Manager

       // Reset first, so the flag is true only when the cache path below actually returns
       // products.
       p_proxyUsed = false;
       if(_useProxy)
       {
          try
          {
             // A null result, or any exception, falls through to the HTTP request below.
             List<ProductNew> _products = Get_RedisProducts(p_Proxy,ref p_Response);
             
             if(_products!=null)
             {
                // _updatedFamilies is only ever set to true, never cleared. A product whose
                // Properties is null throws here, which the catch turns into the HTTP fallback.
                if(_products.FirstOrDefault(x => x.Properties.PIADATA != null)!=null)
                {
                   _updatedFamilies = true;
                }
                
                // Dictionary.Add throws if "products" is already present. Inside this try, that
                // lands in the catch, which records the message and falls back to the API.
                p_Response.Add("products", "Proxy");
                p_proxyUsed = true;
                return _products;

             }
          }
          catch(Exception proxyException)
          {
             // Errors from the cache are recorded in p_Response and not rethrown.
             p_Response.Add("proxyexception", proxyException.Message);
          }
          
       }


       #endregion
       // Added on every non-cache path. p_Response must not already hold "useproxy", or Add throws
       // to the caller.
       p_Response.Add("useproxy", "useproxy: " + console);

       // A non-empty console URL takes precedence over p_ProductsClient.
       if(!string.IsNullOrEmpty(console))
       {
          ProductClient = new RestClient(console);
       }
       else
       {
          ProductClient = new RestClient(p_ProductsClient);

       }


       var _result = new List<ProductNew>();

       try
       {
          var _sw = Stopwatch.StartNew();
          var _productsRequest = new RestRequest();
          // With TokenType "Bearer" and AccessToken "abc", the header is "Bearer abc". A null
          // token, or a Token from a failed FetchToken, gives just " ".
          _productsRequest.AddHeader("Authorization", p_Token?.TokenType + " " + p_Token?.AccessToken);
          _productsRequest.Method = Method.Get;

          // Blocks the calling thread until the request finishes.
          var productsResponse = ProductClient.ExecuteAsync(_productsRequest).GetAwaiter().GetResult();

         // If the transport did not complete, no exception is thrown: the method returns an empty
         // list and p_CachedProduct is left unchanged. A completed response with another error
         // status and a body still goes on to parsing.
         if (productsResponse.ResponseStatus == ResponseStatus.Completed)
         {
             try
             {
                // Both an empty body and a 404 raise HttpException with code 404 and the full
                // request URI. The exception propagates to the caller.
                if(string.IsNullOrEmpty(productsResponse.Content))
                {
                   throw new HttpException((int)System.Net.HttpStatusCode.NotFound, $"No Response From Api - {ProductClient.BuildUri(_productsRequest)}");
                }
                
                if (productsResponse.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                   throw new HttpException((int)System.Net.HttpStatusCode.NotFound, $"No Response From Api - {ProductClient.BuildUri(_productsRequest)}");
                }

                // The raw body is stored before parsing, so p_CachedProduct is updated even if
                // FromJson then throws.
                p_CachedProduct = productsResponse.Content;
                _result = ProductNew.FromJson(productsResponse.Content);
             }
             catch
             {
                throw;
             }
         }

         // Timing is printed only when no exception escaped.
         _sw.Stop();
         long _elapsed_ms = _sw.ElapsedMilliseconds;
         Console.WriteLine("NetAPI : " + _elapsed_ms);
       }
       catch
       {
          throw;
       }
       

       return _result;
    }

    #endregion

    
    #region Get Config

    /// <summary>
    /// Loads Config From NetApi
    /// </summary>
    /// <param name="p_Token"></param>
    /// <param name="p_CachedConfig"></param>
    /// <param name="p_ProductsClient"></param>
    /// <param name="p_useProxy"></param>
    /// <param name="p_Proxy"></param>
    /// <param name="p_Info"></param>
    /// <param name="p_consoleConfig"></param>
    /// <returns></returns>
    internal static Config FetchConfig(Token p_Token, ref string p_CachedConfig, string p_ProductsClient, bool p_useProxy, string p_Proxy, ref Dictionary<string,string> p_Info, string p_consoleConfig)
    {
       #region Redis Cache Manager

       // Unlike FetchProducts, cache errors here are swallowed without being recorded in p_Info. A
       // null config also falls through to the API.
       if(p_useProxy)
       {
          try
          {
             Config _config = Get_RedisConfig(p_Proxy, ref p_Info);
             
             if(_config!=null)
             {
                return _config;

             }

             
          }
          catch
          {
          }
       }


       #endregion


       if(!string.IsNullOrEmpty(p_consoleConfig))
       {
          // UTF-8 is set so that response text is decoded as UTF-8. This must run before
          // FetchConfigWithToken, which uses ConfigClient.
          ConfigClient = new RestClient(new RestClientOptions(p_consoleConfig) { Encoding = Encoding.UTF8 });

       }
       else
       {
          ConfigClient = new RestClient(new RestClientOptions(p_ProductsClient) { Encoding = Encoding.UTF8 });

       }

       Config? _config2 = null;

       try
       {

          _config2 = FetchConfigWithToken(p_Token, ref p_CachedConfig);

       }
       catch
       {
          throw;
       }


       return _config2;
    }
   #endregion
   
    #region Other Config

    /// <summary>
    /// Gets Config From Api
    /// </summary>
    /// <param name="p_Token"></param>
    /// <param name="p_CachedConfig"></param>
    /// <returns></returns>
    internal static Config FetchConfigWithToken(Token p_Token, ref string p_CachedConfig)
    {
       try
       {
          // Get Cached Config From Api
          var _configRequest = new RestRequest();
          _configRequest.Method = Method.Get;
          _configRequest.RequestFormat = DataFormat.Json;
          _configRequest.AddHeader("Authorization", p_Token?.TokenType + " " + p_Token?.AccessToken);



          // Execute Request As Task
          var configAwaiter = ConfigClient.ExecuteAsync<Config>(_configRequest).GetAwaiter();

          configAwaiter.GetResult();


          var apiResponse = ConfigClient.ExecuteAsync(_configRequest).GetAwaiter().GetResult();

          // A transport failure returns null instead of throwing, so FetchConfig can also return
          // null.
          if (apiResponse.ResponseStatus == ResponseStatus.Completed)
          {
             // Any status other than 200, or an empty body, throws HttpException carrying the real
             // status code. For example, 500 becomes "500 Error From Api - <uri> :
             // InternalServerError".
             if (string.IsNullOrEmpty(apiResponse.Content) || apiResponse.StatusCode != System.Net.HttpStatusCode.OK)
             {
                throw new HttpException((int)apiResponse.StatusCode, $"{(int)apiResponse.StatusCode} Error From Api - {ConfigClient.BuildUri(_configRequest)} : {apiResponse.StatusCode}");
             }

             if (apiResponse.StatusCode == System.Net.HttpStatusCode.NotFound)
             {
                throw new HttpException((int)apiResponse.StatusCode, $"{(int)apiResponse.StatusCode} Error From Api - {ConfigClient.BuildUri(_configRequest)} : {apiResponse.StatusCode}");
             }

             // The cache string is set before parsing, so it holds the body even if
             // Config.FromJson throws.
             p_CachedConfig = apiResponse.Content;

             return Config.FromJson(apiResponse.Content);
          }
          else
          {
             return null;
          }
       }
       catch
       {
          throw;
       }
    }

    
    /// <summary>
    /// Downloads Content
    /// </summary>
    /// <returns></returns>
    internal static string DownloadContent()
    {

       var downloadRequest = new RestRequest();
       downloadRequest.Method = Method.Get;

       // No status check: whatever Content the response holds is returned as is.
       var apiResponse = DownloadClient.ExecuteAsync(downloadRequest).GetAwaiter().GetResult();

       return apiResponse.Content;
    }


    /// <summary>
    /// Downloads Updates To File
    /// </summary>
    /// <param name="p_Path"></param>
    /// <returns></returns>
    internal static bool DownloadToFile(string p_Path)
    {


       var downloadRequest = new RestRequest();
       downloadRequest.Method = Method.Get;

       var apiResponse = DownloadClient.ExecuteAsync(downloadRequest).GetAwaiter().GetResult();

       // A failed request returns false before any file or directory is touched.
       if (!apiResponse.IsSuccessful)
       {
          return false;
       }

       // For a path with no directory part, GetDirectoryName gives null or empty. CreateDirectory
       // then throws, and the error is ignored here.
       string directory = Path.GetDirectoryName(p_Path);

       if (!Directory.Exists(directory))
       {
          try
          {
             Directory.CreateDirectory(directory);
          }
          catch
          {
             // ignored
          }
       }


       // The old file is removed first. If deletion fails, the file still exists, the write below
       // is skipped, and the method returns false.
       if (File.Exists(p_Path))
       {
          try
          {
             File.Delete(p_Path);
          }
          catch
          {
             // ignored
          }
       }

       if (!File.Exists(p_Path))
       {
          try
          {
             // Writes the response body as text even for an empty response; a null
             // Content produces an empty file.
             File.WriteAllText(p_Path, apiResponse.Content);
             return true;
          }
          catch
          {
             // ignored
          }
       }



       return false;
    }


    #endregion


    #region Save Local Cache - If Api Fails

    /// <summary>
    /// Saves Products List As Xml
    /// </summary>
    /// <param name="products"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    internal static bool SaveProductsXml(BindingList<ProductNew> products, string path)
    {
       try
       {
          // Each Save method creates the missing parent directory, and any exception from these
          // steps makes it return false.
          if (!Directory.Exists(Path.GetDirectoryName(path)))
          {
             Directory.CreateDirectory(Path.GetDirectoryName(path));

          }

          System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(BindingList<ProductNew>));

          // FileMode.Create truncates an existing file. The parameterless UTF8Encoding writes no
          // byte-order mark, whereas the JSON savers use Encoding.UTF8, which does.
          TextWriter writer = new StreamWriter(new FileStream(path, FileMode.Create),new UTF8Encoding());

          serializer.Serialize(writer, products);

          writer.Close();

          return true;
       }
       catch (Exception)
       {
            return false;
       }

    }

    /// <summary>
    /// Saves Products List As Json
    /// </summary>
    /// <param name="products"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    internal static bool SaveProductsJson(BindingList<ProductNew> products, string path)
    {
       try
       {
          if (!Directory.Exists(Path.GetDirectoryName(path)))
          {
             Directory.CreateDirectory(Path.GetDirectoryName(path));
          }

          // The BindingList is copied into a List because SerializeProductNew.ToJson takes that
          // type.
          string _json = SerializeProductNew.ToJson(products.ToList());

          File.WriteAllText(path, _json, Encoding.UTF8 );
        
          return true;
       }
       catch (Exception)
       {
          return false;
       }

    }
    
    internal static bool SaveConfigJson(Config p_Config, string p_Path)
    {
       try
       {
          if (!Directory.Exists(Path.GetDirectoryName(p_Path)))
          {
             Directory.CreateDirectory(Path.GetDirectoryName(p_Path));
          }

          // Produces the same JSON shape that TryLoadConfigJson reads back through
          // Config.FromJson.
          string _json = SerializeConfig.ToJson(p_Config);

          File.WriteAllText(p_Path, _json, Encoding.UTF8);

          return true;
       }
       catch (Exception)
       {
          return false;
       }

}

    /// <summary>
    /// Writes Text To File
    /// </summary>
    /// <param name="p_Content"></param>
    /// <param name="p_Path"></param>
    /// <returns></returns>
    internal static bool WriteTextFile(string p_Content, string p_Path)
    {
       try
       {
          if (!Directory.Exists(Path.GetDirectoryName(p_Path)))
          {
             Directory.CreateDirectory(Path.GetDirectoryName(p_Path));
          }

          // Overwrites any existing file with p_Content as UTF-8.
          File.WriteAllText(p_Path, p_Content, Encoding.UTF8);

          return true;
       }
       catch (Exception)
       {
          return false;
       }
    }
    
    
    /// <summary>
    /// Saves Client Config As Xml
    /// </summary>
    /// <param name="config"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    internal static bool SaveConfigXml(Config config, string path)
    {

       try
       {
          if (!Directory.Exists(Path.GetDirectoryName(path)))
          {
             Directory.CreateDirectory(Path.GetDirectoryName(path));
          }

          System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Config));

          // Same writer setup as SaveProductsXml, so the file is UTF-8 without a byte-order mark.
          TextWriter writer = new StreamWriter(new FileStream(path, FileMode.Create),new UTF8Encoding());

          serializer.Serialize(writer, config);

          writer.Close();

          return true;
       }
       catch (Exception)
       {
          return false;
       }
    }

    #endregion


    #region Local Cache Manager

     /// <summary>
    /// Get Products From Cache File
    /// </summary>
    /// <param name="p_CachedProduct"></param>
    /// <param name="p_Path"></param>
    /// <returns></returns>
    internal static BindingList<ProductNew> LoadProductsXml(string p_CachedProduct, string p_Path)
    {
       BindingList<ProductNew> _cachedProduct = new BindingList<ProductNew>();


       BindingList<ProductNew> _loadedProduct = new BindingList<ProductNew>();

       // p_CachedProduct is a file path here, not content. An empty path returns an empty list.
       if (string.IsNullOrEmpty(p_CachedProduct))
       {
          return _loadedProduct;
       }

        

       System.Xml.Serialization.XmlSerializer serializer =
          new System.Xml.Serialization.XmlSerializer(typeof(BindingList<ProductNew>));

       // A relative path resolves against the process's current directory.
       p_CachedProduct = Path.GetFullPath(p_CachedProduct);

       if (Directory.Exists(Path.GetDirectoryName(p_CachedProduct)))
       {
          if (File.Exists(p_CachedProduct))
          {
             StreamReader reader = new StreamReader(p_CachedProduct);

             try
             {
                // Malformed XML propagates to the caller. The reader is still disposed in the
                // finally block.
                _cachedProduct = (BindingList<ProductNew>) serializer.Deserialize(reader);
             }
             catch (Exception)
             {
                throw;
             }
             finally
             {
                reader.Dispose();
             }
          }
       }


       // Keeps only products whose model file exists. The name is plain concatenation, so p_Path
       // needs its trailing separator: "Lib\" with Filename "Door" and ProductSystem "A" checks
       // "Lib\DoorA.rfa".
       foreach (ProductNew product in _cachedProduct)
       {
          if (File.Exists(string.Format(@"{0}{1}{2}.rfa",p_Path, product.Files.Filename, product.ProductSystem)))
          {
             _loadedProduct.Add(product);
          }
       }

       return _loadedProduct;
    }



    /// <summary>
    /// Update Products From Local File
    /// </summary>
    /// <param name="config"></param>
    /// <param name="p_CachedProduct"></param>
    /// <param name="p_Path"></param>
    /// <returns></returns>
    internal static BindingList<ProductNew> LoadProductsWithConfig(Config config, string p_CachedProduct, string p_Path)
    {
       BindingList<ProductNew> _cachedProducts = new BindingList<ProductNew>();
       BindingList<ProductNew> _storedProducts = new BindingList<ProductNew>();

       if (string.IsNullOrEmpty(p_CachedProduct))
       {
          return _storedProducts;
       }



       p_CachedProduct = Path.GetFullPath(p_CachedProduct);

       if (Directory.Exists(Path.GetDirectoryName(p_CachedProduct)))
       {
          if (File.Exists(p_CachedProduct))
          {
             _cachedProducts = new BindingList<ProductNew>(ProductNew.FromJson(File.ReadAllText(p_CachedProduct)));
          }
       }



       foreach (ProductNew product in _cachedProducts)
       {
          // The config is assigned before the existence check, so even products that are dropped
          // are modified.
          product.Config = config;

          // If Files is null, the filename part formats as empty, so "{p_Path}{ProductSystem}.rfa"
          // is checked instead.
          if (File.Exists(
                 string.Format(@"{0}{1}{2}.rfa", p_Path, product?.Files?.Filename, product.ProductSystem)))
          {
             _storedProducts.Add(product);
          }
       }

       return _storedProducts;
    }
    
    /// <summary>
    /// Update Products From File
    /// </summary>
    /// <param name="p_CachedPath"></param>
    /// <returns></returns>
    internal static BindingList<ProductNew> LoadProducts(string p_CachedPath)
    {
       BindingList<ProductNew> _cachedProduct = new BindingList<ProductNew>();

       // An empty path, or a file that does not exist, gives an empty list. Unlike the two loaders
       // above, every parsed product is returned without checking files.
       if (string.IsNullOrEmpty(p_CachedPath))
       {
          return _cachedProduct;
       }
        
       p_CachedPath = Path.GetFullPath(p_CachedPath);

       if (Directory.Exists(Path.GetDirectoryName(p_CachedPath)))
       {
          if (File.Exists(p_CachedPath))
          {
             _cachedProduct = new BindingList<ProductNew>(ProductNew.FromJson(File.ReadAllText(p_CachedPath)));
          }
       }



       return _cachedProduct;
    }


    /// <summary>
    /// Gets Config From File
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    internal static Config LoadConfigXml(string path)
    {
       Config config = new Config();

       // An empty path or a missing file yields a default Config, not null. XML errors propagate.
       if (string.IsNullOrEmpty(path))
       {
          return config;
       }

       System.Xml.Serialization.XmlSerializer serializer =
          new System.Xml.Serialization.XmlSerializer(typeof(Config));

       path = Path.GetFullPath(path);

       if (Directory.Exists(Path.GetDirectoryName(path)))
       {
          if (File.Exists(path))
          {
             StreamReader reader = new StreamReader(path);

             try
             {
                config = (Config) serializer.Deserialize(reader);
             }
             catch (Exception)
             {
                throw;
             }
             finally
             {
                reader.Dispose();
             }
          }
       }

       return config;
    }



    /// <summary>
    /// Sets Config From File
    /// </summary>
    /// <param name="config"></param>
    /// <param name="p_Path"></param>
    /// <returns></returns>
    internal static bool TryLoadConfigJson(out Config config, string p_Path)
    {
       // Stays null only on the false paths: an empty path or no file at that location.
       config = null;

       if (string.IsNullOrEmpty(p_Path))
       {
          return false;
       }

            

       p_Path = Path.GetFullPath(p_Path);

       if (Directory.Exists(Path.GetDirectoryName(p_Path)))
       {
          if (File.Exists(p_Path))
          {
             // Read errors are outside the try and propagate.
             var _jsonString = File.ReadAllText(p_Path);

             try
             {
                // Unparseable or null JSON still returns true, with a default Config. Callers
                // can't tell a parsed file from a bad one by the return value.
                config = Config.FromJson(_jsonString);

                if(config == null)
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
       }

       return false;
    }

    #endregion
    
   #region Support Requests

   internal static System.Net.HttpStatusCode SendSupportRequest(SupportRequest details )
   {


      // Built per call from the support URL setting, not stored in a static field.
      var _supportClient = new RestClient(new RestClientOptions(PelteDex.Properties.Settings.Default.apiSupportURL) { Encoding = Encoding.UTF8 });
      var _supportRequest = new RestRequest();
      _supportRequest.Method = Method.Post;
      _supportRequest.RequestFormat = DataFormat.Json;
      // Each form field falls back to an empty string, so null details fields are sent as empty
      // values.
      _supportRequest.AddParameter("name", details.Name ?? string.Empty, true);
      _supportRequest.AddParameter("email", details.Email ?? string.Empty, true);
      _supportRequest.AddParameter("subject", details.Subject ?? string.Empty, true);
      _supportRequest.AddParameter("message", details.Description ?? string.Empty, true);
      // Forces multipart/form-data even when no file is attached.
      _supportRequest.AlwaysMultipartFormData = true;
      if (!string.IsNullOrEmpty(details.Attatchment))
      {
         // AddFile reads the file at the path given by Attatchment. Only a non-empty path adds the
         // "attachments" part.
         _supportRequest.AddFile("attachments", details.Attatchment);
      }

      var responseAwaiter = _supportClient.ExecuteAsync<SupportRequest>(_supportRequest).GetAwaiter();

      var response = responseAwaiter.GetResult();

      // Only the status code is returned; the body is not used.
      return response.StatusCode;
   }
   #endregion


   #region Token Manager

   // API.GetToken(key, secret, url) calls this: the same
   // Basic-credentials POST as TestToken, its reply read as the token.
   internal static Token FetchToken(string P_UID, string P_PSS, string p_TokenServer)
   {
      // ASCII-encodes "uid:pss" and Base64s it. For example, "u" and "p" give "u:p", which becomes
      // "Basic dTpw". Characters outside ASCII are sent as '?'.
      var encodedAuthorization = @"Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(P_UID + @":" + P_PSS));

      var authClient = new RestClient(new RestClientOptions(p_TokenServer) { Encoding = Encoding.UTF8 });
      var authRequest = new RestRequest();
      authRequest.Method = Method.Post;
      authRequest.RequestFormat = DataFormat.Json;
      authRequest.AddHeader("Authorization", encodedAuthorization);

      // Message's names are Newtonsoft's (access_token, token_type), so the reply is read with it,
      // as Config and the products are; a failed call gives no token.
      var response = authClient.ExecuteAsync(authRequest).GetAwaiter().GetResult();
      var reply = response.IsSuccessful ? JsonConvert.DeserializeObject<TelnoBex.Message>(response.Content) : null;
      // Never returns null: a failed call yields a Token whose fields are both null.
      return new Token { TokenType = reply?.TokenType, AccessToken = reply?.AccessToken?.ToString() };
   }

   internal static TokenTest TestToken(string P_UID, string P_PSS, string p_TokenServer, string p_district, string p_clientId)
   {
      
      var credentials = P_UID + @":" + P_PSS;
      var encodedAuthorization = @"Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(credentials));

      var authClient = new RestClient(new RestClientOptions(p_TokenServer) { Encoding = Encoding.UTF8 });
      var authRequest = new RestRequest();
      authRequest.Method = Method.Post;
      authRequest.RequestFormat = DataFormat.Json;
      // encodedAuthorization is never null, since it always starts with "Basic ".
      authRequest.AddHeader("Authorization", encodedAuthorization ?? string.Empty);
      authRequest.AddHeader("district", p_district ?? string.Empty);
      authRequest.AddHeader("clientId", p_clientId ?? string.Empty);

      // Returns whatever RestSharp deserialized into Data, without checking the status code.
      var _response = authClient.ExecuteAsync<TokenTest>(authRequest).GetAwaiter().GetResult();
      return _response.Data;

   }

   #endregion


   #region RedisAPI

      internal static bool IsRedisAvailable()
      {
         try
         {
            // The cheap network and TCP checks run first, so an unreachable host fails within
            // about a second instead of waiting on a Redis handshake.
            if (!HasNetworkConnection())
            {
               return false;
            }

            // Always dials port 6380 on the host parsed from the connection string, whatever port
            // that string names.
            CheckRedisSocket(RedisHost, 6380);
         }
         catch (Exception)
         {
            return false;
         }

         try
         {
            // Uses a throwaway connection instead of LazyConnection, so a failed probe doesn't
            // leave a cached exception in the shared Lazy.
            var options = ConfigurationOptions.Parse(RedisConnectionString);
            options.KeepAlive = 180;
            options.ConnectRetry = 3;
            options.ConnectTimeout = 1000;
            options.SyncTimeout = 1000;
            // With AbortOnConnectFail false, Connect returns a multiplexer even when unconnected,
            // and IsConnected then reports false instead of Connect throwing.
            options.AbortOnConnectFail = false;

            // Disposing the multiplexer closes this probe connection once the check returns.
            using (var connection = ConnectionMultiplexer.Connect(options))
            {
               IDatabase database = connection.GetDatabase();
               RedisKey key = ResourceStrings.Lookup(-1074923147);
               return database.IsConnected(key);
            }
         }
         catch (Exception)
         {
            return false;
         }
      }

      private static void CheckRedisSocket(string host, int port)
      {
         using var tcpClient = new TcpClient();
         var stopwatch = new Stopwatch();
         stopwatch.Start();
         IAsyncResult result = tcpClient.BeginConnect(host, port, null, null);

         // Waits at most one second for the connect to finish, then throws.
         if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1)))
         {
            throw new Exception("Timeout connecting to Redis database");
         }

         // EndConnect rethrows a refused or failed connect as an exception, which IsRedisAvailable
         // turns into false.
         tcpClient.EndConnect(result);
      }

      public static ConnectionMultiplexer GetRedisConnection()
      {
         // The first call opens the shared connection. A connect failure is cached and rethrown on
         // every call.
         return LazyConnection.Value;
      }

    internal static string GetCachedString(string key)
    {
       RedisValue value;
       string result;
       try
       {
          // Uses the shared lazy connection, which is opened here on first use if needed.
          value = LazyConnection.Value
             .GetDatabase()
             .StringGet(key);

          // A missing key and a failed lookup both yield an empty string, so callers can't tell
          // these apart from a stored empty value.
          if (value.HasValue)
          {
             return value.ToString();
          }
          else
          {
             result = string.Empty;
          }
       }
       catch(Exception)
       {
          result = string.Empty;
       }

       return result;
    }

   #endregion
}

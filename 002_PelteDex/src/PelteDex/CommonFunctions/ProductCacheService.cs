using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using TelnoBex.Classes;

namespace PelteDex.CommonFunctions
{
    /// <summary>
    /// The product catalogue cache. The two
    /// catalogue lists (all products, downloadable products) are kept in memory and, while
    /// PluginSettings.Settings.UsePersistentCache is on, as JSON files in the "ProductCache" folder
    /// of the local folder, so a new session starts from disk. A list is fetched again through the
    /// caller's loader when asked to refresh, when there is none, or when it is older than
    /// CacheExpirationHours (168 when that is 0 or less).
    /// </summary>
    public static class ProductCacheService
    {
        private const string AllProductsFile = "products_all.json";
        private const string DownloadableProductsFile = "products_downloadable.json";

        private static readonly object _sync = new object();

        private static BindingList<ProductNew> _allProducts;
        private static DateTime _allProductsTime;
        private static BindingList<ProductNew> _downloadableProducts;
        private static DateTime _downloadableProductsTime;

        // Set when a caller serves products from its own copy in memory: the cache status then
        // follows the data in memory instead of the files.
        private static bool _servedFromMemory;

        private static string CacheFolder => Path.Combine(PelteDex.PluginSettings.Settings.LocalFolder, "ProductCache");

        private static int MaxAgeHours => PelteDex.PluginSettings.Settings.CacheExpirationHours <= 0
            ? 168
            : PelteDex.PluginSettings.Settings.CacheExpirationHours;

        public static BindingList<ProductNew> GetAllProducts(Func<BindingList<ProductNew>> loader, bool forceRefresh)
        {
            lock (_sync)
            {
                return Get(ref _allProducts, ref _allProductsTime, AllProductsFile, loader, forceRefresh);
            }
        }

        public static BindingList<ProductNew> GetDownloadableProducts(Func<BindingList<ProductNew>> loader, bool forceRefresh)
        {
            lock (_sync)
            {
                return Get(ref _downloadableProducts, ref _downloadableProductsTime, DownloadableProductsFile, loader, forceRefresh);
            }
        }

        /// <summary>
        /// Hours since the cached catalogue was fetched: the newest of the lists in memory when the
        /// status is taken from memory, otherwise the newest cache file; -1 when there is none.
        /// </summary>
        public static double GetCacheAgeHours()
        {
            lock (_sync)
            {
                DateTime? time = null;
                if (_servedFromMemory && (_allProducts != null || _downloadableProducts != null))
                {
                    time = new[] { _allProducts != null ? _allProductsTime : DateTime.MinValue,
                                   _downloadableProducts != null ? _downloadableProductsTime : DateTime.MinValue }.Max();
                }
                else
                {
                    var files = CacheFiles();
                    if (files.Count > 0)
                        time = files.Max(f => f.LastWriteTime);
                }
                if (time == null)
                    return -1;
                return Math.Max(0, (DateTime.Now - time.Value).TotalHours);
            }
        }

        /// <summary>
        /// Size of the cache files in megabytes (0 when there are none).
        /// </summary>
        public static double GetCacheSizeMB()
        {
            lock (_sync)
            {
                return CacheFiles().Sum(f => f.Length) / (1024d * 1024d);
            }
        }

        /// <summary>
        /// Drops the lists in memory and deletes the cache files, so the next request fetches the
        /// catalogue again.
        /// </summary>
        public static void ClearCache()
        {
            lock (_sync)
            {
                _allProducts = null;
                _downloadableProducts = null;
                _servedFromMemory = false;
                foreach (var file in CacheFiles())
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
            }
        }

        /// <summary>
        /// Tells the service that products were served from a copy in memory, not from disk.
        /// </summary>
        public static void NotifyServedFromMemory()
        {
            lock (_sync)
            {
                _servedFromMemory = true;
            }
        }

        private static BindingList<ProductNew> Get(ref BindingList<ProductNew> memory, ref DateTime memoryTime, string fileName, Func<BindingList<ProductNew>> loader, bool forceRefresh)
        {
            string path = Path.Combine(CacheFolder, fileName);
            bool persistent = PelteDex.PluginSettings.Settings.UsePersistentCache;

            if (!forceRefresh)
            {
                if (memory != null && memory.Count > 0 && !IsExpired(memoryTime))
                {
                    return memory;
                }

                if (persistent && File.Exists(path))
                {
                    var fileTime = File.GetLastWriteTime(path);
                    if (!IsExpired(fileTime))
                    {
                        List<ProductNew> stored = null;
                        try
                        {
                            stored = ProductNew.FromJson(File.ReadAllText(path));
                        }
                        catch (Exception)
                        {
                            // A damaged file is fetched again below.
                        }
                        if (stored != null && stored.Count > 0)
                        {
                            memory = new BindingList<ProductNew>(stored);
                            memoryTime = fileTime;
                            _servedFromMemory = false;
                            return memory;
                        }
                    }
                }
            }

            var loaded = loader();
            if (loaded == null)
                return new BindingList<ProductNew>();

            // An empty answer is handed on but not cached, so the next request tries again.
            if (loaded.Count > 0)
            {
                memory = loaded;
                memoryTime = DateTime.Now;
                _servedFromMemory = false;
                if (persistent)
                {
                    try
                    {
                        Directory.CreateDirectory(CacheFolder);
                        File.WriteAllText(path, ProductNew.ListToJson(loaded.ToList()));
                    }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
            }
            return loaded;
        }

        private static bool IsExpired(DateTime time)
        {
            return (DateTime.Now - time).TotalHours >= MaxAgeHours;
        }

        private static List<FileInfo> CacheFiles()
        {
            var folder = new DirectoryInfo(CacheFolder);
            if (!folder.Exists)
                return new List<FileInfo>();
            return new[] { AllProductsFile, DownloadableProductsFile }
                .Select(n => new FileInfo(Path.Combine(folder.FullName, n)))
                .Where(f => f.Exists)
                .ToList();
        }
    }
}

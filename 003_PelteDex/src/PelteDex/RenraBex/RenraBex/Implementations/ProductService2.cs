/*
 * Keeps one shared BindingList of catalog products for use in Revit. It fills that list from the
 * online product catalog, using the Redis cache only when it is both enabled and reachable, and
 * falls back to local JSON files after an exception. The public interface methods hand off to
 * internal methods that read or replace the Products list, so a load has to run before filtering,
 * lookup, favorite sync or series pre-selection can return anything. Offline mode and the load
 * options live in the global PluginSettings, which the load paths read. Most failures are logged
 * and caught, and the caller gets an empty list, null or an empty string instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.RenraBex.RenraBex.Core.Constants;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.API;
using TelnoBex.PIAAPI.Classes.DataSource;
using PIA.Constants;

namespace PelteDex.RenraBex.RenraBex.Implementations
{
    /// <summary>
    /// Only the Products list carries state between calls. The injected services are assigned once
    /// in the constructor and never replaced.
    /// </summary>
    internal sealed class ProductService2 : IProductService
    {
        private readonly ILogger _logger;
        private readonly ICacheService _cacheService;
        private readonly ISettingsService _settingsService;
        private readonly IFileService _fileService;
        private readonly IProductDataProvider _productDataProvider;
        /// <summary>
        /// The single shared product list. Load methods replace this reference instead of refilling
        /// the list, so anything bound to an earlier instance keeps the old contents.
        /// </summary>
        private BindingList<ProductNew> _products;

        /// <summary>
        /// Every dependency is required: a null argument throws ArgumentNullException here.
        /// Products starts as an empty list, not null.
        /// </summary>
        internal ProductService2(ILogger logger, ICacheService cacheService, ISettingsService settingsService, IFileService fileService, IProductDataProvider productDataProvider)
        {
            _logger             = logger ?? throw new ArgumentNullException(nameof(logger));
            _cacheService       = cacheService ?? throw new ArgumentNullException(nameof(cacheService));
            _settingsService    = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
            _fileService        = fileService ?? throw new ArgumentNullException(nameof(_fileService));
            _productDataProvider = productDataProvider ?? throw new ArgumentNullException(nameof(productDataProvider));
            _products           = new BindingList<ProductNew>();
        }

        #region public methods

        /// <inheritdoc />
        public BindingList<ProductNew> Products
        {
            // The getter never returns null. If a caller assigned null, the next read creates and
            // stores a fresh empty list.
            get => _products ?? (_products = new BindingList<ProductNew>());
            set => _products = value;
        }

        /// <inheritdoc />
        public BindingList<ProductNew> InitializeProducts()
        {
            // Loads through the cached online path and stores the result as Products, so the
            // returned list and Products are the same instance.
            var products = LoadProductsCached();
            Products = products;
            return products;
        }

        /// <inheritdoc />
        public BindingList<ProductNew> LoadProductsFromApiOrCache(Config config, object subscriptions = null)
        {
            // Whatever FetchProducts returns replaces Products. That includes the empty list it
            // gives when offline or without internet.
            BindingList<ProductNew> products = FetchProducts(config, subscriptions);
            Products = products;
            return products;
        }

        /// <inheritdoc />
        public BindingList<ProductNew> LoadProductsFromAzurePIA(bool useRedisCache, bool onlyLoadableFamilies, ref Dictionary<string, string> dictOut)
        {
            // Unlike LoadProductsCached, this path skips the Redis connection check and the
            // post-load fix-ups, so the caller's flags go to the catalog exactly as given.
            BindingList<ProductNew> products = FetchProductsFromAzure(useRedisCache, onlyLoadableFamilies, ref dictOut);
            Products = products;
            return products;
        }

        /// <inheritdoc />
        public void EnrichProductsWithPiaData(ref List<ProductNew> products, ref Dictionary<string, string> dictOut)
        {
            // Errors are collected in dictOut instead of being thrown. The list is passed by ref
            // so the helper can work on the caller's variable.
            MergePiaData(ref products, ref dictOut);
        }

        /// <inheritdoc />
        public List<ProductNew> GetAllProductsWithSystemFilter()
        {
            // Returns a new filtered list, so removing items from the result does not change
            // Products.
            List<ProductNew> allProducts = FilterProducts();
            return allProducts;
        }

        /// <inheritdoc />
        public ProductNew GetProductById(long productId)
        {
            ProductNew product = FindProductById(productId);
            return product;
        }

        /// <inheritdoc />
        public void RemoveProductById(BindingList<ProductNew> collection, long productId)
        {
            // Works on whichever collection is passed in, which need not be Products.
            DeleteProductsById(collection, productId);
        }

        /// <inheritdoc />
        public string GetProductUrlFromBackup(ProductNew product)
        {
            // An empty string means no backup file, no data row or no matching column was found.
            string url = ReadBackupUrl(product);
            return url;
        }

        /// <inheritdoc />
        public void SwitchOfflineMode(bool offlineMode)
        {
            // Only the global setting changes; Products is not reloaded, so the new mode takes
            // effect on the next load.
            ApplyOfflineMode(offlineMode);
        }

        /// <inheritdoc />
        public void ReconfigureDataSources()
        {
            // Empties the current list first, then loads a new one into Products.
            ReloadProducts();
        }

        /// <inheritdoc />
        public void AddProductToFavorites(ProductNew product)
        {
            try
            {
                // Favorites are stored by product name, so null or empty names are refused. Two
                // products with the same name share one favorite entry.
                if (product != null && !string.IsNullOrEmpty(product.Name))
                {
                    // Persist to backend source
                    _settingsService.SaveFavoriteProduct(product.Name);
                    // The flag is set only after the save returns. If the settings service throws,
                    // IsFavorite keeps its old value.
                    product.IsFavorite = true;
                    _logger.Info($"Product added to favorites: {product.Name}");
                }
                else
                {
                    _logger.Warning("Cannot add null or unnamed product to favorites");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Array index out of bounds error. Product name: {product?.Name}", exception: ex);
            }
        }

        /// <inheritdoc />
        public void RemoveProductFromFavorites(ProductNew product)
        {
            try
            {
                // Same name rule as adding: without a name there is nothing to remove from the
                // stored favorites.
                if (product != null && !string.IsNullOrEmpty(product.Name))
                {
                    // Persist to backend source
                    _settingsService.RemoveFavoriteProduct(product.Name);
                    // Cleared only after the removal was persisted. An exception from the settings
                    // service leaves the flag unchanged.
                    product.IsFavorite = false;
                    _logger.Info($"Product removed from favorites: {product.Name}");
                }
                else
                {
                    _logger.Warning("Cannot remove null or unnamed product from favorites");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Array index out of bounds error. Product name: {product?.Name}", exception: ex);
            }
        }

        /// <inheritdoc />
        public void ToggleProductFavorite(ProductNew product)
        {
            try
            {
                if (product == null)
                {
                    _logger.Warning("Cannot toggle favorite state for null product");
                    return;
                }

                // The current flag decides which persistence call runs. For an unnamed product,
                // the called method only logs a warning, so the flag stays as it was and the log
                // below reports the unchanged value.
                if (product.IsFavorite)
                    RemoveProductFromFavorites(product);
                else
                    AddProductToFavorites(product);

                _logger.Info($"Favorite state toggled for {product.Name} to {product.IsFavorite}");
            }
            catch (Exception ex)
            {
                _logger.Error($"Error toggling favorite state for product: {product?.Name}", exception: ex);
            }
        }

        /// <inheritdoc />
        public void SyncFavoriteStates()
        {
            try
            {
                if (Products == null)
                {
                    _logger.Warning("Cannot sync favorite states - Products collection is null");
                    return;
                }

                // The stored names are the source of truth here. Matching uses List.Contains,
                // which compares strings by exact, case-sensitive equality.
                List<string> favoriteProductNames = _settingsService.GetFavoriteProducts();
                var syncCount = 0;

                foreach (ProductNew product in Products)
                {
                    if (product != null && !string.IsNullOrEmpty(product.Name))
                    {
                        // Example: stored favorites ["A"], product A with IsFavorite false and
                        // product B with IsFavorite true. A becomes true, B becomes false, and
                        // both count as synced.
                        bool shouldBeFavorite = favoriteProductNames.Contains(product.Name);
                        if (product.IsFavorite != shouldBeFavorite)
                        {
                            product.IsFavorite = shouldBeFavorite;
                            // Counts only products whose flag actually changed, not the number of
                            // favorites.
                            syncCount++;
                        }
                    }
                }

                _logger.Info($"Synchronized favorite states for {syncCount} products. Total favorites: {Products.Count()}");
            }
            catch (Exception ex)
            {
                _logger.Error("Error synchronizing favorite states", exception: ex);
            }
        }

        /// <inheritdoc />
        public void DisplaySuggestedUpdate(ProductNew productInFocus)
        {
            // Marks the products that share the focus product's series.
            SelectSeriesProducts(productInFocus);
        }

        /// <inheritdoc />
        public void AddResolutionDescriptions(ref List<string> resCollection)
        {
            // The list is edited in place: matching entries are replaced with labelled text.
            AppendResolutionText(ref resCollection);
        }
        #endregion

        #region internal methods
        /// <summary>
        /// The startup load. It decides whether Redis can be used, loads online, adjusts each
        /// product, and drops two fixed ids. It falls back to the JSON route if any of that throws.
        /// </summary>
        internal BindingList<ProductNew> LoadProductsCached()
        {
            try
            {
                _logger.Info("Going to do initial load of products");

                string currentSystemRegValue = _settingsService.GetRegistryValue(Global.registryPath, RegistryKeys.LastSelectedSystem);
                string currentShowDiscontinuedRegValue = _settingsService.GetRegistryValue(Global.registryPath, RegistryKeys.LastSelectedDiscontinued);
                bool useRedisCache = PluginSettings.Settings.UseRedisCache;
                bool redisCacheConnected = false;

                // Redis is used only when the setting is on and the API reports a live connection.
                // Otherwise the catalog load is told not to use it.
                if (useRedisCache)
                {
                    redisCacheConnected = API.IsRedisConnected();
                    useRedisCache = redisCacheConnected;
                    _logger.Info($"Redis cache status: {redisCacheConnected}");
                }

                try
                {
                    // When offline or without internet this returns an empty list and no
                    // exception, so that empty list is returned as is. The JSON fallback below
                    // runs only when something throws.
                    BindingList<ProductNew> products = LoadAllOnlineProducts(useRedisCache);

                    // All is used only for its side effect. The lambda always returns true so that
                    // All never stops early and every product is visited. Each product gets the
                    // common local folder, and its image is cleared.
                    products.All(a =>
                    {
                        a.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase;
                        a.ImageToShow = null;
                        return true;
                    });
                    // Every product with either of these two ids is removed after each startup
                    // load. DeleteProductsById removes all items with a given id, not just the
                    // first.
                    DeleteProductsById(products, 59999);
                    DeleteProductsById(products, 60005);
                    return products;
                }
                catch (Exception ex)
                {
                    _logger.Error("Failed to load products from api or constructor :(", exception: ex);
                    // LoadJSONProducts goes through FetchProducts. That method tries online again
                    // first and reads the local products file only if the online attempt throws.
                    return LoadJSONProducts();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed initial loading of products :(", exception: ex);
            }

            // Reached only when the outer try fails before the inner try, for example while
            // reading the registry or settings.
            return new BindingList<ProductNew>();
        }

        /// <summary>
        /// When offline or not connected, this returns an empty list without touching local files.
        /// The local products JSON is read only when the online attempt throws.
        /// </summary>
        internal BindingList<ProductNew> FetchProducts(Config config, object dblSrc)
        {
            try
            {
                _logger.Info("Going to load products from API and Redis cache");
                var products = new List<ProductNew>();
                var apiDictOut = new Dictionary<string, string>();

                // Offline mode wins. Because of short-circuiting, the internet check is skipped
                // entirely while OfflineMode is set.
                if (!PluginSettings.Settings.OfflineMode && API.IsInternetConnected())
                {
                    BindingList<ProductNew> onlineProducts = FetchProductsFromAzure(PluginSettings.Settings.UseRedisCache, PluginSettings.Settings.OnlyLoadableFamilies, ref apiDictOut);

                    // A non-empty apiDictOut means the catalog reported errors even though a list
                    // came back. Those errors go to telemetry.
                    if (apiDictOut.Count > 0)
                    {
                        // The telemetry source is built by reflection at runtime: the declaring
                        // type's full name, Global.dash, then the method name.
                        Telemetry.Show2(Global.mgsPiaErrors, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + Global.dash + System.Reflection.MethodBase.GetCurrentMethod()?.Name, apiDictOut, null);
                    }

                    return onlineProducts;
                }

                return new BindingList<ProductNew>(products);
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to load products from api or constructor :(", exception: ex);

                try
                {
                    // try to load from local json file
                    var localFolder = PluginSettings.Settings.LocalFolder;
                    // Appends Global.dash when the folder does not already end with it.
                    if (!localFolder.EndsWith(Global.dash))
                        localFolder = localFolder + Global.dash;

                    BindingList<ProductNew> products = API.LoadJson(localFolder + Global.dash + Properties.Settings.Default.ProductsOnlineFile);
                    return products;
                }
                catch (Exception e)
                {
                    _logger.Error("Failed to load products from local service constructor as well :(", exception: e);
                    // Both the online and the local attempt failed. The caller gets an empty list,
                    // not null.
                    return new BindingList<ProductNew>();
                }
            }
        }

        /// <summary>
        /// Returns whatever ProductCatalog.LoadProducts gives, with the last argument fixed to
        /// false. Errors that the catalog reports land in dictOut.
        /// </summary>
        internal BindingList<ProductNew> FetchProductsFromAzure(bool useRedisCache, bool onlyLoadableFamilies, ref Dictionary<string, string> dictOut)
        {
            try
            {
                _logger.Info("Going to load products from API and Redis cache");
                BindingList<ProductNew> products = ProductCatalog.LoadProducts(useRedisCache, onlyLoadableFamilies, ref dictOut, false);
                return products;
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to load products from api or constructor :(", exception: ex);
                // Dictionary.Add throws ArgumentException if a Network key is already present, and
                // a null dictOut throws here. Either exception leaves this method uncaught.
                dictOut.Add("Network", ex.Message);
                return new BindingList<ProductNew>();
            }
        }

        /// <summary>
        /// Enrich the products collection given with data from PIA/Azure
        /// </summary>
        /// <param name="products">The products collection to be enriched with PIA data</param>
        internal void MergePiaData(ref List<ProductNew> products, ref Dictionary<string, string> dictOut)
        {
            try
            {
                _logger.Info("Going to enrich products with PIA data");

                List<long> listProductIds = products.Select(x => x.Id).Distinct().ToList();

                // GetItems fetches every PIA item and may write its own diagnostics into the same
                // dictOut.
                List<ItemCompact> piaItems = PIAAPI.GetItems(ref dictOut);

                // The helper receives the list by ref, so it may change or replace the caller's
                // list.
                TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(piaItems, ref products);

                _logger.Info($"Enriched {products.Count} products with PIA data");
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to enrich products with PIA data :(", exception: ex);
                // Add throws if this key already exists in dictOut, for example when the same
                // dictionary is reused for a second failing call.
                dictOut.Add("EnrichProductsWithPIAData", ex.Message);
            }
        }

        /// <summary>
        /// Get all productssss according to system settings
        /// </summary>
        /// <returns></returns>
        internal List<ProductNew> FilterProducts()
        {
            try
            {
                _logger.Info("Fetching all products");
                BindingList<ProductNew> products = Products;
                string currentSystem = _productDataProvider.CurrentSystem;

                if (products == null || products.Count == 0)
                {
                    _logger.Info("No products available");
                    return new List<ProductNew>();
                }

                // Apply system filtering
                bool showDiscontinuedProducts = _productDataProvider.ShowDiscontinued;
                List<ProductNew> filteredProducts;
                // Example with three products (metric active, imperial active, metric
                // discontinued). International hiding discontinued gives 2, Metric hiding
                // discontinued gives 1, Metric showing discontinued gives 2.
                if (currentSystem == Global.UNIT_SYSTEM_TYPE_INTERNATIONAL)
                {
                    // Dont filter by Unit system if we want to see International Units
                    filteredProducts = showDiscontinuedProducts
                    ? products.ToList()
                    : products.Where(a => a.State == true).ToList();
                }
                else
                {
                    // Converts the selected system into Metric or Imperial. Project is resolved
                    // from the active Revit document.
                    var unitSystem = GetUnitSystem(currentSystem);

                    // ProductSystem is compared case-insensitively. A product with a null
                    // ProductSystem throws inside Equals, which the catch turns into an empty
                    // result for the whole call.
                    filteredProducts = showDiscontinuedProducts
                    ? products
                        .Where(a => a.ProductSystem.Equals(unitSystem, StringComparison.InvariantCultureIgnoreCase))
                        .ToList()
                    : products
                        .Where(a => a.ProductSystem.Equals(unitSystem, StringComparison.InvariantCultureIgnoreCase)
                        && a.State == true)
                        .ToList();
                }

                return filteredProducts;
            }
            catch (Exception ex)
            {
                _logger.Error("Error fetching products with filter", exception: ex);
                return new List<ProductNew>();
            }
        }

        /// <summary>
        /// Get the product with a specific id
        /// </summary>
        /// <param name="productId">The id of the product we are looking for</param>
        /// <returns></returns>
        internal ProductNew FindProductById(long productId)
        {
            try
            {
                _logger.Info($"Fetching product by Id: {productId}");

                if (Products == null || Products.Count == 0)
                {
                    _logger.Info("No products available");
                    return null;
                }

                // Only the first match is returned. Later products with the same id are ignored.
                var product = Products.FirstOrDefault(a => a.Id == productId);
                if (product != null)
                    _logger.Info($"Found product: {product.Name}");
                else
                    _logger.Info($"No product found for Id: {productId}");

                return product;
            }
            catch (Exception ex)
            {
                _logger.Error($"Error fetching product by Id: {productId}", exception: ex);
                return null;
            }
        }

        /// <summary>
        /// Remove a product from a list given a product id
        /// </summary>
        /// <param name="collection">Products collection to remove products from</param>
        /// <param name="productId">Product id we look for to remove from collection</param>
        internal void DeleteProductsById(BindingList<ProductNew> collection, long productId)
        {
            try
            {
                _logger.Info($"Removing product by Id: {productId}");

                // The matches are copied with ToList before removing, because changing the
                // BindingList while enumerating it would invalidate the enumerator. A null
                // collection throws and is only logged.
                List<ProductNew> productsToRemove = collection.Where(a => a.Id == productId).ToList();

                foreach (ProductNew product in productsToRemove)
                    collection.Remove(product);

                _logger.Info($"Removed {productsToRemove.Count} product(s) with Id: {productId}");
            }
            catch (Exception ex)
            {
                _logger.Error($"Error removing product by Id: {productId}", exception: ex);
            }
        }

        /// <summary>
        /// Get product url from CSV
        /// </summary>
        /// <param name="product">Product form which we want to get the url</param>
        /// <returns>Url form CSV backup based on the product data</returns>
        internal string ReadBackupUrl(ProductNew product)
        {
            try
            {
                _logger.Info($"Getting URL from backup for product: {product.Name}");

                // The path is LocalFolder, Path.Directory, the product system, Global.dash, then
                // the product's file name with .csv. A product without Files throws here and the
                // outer catch handles it.
                var path = $"{PluginSettings.Settings.LocalFolder}{Path.Directory}{product.ProductSystem}{Global.dash}{product.Files.Filename}.csv";
                FileInfo fileInfo = new FileInfo(path);
                if (!fileInfo.Exists)
                {
                    _logger.Info($"File doesn't exist: {path}");
                    return string.Empty;
                }

                var dt = _fileService.ConvertCsvToDataTable(fileInfo.FullName);
                if (dt.Rows.Count > 0)
                {
                    try
                    {
                        // Column names are lowercased before the substring test, so the constants
                        // match only their lowercase form. The first column containing COLUMN_RFA
                        // wins; otherwise the first one containing COLUMN_ROOTFILENAME is used.
                        DataColumn column = dt.Columns.Cast<DataColumn>().Where(el => el.ColumnName.ToLower().Contains(DataTransform.COLUMN_RFA)).FirstOrDefault();

                        if (column == null)
                        {
                            column = dt.Columns.Cast<DataColumn>().Where(ip => ip.ColumnName.ToLower().Contains(DataTransform.COLUMN_ROOTFILENAME)).FirstOrDefault();

                            if (column == null)
                                return string.Empty;
                        }

                        // Only the first data row is read. Any other rows in the backup are
                        // ignored.
                        string result = dt.Rows[0][column]?.ToString();
                        _logger.Info($"Found URL in backup: {result}");

                        return result;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"Error retrieving URL from backup", exception: ex);
                        return string.Empty;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Error getting URL from backup for product: {product.Name}", exception: ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// Switch avaialble modes, could be important for example in situations when user wants to remain offline or no Internet conection is available
        /// </summary>
        /// <param name="offlineMode">Local flag to determine new state of offline mode</param>
        internal void ApplyOfflineMode(bool offlineMode)
        {
            try
            {
                // Telemetry is sent only when switching offline mode on. Switching off just logs
                // and stores the value.
                if (offlineMode == true)
                {
                    Telemetry.Show2("Offline mode", "Offline mode switched on", null, null);
                }


                _logger.Info($"Changing offline mode to: {offlineMode}");
                // This global flag is what FetchProducts and LoadAllOnlineProducts check before
                // going online.
                PluginSettings.Settings.OfflineMode = offlineMode;
            }
            catch (Exception ex)
            {
                Telemetry.Show2("Offline mode", $"Error switching offline mode to: {offlineMode}", null, null);
                _logger.Error($"Error switching offline mode to: {offlineMode}", exception: ex);
            }
        }

        /// <summary>
        /// Will reconfigure the datasource to make sure the latest product details are loading
        /// </summary>
        internal void ReloadProducts()
        {
            try
            {
                _logger.Info("Making sure the format of the file is correct");
                // Clear works on the old list instance, so views bound to it empty out before the
                // new list replaces the reference.
                Products?.Clear();

                // Initialize the view with the data
                var products = InitializeProducts();
                Products = products;
                _logger.Info("No product data found");
            }
            catch (Exception ex)
            {
                _logger.Error($"Error while updating the file format", exception: ex);
                return;
            }
        }

        /// <summary>
        /// Example: Project with a document in metric display units gives Metric, Project with no
        /// active document gives Imperial, Metric gives Metric, and any other input, including
        /// null, gives Imperial.
        /// </summary>
        private string GetUnitSystem(string productSystem)
        {
            var result = string.Empty;
            if (productSystem == Global.UNIT_SYSTEM_TYPE_PROJECT)
            {
                // If command data, the application or the active document is missing, the
                // null-conditional chain yields null and the result falls back to imperial.
                Document doc = _productDataProvider.CommandData?.Application?.ActiveUIDocument?.Document;
                if (doc == null)
                    return Global.UNIT_SYSTEM_TYPE_IMPERIAL;

                // Any DisplayUnitSystem value other than IMPERIAL or METRIC also maps to imperial.
                switch (doc.DisplayUnitSystem)
                {
                    case DisplayUnit.IMPERIAL:
                        result = Global.UNIT_SYSTEM_TYPE_IMPERIAL;
                        break;

                    case DisplayUnit.METRIC:
                        result = Global.UNIT_SYSTEM_TYPE_METRIC;
                        break;

                    default:
                        result = Global.UNIT_SYSTEM_TYPE_IMPERIAL;
                        break;
                }
            }
            else
            {
                if (productSystem == Global.UNIT_SYSTEM_TYPE_METRIC)
                {
                    result = Global.UNIT_SYSTEM_TYPE_METRIC;
                }
                else
                {
                    result = Global.UNIT_SYSTEM_TYPE_IMPERIAL;
                }
            }

            return result;
        }

        /// <summary>
        /// Display update suggestion that contains the same Series variable as product in focus
        /// </summary>
        /// <param name="productInFocus">Product whose SeriesVar contained within Suggested products should be highlighted</param>
        internal void SelectSeriesProducts(ProductNew productInFocus)
        {
            try
            {
                _logger.Info("Displaying Upgrade Info");

                if (productInFocus == null)
                {
                    _logger.Info("Selected product is null");
                    return;
                }

                // The focus product itself is included when it is in Products. This method only
                // sets the flag; flags from earlier calls are never cleared.
                foreach (ProductNew product in Products.Where(a => a.Series == productInFocus.Series).ToList())
                {
                    product.IsPreSelected = true;
                }

                _logger.Info($"Pre-selected products with series {productInFocus.Series}");
            }
            catch (Exception ex)
            {
                _logger.Error($"Error displaying upgrade info for product: {productInFocus?.Name}", exception: ex);
            }
        }

        /// <summary>
        /// add resolution description (because of Revit display language)
        /// </summary>
        /// <param name="resCollection">resolution collection to be updated</param>
        internal void AppendResolutionText(ref List<string> resCollection)
        {
            try
            {
                _logger.Info("Going to add resolution descriptions");

                if (resCollection == null)
                {
                    _logger.Warning("Resolution collection is null");
                    return;
                }

                // An index loop is used because assigning through the list indexer during a
                // foreach would invalidate the enumerator.
                for (var i = 0; i < resCollection.Count; i++)
                {
                    var resolution = resCollection[i];
                    // Entries are matched exactly against the constants. An entry equal to
                    // RES_1080P becomes that value followed by " - 1920x1080px". On a second call
                    // it no longer equals the constant, so it is not labelled twice. Unknown
                    // entries are left alone.
                    switch (resolution)
                    {
                        // The original and 4K entries get their description constants appended.
                        // The three fixed resolutions get literal pixel sizes.
                        case Global.RES_ORIG:
                            resCollection[i] = resCollection[i] + Global.RES_ORIG_DESC;
                            break;
                        case Global.RES_80P:
                            resCollection[i] = $"{Global.RES_80P} - 796x520px";
                            break;

                        case Global.RES_768P:
                            resCollection[i] = $"{Global.RES_768P} - 1024x768px";
                            break;

                        case Global.RES_1080P:
                            resCollection[i] = $"{Global.RES_1080P} - 1920x1080px";
                            break;

                        case Global.RES_4K:
                            resCollection[i] = resCollection[i] + Global.RES_4K_DESC;
                            break;

                        default:
                            break;
                    }
                }
                _logger.Info($"Added resolution descriptions for {resCollection.Count} items");
            }
            catch (Exception ex)
            {
                _logger.Error("Error adding resolution descriptions", exception: ex);
            }
        }

        #endregion

        #region private methods
        /// <summary>
        /// Uses the same offline-then-connectivity gate as FetchProducts. When that gate fails it
        /// returns an empty list instead of throwing.
        /// </summary>
        private BindingList<ProductNew> LoadAllOnlineProducts(bool useRedisCache)
        {
            _logger.Info("Attempting to load products from API and Redis cache");

            if (!PluginSettings.Settings.OfflineMode && API.IsInternetConnected())
            {
                var apiDictOut = new Dictionary<string, string>();
                BindingList<ProductNew> products = FetchProductsFromAzure(useRedisCache, PluginSettings.Settings.OnlyLoadableFamilies, ref apiDictOut);

                // Catalog errors reported in apiDictOut are sent to telemetry, tagged with this
                // type and method name.
                if (apiDictOut.Count > 0)
                    Telemetry.Show2(Global.mgsPiaErrors, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + Global.dash + System.Reflection.MethodBase.GetCurrentMethod()?.Name, apiDictOut, null);

                return products;
            }

            return new BindingList<ProductNew>();
        }

        /// <summary>
        /// This method loads required config and then using the config loads products
        /// </summary>
        private BindingList<ProductNew> LoadJSONProducts()
        {
            _logger.Info("Going to load products from JSON");
            try
            {
                // The config comes from LocalFolder, Global.dash and the config file name. If
                // LoadConfigJSON returns false, no fetch happens and the caller gets an empty
                // list.
                if (API.LoadConfigJSON(out Config config, PluginSettings.Settings.LocalFolder + Global.dash + Properties.Settings.Default.ConfigOnlineFile))
                    return FetchProducts(config, null);
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to load/fetch products from JSON :(", exception: ex);
            }

            return new BindingList<ProductNew>();
        }
        #endregion
    }
}

using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.Models;
using TelnoBex;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using PluginSettings = PelteDex.PluginSettings;
using TelnoBex.Interfaces;
using TelnoBex.Enums;
using Autodesk.Revit.ExtensibleStorage;
using Autodesk.Revit.UI.Macros;
using PelteDex.Interfaces;
using Application = Autodesk.Revit.ApplicationServices.Application;
using TelnoBex.PIAAPI.API;
using TelnoBex.PIAAPI.Classes.DataSource;
using TelnoBex.PIAAPI;

/// <summary>
/// Implementation of product management service for Product Browser.
/// Handles product loading from API/cache, filtering, favorites, and data enrichment.
/// </summary>
internal sealed class ProductService : IProductService
{
    private readonly ILogger _logger;
    private readonly ICacheService _cacheService;
    private readonly ISettingsService _settingsService;
    private readonly IFileService _fileService;
    private readonly IProductDataProvider _productDataProvider;
    private BindingList<ProductNew> _products;

    internal ProductService(
        ILogger logger,
        ICacheService cacheService,
        ISettingsService settingsService,
        IFileService fileService,
        IProductDataProvider productDataProvider)
    {
        // All collaborators are required, and a null one fails at construction rather than on
        // first use.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _cacheService = cacheService ?? throw new ArgumentNullException(nameof(cacheService));
        _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        _productDataProvider = productDataProvider ?? throw new ArgumentNullException(nameof(productDataProvider));

        // Initialize products collection
        _products = new BindingList<ProductNew>();
    }

    /// <summary>
    /// Gets or sets the current collection of products.
    /// </summary>
    public BindingList<ProductNew> Products
    {
        // The getter never returns null; a null value set from outside is replaced by a new empty
        // list on the next read.
        get => _products ??= new BindingList<ProductNew>();
        set => _products = value;
    }

    /// <summary>
    /// Initializes the products collection with default data.
    /// </summary>
    /// <returns>Initialized BindingList of ProductNew</returns>
    public BindingList<ProductNew> InitializeProducts()
    {
        var products = LoadProductList();
        Products = products;
        return products;
    }

    /// <summary>
    /// Loads products from API or cache based on offline mode and cache availability.
    /// </summary>
    /// <param name="config">Configuration for API</param>
    /// <param name="configFromCache">Cached config if available</param>
    /// <returns>Loaded products</returns>
    public BindingList<ProductNew> LoadProductsFromApiOrCache(Config config, object configFromCache = null)
    {
        var products = LoadProductsOrLocalFallback(config, configFromCache);
        Products = products;
        return products;
    }

    /// <summary>
    /// Loads products from Azure PIA with optional Redis integration.
    /// </summary>
    /// <param name="useRedis">Whether to use Redis cache</param>
    /// <param name="onlyLoadable">Whether to load only loadable families</param>
    /// <param name="errors">Collection to store any errors</param>
    /// <returns>Loaded products</returns>
    public BindingList<ProductNew> LoadProductsFromAzurePIA(bool useRedis, bool onlyLoadable, ref Dictionary<string, string> errors)
    {
        var products = FetchProductsFromAzure(useRedis, onlyLoadable, ref errors);
        Products = products;
        return products;
    }

    /// <summary>
    /// Enriches existing products with PIA linked data.
    /// </summary>
    /// <param name="products">Products to enrich</param>
    /// <param name="errors">Collection to store any errors</param>
    public void EnrichProductsWithPiaData(ref List<ProductNew> products, ref Dictionary<string, string> errors)
    {
        ApplyPiaData(ref products, ref errors);
    }

    /// <summary>
    /// Gets all products with system filtering applied.
    /// </summary>
    /// <returns>Filtered list of products</returns>
    public List<ProductNew> GetAllProductsWithSystemFilter()
    {
        var products = GetFilteredProducts();
        return products;
    }

    /// <summary>
    /// Gets a product by its ID.
    /// </summary>
    /// <param name="productId">The product ID</param>
    /// <returns>The found product, or null if not found</returns>
    public ProductNew GetProductById(long productId)
    {
        var product = FindProductById(productId);
        return product;
    }

    /// <summary>
    /// Removes a product by its ID.
    /// </summary>
    /// <param name="products">The products collection</param>
    /// <param name="productId">The product ID to remove</param>
    public void RemoveProductById(BindingList<ProductNew> products, long productId)
    {
        RemoveProductsById(products, productId);
    }

    /// <summary>
    /// Gets product URL from backup CSV file.
    /// </summary>
    /// <param name="product">The product</param>
    /// <returns>The product URL or empty string if not found</returns>
    public string GetProductUrlFromBackup(ProductNew product)
    {
        var url = ReadBackupProductUrl(product);
        return url;
    }

    /// <summary>
    /// Switches between online and offline mode.
    /// </summary>
    /// <param name="offline">Whether to switch to offline mode</param>
    public void SwitchOfflineMode(bool offline)
    {
        ApplyOfflineMode(offline);
    }

    /// <summary>
    /// Reconfigures data sources and reloads products.
    /// </summary>
    public void ReconfigureDataSources()
    {
        ReloadProducts();
    }

    /// <summary>
    /// Adds a product to favorites locally and syncs with server if configured.
    /// </summary>
    /// <param name="product">The product to add to favorites</param>
    public void AddProductToFavorites(ProductNew product)
    {
        try
        {
            // The product name is the favourite key, so products with no name can never be
            // favourites.
            if (product != null && !string.IsNullOrEmpty(product.Name))
            {
                // Add to local favorites (RegisterInfo API) - synchronous
                _settingsService.SaveFavoriteProduct(product.Name);
                // The flag is set only after the settings write returns. A failed write leaves the
                // product unmarked.
                product.IsFavorite = true;
                _logger.Info($"Added {product.Name} to favorites successfully");
            }
            else
            {
                _logger.Warning("Cannot add invalid product to favorites");
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error adding product to favorites: {product?.Name}", ex);
        }
    }

    /// <summary>
    /// Removes a product from favorites locally and syncs with server if configured.
    /// </summary>
    /// <param name="product">The product to remove from favorites</param>
    public void RemoveProductFromFavorites(ProductNew product)
    {
        try
        {
            if (product != null && !string.IsNullOrEmpty(product.Name))
            {
                // Remove from local favorites (RegisterInfo API) - synchronous
                _settingsService.RemoveFavoriteProduct(product.Name);
                product.IsFavorite = false;
                _logger.Info($"Removed {product.Name} from favorites successfully");
            }
            else
            {
                _logger.Warning("Cannot remove invalid product from favorites");
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error removing product from favorites: {product?.Name}", ex);
        }
    }

    /// <summary>
    /// Toggles the favorite status of a product.
    /// </summary>
    /// <param name="product">The product to toggle</param>
    public void ToggleProductFavorite(ProductNew product)
    {
        try
        {
            if (product == null)
            {
                _logger.Warning("Cannot toggle favorite for null product");
                return;
            }

            // Add and Remove catch and log their own failures. If one fails, IsFavorite keeps its
            // old value, and the log line below reports that unchanged state.
            if (product.IsFavorite)
            {
                RemoveProductFromFavorites(product);
            }
            else
            {
                AddProductToFavorites(product);
            }

            _logger.Info($"Toggled favorite status for {product.Name}: {product.IsFavorite}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error toggling favorite status for {product?.Name}", ex);
        }
    }

    /// <summary>
    /// Synchronizes favorite states between locally cached RegisterInfo and current products.
    /// </summary>
    public void SyncFavoriteStates()
    {
        try
        {
            if (Products == null)
            {
                _logger.Warning("Cannot sync favorites when Products collection is null");
                return;
            }

            // Get current favorites synchronously
            var localFavorites = _settingsService.GetFavoriteProducts();
            var updatedCount = 0;

            // Update favorite states based on RegisterInfo cache
            foreach (var product in Products)
            {
                if (product != null && !string.IsNullOrEmpty(product.Name))
                {
                    // Favourites are matched by product name, not by id. Products without a name
                    // keep their current flag.
                    var shouldBeFavorite = localFavorites.Contains(product.Name);
                    if (product.IsFavorite != shouldBeFavorite)
                    {
                        product.IsFavorite = shouldBeFavorite;
                        updatedCount++;
                    }
                }
            }

            // The count covers only products whose flag actually changed.
            _logger.Info($"Favorite states synchronized. Updated {updatedCount} products out of {Products.Count} total products");
        }
        catch (Exception ex)
        {
            _logger.Error("Error synchronizing favorite states", ex);
        }
    }

    /// <summary>
    /// Displays suggested update for a product by pre-selecting the products of the same series.
    /// </summary>
    /// <param name="productForUpdate">The product to suggest for update</param>
    public void DisplaySuggestedUpdate(ProductNew productForUpdate)
    {
        HighlightSeriesProducts(productForUpdate);
    }

    /// <summary>
    /// Adds resolution descriptions to affected families.
    /// </summary>
    /// <param name="fullListing">List of changes to process</param>
    public void AddResolutionDescriptions(ref List<string> fullListing)
    {
        ApplyResolutionUnits(ref fullListing);
    }

    #region Private Helper Methods

    /// <summary>
    /// Loads initial products using API configuration or cache.
    /// </summary>
    /// <returns>Loaded products collection</returns>
    internal BindingList<ProductNew> LoadProductList()
    {
        try
        {
            _logger.Info("Loading initial products...");

            // Get cached and online keys
            _settingsService.GetRegistryValue(PelteDex.Global.registryPath, "CacheKey");
            _settingsService.GetRegistryValue(PelteDex.Global.registryPath, "ProviderID");
            var useCache = PluginSettings.Settings.UseRedisCache;
            // A configured Redis cache is used only when the server answers right now. Otherwise
            // the load goes straight to the API.
            if (useCache)
            {
                var isRedisConnected = API.IsRedisConnected();
                useCache = isRedisConnected;
                _logger.Info($"Use Redis caching is enabled and active, redis server is: {isRedisConnected}");
            }

            // If the online load throws, LoadFallbackProducts reads the saved config and runs
            // LoadProductsOrLocalFallback. If that fails too, the result is an empty list, never
            // null.
            try
            {
                var products = LoadProductsWhenOnline(useCache);
                // Remove specific products (based on their Id)
                products.All(x =>
                {
                    x.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase;
                    x.ImageToShow = null;
                    return true;
                });
                // The two fixed ids are dropped after every successful load. Every entry with a
                // matching id is removed, and an id that is not present leaves the list unchanged.
                long idToRemove = 60000 - 1;
                long idToRemove2 = 60005;
                RemoveProductsById(products, idToRemove);
                RemoveProductsById(products, idToRemove2);
                return products;
            }
            catch (Exception ex)
            {
                _logger.Error("Failed loading cache, retrying API directly", ex);
                return LoadFallbackProducts();
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to load initial products", ex);
            return new BindingList<ProductNew>();
        }
    }

    /// <summary>
    /// Loads products from API or cache based on configuration and mode.
    /// </summary>
    /// <param name="config">API configuration</param>
    /// <param name="configFromCache">Cached configuration object</param>
    /// <returns>Loaded products collection</returns>
    internal BindingList<ProductNew> LoadProductsOrLocalFallback(Config config, object configFromCache)
    {
        try
        {
            _logger.Info("Loading products from API or cache...");

            var products = new List<ProductNew>();
            var errors = new Dictionary<string, string>();
            // Offline mode is checked first, so no connection test is made while offline. Being
            // online needs both offline mode off and a detected connection.
            var isOnline = !PluginSettings.Settings.OfflineMode && API.IsInternetConnected();

            BindingList<ProductNew> result;
            if (isOnline)
            {
                // Use the synchronous version
                var loadedProducts = FetchProductsFromAzure(
                    PluginSettings.Settings.UseRedisCache,
                    PluginSettings.Settings.OnlyLoadableFamilies,
                    ref errors);

                // Errors from the fetch are collected in the dictionary rather than thrown. They
                // are tracked, and the products loaded so far are still returned.
                if (errors.Count > 0)
                    LogHelper.Track(
                        "Error",
                        $"{System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}",
                        errors,
                        null);

                result = loadedProducts;
            }
            else
            {
                // Offline mode reads the locally cached product file.
                var localFolder = PluginSettings.Settings.LocalFolder;
                if (!localFolder.EndsWith(@"\"))
                    localFolder += @"\";
                result = API.LoadJson(localFolder + PelteDex.Properties.Settings.GetInstance().ProductsOnlineFile);
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to load products from API or cache", ex);
            try
            {
                //using LokalCache
                var localFolder = PluginSettings.Settings.LocalFolder;
                // A trailing backslash is added only when it is missing, before the file name is
                // joined on.
                bool hasSeparator = localFolder.EndsWith(@"\");
                if (!hasSeparator)
                    localFolder += @"\";
                var products = API.LoadJson(localFolder + @"\" + PelteDex.Properties.Settings.GetInstance().ProductsOnlineFile);
                return products;
            }
            catch (Exception ex1)
            {
                _logger.Error("Failed to load products from cache after failure of API", ex1);
                return new BindingList<ProductNew>();
            }
        }
    }

    /// <summary>
    /// Loads products from Azure API using PIA data integration.
    /// </summary>
    /// <param name="useRedis">Whether to use Redis cache</param>
    /// <param name="onlyLoadable">Whether to include only loadable products</param>
    /// <param name="errors">Dictionary to collect errors</param>
    /// <returns>Loaded products collection</returns>
    internal BindingList<ProductNew> FetchProductsFromAzure(bool useRedis, bool onlyLoadable, ref Dictionary<string, string> errors)
    {
        try
        {
            _logger.Info("Loading products from Azure PIA...");
            // Any exception from the fetch becomes an entry under a fixed key and an empty list.
            // The caller therefore always gets a collection.
            var products = FamilyExistenceChecker.LoadProductsFromAzurePIA(useRedis, onlyLoadable, ref errors, false);
            return products;
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to load products from Azure PIA", ex);
            errors.Add("Error getting all products", ex.Message);
            return new BindingList<ProductNew>();
        }
    }

    /// <summary>
    /// Enriches products with additional data from Azure PIA API.
    /// </summary>
    /// <param name="products">Products to enrich</param>
    /// <param name="errors">Dictionary to collect errors</param>
    internal void ApplyPiaData(ref List<ProductNew> products, ref Dictionary<string, string> errors)
    {
        try
        {
            _logger.Info("Loading PIA linked data...");
            var idsToSkip = products.Select(x => x.Id).Distinct().ToList();
            var items = TelnoBex.PIAAPI.PIAAPI.GetItems(ref errors);

            // The PIA items are merged into the list passed by ref. The product count may differ
            // afterwards, which is why it is logged.
            TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(items, ref products);

            _logger.Info($"PIA data integration completed. Products count after integration: {products.Count}");
        }
        catch (Exception ex)
        {
            // A failure here leaves the products as they were before the merge and records the
            // message in errors.
            _logger.Error("Error loading PIA linked data", ex);
            errors.Add("Error loading PIA linked data", ex.Message);
        }
    }

    /// <summary>
    /// Gets all products with system filtering applied based on measurement system.
    /// </summary>
    /// <returns>Filtered list of products</returns>
    internal List<ProductNew> GetFilteredProducts()
    {
        try
        {
            _logger.Info("GetAllProductsWithSystemFilter called");

            var products = Products;
            var currentMeasurement = _productDataProvider.CurrentSystem;

            if (products == null || products.Count == 0)
            {
                _logger.Info("No products available when GetAllProductsWithSystemFilter is called");
                return new List<ProductNew>();
            }

            // A product whose State is false is treated as discontinued and is left out unless
            // ShowDiscontinued is set.
            var showDiscontinued = _productDataProvider.ShowDiscontinued;

            // The ALL setting skips the unit system filter entirely and applies only the
            // discontinued rule.
            if (currentMeasurement == Constants.ALL)
            {
                var allResult = showDiscontinued ? products.ToList() : products.Where(x => x.State).ToList();
                return allResult;
            }

            var currentDocumentMeasurement = GetCurrentDocumentMeasurement(currentMeasurement);
            // Unit systems match case-insensitively, so "metric" equals "METRIC". A product with a
            // null ProductSystem throws here, and the catch returns an empty list.
            var filteredByDefault = products.Where(x => x.ProductSystem.Equals(currentDocumentMeasurement, StringComparison.InvariantCultureIgnoreCase));
            var defaultResult = showDiscontinued ? filteredByDefault.ToList() : filteredByDefault.Where(x => x.State).ToList();
            return defaultResult;
        }
        catch (Exception ex)
        {
            _logger.Error("Error filtering products by measurement system", ex);
            return new List<ProductNew>();
        }
    }

    /// <summary>
    /// Gets a product by its unique identifier.
    /// </summary>
    /// <param name="productId">Product ID to search for</param>
    /// <returns>The found product or null</returns>
    internal ProductNew FindProductById(long productId)
    {
        try
        {
            _logger.Info($"GetProductById called: {productId}");

            var products = Products;

            if (products == null || products.Count == 0)
            {
                _logger.Info("No products available when GetAllProductsWithSystemFilter is called");
                return null;
            }

            // Only the first product with the id is returned, even if duplicates exist.
            var product = products.FirstOrDefault(x => x.Id == productId);

            if (product != null)
            {
                _logger.Info($"Product has been found: {product.Name}");
            }
            else
            {
                _logger.Info($"Product with id {productId} has not been found");
            }

            return product;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error retrieving product by ID {productId}", ex);
            return null;
        }
    }

    /// <summary>
    /// Removes a product from the collection by its unique identifier.
    /// </summary>
    /// <param name="products">The collection to remove from</param>
    /// <param name="productId">Product ID to remove</param>
    internal void RemoveProductsById(BindingList<ProductNew> products, long productId)
    {
        try
        {
            _logger.Info($"RemoveProductById called: {productId}");

            // Matches are copied to a list first, because removing items while enumerating the
            // BindingList would invalidate the enumeration.
            var itemsToRemove = products.Where(x => x.Id == productId).ToList();
            var itemsToRemoveCount = itemsToRemove.Count;

            foreach (var item in itemsToRemove)
            {
                products.Remove(item);
            }

            _logger.Info($"RemoveProductById completed. Removed {itemsToRemoveCount} items with id {productId}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error removing product by ID {productId}", ex);
        }
    }

    /// <summary>
    /// Gets product URL from backup CSV file.
    /// </summary>
    /// <param name="product">The product</param>
    /// <returns>The product URL or empty string if not found</returns>
    internal string ReadBackupProductUrl(ProductNew product)
    {
        try
        {
            _logger.Info($"GetProductUrlFromBackup called: {product.Name}");

            // The backup path is LocalFolder\ProductSystem\Filename.csv. For example, system
            // "Metric" and file "A1" give LocalFolder\Metric\A1.csv. A null product or null Files
            // throws, and the catch returns an empty string.
            var localFile = PluginSettings.Settings.LocalFolder + @"\" + product.ProductSystem + @"\" + product.Files.Filename + ".csv";
            var fileInfo = new System.IO.FileInfo(localFile);

            if (!fileInfo.Exists)
            {
                _logger.Info($"Backup file does not exist: {localFile}");
                return string.Empty;
            }

            var backupResult = _fileService.ConvertCsvToDataTable(fileInfo.FullName);

            // A file that exists but has no rows gives an empty string, the same result as a
            // missing file.
            if (backupResult.Rows.Count > 0)
            {
                try
                {
                    // Column names are matched in lower case and by substring. A "WebURL_Main"
                    // header therefore matches, and the first matching column wins. The
                    // "productwebsite" column is tried only when no "weburl" column exists.
                    var column = backupResult.Columns.Cast<DataColumn>()
                        .Where(x => x.ColumnName.ToLower().Contains("weburl")).FirstOrDefault();

                    if (column == null)
                    {
                        column = backupResult.Columns.Cast<DataColumn>()
                            .Where(x => x.ColumnName.ToLower().Contains("productwebsite")).FirstOrDefault();

                        if (column == null)
                        {
                            return string.Empty;
                        }
                    }

                    // Only the first data row is read. A DBNull cell gives an empty string.
                    string cellValue = backupResult.Rows[0][column].ToString();
                    _logger.Info($"Extracted Weburl: {cellValue}");

                    return cellValue;
                }
                catch (Exception ex)
                {
                    _logger.Error("Error reading Weburl column from backup data", ex);
                    return string.Empty;
                }
            }

            return string.Empty;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error extracting Weburl from CSV file: {product?.Name}", ex);
            return string.Empty;
        }
    }

    /// <summary>
    /// Switches between online and offline mode.
    /// </summary>
    /// <param name="offline">Whether to switch to offline mode</param>
    internal void ApplyOfflineMode(bool offline)
    {
        try
        {
            if (offline)
            {
                // Only the switch to offline is tracked. Switching back online is logged locally
                // only.
                LogHelper.Track("Change Mode Online Offline", "Switched to offline mode", null, null);
            }

            _logger.Info($"SwitchOfflineMode called: offline local = {offline}");
            // Only the setting changes here. Products already loaded stay until the next reload,
            // which then reads this flag.
            PluginSettings.Settings.OfflineMode = offline;
        }
        catch (Exception ex)
        {
            LogHelper.Track("Change Mode Online Offline", $"Error switching from offline to online and back: {offline}", null, null);
            _logger.Error($"Error switching from offline to online and back: {offline}", ex);
        }
    }

    /// <summary>
    /// Reconfigures data sources and reloads products.
    /// </summary>
    internal void ReloadProducts()
    {
        try
        {
            _logger.Info("ReconfigureDataSources called");
            // The current list object is cleared in place. Anything bound to it shows an empty
            // list until the new collection is assigned below.
            Products?.Clear();

            // InitializeProducts already assigns Products. The assignment below sets the same list
            // again.
            var products = InitializeProducts();

            if (products == null)
            {
                _logger.Info("ReconfigureDataSources completed: Products are null");
            }

            Products = products;
        }
        catch (Exception ex)
        {
            _logger.Error("Error reconfiguring data sources", ex);
        }
    }

    /// <summary>
    /// Determines the current document measurement system based on context.
    /// </summary>
    /// <param name="currentCommandLevelMeasurement">Measurement from command context</param>
    /// <returns>Document measurement system constant</returns>
    private string GetCurrentDocumentMeasurement(string currentCommandLevelMeasurement)
    {
        string result = string.Empty;

        // FOLLOW_MODEL reads the active document's display units. With no open document, or with
        // any unit other than IMPERIAL, the result is metric.
        if (currentCommandLevelMeasurement == Constants.FOLLOW_MODEL)
        {
            Document doc = _productDataProvider.CommandData?.Application?.ActiveUIDocument?.Document;

            if (doc == null)
            {
                return Constants.METRIC;
            }

            switch (doc.DisplayUnitSystem)
            {
                case DisplayUnit.METRIC:
                    result = Constants.METRIC;
                    break;
                case DisplayUnit.IMPERIAL:
                    result = Constants.INCH;
                    break;
                default:
                    result = Constants.METRIC;
                    break;
            }
        }
        else
        {
            // Any explicit setting other than INCH is treated as metric.
            if (currentCommandLevelMeasurement == Constants.INCH)
            {
                result = Constants.INCH;
            }
            else
            {
                result = Constants.METRIC;
            }
        }

        var returnResult = result;
        return returnResult;
    }

    /// <summary>
    /// Displays suggested update for a product by pre-selecting the products of the same series.
    /// </summary>
    /// <param name="productForUpdate">The product to suggest for update</param>
    internal void HighlightSeriesProducts(ProductNew productForUpdate)
    {
        try
        {
            _logger.Info("DisplaySuggestedUpdate in ProductService");

            if (productForUpdate == null)
            {
                _logger.Info("productForUpdate is NULL in DisplaySuggestedUpdate()");
                return;
            }

            // Series is compared by equality, so the product passed in is selected too. Products
            // that were pre-selected earlier are not cleared, so repeated calls add to the
            // selection.
            var listOfFamiliesSameSeries = Products
                .Where(new Func<ProductNew, bool>((ProductNew x) =>
                {
                    bool flag = x.Series == productForUpdate.Series;
                    return flag;
                })).ToList<ProductNew>();

            foreach (var product in listOfFamiliesSameSeries)
            {
                product.IsPreSelected = true;
            }

            _logger.Info($"DisplaySuggestedUpdate completed: Family: {productForUpdate.Series}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error displaying suggested update: {productForUpdate?.Name}", ex);
        }
    }

    /// <summary>
    /// Adds resolution descriptions to affected families.
    /// </summary>
    /// <param name="fullListing">List of changes to enhance</param>
    internal void ApplyResolutionUnits(ref List<string> fullListing)
    {
        try
        {
            _logger.Info("AddResolutionDescriptions called");

            // A null list is logged and left alone. An empty list just runs zero iterations.
            if (fullListing == null)
            {
                _logger.Warning("FullListing is NULL in AddResolutionDescriptions. Nothing will be added");
                return;
            }

            for (int index = 0; index < fullListing.Count; index++)
            {
                string element = fullListing[index];

                // Labels match exactly and case-sensitively. Entries with other text are left
                // untouched, and calling this twice appends the description a second time.
                switch (element)
                {
                    case "Size Adjustment":
                        fullListing[index] += " => The geometric size of the product has been adjusted, this means that the overall dimension has changed due to either a correction in the component (this means more accurately can now be achieved compared to what was historically available) or an adjustment in the component (delivered version compared to the technical drawings supplied by the vendor). This could also mean that a redundant parameter has been moved back to type from instance.";
                        break;
                    case "Connection Resolution":
                        fullListing[index] += " => This means that there has been a conversion of all connectors to “Unspecified” type electrical as well as “Other type” mechanical connectors to allow maximum freedom connecting any family to another distribution line etc. Please note that this only is a change to the specific family, and not the overall distribution system.";
                        break;
                    case "Parameter Adjustment":
                        fullListing[index] += " => Parameters adjusted";
                        break;
                    case "Material Adjustment":
                        fullListing[index] += " => Materials adjusted";
                        break;
                    case "Family Update":
                        fullListing[index] += " => Family updated";
                        break;
                }
            }

            _logger.Info($"AddResolutionDescriptions completed. Modified {fullListing.Count} descriptions");
        }
        catch (Exception ex)
        {
            _logger.Error("Error adding resolution descriptions", ex);
        }
    }

    /// <summary>
    /// Loads products from Azure API when the application is online.
    /// </summary>
    /// <param name="useRedis">Whether to use Redis cache</param>
    /// <returns>Loaded products collection, empty when offline</returns>
    private BindingList<ProductNew> LoadProductsWhenOnline(bool useRedis)
    {
        _logger.Info("Loading products when online...");

        // This repeats the online check, so an offline start returns an empty list without any
        // call to Azure.
        var isOnline = !PluginSettings.Settings.OfflineMode && API.IsInternetConnected();
        if (isOnline)
        {
            var errors = new Dictionary<string, string>();
            var products = FetchProductsFromAzure(useRedis, PluginSettings.Settings.OnlyLoadableFamilies, ref errors);

            if (errors.Count > 0)
                LogHelper.Track(
                    "Error",
                    $"{System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}",
                    errors,
                    null);

            return products;
        }

        return new BindingList<ProductNew>();
    }

    /// <summary>
    /// Loads products using the locally saved configuration when the main load fails.
    /// </summary>
    /// <returns>Fallback products collection</returns>
    private BindingList<ProductNew> LoadFallbackProducts()
    {
        _logger.Info("Trying simple load direct from API");

        try
        {
            // The fallback depends on the saved config file in LocalFolder. If it cannot be read,
            // LoadConfigJSON returns false and the result is an empty list.
            if (API.LoadConfigJSON(out Config config, PluginSettings.Settings.LocalFolder + @"\" + PelteDex.Properties.Settings.GetInstance().ConfigOnlineFile))
            {
                var fallbackProducts = LoadProductsOrLocalFallback(config, null);
                return fallbackProducts;
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Fallback API load also failed", ex);
        }

        return new BindingList<ProductNew>();
    }
    #endregion
}

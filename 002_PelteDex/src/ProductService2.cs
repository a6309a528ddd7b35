using PluginSettings = PelteDex.PluginSettings;
using Autodesk.Revit.DB;
using PelteDex;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Global = PelteDex.Global;
using Settings = PelteDex.Properties.Settings;

internal sealed class ProductService2 : IProductService
{
    private readonly ILogger _logger;
    private readonly ICacheService _cacheService;
    private readonly ISettingsService _settingsService;
    private readonly IFileService _fileService;
    private readonly IProductDataProvider _dataProvider;
    private BindingList<ProductNew> _products;

    internal ProductService2(
        ILogger logger,
        ICacheService cacheService,
        ISettingsService settingsService,
        IFileService fileService,
        IProductDataProvider dataProvider)
    {
        // Every dependency is required; construction fails at once rather than on first use.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _cacheService = cacheService ?? throw new ArgumentNullException(nameof(cacheService));
        _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        _dataProvider = dataProvider ?? throw new ArgumentNullException(nameof(dataProvider));
        _products = new BindingList<ProductNew>();
    }

    #region IProductService Implementation

    /// <summary>
    /// Gibt die aktuell geladene Produktliste als BindingList zurück.
    /// Falls noch nicht initialisiert, wird eine leere Liste erstellt.
    /// </summary>
    public BindingList<ProductNew> Products
    {
        // A null assigned through the setter is replaced by a new empty list on the next read, so
        // the getter never returns null.
        get => _products ??= new BindingList<ProductNew>();
        set => _products = value;
    }

    /// <summary>
    /// Initialisiert die Produktliste mit Daten aus Redis Cache oder Fallback-Quellen.
    /// </summary>
    /// <returns>BindingList aller verfügbaren Produkte</returns>
    public BindingList<ProductNew> InitializeProducts()
    {
        var products = LoadProducts();
        Products = products;
        return products;
    }

    /// <summary>
    /// Lädt Produkte über die optimale verfügbare Datenquelle.
    /// Kann für Updates oder Neuladen von Daten verwendet werden.
    /// </summary>
    /// <param name="config">Konfigurationsobjekt</param>
    /// <param name="apiConfigUrl">URL der API-Konfiguration (optional)</param>
    /// <returns>BindingList der geladenen Produkte</returns>
    public BindingList<ProductNew> LoadProductsFromApiOrCache(Config config, object apiConfigUrl = null)
    {
        var products = LoadProductsWithFallback(config, apiConfigUrl);
        Products = products;
        return products;
    }

    /// <summary>
    /// Lädt Produkte direkt von Azure PIA.
    /// </summary>
    /// <param name="useRedis">Redis-Cache verwenden</param>
    /// <param name="onlyLoadableFamilies">Nur ladbare Familien einschließen</param>
    /// <param name="errorDetails">Dictionary für Fehlerinformationen</param>
    /// <returns>BindingList der PIA-Produkte</returns>
    public BindingList<ProductNew> LoadProductsFromAzurePIA(bool useRedis, bool onlyLoadableFamilies, ref Dictionary<string, string> errorDetails)
    {
        var products = LoadProductsFromPia(useRedis, onlyLoadableFamilies, ref errorDetails);
        Products = products;
        return products;
    }

    /// <summary>
    /// Fügt PIA-spezifische Daten zu den vorhandenen Produkten hinzu (Enrichment).
    /// </summary>
    /// <param name="products">Referenz auf die zu erweiternde Produktliste</param>
    /// <param name="errorDetails">Dictionary für Fehlerinformationen</param>
    public void EnrichProductsWithPiaData(ref List<ProductNew> products, ref Dictionary<string, string> errorDetails)
    {
        AddPiaData(ref products, ref errorDetails);
    }

    /// <summary>
    /// Filtert Produkte nach aktuellem System
    /// </summary>
    /// <returns>Liste der gefilterten Produkte</returns>
    public List<ProductNew> GetAllProductsWithSystemFilter()
    {
        return GetFilteredProducts();
    }

    /// <summary>
    /// Sucht ein spezifisches Produkt anhand der eindeutigen ID
    /// </summary>
    /// <param name="productId">ID des gesuchten Produkts</param>
    /// <returns>Das gefundene Produkt oder null falls nicht gefunden</returns>
    public ProductNew GetProductById(long productId)
    {
        return FindProductById(productId);
    }

    /// <summary>
    /// Entfernt ein Produkt anhand der eindeutigen ID aus einer Produktliste
    /// </summary>
    /// <param name="products">Die BindingList, aus der das Produkt entfernt werden soll</param>
    /// <param name="productId">ID des zu entfernenden Produkts</param>
    public void RemoveProductById(BindingList<ProductNew> products, long productId)
    {
        RemoveMatchingProducts(products, productId);
    }

    /// <summary>
    /// Ermittelt die Download-URL aus der failed.txt im download-backup Verzeichnis
    /// </summary>
    /// <param name="product">Das Produkt</param>
    /// <returns>Die ermittelte URL oder leerer String bei Fehlern</returns>
    public string GetProductUrlFromBackup(ProductNew product)
    {
        return ResolveBackupFilePath(product);
    }

    /// <summary>
    /// Schaltet Online/Offline-Modus um.
    /// </summary>
    /// <param name="offline">Offline-Modus aktivieren</param>
    public void SwitchOfflineMode(bool offline)
    {
        ApplyOfflineMode(offline);
    }

    /// <summary>
    /// Lädt die Datenquellen neu.
    /// </summary>
    public void ReconfigureDataSources()
    {
        ResetProducts();
    }

    /// <summary>
    /// Fügt ein Produkt zu den Favoriten hinzu
    /// </summary>
    /// <param name="product">Das Produkt</param>
    public void AddProductToFavorites(ProductNew product)
    {
        try
        {
            // Products without a name are rejected because favourites are stored by name.
            if (product != null && !string.IsNullOrEmpty(product.Name))
            {
                _settingsService.SaveFavoriteProduct(product.Name);
                product.IsFavorite = true;
                _logger.Info("Product '" + product.Name + "' added to favorites");
            }
            else
            {
                _logger.Warning("Cannot add null or unnamed product to favorites");
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error adding product to favorites: " + (product?.Name), ex);
        }
    }

    /// <summary>
    /// Entfernt ein Produkt aus den Favoriten
    /// </summary>
    /// <param name="product">Das Produkt</param>
    public void RemoveProductFromFavorites(ProductNew product)
    {
        try
        {
            if (product != null && !string.IsNullOrEmpty(product.Name))
            {
                _settingsService.RemoveFavoriteProduct(product.Name);
                product.IsFavorite = false;
                _logger.Info("Product '" + product.Name + "' removed from favorites");
            }
            else
            {
                _logger.Warning("Cannot remove null or unnamed product from favorites");
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error removing product from favorites: " + (product?.Name), ex);
        }
    }

    /// <summary>
    /// Favorit-Status eines Produkts umschalten
    /// </summary>
    /// <param name="product">Das Produkt</param>
    public void ToggleProductFavorite(ProductNew product)
    {
        try
        {
            if (product == null)
            {
                _logger.Warning("Cannot toggle favorite for null product");
                return;
            }

            if (product.IsFavorite)
            {
                RemoveProductFromFavorites(product);
            }
            else
            {
                AddProductToFavorites(product);
            }

            // IsFavorite is read after the helper call, so the logged value is the state after the
            // toggle, not before it.
            _logger.Info("Product '" + product.Name + "' favorite status toggled to: " + product.IsFavorite);
        }
        catch (Exception ex)
        {
            _logger.Error("Error toggling product favorite: " + product?.Name, ex);
        }
    }

    /// <summary>
    /// Synchronisiert Favoriten-Status für alle geladenen Produkte
    /// </summary>
    public void SyncFavoriteStates()
    {
        try
        {
            if (Products == null)
            {
                _logger.Warning("No products available for favorite sync");
                return;
            }

            var favoriteNames = _settingsService.GetFavoriteProducts();
            var updatedCount = 0;

            foreach (var product in Products)
            {
                if (product != null && !string.IsNullOrEmpty(product.Name))
                {
                    // Matching is by product name, not Id, so products that share a name always
                    // end up with the same favourite state.
                    var shouldBeFavorite = favoriteNames.Contains(product.Name);
                    // Only changed products are counted and written, so a second sync with
                    // unchanged settings reports zero updates.
                    if (product.IsFavorite != shouldBeFavorite)
                    {
                        product.IsFavorite = shouldBeFavorite;
                            updatedCount++;
                    }
                }
            }

            _logger.Info("Favorite states synced - " + updatedCount + " products updated from " + Products.Count() + " total products");
        }
        catch (Exception ex)
        {
            _logger.Error("Error syncing favorite states", ex);
        }
    }

    /// <summary>
    /// Markiert alle Produkte derselben Serie als vorausgewählt
    /// </summary>
    public void DisplaySuggestedUpdate(ProductNew product)
    {
        MarkPreSelectedSeries(product);
    }

    /// <summary>
    /// Ergänzt die Auflösungsbeschreibungen um einen Zusatz
    /// </summary>
    /// <param name="descriptions">Referenz auf die Liste der Auflösungsbeschreibungen</param>
    public void AddResolutionDescriptions(ref List<string> descriptions)
    {
        AppendResolutionNotes(ref descriptions);
    }

    #endregion

    #region Private Implementation Methods

    /// <summary>
    /// Lädt Produkte aus dem Redis Cache oder Fallback-Quellen
    /// </summary>
    internal BindingList<ProductNew> LoadProducts()
    {
        try
        {
            _logger.Info("LoadProductsFromRedis...");

            var localFolder = _settingsService.GetRegistryValue(Global.registryPath, "DownloadPath");
            var productsFileName = _settingsService.GetRegistryValue(Global.registryPath, "ProductsFile");

            // 2. Versuche über Redis/Azure PIA zu laden, wenn nicht offline
            var useRedis = PluginSettings.Settings.UseRedisCache;
            var canUseRedis = useRedis;
            if (canUseRedis)
            {
                var isConnected = API.IsRedisConnected();
                canUseRedis = isConnected;
                _logger.Info("Redis downloads - isconnected: " + isConnected);
            }

            try
            {
                // This returns an empty list, not an exception, when offline mode is on or no
                // internet connection is found, so the removal steps below also run on an empty
                // list.
                var products = LoadProductsFromPiaOrLocal(canUseRedis);

                // All() is used only to run the assignment on every element; the lambda always
                // returns true, so no product is skipped and the result is discarded.
                _ = products.All(p =>
                {
                    p.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase;
                    p.ImageToShow = null;
                    return true;
                });

                // Every product with this Id is dropped from the loaded list before it is
                // returned, so callers never see entries with this Id or the next one.
                RemoveMatchingProducts(products, 59999);
                RemoveMatchingProducts(products, 60005);

                return products;
            }
            catch (Exception ex)
            {
                _logger.Error("Fehler beim Laden über Azure PIA/Redis", ex);
                // Only an exception in the inner block reaches this fallback; an empty but
                // successful load is returned as it is.
                return CreateEmptyProductList();
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error loading products from Redis/fallback", ex);
            return new BindingList<ProductNew>();
        }
    }

    /// <summary>
    /// Lädt Produkte über automatische Quellenerkennung
    /// </summary>
    internal BindingList<ProductNew> LoadProductsWithFallback(Config config, object apiConfigUrl)
    {
        try
        {
            _logger.Info("LoadProductFromAutoDetectedSource...");

            List<ProductNew> products = new();
            Dictionary<string, string> errorDetails = new Dictionary<string, string>();

            // 1. Prüfe Offline-Modus
            var isConnected = !PluginSettings.Settings.OfflineMode && API.IsInternetConnected()
;

            // 2. Versuche über Redis/Azure PIA zu laden, wenn nicht offline
            if (isConnected)
            {
                var queryFromPia = LoadProductsFromPia(PluginSettings.Settings.UseRedisCache, PluginSettings.Settings.OnlyLoadableFamilies, ref errorDetails);

                // The dictionary collects error details from the download; telemetry is sent only
                // when at least one entry was added.
                if (errorDetails.Count > 0)
                {
                    Telemetry.TrackEvent("GetProductSerialNumber", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "::" + MethodBase.GetCurrentMethod()?.Name, errorDetails, null);
                }

                return queryFromPia;
            }

            // When offline, the locally saved products file is read; if that fails, the catch
            // block tries it once more and then returns an empty list.
            return TelnoBex.API.LoadJson(PluginSettings.Settings.LocalFolder + "\\" + Settings.Default.ProductsOnlineFile);
        }
        catch (Exception ex)
        {
            _logger.Error("Error loading products from auto-detected source", ex);

            try
            {
                var localFolder = PluginSettings.Settings.LocalFolder;

                // A trailing backslash is ensured here, and one more is added in the path below,
                // so the file name always follows at least one separator.
                if (!localFolder.EndsWith("\\"))
                {
                    localFolder += "\\";
                }
                return TelnoBex.API.LoadJson(localFolder + "\\" + Settings.Default.ProductsOnlineFile);
            }
            catch (Exception fallbackEx)
            {
                _logger.Error("1. and 2. Loading also failed: ", fallbackEx);
                return new BindingList<ProductNew>();
            }
        }
    }

    /// <summary>
    /// Lädt Produkte von Azure PIA
    /// </summary>
    internal BindingList<ProductNew> LoadProductsFromPia(bool useRedis, bool onlyLoadableFamilies, ref Dictionary<string, string> errorDetails)
    {
        try
        {
            _logger.Info("GetProductFromAzurePIA...");

            // The last argument is passed as false on every call made from this class.
            return ProductDownloader.LoadProducts(useRedis, onlyLoadableFamilies, ref errorDetails, false);
        }
        catch (Exception ex)
        {
            _logger.Error("Error loading products from Azure PIA", ex);
            // Add throws if the key already exists, so this catch can itself throw when the
            // dictionary already holds an "Exception" entry.
            errorDetails.Add("Exception", ex.Message);

            return new BindingList<ProductNew>();
        }
    }

    /// <summary>
    /// Fügt PIA-spezifische Daten zu den vorhandenen Produkten hinzu (Enrichment)
    /// </summary>
    internal void AddPiaData(ref List<ProductNew> products, ref Dictionary<string, string> errorDetails)
    {
        try
        {
            _logger.Info("ProcessProducts...");

            var productIds = products.Select(p => p.Id).Distinct().ToList();
            var items = TelnoBex.PIAAPI.PIAAPI.GetItems(ref errorDetails);
            
            
            // The list is passed by ref, so the method called here may replace the caller's list
            // instance and not only change its items.
            TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(items, ref products);

            _logger.Info("Enriched " + products.Count + " products with PIA data");
        }
        catch (Exception ex)
        {
            _logger.Error("Error enriching products with PIA data", ex);
            // As above, Add throws when the key "Exception" is already present in the dictionary.
            errorDetails.Add("Exception", ex.Message);
        }
    }

    /// <summary>
    /// Filtert Produkte nach aktuellem System
    /// </summary>
    internal List<ProductNew> GetFilteredProducts()
    {
        try
        {
            _logger.Info("GetAllProductsWithSystemFilter...");
            
            var products = Products;
            var system = _dataProvider.CurrentSystem;

            if (products == null || products.Count == 0)
            {
                _logger.Info("No Products Present.");
                return new List<ProductNew>();
            }

            var showDiscontinued = _dataProvider.ShowDiscontinued;
            // For the "generic" system no unit-system filtering is done; only the State flag
            // (availability) can remove products.
            var isGenericSystem = system == "generic";

            if (isGenericSystem)
            {
                var filteredProducts = showDiscontinued
                    ? products.ToList()
                    : products.Where(x => x.State).ToList();
                
                return filteredProducts;
            }
            else
            {
                // Any system other than "imperial" yields its own name here, so the comparison
                // below matches only products whose ProductSystem text equals that string.
                var currentSystemText = DetermineCurrentSystemText(system);
            
                List<ProductNew> filteredProducts = showDiscontinued
                    ? products.Where(x => x.ProductSystem.Equals(currentSystemText, StringComparison.InvariantCultureIgnoreCase)).ToList()
                    : products.Where(x => x.ProductSystem.Equals(currentSystemText, StringComparison.InvariantCultureIgnoreCase) && x.State).ToList();
                
                return filteredProducts;
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error filtering products by system", ex);
            return new List<ProductNew>();
        }
    }

    /// <summary>
    /// Sucht ein spezifisches Produkt anhand der eindeutigen ID
    /// </summary>
    internal ProductNew FindProductById(long productId)
    {
        try
        {
            _logger.Info("FindProductById: " + productId);
            
            var products = Products;

            if (products == null || products.Count == 0)
            {
                _logger.Info("No Products Present.");
                return null;
            }

            // When several products share an Id, only the first in list order is returned.
            var foundProduct = products.FirstOrDefault(p => p.Id == productId);
            
            if (foundProduct != null)
            {
                _logger.Info("Found Product-ID: " + foundProduct.Name);
            }
            else
            {
                _logger.Info("Product with ID " + productId + " can't be found!");
            }

            return foundProduct;
        }
        catch (Exception ex)
        {
            _logger.Error("Error finding product by ID " + productId, ex);
            return null;
        }
    }

    /// <summary>
    /// Entfernt ein Produkt anhand der eindeutigen ID aus einer Produktliste
    /// </summary>
    internal void RemoveMatchingProducts(BindingList<ProductNew> products, long productId)
    {
        try
        {
            _logger.Info("DeleteProductById: " + productId);

            // The matches are copied with ToList before removal, because removing from the
            // BindingList while enumerating it would throw.
            var matchingProducts = products.Where(p => p.Id == productId).ToList();
            
            // Entferne alle passenden Produkte aus der Liste
            foreach (var product in matchingProducts)
            {
                products.Remove(product);
            }

            // The count is logged even when it is zero, so a missing Id is not treated as an
            // error.
            _logger.Info("Removed " + matchingProducts.Count + " Product(s) with ID: " + productId);
        }
        catch (Exception ex)
        {
            _logger.Error("Error removing product with ID " + productId, ex);
        }
    }

    /// <summary>
    /// Ermittelt die Download-URL aus der failed.txt im download-backup Verzeichnis
    /// </summary>
    internal string ResolveBackupFilePath(ProductNew product)
    {
        try
        {
            // product.Name is read before any null check, so a null product throws here and ends
            // in the outer catch, which returns an empty string.
            _logger.Info("GetProductUrlFromBackup: " + product.Name);
            
            var localFolder = PluginSettings.Settings.LocalFolder;
            // Example: folder "C:\Data", system "imperial" and file name "abc" give
            // "C:\Data\download-backup\imperial\abc\failed.txt", so the file name is used as a
            // folder.
            var filepath = localFolder + "\\download-backup\\" + product.ProductSystem + "\\" + product.Files.Filename + "\\failed.txt";
            var fileInfo = new FileInfo(filepath);
            
            if (!fileInfo.Exists)
            {
                _logger.Info("Backup file does not exist: " + filepath);
                return string.Empty;
            }

            var failedData = _fileService.ConvertCsvToDataTable(fileInfo.FullName);
            
            if (failedData.Rows.Count > 0)
            {
                try
                {
                    // Column names are compared in lower case and by containment, so "DownloadURL"
                    // and "file_downloadurl" both match.
                    var column = failedData.Columns.Cast<DataColumn>()
                        .Where(el => el.ColumnName.ToLower().Contains("downloadurl"))
                        .FirstOrDefault();
                        
                    if (column == null)
                    {
                        // A column containing "downloadurl" wins; a column merely containing "url"
                        // is the fallback, and the first such column is taken.
                        column = failedData.Columns.Cast<DataColumn>()
                            .Where(x => x.ColumnName.ToLower().Contains("url"))
                            .FirstOrDefault();
                            
                        if (column == null)
                        {
                            return string.Empty;
                        }
                    }

                    // Only the first data row is read; later failed entries in the file are
                    // ignored.
                    string url = failedData.Rows[0][column].ToString();
                    _logger.Info("URL Found: " + url);
                    return url;
                }
                catch (Exception ex)
                {
                    _logger.Error("Error reading URL from backup file", ex);
                    return string.Empty;
                }
            }

            return string.Empty;
        }
        catch (Exception ex)
        {
            _logger.Error("Error getting product URL from backup for: " + product?.Name, ex);
            return string.Empty;
        }
    }

    /// <summary>
    /// Schaltet Online/Offline-Modus um
    /// </summary>
    internal void ApplyOfflineMode(bool offline)
    {
        try
        {
            if (offline)
            {
                // Telemetry is sent only when switching to offline, but the setting is written in
                // both directions.
                Telemetry.TrackEvent("OfflineMode", "Switching to offline mode...", null, null);
            }

            _logger.Info("Switch Offline Mode set to " + offline);

            PluginSettings.Settings.OfflineMode = offline;
        }
        catch (Exception ex)
        {
            // Telemetry.TrackEvent is called again here, so an exception thrown by it escapes this
            // catch.
            Telemetry.TrackEvent("OfflineMode", "Error switching offline mode: " + offline, null, null);
            _logger.Error("Error switching offline mode: " + offline, ex);
        }
    }

    /// <summary>
    /// Lädt die Datenquellen neu
    /// </summary>
    internal void ResetProducts()
    {
        try
        {
            _logger.Info("ReloadDataSources...");
            
            // Lösche alte Produktliste
            Products?.Clear();
            
            // Lade neue Produkte
            var products = InitializeProducts();
            // InitializeProducts has already assigned Products, so this second assignment stores
            // the same list instance.
            Products = products;
            
            _logger.Info("DataSources reloaded successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("Error reloading DataSources", ex);
        }
    }

    #endregion

    #region Helper Implementation Methods

    /// <summary>
    /// Bestimmt den aktuellen System-Text basierend auf den Anzeigeeinheiten des aktiven Dokuments
    /// </summary>
    private string DetermineCurrentSystemText(string system)
    {
        var currentSystemText = string.Empty;

        if (system == "imperial")
        {
            // This is the active Revit document; without an open document the imperial system
            // cannot be confirmed and the result is "NOT_VALID".
            var manualChange = _dataProvider.CommandData?.Application?.ActiveUIDocument?.Document;
            if (manualChange == null)
            {
                return "NOT_VALID";
            }

            var displayUnit = manualChange.DisplayUnitSystem;

            // Only a document that displays imperial units yields "imperial"; metric and any other
            // unit system yield "NOT_VALID".
            switch (displayUnit)
            {
                case DisplayUnit.METRIC:
                    currentSystemText = "NOT_VALID";
                    break;
                case DisplayUnit.IMPERIAL:
                    currentSystemText = "imperial";
                    break;
                default:
                    currentSystemText = "NOT_VALID";
                    break;
            }
        }
        else
        {
            // This branch is reached only when system is not "imperial", so it always sets
            // the system name itself.
            if (system == "imperial")
            {
                currentSystemText = "imperial";
            }
            else
            {
                currentSystemText = system;
            }
        }

        return currentSystemText;
    }

    internal void MarkPreSelectedSeries(ProductNew product)
    {
        try
        {
            _logger.Info("SelectProductUpdate...");
            if (product == null)
            {
                _logger.Info("Missing Input Data!");
                return;
            }

            // Matching products are only set to pre-selected; products from earlier calls keep
            // their flag, so selections build up.
            foreach (var prod in Products.Where(p => p.Series == product.Series).ToList())
            {
                prod.IsPreSelected = true;
            }
            
            _logger.Info("Product Update selection completed for: " + product.Series);
        }
        catch (Exception ex)
        {
            _logger.Error("Error selecting product update: " + product?.Name, ex);
        }
    }

    /// <summary>
    /// Ergänzt die Auflösungsbeschreibungen um einen Zusatz
    /// </summary>
    /// <param name="descriptions">Referenz auf die Liste der Auflösungsbeschreibungen</param>
    internal void AppendResolutionNotes(ref List<string> descriptions)
    {
        try
        {
            _logger.Info("AddResolutionDescriptions...");

            if (descriptions == null)
            {
                _logger.Warning("Product is null, cannot add resolution descriptions");
                return;
            }

            // Only exact, case-sensitive matches get a suffix; for example "1:1" becomes "1:1
            // (generic)" and "3m" becomes "3m (msa)". Other entries stay unchanged.
            for (var i = 0; i < descriptions.Count; i++)
            {
                var description = descriptions[i];

                if (description == "1:1")
                {
                    descriptions[i] += " (generic)";
                }
                else if (description == "3m")
                {
                    descriptions[i] += " (msa)";
                }
                else if (description == "1/8inch 1:48")
                {
                    descriptions[i] += " (imperial)";
                }
                else if (description == "1/4inch 1:50")
                {
                    descriptions[i] += " (imperial)";
                }
                else if (description == "1/4inch 1:96")
                {
                    descriptions[i] += " (imperial)";
                }
            }

            _logger.Info("Total Resolutions: " + descriptions.Count);
        }
        catch (Exception ex)
        {
            _logger.Error("Error adding resolution descriptions", ex);
        }
    }

    /// <summary>
    /// Lädt die Konfiguration von der API oder fallback auf lokale Datei.
    /// </summary>
    /// <param name="apiConfigUrl">API-Konfiguration für das anschließende Laden der Produkte</param>
    /// <param name="configUrl">URL zur API-Konfiguration</param>
    /// <param name="loadFromRedis">Von Azure PIA Storage laden?</param>
    /// <returns>BindingList der geladenen Produkte</returns>
    private BindingList<ProductNew> DownloadPIAApiProducts(object apiConfigUrl, object configUrl, bool loadFromRedis)
    {
        _logger.Info("DownloadAPIProductInformation...");

        var token = TelnoBex.API.GetToken();
        var json = string.Empty;
        var errorDetails = new Dictionary<string, string>();
        TelnoBex.Classes.Config config;
        
        // The "is string" check means a Uri object or other non-string value is treated as
        // missing, and the call then uses only Global.apiConfigURL.
        var hasValidApiUrl = configUrl != null && 
                            configUrl is string && 
                            !string.IsNullOrEmpty(configUrl.ToString()) &&
                            Uri.IsWellFormedUriString(configUrl.ToString(), UriKind.Absolute);
        
        if (hasValidApiUrl)
        {
            config = TelnoBex.API.GetConfig(token, ref json, Global.apiConfigURL, loadFromRedis, "apiConfig.json", ref errorDetails, configUrl.ToString());
        }
        else
        {
            config = TelnoBex.API.GetConfig(token, ref json, Global.apiConfigURL, loadFromRedis, "apiConfig.json", ref errorDetails, null);
        }

        if (errorDetails.Count > 0)
        {
            Telemetry.TrackEvent("GetAPIProductInformation", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "::" + MethodBase.GetCurrentMethod()?.Name, errorDetails, null);
        }

        // The fetched JSON is saved first so that a later failure can fall back to this local
        // copy.
        if (!string.IsNullOrEmpty(json))
        {
            TelnoBex.API.SaveJsonFile(json, PluginSettings.Settings.LocalFolder + "\\" + Settings.Default.ConfigOnlineFile);
        }

        // The local copy is read only when the online config could not be built, and it may be the
        // file just written above.
        if (config == null && TelnoBex.API.LoadConfigJSON(out var localConfig, PluginSettings.Settings.LocalFolder + "\\" + Settings.Default.ConfigOnlineFile))
        {
            config = localConfig;
        }

        return LoadProductsWithFallback(config, apiConfigUrl); // Return all products from config
    }

    /// <summary>
    /// Lädt Produkte von PIA bei vorhandener Internetverbindung, sonst eine leere Liste.
    /// </summary>
    /// <param name="loadFromRedis">Redis-Cache verwenden</param>
    private BindingList<ProductNew> LoadProductsFromPiaOrLocal(bool loadFromRedis)
    {
        _logger.Info("GetProductsFromApi...");
        
        BindingList<ProductNew> products;

        if (!PluginSettings.Settings.OfflineMode && TelnoBex.API.IsInternetConnected())
        {
            Dictionary<string, string> errorDetails;
            errorDetails = new Dictionary<string, string>();
            var piaProducts = LoadProductsFromPia(loadFromRedis, PluginSettings.Settings.OnlyLoadableFamilies, ref errorDetails);

            if (errorDetails.Count > 0)
            {
                Telemetry.TrackEvent("GetProductSerialNumber", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "::" + MethodBase.GetCurrentMethod()?.Name, errorDetails, null);
            }

            products = piaProducts;
        }
        else
        {
            products = new BindingList<ProductNew>();
        }

        return products;
    }

    /// <summary>
    /// Erstellt eine leere Produktliste als Fallback wenn alle anderen Ladeversuche fehlschlagen
    /// </summary>
    /// <returns>Leere BindingList als Fallback</returns>
    private BindingList<ProductNew> CreateEmptyProductList()
    {
        _logger.Info("CreateEmptyProductList...");
        
        try
        {
            // Versuche zuletzt bekannte gecachte Konfiguration zu verwenden
            var configFilePath = PluginSettings.Settings.LocalFolder + "\\" + Settings.Default.ConfigOnlineFile;
            // The last saved config file is reused only when it loads without errors; otherwise an
            // empty list is returned.
            var loadResult = TelnoBex.API.LoadConfigJSON(out var lastConfig, configFilePath);
            
            if (loadResult == true)
            {
                // Reaching LoadProductsWithFallback again means another online attempt and, on
                // error, the local products file, so this list may not be empty.
                return LoadProductsWithFallback(lastConfig, null);
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Final fallback also failed", ex);
        }
        
        // Vollständig leere Liste als letzter Ausweg
        return new BindingList<ProductNew>();
    }
    #endregion
}

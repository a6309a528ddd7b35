/*
 * Downloads product files into local folders and reports the outcome, either as messages appended
 * to a caller-owned error list (blocking methods) or as result objects (async methods). The
 * blocking bulk path runs products one at a time through DownloadSingleProduct, which hands each
 * product to ProductCatalog. A DevExpress wait form shows progress and can stop the loop through a
 * shared locker, and afterwards the local product list is rebuilt and saved as JSON. The async
 * path does the same work per product and reports progress through IProgress instead. Direct HTTP
 * fetches write a local copy and a second copy under a sharedfile path after checking both stay
 * inside their base folders; the async variant retries with backoff through a temp file.
 * _localProducts is shared state: SetLocalProducts replaces it, and it is read when deciding what
 * to download and updated after a bulk download.
 */
using PelteDex;
using PelteDex.RenraBex;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraSplashScreen;
using System.ComponentModel;
using PelteDex.RenraBex.RenraBex.Core.Services;
using PelteDex.PluginSettings;
using TelnoBex;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.ApplicationInsights.DataContracts;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

/// <summary>
/// Enhanced download service implementation with comprehensive error handling and progress tracking
/// </summary>
internal sealed class ProductDownloadService : IDownloadService
{
    private readonly ILogger _logger;
    private readonly ICacheService _cacheService;
    private readonly ISettingsService _settingsService;
    private readonly IFileService _fileService;
    /// <summary>
    /// One client serves every request made by this instance, so its default header and timeout
    /// apply to all the fetches below.
    /// </summary>
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Local product list, replaced by SetLocalProducts and edited in place by
    /// OrchestrateBulkDownload, which later writes it to the products JSON file.
    /// </summary>
    private BindingList<ProductNew> _localProducts;
    /// <summary>
    /// Source of the online product list; OrchestrateBulkDownload copies matching entries from it
    /// into the local list and saves it as the online products file.
    /// </summary>
    private readonly IProductService _productService;

    /// <summary>
    /// Each dependency is checked for null at construction, so a missing service fails here rather
    /// than at first use.
    /// </summary>
    internal ProductDownloadService(ILogger logger, ICacheService cacheService,
                          ISettingsService settingsService, IFileService fileService, IProductService IproductService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _cacheService = cacheService ?? throw new ArgumentNullException(nameof(cacheService));
        _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        _productService = IproductService ?? throw new ArgumentNullException(nameof(IproductService));
        _httpClient = new HttpClient();
        // The 10-minute timeout covers a whole request, so a single large file may take up to that
        // long before the client gives up.
        _httpClient.DefaultRequestHeaders.Add("User-Agent", "AxisRevit/2.412.2218");
        _httpClient.Timeout = TimeSpan.FromMinutes(10);
        // Starts with an empty list so lookups against the local products work before
        // SetLocalProducts is called.
        _localProducts = new BindingList<ProductNew>();
    }

    #region Interface Methods Implementation (for compatibility)

    /// <summary>
    /// Ignores winExplorerView and Locallocation; the target folder comes from ProductCatalog
    /// through DownloadSingleProduct.
    /// </summary>
    public void DownloadProductFiles(ProductNew selectedProduct, WinExplorerView winExplorerView, string Locallocation, ref List<string> Errors)
    {
        DownloadSingleProduct(selectedProduct, winExplorerView, Locallocation, ref Errors);
    }

    /// <summary>
    /// Downloads each product in order on the calling thread, then saves the local list, the online
    /// list and the online config. Files go to the settings' LocalFolder, not to Locallocation.
    /// Each failure is added to Errors instead of being thrown, except for a failure saving the
    /// JSON files, which is also only recorded.
    /// </summary>
    public void OrchestrateBulkDownload(string Locallocation, BindingList<ProductNew> listOfproducts, ref List<string> Errors, DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager)
    {
        // The locker is passed to the wait form, and the loop checks its IsCanceled flag after
        // each product, so cancelling from the form stops the loop between products, not in the
        // middle of one.
        ILocked locker = CreateLocker();

        // Every wait-form call is guarded, so a null splash manager runs the same download with no
        // UI.
        if (splashScreenManager != null)
        {
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);
            splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, listOfproducts.Count);
        }

        // Progress counts finished products, so the text reads 0 / N before the first download and
        // N / N after the last.
        var progress = 0;

        if (splashScreenManager != null)
        {
            splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
            splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                progress + @" / " + listOfproducts.Count);
        }

        // Progress is sent before each product (current count plus the product name) and again
        // after it (incremented count), so the bar moves once per product.
        foreach (ProductNew selectedProduct in listOfproducts)
        {
            if (splashScreenManager != null)
            {
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText,
                    @"downloading  " + selectedProduct.Name);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                    progress + @" / " + listOfproducts.Count);
            }

            try
            {
                // Success is judged by whether the error list grew during the call. For example,
                // with 2 entries before and 3 after, downloaded is false and the local list keeps
                // its old entry.
                int errorCountBefore = Errors.Count;
                DownloadSingleProduct(selectedProduct, null, PelteDex.PluginSettings.Settings.LocalFolder, ref Errors);
                bool downloaded = Errors.Count == errorCountBefore;

                // Update local products
                var product = _productService.Products
                    ?.Where(x => x.Name == selectedProduct.Name &&
                                x.ProductSystem == selectedProduct.ProductSystem)
                    .FirstOrDefault();

                // Products are matched on Name plus ProductSystem, not on Id, so both lists are
                // expected to hold at most one entry per pair; FirstOrDefault takes the first if
                // there are more.
                var localProduct = _localProducts
                    ?.Where(x => x.Name == selectedProduct.Name &&
                                x.ProductSystem == selectedProduct.ProductSystem)
                    .FirstOrDefault();

                // Remove old product
                if (downloaded && localProduct != null && _localProducts != null)
                {
                    // The old local entry is removed first, so that after a successful download
                    // the list holds only the clone added below for this product.
                    _localProducts.Remove(localProduct);
                }

                // Add updated product if it exists
                if (downloaded && product != null && _localProducts != null)
                {
                    // The online entry itself is marked as having no update before cloning, so the
                    // online products file saved after the loop also records it as current.
                    product.UpdateAvailable = false;
                    localProduct = product.Clone();
                    localProduct.Selected = false;
                    // A clone is stored, so later edits to the local entry do not change the
                    // online list, and Selected is cleared so the product is not picked again on
                    // the next run.
                    _localProducts.Add(localProduct);
                }
            }
            catch (Exception ex)
            {
                // An unexpected exception is recorded and also sets IsCanceled, so the check after
                // the progress update ends the whole loop after this product.
                _logger.Error($"Error downloading product {selectedProduct.Name}: {ex.Message}", ex);
                Errors.Add($"Error downloading product {selectedProduct.Name}: {ex.Message}");

                if (locker != null)
                {
                    locker.IsCanceled = true;
                }
            }

            // Incremented whether the product succeeded or failed, so the count shows products
            // processed, not products downloaded.
            progress++;

            if (splashScreenManager != null)
            {
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText,
                    @"downloading  " + selectedProduct.Name);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                    progress + @" / " + listOfproducts.Count);
            }

            if (locker != null && locker.IsCanceled)
            {
                _logger.Info("Download operation was cancelled");
                break;
            }
        }

        // Save configuration files
        try
        {
            // Both lists are written even after a cancel or errors, so products finished before
            // the stop are still recorded locally.
            API.SaveJson(_localProducts, PelteDex.PluginSettings.Settings.LocalFolder + @"\" + PelteDex.Properties.Settings.Default.ProductsFile);
            API.SaveJson(_productService.Products, PelteDex.PluginSettings.Settings.LocalFolder + @"\" + PelteDex.Properties.Settings.Default.ProductsOnlineFile);

            // The config file is written only when the selector form holds an online config;
            // otherwise the existing file is left as it is.
            if (frmProductSelector.OnlineConfig != null)
            {
                API.SaveConfigJson(frmProductSelector.OnlineConfig, PelteDex.PluginSettings.Settings.LocalFolder + @"\" + PelteDex.Properties.Settings.Default.ConfigFile);
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error saving configuration: {ex.Message}", ex);
            Errors.Add($"Error saving local configuration: {ex.Message}");
        }

        if (splashScreenManager != null)
        {
            splashScreenManager.CloseWaitForm();
        }

        // Reset after the run, so a later read of this locker does not see a stale cancel.
        if (locker != null)
        {
            locker.IsCanceled = false;
        }

        // The reported count is the size of the input list even if the loop stopped early, and the
        // error count includes any entries Errors held before this call.
        _logger.Info($"Bulk download completed. Downloaded {listOfproducts.Count} products with {Errors.Count} errors.");
    }

    /// <summary>
    /// Only records a message that this overload cannot download anything; see
    /// HandleDownloadWarning.
    /// </summary>
    public void DownloadSelectedProducts(string LocalLocation, ref List<string> Errors)
    {
        HandleDownloadWarning(LocalLocation, ref Errors);
    }

    /// <summary>
    /// Same as the overload below with no wait form, so the bulk download runs without progress UI.
    /// </summary>
    public void DownloadSelectedProducts(WinExplorerView winExplorerView, BindingList<ProductNew> listBoxItems,
                                      BindingList<ProductNew>? localItems, string localLocation,
                                      ref List<string> Errors)
    {
        DownloadSelectedProductsCore(winExplorerView, listBoxItems, localItems, localLocation, ref Errors, null);
    }

    public void DownloadSelectedProducts(WinExplorerView winExplorerView, BindingList<ProductNew> listBoxItems,
                                      BindingList<ProductNew>? localItems, string localLocation,
                                      ref List<string> Errors, DevExpress.XtraSplashScreen.SplashScreenManager? splashScreenManager)
    {
        DownloadSelectedProductsCore(winExplorerView, listBoxItems, localItems, localLocation, ref Errors, splashScreenManager);
    }

    /// <summary>
    /// Returns the computed local path for the product, or an empty string if fetching through
    /// ProductCatalog throws.
    /// </summary>
    public string GetOrDownloadLocalRevitFiles(ProductNew product, WinExplorerView winExplorerView, string localLocation, ref List<string> Errors)
    {
        return GetOrDownloadLocalRevitFile(product, winExplorerView, localLocation, ref Errors);
    }

    /// <summary>
    /// Hands the error list back unchanged unless logging throws; no file or product data is
    /// changed.
    /// </summary>
    public List<string> UpdateProductSymbol(List<string> Errors, ProductNew selectedProduct, ProductNew NewProduct, string UrlPreview)
    {
        return ApplyProductSymbolUpdate(Errors, selectedProduct, NewProduct, UrlPreview);
    }

    /// <summary>
    /// A null argument is replaced by an empty list, so _localProducts stays non-null after this
    /// call.
    /// </summary>
    public void SetLocalProducts(BindingList<ProductNew> products)
    {
        _localProducts = products ?? new BindingList<ProductNew>();
    }

    #endregion

    #region IDownloadService Implementation

    /// <summary>
    /// Unlike the blocking single-product path, this fetches over HTTP into localLocation and the
    /// sharedfile path, with retries.
    /// </summary>
    public async Task<DownloadResult> DownloadProductAsync(ProductNew product, string targetPath, CancellationToken cancellationToken)
    {
        return await DownloadProductWithFilesAsync(product, targetPath, cancellationToken);
    }

    /// <summary>
    /// Products are fetched through ProductCatalog's standard folder; targetPath is not passed on.
    /// </summary>
    public async Task<BulkDownloadResult> DownloadBulkAsync(BindingList<ProductNew> products, string targetPath, IProgress<DownloadProgress>? progress, CancellationToken cancellationToken)
    {
        return await DownloadBulkWithProgressAsync(products, targetPath, progress, cancellationToken);
    }

    public async Task<DownloadResult> DownloadSelectedProductsAsync(WinExplorerView winExplorerView, BindingList<ProductNew> listBoxItems,
                                      BindingList<ProductNew>? localItems, string localLocation, CancellationToken cancellationToken)
    {
        return await DownloadSelectedWithProgressAsync(winExplorerView, listBoxItems, localItems, localLocation, cancellationToken);
    }

    public async Task<string> ResolveLocalFileAsync(ProductNew product, string localLocation, CancellationToken cancellationToken)
    {
        return await ResolveLocalFileCoreAsync(product, localLocation, cancellationToken);
    }

    /// <summary>
    /// Only writes a log line; it does not cancel anything in progress. Cancellation goes through
    /// the CancellationToken or the wait-form locker.
    /// </summary>
    public void StopDownloads()
    {
        LogDownloadsStopped();
    }

    /// <summary>
    /// Gets download statistics
    /// </summary>
    public DownloadStatistics GetDownloadStatistics()
    {
        // Always returns zero values; no counters are kept by this service.
        return CreateDownloadStatistics();
    }

    #endregion

    #region Download Implementation

    /// <summary>
    /// Both winExplorerView and Locallocation are ignored. DownloadToStandardFolder catches its own
    /// exceptions and adds them to Errors, so callers detect failure by a growing Errors list
    /// rather than by an exception.
    /// </summary>
    internal void DownloadSingleProduct(ProductNew selectedProduct, WinExplorerView winExplorerView, string Locallocation, ref List<string> Errors)
    {
        try
        {
            _logger.Info($"Starting download for product: {selectedProduct.Name}");
            DownloadToStandardFolder(selectedProduct, ref Errors);
        }
        catch (Exception ex)
        {
            _logger.Error($"Error downloading product files: {selectedProduct.Name}", ex);
            Errors.Add($"Error downloading: {ex.Message}");
            // Rethrown after recording, so an exception reaching this point appears both in Errors
            // and in the caller's catch.
            throw;
        }
    }

    /// <summary>
    /// Fetches the product file over HTTP into a local path and, under the same condition, into a
    /// matching sharedfile path. Each fetch failure is recorded in Errors and does not stop the
    /// other fetch; path-check or directory failures are recorded and rethrown.
    /// </summary>
    internal void DownloadProductFileToPath(ProductNew product, WinExplorerView winExplorerView, string localLocation, ref List<string> Errors)
    {
        try
        {
            // Ensure local location ends with backslash
            if (!localLocation.EndsWith("\\"))
            {
                // Adding the separator keeps the folder and the ProductSystem segment apart in the
                // path built below.
                localLocation += "\\";
            }

            // Both URLs join the configured base URL with the product's file part. The shared URL
            // differs only if that text contains a \local\ segment, which is swapped for
            // \sharedfile\.
            string symbolFileUrl = $"{product.Config.Urls.File}{product.Files.File}";
            string sharedFileUrl = $"{product.Config.Urls.File}{product.Files.File}".Replace("\\local\\", "\\sharedfile\\");

            // For example, localLocation C:\data\local\ with ProductSystem Pipes and Filename
            // a.bin gives C:\data\local\Pipes\a.bin, and the shared path
            // C:\data\sharedfile\Pipes\a.bin.
            string localPath = $"{localLocation}{product.ProductSystem}\\{product.Files.Filename}";
            string sharedfile = localPath.Replace("\\local\\", "\\sharedfile\\");

            // Throws if Filename or ProductSystem contains segments such as .. that resolve
            // outside the base folder; the shared path is checked against the sharedfile form of
            // the base.
            EnsureInsideFolder(localLocation, localPath);
            EnsureInsideFolder(localLocation.Replace("\\local\\", "\\sharedfile\\"), sharedfile);

            // Create local directory structure
            string directory = Path.GetDirectoryName(localPath);
            // Only the local directory is created here; the sharedfile directory is created later
            // and only when a download happens.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // An existing zero-length file is treated as a failed earlier download and forces a
            // new fetch even if the product looks current.
            bool shouldDownload = false;
            var localFileInfo = new FileInfo(localPath);

            // Check if file exists with 0 size
            if (localFileInfo.Exists && localFileInfo.Length == 0)
            {
                shouldDownload = true;
            }

            // Looks up the product by Id in the local list, which can differ from the Name and
            // ProductSystem match used in OrchestrateBulkDownload.
            var foundProduct = GetLocalProductsOrEmpty()?.Where(x => x.Id == product.Id).FirstOrDefault();

            // Downloads when the product is not in the local list, is newer than its local entry,
            // has no local file, or has an empty one. The single | evaluates both operands, which
            // gives the same result as || here.
            if ((foundProduct == null || (foundProduct != null && product.IsNewerThan(foundProduct)) || !File.Exists(localPath))
                | shouldDownload)
            {
                var downLoadWatch = new Stopwatch();
                downLoadWatch.Start();

                try
                {
                    // Blocks the calling thread until the response and body arrive, and the whole
                    // body is held in memory before it is written.
                    var response = _httpClient.GetAsync(symbolFileUrl).Result;

                    response.EnsureSuccessStatusCode();
                    var content = response.Content.ReadAsByteArrayAsync().Result;
                    System.IO.File.WriteAllBytes(localPath, content);
                }
                catch (Exception ex)
                {
                    // A failed local fetch is recorded with its URL and does not prevent the
                    // sharedfile fetch below.
                    _logger.Error("Error: " + ex.Message);
                    Errors.Add(ex.Message + ": " + symbolFileUrl);
                }

                downLoadWatch.Stop();

                // Create and download to sharedfile path
                var sharedDirectory = Path.GetDirectoryName(sharedfile);
                // The sharedfile directory is created even if the local fetch failed.
                if (!Directory.Exists(sharedDirectory))
                {
                    Directory.CreateDirectory(sharedDirectory);
                }

                var sharedDownloadWatch = new Stopwatch();
                sharedDownloadWatch.Start();

                try
                {
                    // A locked shared file is skipped without any entry in Errors, so the old
                    // shared copy stays in place.
                    if (!_fileService.IsFileLocked(new FileInfo(sharedfile)))
                    {
                        var response = _httpClient.GetAsync(sharedFileUrl).Result;

                        response.EnsureSuccessStatusCode();
                        var content = response.Content.ReadAsByteArrayAsync().Result;
                        System.IO.File.WriteAllBytes(sharedfile, content);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error($"Can't download from {sharedFileUrl}: " + ex.Message);
                    Errors.Add(ex.Message + ": " + sharedFileUrl);
                }

                sharedDownloadWatch.Stop();
            }
        }
        catch (Exception ex)
        {
            // Reached by path-check failures from EnsureInsideFolder or directory errors; these
            // are recorded and then rethrown to the caller.
            _logger.Error($"Error downloading product files for {product.Name}", ex);
            Errors.Add($"Error downloading: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Same loop and wait-form updates as OrchestrateBulkDownload, but it creates a locker it never
    /// checks, so the form cannot stop it. It also leaves the local product list and the JSON files
    /// untouched.
    /// </summary>
    internal void DownloadProductsWithWaitForm(string Locallocation, BindingList<ProductNew> listOfproducts, ref List<string> Errors, DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager)
    {
        if (splashScreenManager != null)
        {
            splashScreenManager.ShowWaitForm();
            // The locker is created inline and not kept, so nothing in this method can read a
            // cancel request from the form.
            splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SendObject, CreateLocker());
            splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, listOfproducts.Count);
        }

        var progress = 0;

        if (splashScreenManager != null)
        {
            splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
            splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                progress + @" / " + listOfproducts.Count);
        }

        // An exception from one product is recorded and the loop moves on, so every product in the
        // list is attempted.
        foreach (ProductNew selectedProduct in listOfproducts)
        {
            if (splashScreenManager != null)
            {
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText,
                    @"downloading  " + selectedProduct.Name);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                    progress + @" / " + listOfproducts.Count);
            }

            try
            {
                DownloadSingleProduct(selectedProduct, null, PelteDex.PluginSettings.Settings.LocalFolder, ref Errors);
            }
            catch (Exception ex)
            {
                _logger.Error($"Error downloading product {selectedProduct.Name}: {ex.Message}", ex);
                Errors.Add($"Error downloading product {selectedProduct.Name}: {ex.Message}");
            }

            progress++;

            if (splashScreenManager != null)
            {
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText,
                    @"downloading  " + selectedProduct.Name);
                splashScreenManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                    progress + @" / " + listOfproducts.Count);
            }
        }

        if (splashScreenManager != null)
        {
            splashScreenManager.CloseWaitForm();
        }

        _logger.Info($"Bulk download completed. Downloaded {listOfproducts.Count} products with {Errors.Count} errors.");
    }

    /// <summary>
    /// Create ILocked object for download locking
    /// </summary>
    private ILocked CreateLocker()
    {
        // Each call returns a new locker, so a cancel set on one run's locker does not affect
        // another run.
        return new Locker();
    }

    /// <summary>
    /// Files go wherever ProductCatalog chooses for its standard folder; errors are recorded in
    /// Errors and not rethrown.
    /// </summary>
    private void DownloadToStandardFolder(ProductNew selectedProduct, ref List<string> Errors)
    {
        try
        {
            // The folder is looked up on every call, so a change to it takes effect for the next
            // product.
            string standardFolder = ProductCatalog.GetStandardFolder();
            ProductCatalog.GetProductFiles(standardFolder, selectedProduct);
            _logger.Info($"Successfully downloaded: {selectedProduct.Name}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error downloading product {selectedProduct.Name}: {ex.Message}", ex);
            Errors.Add($"Error downloading {selectedProduct.Name}: {ex.Message}");
        }
    }

    /// <summary>
    /// Only logs a warning and adds a message to Errors; nothing is downloaded.
    /// </summary>
    internal void HandleDownloadWarning(string LocalLocation, ref List<string> Errors)
    {
        try
        {
            _logger.Warning("DownloadSelectedProducts called without parameters - this method requires different signature");
            Errors.Add("DownloadSelectedProducts requires product list and other parameters");
        }
        catch (Exception ex)
        {
            _logger.Error("Error in DownloadSelectedProducts", ex);
            Errors.Add($"Unexpected error in DownloadSelectedProducts: {ex.Message}");
        }
    }

    /// <summary>
    /// Builds the product set from the rows selected in the view plus every item whose Selected
    /// flag is set in either list, then runs it through OrchestrateBulkDownload. A null localItems
    /// makes the first Where call throw, and the catch below records it.
    /// </summary>
    internal void DownloadSelectedProductsCore(WinExplorerView winExplorerView, BindingList<ProductNew> listBoxItems,
                                      BindingList<ProductNew>? localItems, string localLocation,
                                      ref List<string> Errors, DevExpress.XtraSplashScreen.SplashScreenManager? splashScreenManager)
    {
        try
        {
            _logger.Info("Starting download of selected products");

            // Get selected items from winExplorerView
            var selectedProducts = new List<ProductNew>();
            // The view's selected rows are read on the calling thread, so this method runs where
            // the view is accessible.
            var selectedRows = winExplorerView.GetSelectedRows();

            foreach (var rowHandle in selectedRows)
            {
                if (winExplorerView.GetRow(rowHandle) is ProductNew productNew)
                {
                    // Both branches below add the row's product, so these lookups do not change
                    // which products are collected.
                    var item = listBoxItems.Where(x => x.Name == productNew.Name && x.ProductSystem == productNew.ProductSystem).FirstOrDefault();
                    var itemLocal = localItems.Where(x => x.Name == productNew.Name && x.ProductSystem == productNew.ProductSystem).FirstOrDefault();

                    if (itemLocal != null && item != null)
                    {
                        // Update available version
                        selectedProducts.Add(productNew);
                    }
                    else
                    {
                        // New product to download
                        selectedProducts.Add(productNew);
                    }
                }
            }

            // Add all selected products (new and updated)
            var selectedItems = listBoxItems.Where(x => x.Selected).ToList();
            // Selected items from the local list are added as well, so a product chosen only in
            // the local list is downloaded too.
            var newProducts = localItems.Where(x => x.Selected).ToList();

            // Rows from the view come first in the list, so when duplicates are removed the view's
            // instance is the one kept.
            selectedProducts.AddRange(selectedItems);
            selectedProducts.AddRange(newProducts);

            // Remove duplicates
            var uniqueProducts = selectedProducts
                .GroupBy(x => new { x.Name, x.ProductSystem })
                .Select(g => g.First())
                .ToList();

            // Duplicates are keyed on Name plus ProductSystem, keeping the first. For example,
            // view row {A, Pipes} with selected list items {A, Pipes} and {B, Ducts} gives two
            // products, A from the view and B.
            _logger.Info($"Found {uniqueProducts.Count} products to download");

            // Download products using orchestrate method
            OrchestrateBulkDownload(localLocation, new BindingList<ProductNew>(uniqueProducts), ref Errors, splashScreenManager);
        }
        catch (Exception ex)
        {
            _logger.Error("Error in DownloadSelectedProducts", ex);
            Errors.Add($"Unexpected error in DownloadSelectedProducts: {ex.Message}");
        }
    }

    /// <summary>
    /// The returned path is computed from localLocation, ProductSystem and Filename, while the
    /// files themselves are fetched into ProductCatalog's standard folder; winExplorerView is not
    /// used.
    /// </summary>
    internal string GetOrDownloadLocalRevitFile(ProductNew product, WinExplorerView winExplorerView, string localLocation, ref List<string> Errors)
    {
        try
        {
            if (!localLocation.EndsWith("\\"))
                localLocation += "\\";
            string localPath = $"{localLocation}{product.ProductSystem}\\{product.Files.Filename}";

            // The catalog fetch runs on every call, so the product's files are requested again
            // even if they already exist.
            string standardFolder = ProductCatalog.GetStandardFolder();
            ProductCatalog.GetProductFiles(standardFolder, product);

            return localPath;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error downloading local Revit files for {product.Name}", ex);
            Errors.Add($"Error downloading local Revit files: {ex.Message}");
            // An empty string marks failure, and the reason is added to Errors.
            return string.Empty;
        }
    }

    /// <summary>
    /// Logs the old and new product names and returns the same list instance it was given;
    /// NewProduct and UrlPreview are only used for logging.
    /// </summary>
    internal List<string> ApplyProductSymbolUpdate(List<string> Errors, ProductNew selectedProduct, ProductNew NewProduct, string UrlPreview)
    {
        try
        {
            _logger.Info($"Updating product symbol from {selectedProduct.Name} to {NewProduct.Name}");
            return Errors;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error updating product symbol {selectedProduct.Name}", ex);
            Errors.Add($"Error updating product symbol: {ex.Message}");
            return Errors;
        }
    }

    /// <summary>
    /// Success starts as true and turns false only when the main file fails. A failed or locked
    /// shared file adds to Errors but leaves Success true, so callers must check Errors to see
    /// shared-file problems.
    /// </summary>
    internal async Task<DownloadResult> DownloadProductWithFilesAsync(ProductNew product, string localLocation, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info($"Starting file download for product: {product.Name}");

            // Ensure local location ends with backslash
            if (!localLocation.EndsWith("\\"))
            {
                localLocation += "\\";
            }

            // DownloadedFiles and Errors are filled by calling Add, so DownloadResult must create
            // those collections itself.
            var result = new DownloadResult
            {
                Product = product,
                Success = true
            };

            // Built the same way as in DownloadProductFileToPath, so the \local\ to \sharedfile\
            // swap affects the URL only when the file part contains that segment.
            string symbolFileUrl = $"{product.Config.Urls.File}{product.Files.File}";
            string sharedFileUrl = $"{product.Config.Urls.File}{product.Files.File}".Replace("\\local\\", "\\sharedfile\\");

            string localPath = $"{localLocation}{product.ProductSystem}\\{product.Files.Filename}";
            string sharedfile = localPath.Replace("\\local\\", "\\sharedfile\\");

            // A path outside its base folder throws here, and the outer catch turns it into a
            // failed result.
            EnsureInsideFolder(localLocation, localPath);
            EnsureInsideFolder(localLocation.Replace("\\local\\", "\\sharedfile\\"), sharedfile);

            // NeedsDownload returns true on every path, so this early return is not reached and
            // the files are always fetched.
            if (!NeedsDownload(product, localPath))
            {
                _logger.Info($"Product {product.Name} is already up to date");
                return result;
            }

            // Only the local directory is created here; DownloadWithRetryAsync creates the shared
            // one when it writes there.
            Directory.CreateDirectory(Path.GetDirectoryName(localPath));

            // Download main RFA file
            try
            {
                // Three attempts with backoff; if all fail, the InvalidOperationException lands in
                // the catch below.
                await DownloadWithRetryAsync(symbolFileUrl, localPath, cancellationToken, 3);
                result.DownloadedFiles.Add(localPath);
                _logger.Info($"Successfully downloaded main file for product: {product.Name}");
            }
            catch (Exception ex)
            {
                _logger.Error($"Failed to download main file for {product.Name}: {ex.Message}", ex);
                result.Errors.Add($"Error downloading main file: {ex.Message}");
                // Only the main file's failure sets Success to false; the shared-file attempt
                // still runs afterwards.
                result.Success = false;
            }

            // Download to sharedfile path
            try
            {
                // A locked shared file is skipped and reported as an error, leaving Success
                // unchanged.
                if (!_fileService.IsFileLocked(new FileInfo(sharedfile)))
                {
                    await DownloadWithRetryAsync(sharedFileUrl, sharedfile, cancellationToken, 3);
                    result.DownloadedFiles.Add(sharedfile);
                    _logger.Info($"Successfully downloaded shared file for product: {product.Name}");
                }
                else
                {
                    result.Errors.Add($"Shared file is locked: {sharedfile}");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Failed to download shared file for {product.Name}: {ex.Message}", ex);
                result.Errors.Add($"Error downloading shared file: {ex.Message}");
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error downloading product files for {product.Name}", ex);
            // Errors here uses the collection initializer, which adds to the list the new
            // DownloadResult already holds.
            return new DownloadResult
            {
                Product = product,
                Success = false,
                Errors = { $"Error downloading files: {ex.Message}" }
            };
        }
    }

    /// <summary>
    /// Runs products one after another and sorts each into successful or failed. Fetches go through
    /// ProductCatalog's standard folder, and targetPath is not used. An exception for one product
    /// is recorded and the loop continues.
    /// </summary>
    internal async Task<BulkDownloadResult> DownloadBulkWithProgressAsync(BindingList<ProductNew> products, string targetPath, IProgress<DownloadProgress>? progress, CancellationToken cancellationToken)
    {
        var result = new BulkDownloadResult();
        // Taken once, so later changes to the list do not change the reported total.
        var totalCount = products.Count;
        var completedCount = 0;

        _logger.Info($"Starting bulk download for {totalCount} products");

        // The token is checked only before each product, so cancelling lets the current product
        // finish, and the products after it appear in neither result list.
        foreach (var product in products)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                _logger.Info("Bulk download cancelled");
                break;
            }

            try
            {
                // The percentage is measured before the product starts. For 3 products the reports
                // read 0, 33.3 and 66.7, and then the final report below gives 100.
                progress?.Report(new DownloadProgress
                {
                    CurrentProduct = product.Name,
                    CompletedCount = completedCount,
                    TotalCount = totalCount,
                    ProgressPercentage = (completedCount / (double)totalCount) * 100
                });

                // DownloadToStandardFolderAsync contains no await, so each product is fetched
                // synchronously on the calling thread.
                var downloadResult = await DownloadToStandardFolderAsync(product, cancellationToken);

                if (downloadResult.Success)
                {
                    result.SuccessfulDownloads.Add(product);
                    _logger.Info($"Successfully downloaded product: {product.Name}");
                }
                else
                {
                    result.FailedDownloads.Add(product);
                    result.Errors.AddRange(downloadResult.Errors);
                    _logger.Error($"Failed to download product: {product.Name}");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Error downloading product: {product.Name}", ex);
                result.FailedDownloads.Add(product);
                result.Errors.Add($"{product.Name}: {ex.Message}");
            }
            finally
            {
                // Counts attempted products, so after a cancel the final report shows how many
                // were tried.
                completedCount++;
            }
        }

        // Always reported as 100 percent, even after a cancel or an empty list; with no products,
        // no division by zero happens.
        progress?.Report(new DownloadProgress
        {
            CurrentProduct = "Completed",
            CompletedCount = completedCount,
            TotalCount = totalCount,
            ProgressPercentage = 100
        });

        _logger.Info($"Bulk download completed. Success: {result.SuccessfulDownloads.Count}, Failed: {result.FailedDownloads.Count}");
        return result;
    }

    /// <summary>
    /// Uses the same selection and duplicate removal as DownloadSelectedProductsCore, then runs the
    /// bulk async download and turns its result into one DownloadResult.
    /// </summary>
    internal async Task<DownloadResult> DownloadSelectedWithProgressAsync(WinExplorerView winExplorerView, BindingList<ProductNew> listBoxItems,
                                      BindingList<ProductNew>? localItems, string localLocation, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info("Starting async download of selected products");

            // Get selected items from winExplorerView
            var selectedProducts = new List<ProductNew>();
            // Reads the view before the first await, so the selection comes from the calling
            // thread.
            var selectedRows = winExplorerView.GetSelectedRows();

            foreach (var rowHandle in selectedRows)
            {
                if (winExplorerView.GetRow(rowHandle) is ProductNew productNew)
                {
                    var item = listBoxItems.Where(x => x.Name == productNew.Name && x.ProductSystem == productNew.ProductSystem).FirstOrDefault();
                    var itemLocal = localItems.Where(x => x.Name == productNew.Name && x.ProductSystem == productNew.ProductSystem).FirstOrDefault();

                    if (itemLocal != null && item != null)
                    {
                        // Update available version
                        selectedProducts.Add(productNew);
                    }
                    else
                    {
                        // New product to download
                        selectedProducts.Add(productNew);
                    }
                }
            }

            // Add all selected products (new and updated)
            var selectedItems = listBoxItems.Where(x => x.Selected).ToList();
            var newProducts = localItems.Where(x => x.Selected).ToList();

            selectedProducts.AddRange(selectedItems);
            selectedProducts.AddRange(newProducts);

            // Remove duplicates
            var uniqueProducts = selectedProducts
                .GroupBy(x => new { x.Name, x.ProductSystem })
                .Select(g => g.First())
                .ToList();

            _logger.Info($"Found {uniqueProducts.Count} products to download");

            // Progress<T> posts each report to the synchronization context captured here, so
            // LogProgress runs on this caller's context when there is one.
            var progress = new Progress<DownloadProgress>(LogProgress);

            var bulkResult = await DownloadBulkWithProgressAsync(new BindingList<ProductNew>(uniqueProducts), localLocation, progress, cancellationToken);

            // Success means no product failed. Errors is the bulk result's own list, and
            // DownloadedFiles holds name-based markers, not file paths; for example, product A
            // gives A\local\ and A\sharedfile\. Product is left unset.
            return new DownloadResult
            {
                Success = bulkResult.FailedDownloads.Count == 0,
                Errors = bulkResult.Errors,
                DownloadedFiles = bulkResult.SuccessfulDownloads
                    .SelectMany(p => new[] { p.Name + "\\local\\", p.Name + "\\sharedfile\\" })
                    .ToList()
            };
        }
        catch (Exception ex)
        {
            _logger.Error("Error in DownloadSelectedProductsAsync", ex);
            return new DownloadResult
            {
                Success = false,
                Errors = { $"Error downloading files: {ex.Message}" }
            };
        }
    }

    /// <summary>
    /// Returns the path computed from localLocation only when the catalog fetch succeeds; an empty
    /// string means failure and is only logged.
    /// </summary>
    internal async Task<string> ResolveLocalFileCoreAsync(ProductNew product, string localLocation, CancellationToken cancellationToken)
    {
        try
        {
            if (!localLocation.EndsWith("\\"))
                localLocation += "\\";
            string localPath = $"{localLocation}{product.ProductSystem}\\{product.Files.Filename}";

            // The catalog fetch runs on every call, even when the file at localPath already
            // exists.
            var downloadResult = await DownloadToStandardFolderAsync(product, cancellationToken);

            if (!downloadResult.Success)
            {
                _logger.Error($"Failed to download Revit files for {product.Name}: {string.Join(", ", downloadResult.Errors)}");
                return string.Empty;
            }

            // Return the main symbol file path
            return localPath;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error getting local Revit files for {product.Name}", ex);
            return string.Empty;
        }
    }

    internal void LogDownloadsStopped()
    {
        _logger.Info("Downloads stopped");
    }

    /// <summary>
    /// Returns fresh zero values on every call; no state is read.
    /// </summary>
    internal DownloadStatistics CreateDownloadStatistics()
    {
        return new DownloadStatistics
        {
            TotalDownloads = 0,
            SuccessfulDownloads = 0,
            FailedDownloads = 0,
            TotalBytesDownloaded = 0,
            AverageDownloadSpeed = 0
        };
    }

    /// <summary>
    /// Decides whether the file has to be downloaded
    /// </summary>
    private bool NeedsDownload(ProductNew product, string filePath)
    {
        // An existing non-empty file, a missing or empty file and an exception all give true, so
        // every caller downloads.
        try
        {
            var fileInfo = new FileInfo(filePath);
            if (!fileInfo.Exists || fileInfo.Length == 0)
            {
                return true;
            }

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error validating file {filePath}", ex);
            return true;
        }
    }

    /// <summary>
    /// Downloads a single file from online URL with retry logic
    /// </summary>
    private async Task DownloadWithRetryAsync(string url, string localPath, CancellationToken cancellationToken, int maxRetries)
    {
        // A maxRetries of 0 or less skips the loop and throws with a null inner exception.
        var attempt = 0;
        Exception? lastException = null;

        // Writes to localPath plus .tmp and moves the file into place only after the whole body is
        // copied, so a failed attempt never leaves a partial file at localPath.
        while (attempt < maxRetries)
        {
            try
            {
                attempt++;
                _logger.Debug($"Download attempt {attempt} for {url}");

                using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    request.Headers.Add("Accept", "*/*");

                    // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                    // to disk in 81920-byte chunks instead of being held in memory.
                    using (var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                    {
                        response.EnsureSuccessStatusCode();

                        // A fixed temp name means two concurrent downloads to the same path would
                        // write the same temp file.
                        var tempPath = localPath + ".tmp";

                        // Ensure directory exists
                        var directory = Path.GetDirectoryName(localPath);
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }

                        using (var contentStream = await response.Content.ReadAsStreamAsync())
                        {
                            // FileMode.Create overwrites a temp file left by an earlier attempt,
                            // and FileShare.None keeps other readers out while writing.
                            using (var fileStream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None, 81920, true))
                            {
                                await contentStream.CopyToAsync(fileStream, 81920, cancellationToken);
                            }
                        }

                        // File.Move throws if the target exists, so an existing file is swapped in
                        // place by File.Replace, which keeps it intact if that step fails. If the
                        // file is in use, the attempt counts as failed and is retried.
                        if (File.Exists(localPath))
                        {
                            File.Replace(tempPath, localPath, null);
                        }
                        else
                        {
                            File.Move(tempPath, localPath);
                        }
                    }
                }

                _logger.Debug($"Successfully downloaded {url} to {localPath}");
                return;
            }
            catch (Exception ex)
            {
                // Cancellation is caught here too. The temp file is removed, then Task.Delay sees
                // the cancelled token and throws OperationCanceledException out of the method; on
                // the last attempt no delay runs, so the InvalidOperationException below wraps it
                // instead.
                lastException = ex;
                _logger.Warning($"Download attempt {attempt} failed for {url}: {ex.Message}");

                // Clean up partial download
                var tempPath = localPath + ".tmp";
                // A failed cleanup is only logged; the next attempt overwrites the temp file.
                if (File.Exists(tempPath))
                {
                    try
                    {
                        File.Delete(tempPath);
                    }
                    catch (Exception cleanupEx)
                    {
                        _logger.Warning($"Failed to cleanup partial download {tempPath}: {cleanupEx.Message}");
                    }
                }

                // Waits 2^attempt seconds. With 3 attempts that is 2 s after the first failure and
                // 4 s after the second, and none after the third, which goes straight to the
                // throw.
                if (attempt < maxRetries)
                {
                    // Wait before retry with exponential backoff
                    var delay = TimeSpan.FromSeconds(Math.Pow(2, attempt));
                    _logger.Debug($"Waiting {delay.TotalSeconds} seconds before retry...");

                    await Task.Delay(delay, cancellationToken);
                }
            }
        }

        // The last failure is kept as the inner exception so callers can see why the final attempt
        // failed.
        throw new InvalidOperationException($"Failed to download {url} after {maxRetries} attempts", lastException);
    }

    /// <summary>
    /// Wraps the synchronous catalog fetch in a DownloadResult: success when ProductCatalog does
    /// not throw, otherwise a failed result carrying the exception message.
    /// </summary>
    private async Task<DownloadResult> DownloadToStandardFolderAsync(ProductNew product, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info($"Starting download for product: {product.Name}");

            string standardFolder = ProductCatalog.GetStandardFolder();
            // Whatever files ProductCatalog fetches are not listed; DownloadedFiles stays empty in
            // the successful result.
            ProductCatalog.GetProductFiles(standardFolder, product);

            var result = new DownloadResult
            {
                Product = product,
                Success = true
            };

            return result;
        }
        catch (Exception ex)
        {
            var errorMessage = ex.Message;
            _logger.Error($"Failed to download product: {product.Name}", ex);
            return new DownloadResult
            {
                Product = product,
                Success = false,
                Errors = { errorMessage }
            };
        }
    }

    /// <summary>
    /// Throws unless path resolves to a location under baseFolder; both are made absolute first, so
    /// relative segments such as .. are resolved before the comparison.
    /// </summary>
    private static void EnsureInsideFolder(string baseFolder, string path)
    {
        string fullBase = Path.GetFullPath(baseFolder);
        // Adding the separator stops a sibling folder from passing. Without it, base C:\data\local
        // would accept C:\data\localX\a.bin, since that text starts with C:\data\local.
        if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            fullBase += Path.DirectorySeparatorChar;
        }

        string fullPath = Path.GetFullPath(path);
        // The comparison ignores case, matching case-insensitive Windows paths; a path equal to
        // the base folder itself fails, because it lacks the trailing separator.
        if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException($"Target path is outside of the folder {baseFolder}: {path}");
        }
    }

    /// <summary>
    /// Guards the lookup in DownloadProductFileToPath against a null list, even though
    /// SetLocalProducts and the constructor never store null.
    /// </summary>
    private BindingList<ProductNew> GetLocalProductsOrEmpty()
    {
        return _localProducts ?? new BindingList<ProductNew>();
    }

    /// <summary>
    /// After disposal, any later download through this instance throws ObjectDisposedException from
    /// the HttpClient.
    /// </summary>
    public void DisposeHttpClient()
    {
        _httpClient?.Dispose();
    }

    /// <summary>
    /// Writes the percentage with one decimal, for example 33.3% for 1 of 3 products done.
    /// </summary>
    private void LogProgress(DownloadProgress progress)
    {
        _logger.Info($"Download progress: {progress.ProgressPercentage:F1}% - {progress.CurrentProduct}");
    }

    #endregion
}

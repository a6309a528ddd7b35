/*
 * Fetches a product's .rfa file and the matching .rvt file over HTTP into a per-system subfolder
 * of a local folder (DownloadProductFileIfNeeded, DownloadProductFilesAsync), and runs bulk passes
 * over product lists. In those bulk passes, each product is handed to FamilyExistenceChecker
 * through DownloadProduct or WriteProductAsync. Most public members forward to internal workers.
 * The synchronous bulk routines report to an optional DevExpress wait form and collect messages in
 * a caller-owned liErrors list, while the async batch reports through IProgress, honours a
 * CancellationToken and returns result objects. The grid entry points merge selected grid rows
 * with products flagged Selected, keep one entry per name and system, and then start a bulk run.
 * Every local target path is checked by EnsureInsideFolder before use, and one HttpClient built in
 * the constructor serves all requests until DisposeHttpClient is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using PelteDex.RenraBex;
using PelteDex.RenraBex.RenraBex.Core.Services;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraSplashScreen;

/// <summary>
/// Download service implementation
/// </summary>
internal sealed class DownloadService : IDownloadService
{
    private readonly ILogger _logger;
    private readonly ICacheService _cacheService;
    private readonly ISettingsService _settingsService;
    private readonly IFileService _fileService;
    /// <summary>
    /// Created once in the constructor with a ten-minute timeout and a fixed User-Agent header.
    /// Every HTTP request in this class goes through it, and it is released only by
    /// DisposeHttpClient.
    /// </summary>
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Shared local product list. SetLocalProducts replaces the reference, so the caller's own list
    /// object is the one mutated. OrchestrateBulkDownload removes and re-adds entries after each
    /// product, and DownloadProductFileIfNeeded looks entries up by Id. No shown assignment leaves
    /// it null.
    /// </summary>
    private BindingList<ProductNew> _localProducts;
    private readonly IProductService _productService;

    /// <summary>
    /// Each injected service is required, and a null argument throws ArgumentNullException before
    /// the HttpClient is built.
    /// </summary>
    internal DownloadService(
        ILogger logger,
        ICacheService cacheService,
        ISettingsService settingsService,
        IFileService fileService,
        IProductService productService)
    {
        this._logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _cacheService = cacheService ?? throw new ArgumentNullException(nameof(cacheService));
        _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        _productService = productService ?? throw new ArgumentNullException(nameof(productService));

        _httpClient = new HttpClient();
        _httpClient.DefaultRequestHeaders.Add("User-Agent", "AxisProductBrowser/2.0");
        // HttpClient.Timeout applies per request. Ten minutes leaves room for the synchronous
        // path, which buffers the whole response body before writing it.
        _httpClient.Timeout = TimeSpan.FromMinutes(10);
        _localProducts = new BindingList<ProductNew>();
    }

    /// <summary>
    /// Forwards to DownloadProduct, which rethrows after logging, so a caller both sees the
    /// exception and finds a message in liErrors.
    /// </summary>
    public void DownloadProductFiles(ProductNew product, WinExplorerView view, string localFolder, ref List<string> liErrors)
    {
        DownloadProduct(product, view, localFolder, ref liErrors);
    }

    public void OrchestrateBulkDownload(string localFolder, BindingList<ProductNew> products, ref List<string> liErrors, SplashScreenManager splashScreenManager)
    {
        int progress;
        // The same locker object is sent to the wait form below, and the loop reads its IsCanceled
        // flag after each product. A failed product also sets the flag, which ends the loop once
        // that product's progress has been shown.
        ILocked waitIndicator = CreateLocker();
        if (splashScreenManager != null)
        {
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SendObject, waitIndicator);
            // The bar's maximum is the product count, so progress runs from 0 to products.Count,
            // shown as text like 2/5.
            splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetMaxValue, (object)products.Count);
        }
        progress = 0;
        if (splashScreenManager != null)
        {
            splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgress, (object)progress);
            splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgressText, (object)$"{progress}/{products.Count}");
        }

        foreach (ProductNew product in products)
        {
            if (splashScreenManager != null)
            {
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgress, (object)progress);
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetDisplayText, (object)$"Downloading product file for: {product.Name}");
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgressText, (object)$"{progress}/{products.Count}");
            }
            try
            {
                DownloadProduct(product, null, PelteDex.PluginSettings.Settings.LocalFolder, ref liErrors);

                // Matching is by Name plus ProductSystem and takes the first hit in each list. A
                // null list makes its lookup yield null instead of throwing.
                ProductNew onlineProduct = _productService.Products?.Where(p => p.Name == product.Name && p.ProductSystem == product.ProductSystem).FirstOrDefault();
                ProductNew localProduct = _localProducts?.Where(p => p.Name == product.Name && p.ProductSystem == product.ProductSystem).FirstOrDefault();
                // The existing local entry is removed even when no online counterpart is found, so
                // a product missing from the online list drops out of the local list.
                if (localProduct != null && _localProducts != null)
                {
                    _localProducts.Remove(localProduct);
                }
                if (onlineProduct != null && _localProducts != null)
                {
                    // UpdateAvailable is cleared on the online entry itself before cloning, so
                    // both the online list saved below and the new local copy carry false. The
                    // clone's Selected flag is reset so the row is not picked up again by a later
                    // selection pass.
                    onlineProduct.UpdateAvailable = false;
                    localProduct = onlineProduct.Clone();
                    localProduct.Selected = false;
                    _localProducts.Add(localProduct);
                }
            }
            catch (Exception e)
            {
                _logger.Error("DownloadProductFiles_DownloadProductData_Bulk: Download product file | " + product.Name + ": " + e.Message, e);
                liErrors.Add("DownloadProductFiles_DownloadProductData_Bulk: Download product file | " + product.Name + ": " + e.Message);
                // Marking the locker canceled stops the run after this product, but the lists are
                // still saved below.
                if (waitIndicator != null)
                {
                    waitIndicator.IsCanceled = true;
                }
            }
            progress++;
            if (splashScreenManager != null)
            {
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgress, (object)progress);
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetDisplayText, (object)$"Downloading product file for: {product.Name}");
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgressText, (object)$"{progress}/{products.Count}");
            }
            if (waitIndicator != null && waitIndicator.IsCanceled)
            {
                _logger.Info(StringTable.zs(-511035685));
                break;
            }
        }

        try
        {
            // Both lists, and the online config when present, are written as JSON under the
            // plugin's configured local folder even when the loop stopped early. A failure here is
            // logged and added to liErrors rather than thrown.
            API.SaveJson(_localProducts, PelteDex.PluginSettings.Settings.LocalFolder + @"\" + PelteDex.Properties.Settings.GetInstance().ProductsFile);
            API.SaveJson(_productService.Products, PelteDex.PluginSettings.Settings.LocalFolder + @"\" + PelteDex.Properties.Settings.GetInstance().ProductsOnlineFile);
            if (PelteDex.frmProductSelector.OnlineConfig != null)
            {
                API.SaveConfigJson(PelteDex.frmProductSelector.OnlineConfig, PelteDex.PluginSettings.Settings.LocalFolder + @"\" + PelteDex.Properties.Settings.GetInstance().ConfigFile);
            }
        }
        catch (Exception e)
        {
            _logger.Error(StringTable.zs(-511035602) + e.Message, e);
            liErrors.Add(StringTable.zs(-511035634) + e.Message);
        }

        if (splashScreenManager != null)
        {
            splashScreenManager.CloseWaitForm();
        }
        if (waitIndicator != null)
        {
            waitIndicator.IsCanceled = false;
        }
        // Failed is the number of entries in liErrors, so it counts messages, including any
        // already in the list on entry.
        _logger.Info($"Downloaded product files: {products.Count}, Failed: {liErrors.Count}");
    }

    /// <summary>
    /// This overload performs no download: it only logs a warning and appends a message to
    /// liErrors.
    /// </summary>
    public void DownloadSelectedProducts(string localFolder, ref List<string> liErrors)
    {
        ReportDownloadWarning(localFolder, ref liErrors);
    }

    /// <summary>
    /// The two grid overloads differ only in whether a wait form receives progress. Both go through
    /// QueueSelectedRows and then OrchestrateBulkDownload.
    /// </summary>
    public void DownloadSelectedProducts(WinExplorerView selectedView, BindingList<ProductNew> products, BindingList<ProductNew> localProducts, string localFolder, ref List<string> liErrors)
    {
        QueueSelectedRows(selectedView, products, localProducts, localFolder, ref liErrors, null);
    }

    public void DownloadSelectedProducts(WinExplorerView selectedView, BindingList<ProductNew> products, BindingList<ProductNew> localProducts, string localFolder, ref List<string> liErrors, SplashScreenManager splashScreenManager)
    {
        QueueSelectedRows(selectedView, products, localProducts, localFolder, ref liErrors, splashScreenManager);
    }

    /// <summary>
    /// Returns the expected local .rfa path, or an empty string if anything failed.
    /// </summary>
    public string GetOrDownloadLocalRevitFiles(ProductNew product, WinExplorerView view, string localFolder, ref List<string> liErrors)
    {
        return ResolveLocalRevitFile(product, view, localFolder, ref liErrors);
    }

    public List<string> UpdateProductSymbol(List<string> liErrors, ProductNew product, ProductNew updateSymbol, string localFolder)
    {
        return UpdateSymbolList(liErrors, product, updateSymbol, localFolder);
    }

    /// <summary>
    /// A null argument is replaced by an empty list, so _localProducts stays non-null. The given
    /// list object itself is kept, so later additions and removals show in the caller's list.
    /// </summary>
    public void SetLocalProducts(BindingList<ProductNew> localProducts)
    {
        _localProducts = localProducts ?? new BindingList<ProductNew>();
    }

    /// <summary>
    /// Failures inside the download steps come back in the DownloadResult rather than as
    /// exceptions.
    /// </summary>
    public async Task<DownloadResult> DownloadProductAsync(ProductNew product, string localFolder, CancellationToken cancellationToken)
    {
        return await DownloadProductFilesAsync(product, localFolder, cancellationToken);
    }

    /// <summary>
    /// The batch runs WriteProductAsync for each product, not the HTTP download in
    /// DownloadProductFilesAsync.
    /// </summary>
    public async Task<BulkDownloadResult> DownloadProductsAsync(BindingList<ProductNew> products, string localFolder, IProgress<DownloadProgress> progress, CancellationToken cancellationToken)
    {
        return await DownloadProductsBatchAsync(products, localFolder, progress, cancellationToken);
    }

    public async Task<DownloadResult> DownloadSelectedProductsAsync(WinExplorerView selectedView, BindingList<ProductNew> products, BindingList<ProductNew> localProducts, string localFolder, CancellationToken cancellationToken)
    {
        return await DownloadSelectedRowsAsync(selectedView, products, localProducts, localFolder, cancellationToken);
    }

    public async Task<string> GetLocalRevitFileAsync(ProductNew product, string localFolder, CancellationToken cancellationToken)
    {
        return await ResolveLocalFileAsync(product, localFolder, cancellationToken);
    }

    public void LogStartup()
    {
        LogServiceReady();
    }

    /// <summary>
    /// Returns a fresh statistics object with every counter at zero.
    /// </summary>
    public DownloadStatistics GetDownloadStatistics()
    {
        return CreateDownloadStatistics();
    }

    /// <summary>
    /// Logs, then hands the product to DownloadInternal, which records its own failures without
    /// throwing. Anything else thrown here is logged, added to liErrors and rethrown.
    /// OrchestrateBulkDownload and DownloadProductsSequentially catch it for each product and carry
    /// on.
    /// </summary>
    internal void DownloadProduct(ProductNew product, WinExplorerView view, string localFolder, ref List<string> liErrors)
    {
        try
        {
            _logger.Info($"Starting Single Product DownloadProductFiles: {product.Name}");
            DownloadInternal(product, ref liErrors);
        }
        catch (Exception e)
        {
            _logger.Error($"Error in DownloadProductFiles for product: {product.Name}", e);
            liErrors.Add($"Error in DownloadProductFiles for product: {product.Name+ ": " + e.Message}");
            throw;
        }
    }

    internal void DownloadProductFileIfNeeded(ProductNew product, WinExplorerView view, string localFolder, ref List<string> liErrors)
    {
        try
        {
            // Ensures a trailing backslash so the appended subfolder and file name join correctly.
            // A null folder throws here and is caught by the outer handler.
            if (!localFolder.EndsWith(@"\")) localFolder += @"\";

            string sourceRfaPath = product.Config.Urls.File + product.Files.File;
            // Replace acts on the whole joined URL, so every ".rfa" in it becomes ".rvt". For
            // example, a base of files/ with a file of Door.rfa gives an RVT source of
            // files/Door.rvt.
            string webRvtPath = (product.Config.Urls.File + product.Files.File).Replace(".rfa", ".rvt");
            // Both local paths pass through EnsureInsideFolder. A ProductSystem or Filename with
            // .. segments that would leave localFolder therefore throws InvalidOperationException
            // before anything is written.
            string localRfaPath = EnsureInsideFolder(localFolder, localFolder + StringTable.zs(-511034865) + product.ProductSystem + @"\" + product.Files.Filename + ".rfa");
            string localRvtPath = EnsureInsideFolder(localFolder, localFolder + StringTable.zs(-511034865) + product.ProductSystem + @"\" + product.Files.Filename + ".rvt");

            if (!Directory.Exists(Path.GetDirectoryName(localRfaPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(localRfaPath));
            }

            // A zero-length RFA, such as one left by an interrupted write, counts as missing and
            // forces a new download.
            bool isEmptyFile = false;
            FileInfo fileInfo = new FileInfo(localRfaPath);
            if (fileInfo.Exists && fileInfo.Length == 0L)
            {
                isEmptyFile = true;
            }

            BindingList<ProductNew> localProducts = GetLocalProducts();
            ProductNew localProduct = localProducts != null ? localProducts.Where(p => p.Id == product.Id).FirstOrDefault() : null;

            // Downloads when no local entry has this Id, when IsNewerThan reports the product as
            // newer, or when the RFA is absent or empty. Otherwise nothing is fetched, not even
            // the RVT.
            if (localProduct == null || product.IsNewerThan(localProduct) || !File.Exists(localRfaPath) || isEmptyFile)
            {
                try
                {
                    // Blocks on the async calls and buffers the whole body, so the RFA file is
                    // written only after the full response has arrived.
                    HttpResponseMessage response = _httpClient.GetAsync(sourceRfaPath).Result;
                    response.EnsureSuccessStatusCode();
                    byte[] content = response.Content.ReadAsByteArrayAsync().Result;
                    File.WriteAllBytes(localRfaPath, content);
                }
                catch (Exception e)
                {
                    // An RFA failure is recorded but does not stop the RVT attempt that follows.
                    _logger.Error(StringTable.zs(-511036356) + e.Message);
                    liErrors.Add(e.Message + ": " + sourceRfaPath);
                }

                if (!Directory.Exists(Path.GetDirectoryName(localRvtPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(localRvtPath));
                }

                try
                {
                    // When IsFileLocked reports the RVT as locked, it is skipped without a
                    // download and without an entry in liErrors.
                    if (!_fileService.IsFileLocked(new FileInfo(localRvtPath)))
                    {
                        HttpResponseMessage response = _httpClient.GetAsync(webRvtPath).Result;
                        response.EnsureSuccessStatusCode();
                        byte[] content = response.Content.ReadAsByteArrayAsync().Result;
                        File.WriteAllBytes(localRvtPath, content);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(StringTable.zs(-511036385) + e.Message);
                    liErrors.Add(e.Message + ": " + webRvtPath);
                }
            }
        }
        catch (Exception e)
        {
            // Only failures outside the two inner try blocks reach here, such as
            // EnsureInsideFolder or directory creation. They are recorded and rethrown.
            _logger.Error(StringTable.zs(-511036294) + product.Name, e);
            liErrors.Add(StringTable.zs(-511035436) + e.Message);
            throw;
        }
    }

    /// <summary>
    /// Runs the same wait-form progress loop as OrchestrateBulkDownload, but keeps no reference to
    /// its locker, so cancellation is never checked. It neither updates _localProducts nor saves
    /// any JSON. Each product's failure is recorded and the loop continues.
    /// </summary>
    internal void DownloadProductsSequentially(string localFolder, BindingList<ProductNew> products, ref List<string> liErrors, SplashScreenManager splashScreenManager)
    {
        int progress;
        if (splashScreenManager != null)
        {
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SendObject, CreateLocker());
            splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetMaxValue, (object)products.Count);
        }
        progress = 0;
        if (splashScreenManager != null)
        {
            splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgress, (object)progress);
            splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgressText, (object)$"{progress}/{products.Count}");
        }

        foreach (ProductNew product in products)
        {
            if (splashScreenManager != null)
            {
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgress, (object)progress);
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetDisplayText, (object)$"Downloading product file for: {product.Name}");
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgressText, (object)$"{progress}/{products.Count}");
            }
            try
            {
                DownloadProduct(product, null, PelteDex.PluginSettings.Settings.LocalFolder, ref liErrors);
            }
            catch (Exception e)
            {
                _logger.Error("DownloadProductFiles_DownloadProductData_Bulk: Download product file | " + product.Name + ": " + e.Message, e);
                liErrors.Add("DownloadProductFiles_DownloadProductData_Bulk: Download product file | " + product.Name + ": " + e.Message);
            }
            progress++;
            if (splashScreenManager != null)
            {
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgress, (object)progress);
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetDisplayText, (object)$"Downloading product file for: {product.Name}");
                splashScreenManager.SendCommand((Enum)WaitForm1.WaitFormCommand.SetProgressText, (object)$"{progress}/{products.Count}");
            }
        }
        if (splashScreenManager != null)
        {
            splashScreenManager.CloseWaitForm();
        }
        _logger.Info($"Downloaded product files: {products.Count}, Failed: {liErrors.Count}");
    }

    #region Helper Methods

    /// <summary>
    /// Each call makes a new Locker, so each bulk run starts with its own cancel flag.
    /// </summary>
    private ILocked CreateLocker()
    {
        return new Locker();
    }

    /// <summary>
    /// Resolves both paths with Path.GetFullPath, so . and .. segments are collapsed before
    /// comparing. The comparison ignores case, as Windows paths do.
    /// </summary>
    private static string EnsureInsideFolder(string baseFolder, string path)
    {
        string fullBase = Path.GetFullPath(baseFolder);
        // The trailing separator stops a sibling folder with the same prefix from passing. With a
        // base of D:\Lib, the path D:\Library\a.rfa would otherwise start with D:\Lib.
        if (!fullBase.EndsWith(@"\")) fullBase += @"\";
        string fullPath = Path.GetFullPath(path);
        // For example, D:\Lib\..\Other\a.rfa resolves to D:\Other\a.rfa, does not start with
        // D:\Lib\, and throws.
        if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException("Product file path lies outside the local folder: " + path);
        }
        // Returns the path exactly as given, not its resolved form.
        return path;
    }

    #endregion Helper Methods

    /// <summary>
    /// Passes the product to FamilyExistenceChecker.SaveString together with the string from
    /// GetString. Any failure is logged and appended to liErrors but not thrown, so
    /// DownloadProduct's rethrow never sees it.
    /// </summary>
    private void DownloadInternal(ProductNew product, ref List<string> liErrors)
    {
        try
        {
            string localPath = FamilyExistenceChecker.GetString();
            FamilyExistenceChecker.SaveString(localPath, product);
            _logger.Info(StringTable.zs(-511036333) + product.Name);
        }
        catch (Exception e)
        {
            _logger.Error(StringTable.zs(-511036266) + product.Name + ": " + e.Message, e);
            liErrors.Add(StringTable.zs(-511036179) + product.Name + ": " + e.Message);
        }
    }

    internal void ReportDownloadWarning(string localFolder, ref List<string> liErrors)
    {
        try
        {
            _logger.Warning("DownloadSelectedProducts with string path is obsolete - please use DevExpress grid method");
            liErrors.Add("Method signature deprecated - use grid binding approach");
        }
        catch (Exception e)
        {
            _logger.Error($"Error in DownloadSelectedProducts with string path", e);
            liErrors.Add($"Error: {e.Message}");
        }
    }

    /// <summary>
    /// Builds the download list from three sources in order: grid rows that are ProductNew
    /// instances, then products flagged Selected in the online list, then those flagged Selected in
    /// the local list.
    /// </summary>
    internal void QueueSelectedRows(WinExplorerView selectedView, BindingList<ProductNew> products, BindingList<ProductNew> localProducts, string localFolder, ref List<string> liErrors, SplashScreenManager splashScreenManager)
    {
        try
        {
            _logger.Info($"DownloadSelectedProducts: Grid selected");

            List<ProductNew> dataSelection = new List<ProductNew>();
            int[] getSelectedRows = selectedView.GetSelectedRows();
            for (int i = 0; i < getSelectedRows.Length; i++)
            {
                int rowHandle = getSelectedRows[i];
                var row = selectedView.GetRow(rowHandle);
                // Rows of any other type are skipped.
                if (row is ProductNew productNew)
                {
                    ProductNew productNew2 = products.Where(p => p.Name == productNew.Name && p.ProductSystem == productNew.ProductSystem).FirstOrDefault();
                    ProductNew productNew3 = localProducts.Where(p => p.Name == productNew.Name && p.ProductSystem == productNew.ProductSystem).FirstOrDefault();

                    if (productNew3 != null && productNew2 != null)
                    {
                        dataSelection.Add(productNew);
                    }
                    else
                    {
                        dataSelection.Add(productNew);
                    }
                }
            }

            var dataSelectionSymbols = products.Where(s => s.Selected == true).ToList();
            var dataSelectionSymbolsLocal = localProducts.Where(s => s.Selected == true).ToList();
            dataSelection.AddRange(dataSelectionSymbols);
            dataSelection.AddRange(dataSelectionSymbolsLocal);

            // Grouping keeps the first item for each name and system, so a grid row wins over a
            // Selected flag and an online entry wins over a local one. Example: grid row X/A,
            // online X/A and Y/B selected, local Y/B selected gives X/A from the grid and Y/B from
            // the online list. Grouping relies on NameSystemPair's equality.
            var selectedProducts = dataSelection.GroupBy(a => new NameSystemPair<string, string>(a.Name, a.ProductSystem)).Select(grp => grp.First()).ToList();

            _logger.Info($"Orchestrating bulk download for {selectedProducts.Count} products");

            // Any exception escaping the bulk run is caught below and added to liErrors instead of
            // propagating.
            OrchestrateBulkDownload(localFolder, new BindingList<ProductNew>(selectedProducts), ref liErrors, splashScreenManager);
        }
        catch (Exception e)
        {
            _logger.Error($"Error in BindingList_BulkDownloadBySelected_Selected", e);
            liErrors.Add("Error: " + e.Message);
        }
    }

    /// <summary>
    /// Returns the expected .rfa path under localFolder after handing the product to
    /// FamilyExistenceChecker, without checking that the file exists. On any failure it logs,
    /// appends to liErrors and returns an empty string, so callers must test for empty.
    /// </summary>
    internal string ResolveLocalRevitFile(ProductNew product, WinExplorerView view, string localFolder, ref List<string> liErrors)
    {
        try
        {
            if (!localFolder.EndsWith(@"\")) localFolder += @"\";
            string downloadPathRfa = EnsureInsideFolder(localFolder, localFolder + StringTable.zs(-511034865) + product.ProductSystem + @"\" + product.Files.Filename + ".rfa");
            string onlReq = FamilyExistenceChecker.GetString();
            FamilyExistenceChecker.SaveString(onlReq, product);
            return downloadPathRfa;
        }
        catch (Exception e)
        {
            _logger.Error($"Error in GetOrDownloadLocalRevitFiles for product: {product.Name}", e);
            liErrors.Add(StringTable.zs(-511036688) + e.Message);

            return string.Empty;
        }
    }

    internal List<string> UpdateSymbolList(List<string> liErrors, ProductNew product, ProductNew updateSymbol, string localFolder)
    {
        try
        {
            _logger.Info($"Starting Single UpdateSymbol: {product.Name} with: {updateSymbol.Name}");
            return liErrors;
        }
        catch (Exception e)
        {
            _logger.Error($"Error in UpdateProductSymbol for product: {product.Name}", e);
            liErrors.Add(StringTable.zs(-511036571) + e.Message);
            return liErrors;
        }
    }

    /// <summary>
    /// Downloads the RFA and then the RVT, each with up to three attempts. Success turns false only
    /// when the RFA fails; an RVT failure or a locked RVT adds to Errors while Success stays true.
    /// Outer failures, such as a path outside localFolder, return a new failed result instead of
    /// throwing.
    /// </summary>
    internal async Task<DownloadResult> DownloadProductFilesAsync(ProductNew product, string localFolder, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info($"Starting Single Product Download: {product.Name}");

            // Ensure the path ends with a backslash
            if (!localFolder.EndsWith(@"\"))
                localFolder += @"\";

            DownloadResult result = new DownloadResult
            {
                Product = product,
                Success = true
            };

            string sourceRfaPath = product.Config.Urls.File + product.Files.File;
            string webRvtPath = (product.Config.Urls.File + product.Files.File).Replace(".rfa", ".rvt");
            string localCacheRfaPath = EnsureInsideFolder(localFolder, localFolder + StringTable.zs(-511034865) + product.ProductSystem + @"\" + product.Files.Filename + ".rfa");
            string localCacheRvtPath = EnsureInsideFolder(localFolder, localFolder + StringTable.zs(-511034865) + product.ProductSystem + @"\" + product.Files.Filename + ".rvt");

            // When ShouldDownloadFile returns false, the result comes back as a success with no
            // DownloadedFiles.
            if (!ShouldDownloadFile(product, localCacheRfaPath))
            {
                _logger.Info(StringTable.zs(-511034753) + product.Name + StringTable.zs(-511034770));
                return result;
            }

            // CreateDirectory does nothing when the folder already exists, so no existence check
            // is needed first.
            Directory.CreateDirectory(Path.GetDirectoryName(localCacheRfaPath));
            try
            {
                await DownloadFileAsync(sourceRfaPath, localCacheRfaPath, cancellationToken, 3);
                result.DownloadedFiles.Add(localCacheRfaPath);
                _logger.Info($"Successfully downloaded RFA for: {product.Name}");
            }
            catch (Exception e)
            {
                _logger.Error($"Error downloading RFA for: {product.Name}: {e.Message}", e);
                result.Errors.Add($"Error downloading RFA file: {e.Message}");
                result.Success = false;
            }

            try
            {
                // The RVT is attempted even when the RFA download failed.
                if (!_fileService.IsFileLocked(new FileInfo(localCacheRvtPath)))
                {
                    await DownloadFileAsync(webRvtPath, localCacheRvtPath, cancellationToken, 3);
                    result.DownloadedFiles.Add(localCacheRvtPath);
                    _logger.Info(StringTable.zs(-511034676) + product.Name);
                }
                else
                {
                    result.Errors.Add(StringTable.zs(-511034592) + localCacheRvtPath);
                }
            }
            catch (Exception e)
            {
                _logger.Error(StringTable.zs(-511034613) + product.Name + ": " + e.Message, e);
                result.Errors.Add(StringTable.zs(-511034526) + e.Message);
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error in DownloadSingleAsync for product: {product.Name}", ex);
            // The collection initializer adds the message to the Errors collection the new object
            // already holds, rather than assigning a new list.
            return new DownloadResult
            {
                Product = product,
                Success = false,
                Errors = { StringTable.zs(-511034484) + ex.Message }
            };
        }
    }

    /// <summary>
    /// Processes products one at a time in list order and checks cancellation only before each
    /// product. Products skipped by cancellation appear in neither the successful nor the failed
    /// list.
    /// </summary>
    internal async Task<BulkDownloadResult> DownloadProductsBatchAsync(
        BindingList<ProductNew> products,
        string localFolder,
        IProgress<DownloadProgress> progress,
        CancellationToken cancellationToken)
    {
        var result = new BulkDownloadResult();
        int totalCount = products.Count;
        int completedCount = 0;

        _logger.Info($"Starting bulk download of {totalCount} products");

        foreach (var product in products)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                _logger.Info("Bulk download cancelled by user");
                break;
            }

            try
            {
                // Reported before each product with the count finished so far. For 3 products the
                // reports read 0, 33.33 and 66.67 percent, and the report after the loop sets 100.
                // The division runs only inside the loop, so an empty list never divides by zero.
                progress?.Report(new DownloadProgress
                {
                    CurrentProduct = product.Name,
                    CompletedCount = completedCount,
                    TotalCount = totalCount,
                    ProgressPercentage = (double)completedCount / totalCount * 100
                });

                // A failure in one product is recorded in the result without stopping the rest.
                var downloadResult = await WriteProductAsync(product, cancellationToken);
                if (downloadResult.Success)
                {
                    result.SuccessfulDownloads.Add(product);
                    _logger.Info($"Bulk: Downloaded {product.Name}");
                }
                else
                {
                    result.FailedDownloads.Add(product);
                    result.Errors.AddRange(downloadResult.Errors);
                    _logger.Error($"Bulk: Failed to download {product.Name}");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Bulk: Exception downloading {product.Name}", ex);
                result.FailedDownloads.Add(product);
                result.Errors.Add($"{product.Name}: {ex.Message}");
            }

            // Counted whether the product succeeded or failed, so the percentage tracks products
            // attempted.
            completedCount++;
        }

        // Sent even after cancellation, with CompletedCount showing how many products were
        // actually attempted.
        progress?.Report(new DownloadProgress
        {
            CurrentProduct = "Complete",
            CompletedCount = completedCount,
            TotalCount = totalCount,
            ProgressPercentage = 100
        });

        _logger.Info($"Bulk download completed: {result.SuccessfulDownloads.Count} successful, {result.FailedDownloads.Count} failed");
        return result;
    }

    /// <summary>
    /// Uses the same selection and de-duplication as QueueSelectedRows, then runs the async batch
    /// instead of OrchestrateBulkDownload.
    /// </summary>
    internal async Task<DownloadResult> DownloadSelectedRowsAsync(
        WinExplorerView selectedView,
        BindingList<ProductNew> products,
        BindingList<ProductNew> localProducts,
        string localFolder,
        CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info("DownloadSelectedProducts: Grid selected");

            var dataSelection = new List<ProductNew>();
            int[] selectedRowHandles = selectedView.GetSelectedRows();

            for (int i = 0; i < selectedRowHandles.Length; i++)
            {
                int rowHandle = selectedRowHandles[i];
                object row = selectedView.GetRow(rowHandle);

                if (row is ProductNew selectedProduct)
                {
                    ProductNew productNew = products.Where(p => p.Name == selectedProduct.Name && p.ProductSystem == selectedProduct.ProductSystem).FirstOrDefault();
                    ProductNew productNewLocal = localProducts.Where(p => p.Name == selectedProduct.Name && p.ProductSystem == selectedProduct.ProductSystem).FirstOrDefault();

                    if (productNewLocal != null && productNew != null)
                    {
                        dataSelection.Add(selectedProduct);
                    }
                    else
                    {
                        dataSelection.Add(selectedProduct);
                    }
                }
            }

            var dataSelectionSymbols = products.Where(s => s.Selected == true).ToList();
            var dataSelectionSymbolsLocal = localProducts.Where(s => s.Selected == true).ToList();
            dataSelection.AddRange(dataSelectionSymbols);
            dataSelection.AddRange(dataSelectionSymbolsLocal);

            var selectedProducts = dataSelection.GroupBy(a => new NameSystemPair<string, string>(a.Name, a.ProductSystem)).Select(grp => grp.First()).ToList();

            _logger.Info($"Orchestrating bulk download for {selectedProducts.Count} products");

            // Progress<T> invokes its callback through the SynchronizationContext captured at
            // construction, so on a UI thread these log calls run on that thread.
            var progress = new Progress<DownloadProgress>(p =>
            {
                _logger.Info($"Current download progress: {p.ProgressPercentage}% - {p.CurrentProduct}");
            });

            var bulkResult = await DownloadProductsBatchAsync(new BindingList<ProductNew>(selectedProducts), localFolder, progress, cancellationToken);

            // Success means no product failed. DownloadedFiles lists the Name plus .rfa and .rvt
            // for each successful product, so Door yields Door.rfa and Door.rvt; these are names,
            // not local paths.
            return new DownloadResult
            {
                Success = bulkResult.FailedDownloads.Count == 0,
                Errors = bulkResult.Errors,
                DownloadedFiles = bulkResult.SuccessfulDownloads.SelectMany(a => new[] { a.Name + ".rfa", a.Name + ".rvt" }).ToList()
            };
        }
        catch (Exception ex)
        {
            _logger.Error("Error in DownloadSelectedAsync", ex);
            return new DownloadResult
            {
                Success = false,
                Errors = { StringTable.zs(-511034484) + ex.Message }
            };
        }
    }

    /// <summary>
    /// Computes the local .rfa path first, so a path that escapes localFolder returns empty without
    /// processing the product. The path is returned only when WriteProductAsync succeeds; otherwise
    /// the result is an empty string.
    /// </summary>
    internal async Task<string> ResolveLocalFileAsync(
        ProductNew product,
        string localFolder,
        CancellationToken cancellationToken)
    {
        try
        {
            if (!localFolder.EndsWith(@"\"))
                localFolder += @"\";

            string localSymbol = EnsureInsideFolder(localFolder, localFolder + StringTable.zs(-511034865) + product.ProductSystem + @"\" + product.Files.Filename + ".rfa");

            DownloadResult result = await WriteProductAsync(product, cancellationToken);
            if (!result.Success)
            {
                _logger.Error(StringTable.zs(-511035241) + product.Name + ": " + string.Join(StringTable.zs(-510983959), result.Errors));
                return string.Empty;
            }
            return localSymbol;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error updating product symbol: {product.Name}", ex);
            return string.Empty;
        }
    }

    internal void LogServiceReady()
    {
        _logger.Info("Cache cleared");
    }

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
    /// Returns true for a missing or zero-length file, and also when inspecting the path fails.
    /// </summary>
    private bool ShouldDownloadFile(ProductNew product, string localFilePath)
    {
        try
        {
            FileInfo fileInfo = new FileInfo(localFilePath);
            if (!fileInfo.Exists || fileInfo.Length == 0L)
            {
                return true;
            }
            return true;
        }
        catch (Exception e)
        {
            _logger.Error("Error checking if should download file for: " + localFilePath, e);
            return true; // Default to downloading if we can't check
        }
    }

    /// <summary>
    /// retryCount is the total number of attempts. With 3, the waits after the first and second
    /// failures are 2 and 4 seconds, and the third failure throws InvalidOperationException
    /// wrapping the last error. With 0 the loop never runs and that exception has no inner
    /// exception.
    /// </summary>
    private async Task DownloadFileAsync(string sourceUrl, string localPath, CancellationToken cancellationToken, int retryCount)
    {
        int attempt = 0;
        Exception lastException = null;

        while (attempt < retryCount)
        {
            try
            {
                attempt++;
                _logger.Debug($"Download attempt {attempt} for: {sourceUrl}");

                using (var request = new HttpRequestMessage(HttpMethod.Get, sourceUrl))
                {
                    request.Headers.Add(StringTable.zs(-511034061), StringTable.zs(-511034082));

                    // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                    // to disk instead of being buffered. The status check still runs before any
                    // file is created.
                    using (var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                    {
                        response.EnsureSuccessStatusCode();

                        // Writing to a .download sibling first means the final path is replaced
                        // only after the whole body has been copied. An attempt that fails during
                        // the copy leaves any earlier file at localPath untouched.
                        string localPathMoveStage = localPath + ".download";
                        string localDirectory = Path.GetDirectoryName(localPath);

                        if (!Directory.Exists(localDirectory))
                        {
                            Directory.CreateDirectory(localDirectory);
                        }

                        using (var stream = await response.Content.ReadAsStreamAsync())
                        using (var fileStream = new FileStream(localPathMoveStage, FileMode.Create, FileAccess.Write, FileShare.None, 81920, true))
                        {
                            await stream.CopyToAsync(fileStream, 81920, cancellationToken);
                        }

                        // Move the file to the final location after download is complete
                        if (File.Exists(localPath))
                        {
                            // The two-argument File.Move does not overwrite an existing target, so
                            // the old file is deleted first.
                            File.Delete(localPath);
                        }
                        File.Move(localPathMoveStage, localPath);
                    }
                }

                _logger.Debug($"Downloaded: {sourceUrl} to {localPath}");
                return;
            }
            catch (Exception ex)
            {
                // Cancellation also lands here. The staging file is cleaned up, and then
                // Task.Delay with the canceled token throws, ending the retries. On the last
                // attempt no delay runs, so the InvalidOperationException below is thrown instead.
                lastException = ex;
                _logger.Warning($"Download attempt {attempt} failed for {sourceUrl}: {ex.Message}");

                // Clean up partial download if it exists
                string localPathMoveStage = localPath + ".download";
                if (File.Exists(localPathMoveStage))
                {
                    try
                    {
                        File.Delete(localPathMoveStage);
                    }
                    catch (Exception cleanupEx)
                    {
                        _logger.Warning($"Failed to cleanup partial download {localPathMoveStage}: {cleanupEx.Message}");
                    }
                }

                if (attempt < retryCount)
                {
                    // Exponential backoff: 2s, 4s, 8s...
                    var delay = TimeSpan.FromSeconds(Math.Pow(2, attempt));
                    _logger.Debug($"Retrying in {delay.TotalSeconds} seconds...");
                    await Task.Delay(delay, cancellationToken);
                }
            }
        }

        throw new InvalidOperationException($"Failed to download {sourceUrl} after {retryCount} attempts", lastException);
    }

    /// <summary>
    /// Completes without awaiting anything. It hands the product to FamilyExistenceChecker and
    /// wraps the outcome in a DownloadResult; a failure comes back as Success false with the
    /// exception message in Errors.
    /// </summary>
    private async Task<DownloadResult> WriteProductAsync(ProductNew product, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info(StringTable.zs(-511034379) + product.Name);
            string localPath = FamilyExistenceChecker.GetString();
            FamilyExistenceChecker.SaveString(localPath, product);
            return new DownloadResult
            {
                Product = product,
                Success = true
            };
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511034421) + product.Name, ex);
            return new DownloadResult
            {
                Product = product,
                Success = false,
                Errors = { ex.Message }
            };
        }
    }

    /// <summary>
    /// Falls back to an empty list when the field is null, so callers can query the result without
    /// a null check.
    /// </summary>
    private BindingList<ProductNew> GetLocalProducts()
    {
        return _localProducts ?? new BindingList<ProductNew>();
    }

    /// <summary>
    /// Call once the service is finished; HTTP calls made afterwards on the disposed client throw
    /// ObjectDisposedException.
    /// </summary>
    public void DisposeHttpClient()
    {
        _httpClient?.Dispose();
    }

    private void LogProgress(DownloadProgress progress)
    {
        _logger.Info($"Current download progress: {progress.ProgressPercentage}% - {progress.CurrentProduct}");
    }
}

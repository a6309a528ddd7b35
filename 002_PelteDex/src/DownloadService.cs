/*
 * Downloads product files either one product at a time or in bulk, by two routes. Synchronous
 * methods drive a DevExpress wait form and collect messages in a caller-supplied error list. Async
 * methods report through IProgress and return result objects. Most paths hand the actual fetch to
 * ProductDownloader.DownloadProductFiles with the standard folder, while FetchProductFiles and
 * DownloadProductFilesAsync fetch a main file and a companion file over the shared HttpClient into
 * a per-system subfolder of the output folder. The synchronous bulk path keeps the in-memory local
 * product list in step with each successful product and then writes the local list, the online
 * list and the online config to JSON under Settings.LocalFolder; that list starts empty and is
 * replaced through SetLocalProducts, so without that call the saved local JSON holds only this
 * run's products.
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
using PelteDex.PluginSettings;
using Settings = PelteDex.PluginSettings.Settings;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraSplashScreen;
using static PelteDex.RenraBex.WaitForm1;

/// <summary>
/// Most public members are thin wrappers over internal methods of the same class. All paths share
/// one HttpClient and one local product list.
/// </summary>
internal sealed class DownloadService : IDownloadService
{
    private readonly ILogger _logger;

    private readonly ICacheService _cacheService;

    private readonly ISettingsService _settingsService;

    /// <summary>
    /// Used only to ask whether the companion file is locked before it is written. A locked file is
    /// skipped and never waited on.
    /// </summary>
    private readonly IFileService _fileService;

    /// <summary>
    /// One client serves the whole lifetime of the service. It is created in the constructor and
    /// disposed only by ReleaseHttpClient.
    /// </summary>
    private readonly HttpClient _httpClient;

    /// <summary>
    /// Mirror of the locally installed products. OrchestrateBulkDownload replaces entries in it
    /// after each successful product and saves it as JSON, and FetchProductFiles looks up records
    /// in it by Id. The field is not readonly because SetLocalProducts swaps in the caller's list.
    /// </summary>
    private BindingList<ProductNew> _localProducts;

    /// <summary>
    /// Source of the online product list. OrchestrateBulkDownload looks up the fresh entry for each
    /// product here and saves the whole list back to JSON.
    /// </summary>
    private readonly IProductService _productService;

    internal DownloadService(ILogger logger, ICacheService cacheService, ISettingsService settingsService, IFileService fileService, IProductService productService)
    {
        // All five dependencies are required. A null one throws before the HttpClient is created,
        // so a failed construction leaves no client behind.
        _logger = logger ?? throw new ArgumentNullException(StringTable.bwk(-1962583764));
        _cacheService = cacheService ?? throw new ArgumentNullException(StringTable.bwk(-1962583751));
        _settingsService = settingsService ?? throw new ArgumentNullException(StringTable.bwk(-1962583754));
        _fileService = fileService ?? throw new ArgumentNullException(StringTable.bwk(-1962583805));
        _productService = productService ?? throw new ArgumentNullException(StringTable.bwk(-1962583784));
        _httpClient = new HttpClient();
        // The default header and the timeout are set once here, so every request carries them,
        // including each retry in DownloadFileWithRetryAsync.
        _httpClient.DefaultRequestHeaders.Add(StringTable.bwk(-1962583787), StringTable.bwk(-1962583580));
        // A request whose response headers do not arrive within ten minutes fails with an
        // exception. The retry loop treats that exception like any other failed attempt.
        _httpClient.Timeout = TimeSpan.FromMinutes(10.0);
        _localProducts = new BindingList<ProductNew>();
    }

    public void DownloadProductFiles(ProductNew product, WinExplorerView view, string outputFolder, ref List<string> errors)
    {
        // The view and the folder are passed through to DownloadProduct, which routes the fetch to
        // the standard folder.
        DownloadProduct(product, view, outputFolder, ref errors);
    }

    /// <summary>
    /// Synchronous bulk run. It downloads each product in list order into the standard folder,
    /// refreshes _localProducts for each product that added no new error, and finally saves the
    /// lists to JSON. A null splashscreenManager runs the same loop with no UI.
    /// </summary>
    public void OrchestrateBulkDownload(string outputFolder, BindingList<ProductNew> productList, ref List<string> errors, SplashScreenManager splashscreenManager)
    {
        // The locker is handed to the wait form below as its shared object. The loop reads
        // IsCanceled after each product, so setting it stops the run at the next product boundary.
        ILocked locker = CreateLocker();
        if (splashscreenManager != null)
        {
            splashscreenManager.ShowWaitForm();
            splashscreenManager.SendCommand(WaitFormCommand.SendObject, locker);
            // The bar's maximum is the product count, so the progress values sent below run from 0
            // up to Count.
            splashscreenManager.SendCommand(WaitFormCommand.SetMaxValue, productList.Count);
        }
        // processed counts every product attempted, whether it succeeded or not. The progress text
        // shows it against the total, with a StringTable string between the two numbers.
        int processed = 0;
        if (splashscreenManager != null)
        {
            splashscreenManager.SendCommand(WaitFormCommand.SetProgress, processed);
            splashscreenManager.SendCommand(WaitFormCommand.SetProgressText, $"{processed}{StringTable.bwk(-1962578637)}{productList.Count}");
        }
        foreach (ProductNew product in productList)
        {
            if (splashscreenManager != null)
            {
                splashscreenManager.SendCommand(WaitFormCommand.SetProgress, processed);
                splashscreenManager.SendCommand(WaitFormCommand.SetDisplayText, StringTable.bwk(-1962583625) + product.Name);
                splashscreenManager.SendCommand(WaitFormCommand.SetProgressText, $"{processed}{StringTable.bwk(-1962578637)}{productList.Count}");
            }
            try
            {
                // DownloadToStandardFolder reports a failure by appending to errors rather than by
                // throwing, so success is judged by whether the list grew. For example, 3 entries
                // before the call and 3 after means this product downloaded.
                int errorCountBefore = errors.Count;
                DownloadProduct(product, null, Settings.LocalFolder, ref errors);
                bool downloaded = errors.Count == errorCountBefore;
                BindingList<ProductNew> onlineProducts = _productService.Products;
                // Products are matched by Name plus ProductSystem, not by Id. FirstOrDefault takes
                // the first match when a list holds duplicates, and the ?. operators yield null
                // when either list is missing.
                ProductNew onlineProduct = onlineProducts?.Where(productNew => productNew.Name == product.Name && productNew.ProductSystem == product.ProductSystem).FirstOrDefault();
                ProductNew localProduct = _localProducts?.Where(productNew => productNew.Name == product.Name && productNew.ProductSystem == product.ProductSystem).FirstOrDefault();
                // The old local record is removed only on success, so a failed download keeps
                // whatever entry was there before.
                if (downloaded && localProduct != null && _localProducts != null)
                {
                    _localProducts.Remove(localProduct);
                }
                // The flag is cleared on the online entry itself, so the online list saved after
                // the loop also marks the product as current. The clone goes into the local list
                // with Selected cleared. If the product has no online match, the local entry
                // removed above is not replaced.
                if (downloaded && onlineProduct != null && _localProducts != null)
                {
                    onlineProduct.UpdateAvailable = false;
                    localProduct = onlineProduct.Clone();
                    localProduct.Selected = false;
                    _localProducts.Add(localProduct);
                }
            }
            catch (Exception ex)
            {
                // An exception escaping DownloadProduct is logged and recorded with the product
                // name. The locker's cancel flag is then set, so the loop stops after this
                // product's progress update.
                _logger.Error(StringTable.bwk(-1962583676) + product.Name + StringTable.bwk(-1962649176) + ex.Message, ex);
                errors.Add(StringTable.bwk(-1962583676) + product.Name + StringTable.bwk(-1962649176) + ex.Message);
                if (locker != null)
                {
                    locker.IsCanceled = true;
                }
            }

            // The counter is incremented even when the product failed, so the bar reaches the
            // number of products attempted.
            processed++;
            if (splashscreenManager != null)
            {
                splashscreenManager.SendCommand(WaitFormCommand.SetProgress, processed);
                splashscreenManager.SendCommand(WaitFormCommand.SetDisplayText, StringTable.bwk(-1962583625) + product.Name);
                splashscreenManager.SendCommand(WaitFormCommand.SetProgressText, $"{processed}{StringTable.bwk(-1962578637)}{productList.Count}");
            }

            // The flag is checked after progress is updated, so the final count shown includes the
            // product that triggered the stop.
            if (locker != null && locker.IsCanceled)
            {
                _logger.Info(StringTable.bwk(-1962583453));
                break;
            }
        }
        // Saving runs whether or not the loop stopped early. A failure here is logged and added to
        // errors but not rethrown, so the wait form still closes.
        try
        {
            // Each file sits directly in Settings.LocalFolder. It is joined with the same
            // StringTable suffix that other methods append to folders, and its name comes from the
            // application settings instance.
            API.SaveJson(_localProducts, Settings.LocalFolder + StringTable.bwk(-1962640350) + PelteDex.Properties.Settings.GetInstance().ProductsFile);
            API.SaveJson(_productService.Products, Settings.LocalFolder + StringTable.bwk(-1962640350) + PelteDex.Properties.Settings.GetInstance().ProductsOnlineFile);
            // The online config is a static member of frmProductSelector and is written only when
            // it is not null.
            if (PelteDex.frmProductSelector.OnlineConfig != null)
            {
                API.SaveConfigJson(PelteDex.frmProductSelector.OnlineConfig, Settings.LocalFolder + StringTable.bwk(-1962640350) + PelteDex.Properties.Settings.GetInstance().ConfigFile);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962583464) + ex.Message, ex);
            errors.Add(StringTable.bwk(-1962583496) + ex.Message);
        }
        if (splashscreenManager != null)
        {
            splashscreenManager.CloseWaitForm();
        }
        if (locker != null)
        {
            // The cancel flag is reset at the end of every run, whether the run was stopped or
            // not.
            locker.IsCanceled = false;
        }
        // The error count in this summary is the size of the whole errors list. That list comes
        // from the caller, so it may hold entries added before this call.
        _logger.Info($"{StringTable.bwk(-1962583528)}{productList.Count}{StringTable.bwk(-1962583306)}{errors.Count}{StringTable.bwk(-1962583336)}");
    }

    public void DownloadSelectedProducts(string outputFolder, ref List<string> errors)
    {
        // This overload downloads nothing. WarnDownloadSelected only logs a warning and adds a
        // fixed entry to errors.
        WarnDownloadSelected(outputFolder, ref errors);
    }

    public void DownloadSelectedProducts(WinExplorerView winExplorerView, BindingList<ProductNew> allProductList, BindingList<ProductNew> localProductList, string outputFolder, ref List<string> errors)
    {
        // Same selection logic as the next overload, run with no wait form.
        DownloadSelectedRows(winExplorerView, allProductList, localProductList, outputFolder, ref errors, null);
    }

    public void DownloadSelectedProducts(WinExplorerView winExplorerView, BindingList<ProductNew> allProductList, BindingList<ProductNew> localProductList, string outputFolder, ref List<string> errors, SplashScreenManager splashscreenManager)
    {
        DownloadSelectedRows(winExplorerView, allProductList, localProductList, outputFolder, ref errors, splashscreenManager);
    }

    public string GetOrDownloadLocalRevitFiles(ProductNew product, WinExplorerView winExplorerView, string outputFolder, ref List<string> errors)
    {
        // Returns the expected main-file path under outputFolder after fetching the product into
        // the standard folder. On failure it returns an empty string.
        return ComputeLocalFilePath(product, winExplorerView, outputFolder, ref errors);
    }

    public List<string> UpdateProductSymbol(List<string> errors, ProductNew product, ProductNew revitDocProduct, string outputFolder)
    {
        return ApplyProductSymbol(errors, product, revitDocProduct, outputFolder);
    }

    public void SetLocalProducts(BindingList<ProductNew> localProducts)
    {
        // A null argument becomes an empty list, so _localProducts is never null after this call.
        // A non-null list is stored by reference, so OrchestrateBulkDownload edits the caller's
        // list directly.
        _localProducts = localProducts ?? new BindingList<ProductNew>();
    }

    public async Task<DownloadResult> DownloadProductAsync(ProductNew product, string outputFolder, CancellationToken cancellationToken)
    {
        return await DownloadProductFilesAsync(product, outputFolder, cancellationToken);
    }

    public async Task<BulkDownloadResult> DownloadBulkAsync(BindingList<ProductNew> products, string outputFolder, IProgress<DownloadProgress> progress, CancellationToken cancellationToken)
    {
        return await DownloadBulkProductsAsync(products, outputFolder, progress, cancellationToken);
    }

    public async Task<DownloadResult> DownloadSelectedAsync(WinExplorerView winExplorerView, BindingList<ProductNew> allProductList, BindingList<ProductNew> localProductList, string outputFolder, CancellationToken cancellationToken)
    {
        return await DownloadSelectedProductsAsync(winExplorerView, allProductList, localProductList, outputFolder, cancellationToken);
    }

    public async Task<string> GetProductFilePathAsync(ProductNew rvtProduct, string outputFolder, CancellationToken cancellationToken)
    {
        // Returns an empty string rather than throwing when the download fails.
        return await DownloadProductFileAsync(rvtProduct, outputFolder, cancellationToken);
    }

    public void Shutdown()
    {
        // This only writes a log line. The HttpClient stays open until ReleaseHttpClient is
        // called.
        LogShutdown();
    }

    public DownloadStatistics GetDownloadStatistics()
    {
        // Returns a fresh snapshot with every counter at zero on each call.
        return CreateEmptyStatistics();
    }

    /// <summary>
    /// Logs the product, then downloads it into the standard folder; this path does not use the
    /// view or outputFolder. DownloadToStandardFolder catches its own failures, so this catch is
    /// reached only by exceptions raised outside that call. When it is reached, it records one
    /// entry and rethrows.
    /// </summary>
    internal void DownloadProduct(ProductNew productNew, WinExplorerView winExplorerView, string outputFolder, ref List<string> errors)
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962583382) + productNew.Name);
            DownloadToStandardFolder(productNew, ref errors);
        }
        catch (Exception exception)
        {
            _logger.Error(StringTable.bwk(-1962583411) + productNew.Name, exception);
            errors.Add(StringTable.bwk(-1962583174) + exception.Message);
            throw;
        }
    }

    /// <summary>
    /// Fetches the main file and the companion file from the product's configured URL into a
    /// per-ProductSystem subfolder of outputFolder, blocking on each HTTP call. A failure on one
    /// file goes to errors and does not stop the other file. Anything else is logged, recorded and
    /// rethrown.
    /// </summary>
    internal void FetchProductFiles(ProductNew productNew, WinExplorerView winExplorerView, string outputFolder, ref List<string> errors)
    {
        try
        {
            // Ensures outputFolder ends with the StringTable suffix, so the concatenation below
            // always has it between the folder and the rest of the path.
            if (!outputFolder.EndsWith(StringTable.bwk(-1962640350)))
            {
                outputFolder += StringTable.bwk(-1962640350);
            }
            string fileUrl = productNew.Config.Urls.File + productNew.Files.File;
            // The companion URL is the main URL with every occurrence of one StringTable string
            // replaced by another. The two local paths end in those same two strings, so the pair
            // differ only in that suffix.
            string companionUrl = (productNew.Config.Urls.File + productNew.Files.File).Replace(StringTable.bwk(-1962642967), StringTable.bwk(-1962642877));
            string filePath = $"{outputFolder}{StringTable.bwk(-1962582756)}{productNew.ProductSystem}{StringTable.bwk(-1962640350)}{productNew.Files.Filename}{StringTable.bwk(-1962642967)}";
            string companionPath = $"{outputFolder}{StringTable.bwk(-1962582756)}{productNew.ProductSystem}{StringTable.bwk(-1962640350)}{productNew.Files.Filename}{StringTable.bwk(-1962642877)}";
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }
            // A zero-length file on disk forces a fresh download regardless of the version check.
            bool isEmptyFile = false;
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists && fileInfo.Length == 0)
            {
                isEmptyFile = true;
            }
            BindingList<ProductNew> localProducts = GetLocalProducts();
            // The record is matched by Id here, unlike the Name plus ProductSystem matching used
            // in the bulk paths.
            ProductNew existingProduct = localProducts != null ? localProducts.Where(product => product.Id == productNew.Id).FirstOrDefault() : null;
            // If a local record with the same Id exists, is not older, and a non-empty file is
            // present, the result is false and nothing is fetched. A missing record, a newer
            // online product, a missing file or an empty file each make it true.
            bool needsDownload = (existingProduct == null || (existingProduct != null && productNew.IsNewerThan(existingProduct)) || !File.Exists(filePath)) | isEmptyFile;
            if (needsDownload)
            {
                try
                {
                    // .Result blocks the calling thread until the response arrives, and any
                    // failure surfaces as an AggregateException, whose message is what gets
                    // recorded. A failure status throws at EnsureSuccessStatusCode, before
                    // anything is written, so an existing file stays untouched.
                    HttpResponseMessage httpResponseMessage = _httpClient.GetAsync(fileUrl).Result;
                    httpResponseMessage.EnsureSuccessStatusCode();
                    byte[] content = httpResponseMessage.Content.ReadAsByteArrayAsync().Result;
                    File.WriteAllBytes(filePath, content);
                }
                catch (Exception errorException)
                {
                    _logger.Error(StringTable.bwk(-1962583230) + errorException.Message);
                    // The error entry holds the message and then the URL, joined by a StringTable
                    // string. The companion is still attempted afterwards.
                    errors.Add(errorException.Message + StringTable.bwk(-1962649176) + fileUrl);
                }

                if (!Directory.Exists(Path.GetDirectoryName(companionPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(companionPath));
                }

                try
                {
                    // The companion is skipped without an error entry when the file service
                    // reports it as locked. The async path records an error in that case.
                    if (!_fileService.IsFileLocked(new FileInfo(companionPath)))
                    {
                        HttpResponseMessage companionResponse = _httpClient.GetAsync(companionUrl).Result;
                        companionResponse.EnsureSuccessStatusCode();
                        byte[] companionContent = companionResponse.Content.ReadAsByteArrayAsync().Result;
                        File.WriteAllBytes(companionPath, companionContent);
                    }
                }
                catch (Exception companionException)
                {
                    _logger.Error(StringTable.bwk(-1962583257) + companionException.Message);
                    errors.Add(companionException.Message + StringTable.bwk(-1962649176) + companionUrl);
                }
            }
        }
        catch (Exception exception)
        {
            // Failures outside the two per-file blocks, such as a missing Config or Files on the
            // product, end up here and are rethrown after being recorded.
            _logger.Error(StringTable.bwk(-1962583292) + productNew.Name, exception);
            errors.Add(StringTable.bwk(-1962583174) + exception.Message);
            throw;
        }
    }

    /// <summary>
    /// Uses the same wait-form progress handling as OrchestrateBulkDownload, but it does not
    /// refresh the local list, save JSON or check for cancellation. A failed product is recorded
    /// and the loop always continues to the end.
    /// </summary>
    internal void DownloadAllWithProgress(string outputFolder, BindingList<ProductNew> productList, ref List<string> errors, SplashScreenManager splashscreenManager)
    {
        if (splashscreenManager != null)
        {
            splashscreenManager.ShowWaitForm();
            // This locker goes only to the wait form and is not read again in this method.
            splashscreenManager.SendCommand(WaitFormCommand.SendObject, CreateLocker());
            splashscreenManager.SendCommand(WaitFormCommand.SetMaxValue, productList.Count);
        }
        int doneCount = 0;
        if (splashscreenManager != null)
        {
            splashscreenManager.SendCommand(WaitFormCommand.SetProgress, doneCount);
            splashscreenManager.SendCommand(WaitFormCommand.SetProgressText, $"{doneCount}{StringTable.bwk(-1962578637)}{productList.Count}");
        }
        foreach (ProductNew item in productList)
        {
            if (splashscreenManager != null)
            {
                splashscreenManager.SendCommand(WaitFormCommand.SetProgress, doneCount);
                splashscreenManager.SendCommand(WaitFormCommand.SetDisplayText, StringTable.bwk(-1962583625) + item.Name);
                splashscreenManager.SendCommand(WaitFormCommand.SetProgressText, $"{doneCount}{StringTable.bwk(-1962578637)}{productList.Count}");
            }
            try
            {
                DownloadProduct(item, null, Settings.LocalFolder, ref errors);
            }
            catch (Exception exception)
            {
                _logger.Error(StringTable.bwk(-1962583676) + item.Name + StringTable.bwk(-1962649176) + exception.Message, exception);
                errors.Add(StringTable.bwk(-1962583676) + item.Name + StringTable.bwk(-1962649176) + exception.Message);
            }
            doneCount++;
            if (splashscreenManager != null)
            {
                splashscreenManager.SendCommand(WaitFormCommand.SetProgress, doneCount);
                splashscreenManager.SendCommand(WaitFormCommand.SetDisplayText, StringTable.bwk(-1962583625) + item.Name);
                splashscreenManager.SendCommand(WaitFormCommand.SetProgressText, $"{doneCount}{StringTable.bwk(-1962578637)}{productList.Count}");
            }
        }
        if (splashscreenManager != null)
        {
            splashscreenManager.CloseWaitForm();
        }
        // As in OrchestrateBulkDownload, the count reported here is the size of the whole
        // caller-supplied errors list.
        _logger.Info($"{StringTable.bwk(-1962583528)}{productList.Count}{StringTable.bwk(-1962583306)}{errors.Count}{StringTable.bwk(-1962583336)}");
    }

    private ILocked CreateLocker()
    {
        // Each call makes a new Locker, so cancel state never carries over from one run to the
        // next.
        return new Locker();
    }

    /// <summary>
    /// Resolves the standard folder and lets ProductDownloader fetch the product's files there. Any
    /// failure is logged and appended to errors rather than thrown, which is what
    /// OrchestrateBulkDownload relies on when it compares error counts.
    /// </summary>
    private void DownloadToStandardFolder(ProductNew productNew, ref List<string> errors)
    {
        try
        {
            string folder = ProductDownloader.GetStandardFolder();
            ProductDownloader.DownloadProductFiles(folder, productNew);
            _logger.Info(StringTable.bwk(-1962583053) + productNew.Name);
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962583112) + productNew.Name + StringTable.bwk(-1962649176) + ex.Message, ex);
            errors.Add(StringTable.bwk(-1962583151) + productNew.Name + StringTable.bwk(-1962649176) + ex.Message);
        }
    }

    internal void WarnDownloadSelected(string outputFolder, ref List<string> errors)
    {
        try
        {
            _logger.Warning(StringTable.bwk(-1962589071));
            errors.Add(StringTable.bwk(-1962588948));
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962588821), ex);
            errors.Add(StringTable.bwk(-1962588861) + ex.Message);
        }
    }

    /// <summary>
    /// Builds the work list from three sources: rows selected in the grid view, online products
    /// flagged Selected and local products flagged Selected. It drops duplicates and runs
    /// OrchestrateBulkDownload over the result. Any exception, including a null list passed in, is
    /// logged and recorded instead of thrown.
    /// </summary>
    internal void DownloadSelectedRows(WinExplorerView winExplorerView, BindingList<ProductNew> allProductList, BindingList<ProductNew> localProductList, string outputFolder, ref List<string> errors, SplashScreenManager splashscreenManager)
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962588871));
            List<ProductNew> selectedProducts = new List<ProductNew>();
            int[] selectedRows = winExplorerView.GetSelectedRows();
            foreach (int rowHandle in selectedRows)
            {
                // Rows whose object is not a ProductNew come back null from the as-cast and are
                // skipped.
                ProductNew selectedProduct = winExplorerView.GetRow(rowHandle) as ProductNew;
                if (selectedProduct != null)
                {
                    selectedProducts.Add(selectedProduct);
                }
            }
            List<ProductNew> selectedOnline = (from productNew in allProductList
                                               where productNew.Selected
                                               select productNew).ToList();
            List<ProductNew> selectedLocal = (from productNew in localProductList
                                              where productNew.Selected
                                              select productNew).ToList();
            selectedProducts.AddRange(selectedOnline);
            selectedProducts.AddRange(selectedLocal);
            // Duplicates are identified by Name plus ProductSystem, and the first occurrence wins
            // in the order added. A grid row beats an online entry, which beats a local one; for
            // example, a product both selected in the grid and flagged online keeps the grid
            // object.
            List<ProductNew> distinctProducts = (from g in selectedProducts.GroupBy(productNew => new { productNew.Name, productNew.ProductSystem })
                                                 select g.First()).ToList();
            _logger.Info($"{StringTable.bwk(-1962660448)}{distinctProducts.Count}{StringTable.bwk(-1962582034)}");
            OrchestrateBulkDownload(outputFolder, new BindingList<ProductNew>(distinctProducts), ref errors, splashscreenManager);
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962588700), ex);
            errors.Add(StringTable.bwk(-1962588861) + ex.Message);
        }
    }

    /// <summary>
    /// Builds the path the main file would have under outputFolder, then fetches the product
    /// through ProductDownloader into the standard folder. The path is computed before the download
    /// and does not depend on it. On success it returns that path; if anything throws, it logs,
    /// adds an error and returns an empty string.
    /// </summary>
    internal string ComputeLocalFilePath(ProductNew product, WinExplorerView view, string outputFolder, ref List<string> errors)
    {
        string result;
        try
        {
            if (!outputFolder.EndsWith(StringTable.bwk(-1962640350)))
            {
                outputFolder += StringTable.bwk(-1962640350);
            }
            string filePath = $"{outputFolder}{StringTable.bwk(-1962582756)}{product.ProductSystem}{StringTable.bwk(-1962640350)}{product.Files.Filename}{StringTable.bwk(-1962642967)}";
            string standardFolder = ProductDownloader.GetStandardFolder();
            ProductDownloader.DownloadProductFiles(standardFolder, product);
            result = filePath;
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962588753) + product.Name, ex);
            errors.Add(StringTable.bwk(-1962588770) + ex.Message);
            result = string.Empty;
        }
        return result;
    }

    /// <summary>
    /// Logs both product names and returns the same list instance it was given. Nothing else is
    /// changed.
    /// </summary>
    internal List<string> ApplyProductSymbol(List<string> errors, ProductNew product, ProductNew revitDocProduct, string outputFolder)
    {
        List<string> result;
        try
        {
            _logger.Info(StringTable.bwk(-1962588554) + product.Name + StringTable.bwk(-1962588629) + revitDocProduct.Name);
            result = errors;
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962588622) + product.Name, ex);
            errors.Add(StringTable.bwk(-1962588439) + ex.Message);
            result = errors;
        }
        return result;
    }

    /// <summary>
    /// Async counterpart of FetchProductFiles with retries: it fetches the main file and then the
    /// companion into outputFolder. Success depends only on the main file. Companion problems add
    /// errors but leave Success true.
    /// </summary>
    internal async Task<DownloadResult> DownloadProductFilesAsync(ProductNew product, string outputFolder, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962582726) + product.Name);
            if (!outputFolder.EndsWith(StringTable.bwk(-1962640350)))
            {
                outputFolder += StringTable.bwk(-1962640350);
            }
            DownloadResult result = new DownloadResult();
            result.Product = product;
            result.Success = true;
            string fileUrl = product.Config.Urls.File + product.Files.File;
            string companionUrl = (product.Config.Urls.File + product.Files.File).Replace(StringTable.bwk(-1962642967), StringTable.bwk(-1962642877));
            string filePath = $"{outputFolder}{StringTable.bwk(-1962582756)}{product.ProductSystem}{StringTable.bwk(-1962640350)}{product.Files.Filename}{StringTable.bwk(-1962642967)}";
            string companionPath = $"{outputFolder}{StringTable.bwk(-1962582756)}{product.ProductSystem}{StringTable.bwk(-1962640350)}{product.Files.Filename}{StringTable.bwk(-1962642877)}";
            if (!ShouldDownloadFile(product, filePath))
            {
                _logger.Info(StringTable.bwk(-1962659451) + product.Name + StringTable.bwk(-1962582548));
                return result;
            }
            // CreateDirectory does nothing when the folder already exists, so no existence check
            // is needed here.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            try
            {
                // This allows at most three attempts. A cancelled token makes the helper throw,
                // and that is recorded here as a failure of the main file.
                await DownloadFileWithRetryAsync(fileUrl, filePath, cancellationToken, 3);
                result.DownloadedFiles.Add(filePath);
                _logger.Info(StringTable.bwk(-1962582563) + product.Name);
            }
            catch (Exception ex)
            {
                _logger.Error(StringTable.bwk(-1962582647) + product.Name + StringTable.bwk(-1962649176) + ex.Message, ex);
                result.Errors.Add(StringTable.bwk(-1962582430) + ex.Message);
                result.Success = false;
            }
            try
            {
                // A locked companion is reported as an error with its path, but it does not clear
                // Success.
                if (!_fileService.IsFileLocked(new FileInfo(companionPath)))
                {
                    await DownloadFileWithRetryAsync(companionUrl, companionPath, cancellationToken, 3);
                    result.DownloadedFiles.Add(companionPath);
                    _logger.Info(StringTable.bwk(-1962582450) + product.Name);
                }
                else
                {
                    result.Errors.Add(StringTable.bwk(-1962582470) + companionPath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(StringTable.bwk(-1962582521) + product.Name + StringTable.bwk(-1962649176) + ex.Message, ex);
                result.Errors.Add(StringTable.bwk(-1962582280) + ex.Message);
            }
            return result;
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962582332) + product.Name, ex);
            return new DownloadResult
            {
                Product = product,
                Success = false,
                Errors = { StringTable.bwk(-1962582386) + ex.Message }
            };
        }
    }

    /// <summary>
    /// Runs each product in list order through ProductDownloader, not through the HTTP helper.
    /// Cancellation is checked before each product, and products already finished stay in the
    /// result. An exception counts the product as both completed and failed.
    /// </summary>
    internal async Task<BulkDownloadResult> DownloadBulkProductsAsync(BindingList<ProductNew> products, string outputFolder, IProgress<DownloadProgress> progress, CancellationToken cancellationToken)
    {
        BulkDownloadResult result = new BulkDownloadResult();
        int totalCount = products.Count;
        int completedCount = 0;
        _logger.Info($"{StringTable.bwk(-1962583984)}{totalCount}{StringTable.bwk(-1962584009)}");
        foreach (ProductNew product in products)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                _logger.Info(StringTable.bwk(-1962584057));
                break;
            }
            try
            {
                // The report is sent before the product starts, so the percentage shows finished
                // work: 2 of 8 completed gives 25. The division is done in double, so nothing is
                // truncated. An empty list never enters the loop, so there is no division by zero.
                progress?.Report(new DownloadProgress
                {
                    CurrentProduct = product.Name,
                    CompletedCount = completedCount,
                    TotalCount = totalCount,
                    ProgressPercentage = (double)completedCount / (double)totalCount * 100.0
                });
                // Failures normally come back as Success false with errors rather than as
                // exceptions. This includes cancellation raised inside the helper.
                DownloadResult downloadResult = await DownloadProductToStandardFolderAsync(product, cancellationToken);
                if (downloadResult.Success)
                {
                    result.SuccessfulDownloads.Add(product);
                    _logger.Info(StringTable.bwk(-1962583815) + product.Name);
                }
                else
                {
                    result.FailedDownloads.Add(product);
                    result.Errors.AddRange(downloadResult.Errors);
                    _logger.Error(StringTable.bwk(-1962583855) + product.Name);
                }
                completedCount++;
            }
            catch (Exception ex)
            {
                _logger.Error(StringTable.bwk(-1962583882) + product.Name, ex);
                result.FailedDownloads.Add(product);
                result.Errors.Add(product.Name + StringTable.bwk(-1962649176) + ex.Message);
                completedCount++;
            }
        }
        // The final report always says 100 percent, even when cancellation broke the loop early.
        // CompletedCount holds the true number.
        progress?.Report(new DownloadProgress
        {
            CurrentProduct = StringTable.bwk(-1962583915),
            CompletedCount = completedCount,
            TotalCount = totalCount,
            ProgressPercentage = 100.0
        });
        _logger.Info($"{StringTable.bwk(-1962583706)}{result.SuccessfulDownloads.Count}{StringTable.bwk(-1962583715)}{result.FailedDownloads.Count}");
        return result;
    }

    /// <summary>
    /// Uses the same selection and deduplication as DownloadSelectedRows, but runs the async bulk
    /// path and folds its outcome into one DownloadResult.
    /// </summary>
    internal async Task<DownloadResult> DownloadSelectedProductsAsync(WinExplorerView winExplorerView, BindingList<ProductNew> allProductList, BindingList<ProductNew> localProductList, string outputFolder, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962582221));
            List<ProductNew> selectedProducts = new List<ProductNew>();
            int[] selectedRows = winExplorerView.GetSelectedRows();
            foreach (int rowHandle in selectedRows)
            {
                ProductNew selectedProduct = winExplorerView.GetRow(rowHandle) as ProductNew;
                if (selectedProduct != null)
                {
                    selectedProducts.Add(selectedProduct);
                }
            }
            List<ProductNew> selectedOnline = allProductList.Where(productNew => productNew.Selected).ToList();
            List<ProductNew> selectedLocal = localProductList.Where(productNew => productNew.Selected).ToList();
            selectedProducts.AddRange(selectedOnline);
            selectedProducts.AddRange(selectedLocal);
            List<ProductNew> distinctProducts = selectedProducts.GroupBy(productNew => new { productNew.Name, productNew.ProductSystem })
                .Select(g => g.First())
                .ToList();
            _logger.Info($"{StringTable.bwk(-1962660448)}{distinctProducts.Count}{StringTable.bwk(-1962582034)}");
            // Progress captures the SynchronizationContext present at construction and posts each
            // report to it. ReportProgress therefore runs on the UI thread when this is called
            // from one, and may run after the bulk loop has moved on.
            Progress<DownloadProgress> progress = new Progress<DownloadProgress>(ReportProgress);
            BulkDownloadResult bulkResult = await DownloadBulkProductsAsync(new BindingList<ProductNew>(distinctProducts), outputFolder, progress, cancellationToken);
            // Success means no product failed, so a cancelled run with no failures still reports
            // success. Errors is the bulk result's own list. DownloadedFiles holds two names per
            // product, built from Name plus the two StringTable suffixes rather than full paths.
            return new DownloadResult
            {
                Success = bulkResult.FailedDownloads.Count == 0,
                Errors = bulkResult.Errors,
                DownloadedFiles = bulkResult.SuccessfulDownloads
                    .SelectMany(productNew => new[]
                    {
                        productNew.Name + StringTable.bwk(-1962642967),
                        productNew.Name + StringTable.bwk(-1962642877)
                    })
                    .ToList()
            };
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962582079), ex);
            return new DownloadResult
            {
                Success = false,
                Errors = { StringTable.bwk(-1962582386) + ex.Message }
            };
        }
    }

    /// <summary>
    /// Fetches through the standard folder and, on success, returns the main-file path built from
    /// outputFolder. On failure it logs all error messages joined together and returns an empty
    /// string. Cancellation becomes a failed result inside DownloadProductToStandardFolderAsync, so
    /// it also yields an empty string.
    /// </summary>
    internal async Task<string> DownloadProductFileAsync(ProductNew rvtProduct, string outputFolder, CancellationToken cancellationToken)
    {
        try
        {
            if (!outputFolder.EndsWith(StringTable.bwk(-1962640350)))
            {
                outputFolder += StringTable.bwk(-1962640350);
            }
            string filePath = $"{outputFolder}{StringTable.bwk(-1962582756)}{rvtProduct.ProductSystem}{StringTable.bwk(-1962640350)}{rvtProduct.Files.Filename}{StringTable.bwk(-1962642967)}";
            DownloadResult downloadResult = await DownloadProductToStandardFolderAsync(rvtProduct, cancellationToken);
            if (!downloadResult.Success)
            {
                _logger.Error(StringTable.bwk(-1962582084) + rvtProduct.Name + StringTable.bwk(-1962649176) + string.Join(StringTable.bwk(-1962640706), downloadResult.Errors));
                return string.Empty;
            }
            return filePath;
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962583958) + rvtProduct.Name, ex);
            return string.Empty;
        }
    }

    internal void LogShutdown()
    {
        _logger.Info(StringTable.bwk(-1962588477));
    }

    internal DownloadStatistics CreateEmptyStatistics()
    {
        DownloadStatistics result = new DownloadStatistics();
        result.TotalDownloads = 0;
        result.SuccessfulDownloads = 0;
        result.FailedDownloads = 0;
        result.TotalBytesDownloaded = 0L;
        result.AverageDownloadSpeed = 0.0;
        return result;
    }

    private bool ShouldDownloadFile(ProductNew productNew, string outputFile)
    {
        try
        {
            FileInfo fileInfo = new FileInfo(outputFile);
            if (!fileInfo.Exists || fileInfo.Length == 0)
            {
                return true;
            }
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962588507) + outputFile, ex);
            return true;
        }
    }

    /// <summary>
    /// Downloads one URL to a path with up to maxRetries attempts. It streams into a temporary
    /// sibling file and swaps it in only after the copy finishes, so a partial download never
    /// replaces the target. Running out of attempts throws InvalidOperationException with the last
    /// failure as its inner exception; a maxRetries of zero or less throws at once with a null
    /// inner exception.
    /// </summary>
    private async Task DownloadFileWithRetryAsync(string sourceUrl, string destinationPath, CancellationToken cancellationToken, int maxRetries)
    {
        int attempt = 0;
        Exception lastException = null;
        while (attempt < maxRetries)
        {
            try
            {
                attempt++;
                _logger.Debug($"{StringTable.bwk(-1962582956)}{attempt}{StringTable.bwk(-1962582980)}{sourceUrl}");
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, sourceUrl))
                {
                    // This per-request header is added on top of the client's default header.
                    request.Headers.Add(StringTable.bwk(-1962583032), StringTable.bwk(-1962583011));
                    // ResponseHeadersRead returns as soon as the headers arrive, so the body is
                    // streamed to disk in 81,920-byte chunks instead of being buffered whole. The
                    // using blocks dispose the request and the response on every attempt.
                    using (HttpResponseMessage response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                    {
                        response.EnsureSuccessStatusCode();
                        // The temporary name is the destination plus a StringTable suffix. The
                        // catch below rebuilds the same name so it can clean the file up.
                        string tempPath = destinationPath + StringTable.bwk(-1962582786);
                        string directory = Path.GetDirectoryName(destinationPath);
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }
                        using (Stream contentStream = await response.Content.ReadAsStreamAsync())
                        {
                            // FileMode.Create truncates any temp file left by an earlier attempt.
                            // FileShare.None keeps other openers out during the write, and the
                            // final argument requests asynchronous I/O.
                            using (FileStream fileStream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None, 81920, true))
                            {
                                await contentStream.CopyToAsync(fileStream, 81920, cancellationToken);
                            }
                        }
                        // File.Move without the overwrite flag throws if the target exists, so an
                        // existing file is swapped in place by File.Replace, which keeps it intact
                        // if that step fails.
                        if (File.Exists(destinationPath))
                        {
                            File.Replace(tempPath, destinationPath, null);
                        }
                        else
                        {
                            File.Move(tempPath, destinationPath);
                        }
                    }
                }
                _logger.Debug(StringTable.bwk(-1962582837) + sourceUrl + StringTable.bwk(-1962654044) + destinationPath);
                return;
            }
            catch (Exception ex)
            {
                // Every failure is caught here and counted as one attempt: an error status, an I/O
                // error, a timeout or a cancelled request.
                lastException = ex;
                _logger.Warning($"{StringTable.bwk(-1962582956)}{attempt}{StringTable.bwk(-1962582828)}{sourceUrl}{StringTable.bwk(-1962649176)}{ex.Message}");
                string tempPath = destinationPath + StringTable.bwk(-1962582786);
                // Deleting the leftover temp file is best effort. A failure to delete it is logged
                // and the retries continue.
                if (File.Exists(tempPath))
                {
                    try
                    {
                        File.Delete(tempPath);
                    }
                    catch (Exception deleteException)
                    {
                        _logger.Warning(StringTable.bwk(-1962582855) + tempPath + StringTable.bwk(-1962649176) + deleteException.Message);
                    }
                }
                if (attempt < maxRetries)
                {
                    // The wait doubles after each failure: 2 s after attempt 1 and 4 s after
                    // attempt 2. With maxRetries 3 no wait follows the third failure, and the loop
                    // exits to throw. A cancelled token makes Task.Delay throw from inside this
                    // catch, which ends the method with that exception instead.
                    TimeSpan delay = TimeSpan.FromSeconds(Math.Pow(2.0, attempt));
                    _logger.Debug($"{StringTable.bwk(-1962582881)}{delay.TotalSeconds}{StringTable.bwk(-1962582676)}");
                    await Task.Delay(delay, cancellationToken);
                }
            }
        }
        throw new InvalidOperationException($"{StringTable.bwk(-1962582670)}{sourceUrl}{StringTable.bwk(-1962582696)}{maxRetries}{StringTable.bwk(-1962582742)}", lastException);
    }

    /// <summary>
    /// The download stays on the caller's thread, as it reads the open document's design standard;
    /// the token is consulted only before it starts.
    /// </summary>
    private async Task<DownloadResult> DownloadProductToStandardFolderAsync(ProductNew product, CancellationToken cancellationToken)
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962582379) + product.Name);
            string folder = ProductDownloader.GetStandardFolder();
            // The OperationCanceledException thrown here is caught below and returned as a failed
            // result, so callers see cancellation as an ordinary failure.
            cancellationToken.ThrowIfCancellationRequested();
            ProductDownloader.DownloadProductFiles(folder, product);
            DownloadResult result = new DownloadResult();
            result.Product = product;
            result.Success = true;
            return result;
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962582201) + product.Name, ex);
            return new DownloadResult
            {
                Product = product,
                Success = false,
                Errors = { ex.Message }
            };
        }
    }

    /// <summary>
    /// Returns _localProducts, or a new empty list if the field is null. That new list is not
    /// stored back, so nothing added to it is kept.
    /// </summary>
    private BindingList<ProductNew> GetLocalProducts()
    {
        BindingList<ProductNew> result = _localProducts;
        if (result == null)
        {
            result = new BindingList<ProductNew>();
        }
        return result;
    }

    /// <summary>
    /// The field stays set after disposal, so any later HTTP download through this instance fails
    /// with ObjectDisposedException. Call this only after the last download.
    /// </summary>
    public void ReleaseHttpClient()
    {
        HttpClient httpClient = _httpClient;
        if (httpClient != null)
        {
            httpClient.Dispose();
        }
    }

    private void ReportProgress(DownloadProgress progress)
    {
        // Formats the percentage with a StringTable format string and writes one Info line per
        // report, including the final 100 percent report.
        _logger.Info($"{StringTable.bwk(-1962588311)}{progress.ProgressPercentage.ToString(StringTable.bwk(-1962649001))}{StringTable.bwk(-1962588297)}{progress.CurrentProduct}");
    }
}

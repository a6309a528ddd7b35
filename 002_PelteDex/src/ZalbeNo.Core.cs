/*
 * Finds the local product files and keeps the in-memory list of local products in step with a
 * refreshed catalogue. Lookups go through ProductDownloader, which gives the standard folder and
 * the product's files. A file set counts only when it holds more than one file, and the .rfa and
 * .txt entries are then picked by extension. The bulk update walks the selected products, reports
 * progress to a DevExpress wait form and replaces entries in the static ZalbeNo.localProducts
 * list. It can then save the online config. Validation, download statistics and symbol selection
 * read the same shared list and settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Http;
using System.Threading.Tasks;
using log4net;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors;
using PelteDex;
using PluginSettings = PelteDex.PluginSettings;
using TelnoBex;
using PelteDex.RenraBex;
using PelteDex.ZalbeNo;
using TelnoBex.Classes;
using PelteDex.ZalbeNo.Core.Services;

/// <summary>
/// Checks, downloads and updates the local product files
/// </summary>
internal sealed class ProductFileService : IProductUpdateTool, IDisposable
{
    /// <summary>HTTP client for downloading files</summary>
    private static readonly HttpClient _httpClient = new()
    {
        Timeout = TimeSpan.FromMinutes(10)
    };

    /// <summary>
    /// Runs once, before the class is first used, so the User-Agent default header is added to the
    /// shared static client a single time and not once per instance.
    /// </summary>
    static ProductFileService()
    {
        _httpClient.DefaultRequestHeaders.Add("User-Agent", "PelteDex/1.0");
    }

    /// <summary>
    /// Each public method in this group passes its arguments unchanged to an internal method below,
    /// which does the work.
    /// </summary>
    public void ProcessProductFiles(Locker sender, ProductNew product, string path, ref List<string> logfile)
    {
        CheckProductFiles(sender, product, path, ref logfile);
    }

    public void RunBulkUpdate(
        ZalbeNo zalbeNo,
        string path,
        BindingList<ProductNew> updateProducts,
        Locker locker,
        SplashScreenManager splashManager,
        BindingList<ProductNew> countItems,
        ref List<string> logfile,
        bool saveConfig = true)
    {
        UpdateProductsWithProgress(zalbeNo, path, updateProducts, locker, splashManager, countItems, ref logfile, saveConfig);
    }

    public string GetLocalProductFile(Locker sender, ProductNew product, string path, ref List<string> logfile)
    {
        return FindProductFile(sender, product, path, ref logfile);
    }

    public ProductFileInfo BuildProductFileInfo(ProductNew product, string path, ref List<string> logfile, bool empty, bool check)
    {
        return DownloadProductFileInfo(product, path, ref logfile, empty, check);
    }

    /// <summary>
    /// Fetches the files of a product
    /// </summary>
    internal void CheckProductFiles(Locker sender, ProductNew product, string path, ref List<string> logfile)
    {
        string standardFolder = default(string);
        List<FileInfo> selectedProductFiles = default(List<FileInfo>);
        bool hasEnoughFiles = default(bool);
        
        try
        {
            standardFolder = ProductDownloader.GetStandardFolder();
            selectedProductFiles = ProductDownloader.DownloadProductFiles(standardFolder, product);
            // With a null list the lifted comparison gives false, so both a missing list and a
            // single file count as not enough.
            hasEnoughFiles = (selectedProductFiles?.Count > 1);
            
            if (hasEnoughFiles)
            {
                selectedProductFiles.Where((FileInfo x) => x.Extension.ToLower().Contains("txt")).FirstOrDefault();
                selectedProductFiles.Where((FileInfo x) => x.Extension.ToLower().Contains("rfa")).FirstOrDefault();
            }
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Downloads a file from a URL and saves it to the specified local path.
    /// </summary>
    private async Task DownloadFileAsync(string url, string localPath)
    {
        // ResponseHeadersRead lets the body stream to disk instead of being buffered in memory,
        // and EnsureSuccessStatusCode throws on a non-success status before any file is created.
        using var request = new HttpRequestMessage(HttpMethod.Get, url);
        request.Headers.Add("User-Agent", "PelteDex/1.0");
        using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
        response.EnsureSuccessStatusCode();

        // The body is written to a sibling ".tmp" file first, so an existing file at localPath is
        // replaced only after the copy has finished.
        string tempPath = localPath + ".tmp";
        using (var stream = await response.Content.ReadAsStreamAsync())
        using (var fileStream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None, 81920, true))
        {
            await stream.CopyToAsync(fileStream);
        }
        // Move temp file into place
        if (File.Exists(localPath))
            File.Delete(localPath);
        // File.Move with two arguments throws when the target exists, which is why any old file is
        // deleted just before the move.
        File.Move(tempPath, localPath);
    }

    /// <summary>
    /// Checks if a file is locked (in use by another process)
    /// </summary>
    public static bool IsFileLocked(FileInfo file)
    {
        // A file that does not exist is reported as not locked.
        if (!file.Exists)
        {
            return false;
        }
        FileStream fileStream = null;
        try
        {
            // Opening with FileShare.None fails with an IOException while any other handle is
            // open; other exception types, such as access denied, are not caught here and reach
            // the caller.
            fileStream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
        }
        catch (IOException)
        {
            return true;
        }
        finally
        {
            if (fileStream != null)
            {
                fileStream.Close();
            }
        }
        return false;
    }

    /// <summary>
    /// Handles updating products with full error handling and progress reporting
    /// </summary>
    internal void UpdateProductsWithProgress(
        ZalbeNo zalbeNo,
        string path,
        BindingList<ProductNew> updateProducts,
        Locker locker,
        SplashScreenManager splashManager,
        BindingList<ProductNew> countItems,
        ref List<string> logfile,
        bool saveConfig)
    {
        // An already visible wait form is reused, so a caller that showed it earlier keeps the
        // same form.
        if (!splashManager.IsSplashFormVisible)
        {
            splashManager.ShowWaitForm();
        }

        splashManager.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);
        // The bar runs from 0 to the number of products; with three products the text reads "0 /
        // 3" at the start and "3 / 3" when all have been handled.
        splashManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, updateProducts.Count);

        int progress = 0;
        splashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
        splashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{progress} / {updateProducts.Count}");

        foreach (ProductNew updateProduct in updateProducts)
        {
            // Before a product is processed, the bar shows how many products are already done; it
            // moves forward only after the try block.
            splashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
            splashManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, $"{updateProduct.Name}");
            splashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{progress} / {updateProducts.Count}");

            try
            {
                CheckProductFiles(locker, updateProduct, path, ref logfile);

                // Entries are matched on the pair Name and ProductSystem, so one name can exist
                // once for each system.
                ProductNew existingLocalProduct = ZalbeNo.localProducts
                    .Where(a => a.Name == updateProduct.Name && a.ProductSystem == updateProduct.ProductSystem)
                    .FirstOrDefault();

                ProductNew refreshedProduct = countItems
                    .Where(a => a.Name == updateProduct.Name && a.ProductSystem == updateProduct.ProductSystem)
                    .FirstOrDefault();

                // The old local entry is removed first so localProducts keeps one entry per Name
                // and ProductSystem. If countItems has no match, the entry is kept.
                if (existingLocalProduct != null && refreshedProduct != null)
                {
                    ZalbeNo.localProducts.Remove(existingLocalProduct);
                }

                if (refreshedProduct != null)
                {
                    // UpdateAvailable is cleared on the countItems entry before cloning, and the
                    // object stored in localProducts is the one Clone returns, not the countItems
                    // instance.
                    refreshedProduct.UpdateAvailable = false;
                    ProductNew clonedProduct = refreshedProduct.Clone();
                    ZalbeNo.localProducts.Add(clonedProduct);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the declaring type as logger name before the user is
                // shown the message.
                log4net.ILog errorLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                errorLogger.Error(ex.Message ?? string.Empty);

                // The message is shown over the top-level wait form whose parent is the given
                // ZalbeNo form.
                WaitForm1 waitForm = Application.OpenForms.OfType<WaitForm1>()
                    .Where(a => a.TopLevel && a.Properties.ParentForm == zalbeNo)
                    .FirstOrDefault();

                // When this code runs off the form's UI thread, BeginInvoke queues the message box
                // on that thread without waiting for it to close.
                if (waitForm.InvokeRequired)
                {
                    waitForm.BeginInvoke(new Action(() =>
                    {
                        XtraMessageBox.Show(waitForm, ex.Message);
                    }));
                }
                else
                {
                    XtraMessageBox.Show(waitForm, ex.Message);
                }

                // Any failure cancels the rest of the batch; the failed product is still counted
                // in the progress before the loop stops.
                locker.IsCanceled = true;
            }

            progress++;
            splashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
            splashManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, $"{updateProduct.Name}");
            splashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{progress} / {updateProducts.Count}");

            // The flag is checked only after each product, so a cancel takes effect between
            // products, never during one.
            if (locker.IsCanceled)
            {
                break;
            }
        }

        // The config is saved after a cancelled run as well, to LocalFolder joined with the
        // configured file name by a backslash.
        if (saveConfig)
        {
            TelnoBex.API.SaveConfigJson(ZalbeNo.OnlineConfig, $"{PluginSettings.Settings.LocalFolder}\\{PelteDex.Properties.Settings.GetInstance().ConfigFile}");
        }
    }

    /// <summary>
    /// Gets the path of the product's family file
    /// </summary>
    internal string FindProductFile(Locker sender, ProductNew product, string path, ref List<string> logfile)
    {
        // Returns the full path of the first .rfa file. It gives null when there are fewer than
        // two files or no .rfa among them, and an empty string when any step throws, so callers
        // can tell the cases apart.
        List<FileInfo> selectedProductFiles = null;
        string result;

        try
        {
            string standardFolder = ProductDownloader.GetStandardFolder();
            selectedProductFiles = ProductDownloader.DownloadProductFiles(standardFolder, product);
            bool validSelection = (selectedProductFiles?.Count > 1);

            if (validSelection)
            {
                FileInfo txtFile = selectedProductFiles?.Where((FileInfo x) => x.Extension.ToLower().Contains("txt")).FirstOrDefault();
                FileInfo rfaFile = selectedProductFiles?.Where((FileInfo x) => x.Extension.ToLower().Contains("rfa")).FirstOrDefault();
                // The match is case-insensitive and uses Contains, so any extension holding "rfa"
                // in it is accepted.
                result = rfaFile != null ? rfaFile.FullName : null;
            }
            else
            {
                result = null;
            }
        }
        catch
        {
            result = string.Empty;
        }

        return result;
    }

    /// <summary>
    /// Retrieves product files information
    /// </summary>
    internal ProductFileInfo DownloadProductFileInfo(ProductNew product, string path, ref List<string> logfile, bool empty, bool check)
    {
        bool lacksTrailingSeparator = default(bool);
        List<FileInfo> selectedProductFiles;
        ProductFileInfo productFileInfo = new ProductFileInfo();
        FileInfo txtFile;
        FileInfo rfaFile;
        string standardFolder;
        bool hasEnoughFiles;
        
        try
        {
            // A path such as "C:\Data" becomes "C:\Data\"; a path that already ends in a backslash
            // is left as it is.
            lacksTrailingSeparator = !path.EndsWith("\\");
            if (lacksTrailingSeparator)
            {
                path = path + "\\";
            }
            
            standardFolder = ProductDownloader.GetStandardFolder();
            selectedProductFiles = ProductDownloader.DownloadProductFiles(standardFolder, product);
            // With fewer than two files, the result comes back with TXT and RFA unset rather than
            // as null.
            hasEnoughFiles = selectedProductFiles != null && selectedProductFiles.Count > 1;
            
            if (hasEnoughFiles)
            {
                txtFile = selectedProductFiles?.Where((FileInfo x) => x.Extension.ToLower().Contains("txt")).FirstOrDefault();
                rfaFile = selectedProductFiles?.Where((FileInfo x) => x.Extension.ToLower().Contains("rfa")).FirstOrDefault();
                // A missing file of either type leaves only that property null; the other is still
                // filled in.
                productFileInfo.TXT = txtFile?.FullName;
                productFileInfo.RFA = rfaFile?.FullName;
            }
        }
        catch
        {
            throw;
        }
        
        return productFileInfo;
    }

    /// <summary>
    /// Checks run in order and stop at the first error: the product list, then the path, then
    /// access to the directory. A warning never sets IsValid to false.
    /// </summary>
    public DownloadValidationResult ValidateDownloads(BindingList<ProductNew> products, string targetPath)
    {
        DownloadValidationResult result = new DownloadValidationResult { IsValid = true };
        
        try
        {
            if (products == null || products.Count == 0)
            {
                result.IsValid = false;
                result.ValidationErrors.Add("No products selected for download");
                return result;
            }
            
            if (string.IsNullOrEmpty(targetPath))
            {
                result.IsValid = false;
                result.ValidationErrors.Add("Target path not specified");
                return result;
            }
            
            try
            {
                // Validation may create the target directory as a side effect, and a failure to
                // create it is reported as a path error.
                if (!Directory.Exists(targetPath))
                {
                    Directory.CreateDirectory(targetPath);
                }
            }
            catch (Exception ex)
            {
                result.IsValid = false;
                result.ValidationErrors.Add("Cannot access target path \"" + targetPath + "\": " + ex.Message);
                return result;
            }
            
            // Products whose Files is null add one warning with their count, but the result stays
            // valid.
            var productsWithoutFiles = products.Where(p => p.Files == null).ToList();
            if (productsWithoutFiles.Any())
            {
                result.Warnings.Add($"{productsWithoutFiles.Count} products have file information available");
            }
        }
        catch (Exception ex)
        {
            result.IsValid = false;
            result.ValidationErrors.Add("Validation error: " + ex.Message);
        }
        
        return result;
    }

    /// <summary>
    /// A null list gives empty statistics. Products with null Files count toward TotalProducts but
    /// toward neither the download count nor the local count.
    /// </summary>
    public DownloadStatistics GetDownloadStatistics(BindingList<ProductNew> products)
    {
        DownloadStatistics stats = new DownloadStatistics();
        
        if (products == null)
            return stats;
            
        stats.TotalProducts = products.Count;
        
        foreach (var product in products)
        {
            if (product.Files != null)
            {
                // The expected local path is LocalFolder, then the file name, then the product
                // system, joined by backslashes.
                string localFilePath = string.Format("{0}\\{1}\\{2}", 
                    PluginSettings.Settings.LocalFolder, 
                    product.Files.Filename,
                    product.ProductSystem);
                
                // Here the local entry is matched by Id, not by the Name and ProductSystem pair
                // used in the bulk update.
                var localProduct = ZalbeNo.localProducts
                    .FirstOrDefault(p => p.Id == product.Id);
                
                // A download is needed when there is no local entry, when the product is newer, or
                // when the file is missing. The checks stop at the first true one, so File.Exists
                // runs only when the first two are false.
                if (localProduct == null || 
                    product.IsNewerThan(localProduct) || 
                    !File.Exists(localFilePath))
                {
                    // Each such product adds a fixed 1,048,576 bytes, so three products give an
                    // estimate of 3,145,728.
                    stats.ProductsRequiringDownload++;
                    stats.FilesToDownload.Add(product.Name + " (" + product.ProductSystem + ")");
                    // Rough estimate: 1MB per product
                    stats.EstimatedDownloadSize += 1024 * 1024; 
                }
                else
                {
                    stats.ProductsAlreadyLocal++;
                }
            }
        }
        
        return stats;
    }

    /// <summary>
    /// Populates symbol information for a product
    /// </summary>
    public List<string> UpdateProductSymbol(List<string> logfile, ProductNew symbol, ProductNew product, string name)
    {
        // First check if symbolNames is not null before calling Where()
        if (symbol?.SymbolNames == null)
        {
            // When there is no symbol or no SymbolNames list, nothing is selected and the log
            // comes back unchanged.
            return logfile;
        }
        
        // Names are compared in lower case; a null name matches an entry whose SymbolName is null,
        // and also a null entry.
        var folderInfo = symbol.SymbolNames.Where(a => a?.SymbolName?.ToLower() == name?.ToLower()).FirstOrDefault();
        if (folderInfo == null)
        {
            // An unknown name gets a new selection built from the product's RFA path, which is
            // null when fewer than two files were found. It is appended so that later calls with
            // that name find it.
            var productFileInfo = DownloadProductFileInfo(product, PluginSettings.Settings.LocalFolder, ref logfile, false, true);
            folderInfo = new FamilySymbolSelection(name, name, productFileInfo.RFA, product);
            symbol.SymbolNames.Add(folderInfo);
        }
        symbol.SelectedSymbol = folderInfo;
        return logfile;
    }

    /// <summary>
    /// Nothing is released here; the HttpClient is static, shared by every instance, and is not
    /// disposed with any of them.
    /// </summary>
    public void Dispose()
    {
    }
}

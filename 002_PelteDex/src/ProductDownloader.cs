/*
 * Fetches the product catalogue for the current design standard, normalises product categories,
 * and downloads a product's .pln and .xml files from blob storage into a local folder.
 * LoadProducts runs GetAllProducts through ProductCacheService; GetAllProducts saves the raw list
 * as local JSON, which LoadProducts reads back if fetching fails. GetStandardFolder turns the
 * document's design standard into the catalog path, which also serves as the blob container name.
 * DownloadProductFiles builds local target paths, then calls DownLoadFromBlobTemp once per file;
 * that method downloads into a temp file, copies it over the target, and logs hashes to an
 * IntegrityTracker.
 */
using PelteDex;
using PelteDex.CommonFunctions;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Group = Autodesk.Revit.DB.Group;
using ApplicationException = System.ApplicationException;
using PelteDex.Properties;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using PelteDex.PluginSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Core.Constants;
using static PelteDex.RenraBex.RenraBex.Core.Constants.OperationMessages;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.RenraBex.Functions;

internal static class ProductDownloader
{
    /// <summary>
    /// Helper method to get all online products
    /// </summary>
    public static BindingList<ProductNew> LoadProducts(bool isUsaJob,bool downLoadable,
        ref Dictionary<string, string> debugLog, bool bRefresh)
    {
        BindingList<ProductNew> farProducts;
        // A lambda cannot capture a ref parameter, so the dictionary reference is copied to a
        // local first. Both names point to the same dictionary object, so entries that
        // GetAllProducts writes are visible to the caller.
        var debugInfo = debugLog;
        try
        {
            // GetAllProducts is passed as a delegate together with bRefresh rather than called
            // directly. Whether it runs is decided by ProductCacheService; the downLoadable flag
            // selects which of its two methods is used.
            farProducts = downLoadable 
              ? ProductCacheService.GetDownloadableProducts(() => GetAllProducts(isUsaJob, downLoadable, debugInfo), bRefresh)
              : ProductCacheService.GetAllProducts(() => GetAllProducts(isUsaJob, downLoadable, debugInfo), bRefresh);

            // Merge debug info only
            foreach (var kvp in debugInfo)
            {
                if (!debugLog.ContainsKey(kvp.Key))
                    debugLog[kvp.Key] = kvp.Value;
            }
        }
        catch (Exception ex)
        {
            // Any failure from the service is shown to the user before falling back, so the user
            // sees the error even when the fallback then succeeds.
            XtraMessageBox.Show(ex.Message);
            // Fallback to local JSON
            try
            {
                var localFolder = PelteDex.RenraBex.Settings.LocalFolder;
                if (!localFolder.EndsWith(@"\"))
                    localFolder += @"\";
                // This reads the same settings-named file that GetAllProducts writes after a
                // successful fetch, so the fallback returns the last non-offline list that was
                // saved.
                farProducts = TelnoBex.API.LoadJson(
                    localFolder + @"\" + PelteDex.Properties.Settings.Default.ProductsOnlineFile);
            }
            catch (Exception fallbackEx)
            {
                var logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(fallbackEx.Message ?? string.Empty);

                // When both the online and the local source fail, an empty list is returned so
                // callers can bind to it without a null check.
                farProducts = new BindingList<ProductNew>();
            }
        }

        return farProducts;
    }

    /// <summary>
    /// Fetches every product for the current standard, saves the raw result as local JSON,
    /// normalises categories, and reports debug entries to telemetry.
    /// </summary>
    private static BindingList<ProductNew> GetAllProducts(bool isUsaJob,bool onlyLoadable, 
        Dictionary<string,string> debugLog)
    {
        // The UseAxisFileBlob setting chooses which of the two catalogue file names is requested;
        // the folder comes from the document's design standard.
        var productFileName = PelteDex.RenraBex.Settings.UseAxisFileBlob ? "products_online_ribbon.json" : "products_online.json";
        var searchPath = GetStandardFolder();

        // Single call to GetProducts
        var debugEntries = new Dictionary<string, string>();
        var allProducts =
        TelnoBex.PIAAPI.PIAAPI.GetProducts(ref debugEntries, productFileName, searchPath, onlyLoadable, isUsaJob).ToList();
        foreach (var kvp in debugEntries)
        {
            // The indexer overwrites existing keys, so values from this fetch replace earlier
            // values with the same key in the caller's log.
            debugLog[kvp.Key] = kvp.Value;
        }

        var finalList = ProductNew.ListToJson(allProducts);

        // The JSON is saved only when it is neither empty nor the "Offline" marker. This keeps a
        // failed fetch from overwriting the copy that LoadProducts falls back to.
        if (finalList != @"Offline" && !string.IsNullOrEmpty(finalList))
            TelnoBex.API.SaveJsonFile(finalList, PelteDex.RenraBex.Settings.LocalFolder +
                                                   @"\" + PelteDex.Properties.Settings.Default.ProductsOnlineFile);

        // Normalisation runs after saving, so the JSON on disk keeps the categories as they were
        // received, not the mapped names.
        NormalizeCategories(ref allProducts);
        var hasDebugEntries = debugEntries.Count > 0;
        if (hasDebugEntries)
        {
            Telemetry.TrackEvent("Deep Debug", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName
                                                            + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, debugEntries, null);
        }
        return new BindingList<ProductNew>(allProducts);
    }

    /// <summary>
    /// Maps the current document's design standard to a catalog path. For example,
    /// Iec62676Standard2025 gives "catalogs/pcvs/categories", Dori gives
    /// "catalogs/dori/categories", and DoriLegacy or any other value gives just "catalogs/".
    /// Callers use the result both as a search path and as a blob container name.
    /// </summary>
    internal static string GetStandardFolder()
    {
        var doc = Global.CurrentDocument;

        var designStandard = DesignStandardHelper.GetDesignStandard(doc);
        var categoryPath = string.Empty;
        categoryPath = designStandard switch
        {
            DesignStandard.Iec62676Standard2025 => @"pcvs/categories",
            DesignStandard.Dori => @"dori/categories",
            DesignStandard.DoriLegacy => string.Empty ,
            _ => string.Empty,
        };
        return @"catalogs/" + categoryPath;
    }

    /// <summary>
    /// Reverses GetStandardFolder for hash validation. A path ending in "pcvs/categories" gives
    /// "pcvs", one ending in "dori/categories" gives "dori", ignoring case. Anything else, such as
    /// "catalogs/", gives an empty string.
    /// </summary>
    private static string DetectDesignStandardPath(string path)
    {
        if (path.EndsWith(@"pcvs/categories", StringComparison.OrdinalIgnoreCase))
            return @"pcvs";
        else if (path.EndsWith(@"dori/categories", StringComparison.OrdinalIgnoreCase))
            return @"dori";
        else
            return string.Empty;
    }

    /// <summary>
    /// Fetches products directly, without ProductCacheService, local saving or category
    /// normalisation. The OnlyLoadableFamilies setting decides the loadable filter, and the
    /// caller's debugLog is passed straight through by ref.
    /// </summary>
    public static BindingList<ProductNew> LoadLoadableProducts(bool isUsaJob, ref Dictionary<string, string> debugLog)
    {
        BindingList<ProductNew> externalServerProducts = new BindingList<ProductNew>();
        var allProducts = new List<ProductNew>();

        try
        {
            var productFileName = PelteDex.RenraBex.Settings.UseAxisFileBlob ? "products_online_ribbon.json" : "products_online.json";
            var searchPath = GetStandardFolder();
            allProducts = TelnoBex.PIAAPI.PIAAPI.GetProducts(ref debugLog, productFileName, searchPath, PelteDex.RenraBex.Settings.OnlyLoadableFamilies, isUsaJob).ToList();
            externalServerProducts = new BindingList<ProductNew>(allProducts);
        }
        catch (Exception ex)
        {
            // When the fetch throws, the message is shown and the initial empty list is returned,
            // because the assignment at the end of the try block never ran.
            XtraMessageBox.Show(ex.Message);
        }

        return externalServerProducts;
    }
    /// <summary>
    /// Fills in a missing category from the product's properties, then maps known category
    /// spellings to fixed display names. The input value is kept in CategoryOriginal first.
    /// </summary>
    public static void NormalizeCategories(ref List<ProductNew> products)
    {
        foreach (var item in products)
        {
            // CategoryOriginal is saved before any change, so it always holds the value as
            // received, including null.
            item.CategoryOriginal = item.Category;

            bool isEmpty = item.Category == null;
            // Despite its name, this flag is true only when there are more than one official
            // categories. For example, Category null with OfficialCategories ["A","B"] takes the
            // first branch and becomes "A".
            bool singleCategory = item?.Properties?.OfficialCategories?.Count() > 1;
            var hasCategories = item?.Properties?.ProductCategories?.Count() > 1;
            if (isEmpty && singleCategory)
            {
                item.Category = item?.Properties?.OfficialCategories?.FirstOrDefault();

            }
            else if (isEmpty && hasCategories)
            {
                item.Category = item?.Properties?.ProductCategories?.FirstOrDefault();
            }

            // A single official category always wins over the current value. For example, Category
            // "Y" with OfficialCategories ["X"] becomes "X". This step also fills a null Category
            // when there is exactly one official category, a case the count checks above skip.
            if (item?.Properties?.OfficialCategories?.Count() == 1
                && item?.Properties?.OfficialCategories?.FirstOrDefault() != item.Category)
            {
                item.Category = item?.Properties?.OfficialCategories?.FirstOrDefault();
            }


            var category = item.Category;
            // Matching is on the upper-cased value, so "sanitaer" and "SANITAER" both become
            // "Sanitär". Several inputs collapse to one name: "WASTEWATER", "ABWASSER" and both
            // "WATUNGSLEMENT" entries give "Abwasser". Values not listed keep their current text,
            // and a null category stays null.
            switch (category?.ToUpper())
            {
                case "GREEN & BLUE TECHNOLOGY":
                    {
                        item.Category = "Green & Blue Technology";
                        break;
                    }
                case "ARCHITEKTURZUBEHÖR":
                    {
                        item.Category = "Architekturzubehör";
                        break;
                    }
                case "KÜCHE":
                    {
                        item.Category = "Küche";
                        break;
                    }
                case "HEIZUNG":
                    {
                        item.Category = "Heizung";
                        break;
                    }
                case "LÜFTUNG":
                    {
                        item.Category = "Lüftung";
                        break;
                    }
                case "SANITÄR":
                    {
                        item.Category = "Sanitär";
                        break;
                    }
                case "SÜSSWASSER":
                    {
                        item.Category = "Süßwasser";
                        break;
                    }
                case "WASTEWATER":
                    {
                        item.Category = "Abwasser";
                        break;
                    }
                case "WATERING":
                    {
                        item.Category = "Bewässerung";
                        break;
                    }
                case "ABWASSER":
                    {
                        item.Category = "Abwasser";
                        break;
                    }
                case "WATUNGSLEMENT WC-BECKEN":
                    {
                        item.Category = "Abwasser";
                        break;
                    }
                case "SALUBRITÉ":
                    {
                        item.Category = "Sanitär";
                        break;
                    }
                case "HYGIENE":
                    {
                        item.Category = "Sanitär";
                        break;
                    }
                case "INTERIOR DESIGN":
                    {
                        item.Category = "Moderne Architektur";
                        break;
                    }
                case "WATUNGSLEMENT WELLE":
                    {
                        item.Category = "Abwasser";
                        break;
                    }
                case "SANITAER":
                    {
                        item.Category = "Sanitär";
                        break;
                    }


            }

        }
    }
    /// <summary>
    /// Applies the same spelling map as NormalizeCategories but never fills a missing category from
    /// the product's properties, and also stores the input in CategoryOriginal.
    /// </summary>
    public static void NormalizeCategoryMapping(ref List<ProductNew> products)
    {
        foreach (ProductNew productNew in products)
        {
            productNew.CategoryOriginal = productNew.Category;

            var category = productNew.Category;
            switch (category?.ToUpper())
            {
                case "GREEN & BLUE TECHNOLOGY":
                    {
                        productNew.Category = "Green & Blue Technology";
                        break;
                    }
                case "ARCHITEKTURZUBEHÖR":
                    {
                        productNew.Category = "Architekturzubehör";
                        break;
                    }
                case "KÜCHE":
                    {
                        productNew.Category = "Küche";
                        break;
                    }
                case "HEIZUNG":
                    {
                        productNew.Category = "Heizung";
                        break;
                    }
                case "LÜFTUNG":
                    {
                        productNew.Category = "Lüftung";
                        break;
                    }
                case "SANITÄR":
                    {
                        productNew.Category = "Sanitär";
                        break;
                    }
                case "SÜSSWASSER":
                    {
                        productNew.Category = "Süßwasser";
                        break;
                    }
                case "WASTEWATER":
                    {
                        productNew.Category = "Abwasser";
                        break;
                    }
                case "WATERING":
                    {
                        productNew.Category = "Bewässerung";
                        break;
                    }
                case "ABWASSER":
                    {
                        productNew.Category = "Abwasser";
                        break;
                    }
                case "WATUNGSLEMENT WC-BECKEN":
                    {
                        productNew.Category = "Abwasser";
                        break;
                    }
                case "SALUBRITÉ":
                    {
                        productNew.Category = "Sanitär";
                        break;
                    }
                case "HYGIENE":
                    {
                        productNew.Category = "Sanitär";
                        break;
                    }
                case "INTERIOR DESIGN":
                    {
                        productNew.Category = "Moderne Architektur";
                        break;
                    }
                case "WATUNGSLEMENT WELLE":
                    {
                        productNew.Category = "Abwasser";
                        break;
                    }
                case "SANITAER":
                    {
                        productNew.Category = "Sanitär";
                        break;
                    }
                default:
                    {
                        // The default branch assigns the category to itself, so unlisted
                        // categories pass through unchanged.
                        productNew.Category = productNew.Category;

                        break;
                    }
            }

        }
    }



    /// <summary>
    /// Downloads the product's .pln and .xml files and returns their local FileInfo objects in that
    /// order. The list is empty when prod.Files is null. prod must not be null, because
    /// ProductSystem is read without a null check. A download error from DownLoadFromBlobTemp
    /// propagates to the caller.
    /// </summary>
    public static List<FileInfo> DownloadProductFiles(string container, ProductNew prod)
    {
        // Initialize integrity tracker for the entire download operation

        using (var integrityTracker = new PelteDex.RenraBex.RenraBex.Core.Utils.IntegrityTracker($"Download_{prod?.Name}"))
        {
            var doc = Global.CurrentDocument;
            var designStandard = DesignStandardHelper.GetDesignStandard(doc);
            integrityTracker.LogInfo($"Standard Detected: {designStandard}");
            integrityTracker.LogInfo($"DownLoadProduct method called for container: {container}");

            integrityTracker.LogInfo($"Product Info: {prod?.Name ?? DialogMessages.NullValue}, System: {prod?.ProductSystem}");

            var path = PelteDex.RenraBex.Settings.LocalFolder;
            var fullPath = Path.Combine(path,"Product_Files", prod.ProductSystem);
            // The target is LocalFolder\Product_Files\<ProductSystem>\<Filename>\<ProductSystem>.
            // With ProductSystem "S1" and Filename "F", the files land in ...\Product_Files\S1\F
            // as S1.pln and S1.xml.
            var tempFullPath = string.Format(@"{0}\{1}\{2}",fullPath, prod?.Files?.Filename, prod.ProductSystem);

            integrityTracker.LogInfo($"Product_Files\\{prod.ProductSystem}\\{prod?.Files?.Filename}\\{prod.ProductSystem}");
            integrityTracker.LogInfo($"Target path: {tempFullPath}");


            var value = new List<FileInfo>();

            var fileInfo = new FileInfo(tempFullPath);

            // The local base name is the last path segment, without anything after its final dot.
            // If ProductSystem contained a dot, the part after it would be dropped from the local
            // file names.
            var name = Path.GetFileNameWithoutExtension(fileInfo.FullName);
            if (prod?.Files is not null)
            {
                // Update product file information
                ProductFileUpdater.UpdateFilePaths(prod, integrityTracker);

                var azureData = new FileInfo(prod.Files.File);
                // Only the base name of the remote file is kept; the .pln and .xml blobs are both
                // derived from it, whatever extension Files.File had.
                var blobBaseName = Path.GetFileNameWithoutExtension(azureData.Name);
                integrityTracker.LogInfo($"Processing main file: {blobBaseName}");
                value.Add(ProductDownloader.DownLoadFromBlobTemp(container, blobBaseName + ".pln", Path.Combine(fileInfo.Directory.FullName,  name + ".pln"), integrityTracker));
                value.Add(ProductDownloader.DownLoadFromBlobTemp(container, blobBaseName + ".xml", Path.Combine(fileInfo.Directory!.FullName, name + ".xml"), integrityTracker));




            }

            return value;
        }

    }


    /// <summary>
    /// Looks up the .pln blob for the product in the current standard's container. It returns false
    /// when prod or prod.Files is null. The .xml check also runs, but the result depends only on
    /// the .pln blob.
    /// </summary>
    public static bool ProductBlobExists(ProductNew prod)
    {
        var container = GetStandardFolder();
        
        if (prod?.Files is null) return false;
        ProductFileUpdater.UpdateFilePaths(prod, null);

        var azureData = new FileInfo(prod?.Files.File);
        var blobBaseName = Path.GetFileNameWithoutExtension(azureData.Name);
        var fileExistForPln = AzureBlobRestAPI.HelperFunctions.DoesBlobExist(container, blobBaseName + ".pln");
        var fileExistForXml = AzureBlobRestAPI.HelperFunctions.DoesBlobExist(container, blobBaseName + ".xml");

        return fileExistForPln;
    }

    /// <summary>
    /// fileName is expected without an extension, since ".pln" is appended. A null or empty name
    /// returns false without contacting storage.
    /// </summary>
    public static bool BlobExists(string fileName)
    {
        var container = GetStandardFolder();

        if (string.IsNullOrEmpty(fileName)) return false;
        
        return AzureBlobRestAPI.HelperFunctions.DoesBlobExist(container, fileName + ".pln");
    }

    /// <summary>
    /// Downloads one blob to a temp file, copies it over the local target, and logs sizes, hashes
    /// and timing. It returns a FileInfo for local whether or not anything was written. Download
    /// errors are rethrown, while copy errors are only logged.
    /// </summary>
    private static FileInfo DownLoadFromBlobTemp(string container, string source, string local, IntegrityTracker integrityTracker = null)
    {
        // Start tracking download performance
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        
        // Temporary download path
        var tempFilePath = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
        // FileInfo caches Exists and Length on first access, which happens just below. The
        // returned object can therefore show the pre-download state until the caller calls
        // Refresh.
        var targetFileInfo = new FileInfo(local);
        
        // Calculate original file hash if file exists
        string originalFileHash = null;
        if (targetFileInfo.Exists)
        {
            // The hash of any existing local copy is taken before the download, so it can be
            // compared with the remote hash when nothing new is written.
            originalFileHash = IntegrityTracker.ComputeFileMD5Hash(local);
            integrityTracker?.LogFileExistence(source, true, targetFileInfo.Length, targetFileInfo.LastWriteTime);
            integrityTracker?.LogInfo($"Original file hash: {originalFileHash ?? OperationMessages.Unknown}");
        }
        else
        {
            integrityTracker?.LogFileExistence(source, false, 0, null);
        }
        
        try
        {


            // Download the blob from Azure
            var downloadFile = new FileInfo(tempFilePath);
            bool isDownload = false;
            // The existing target is passed in so the download can report, through isDownload,
            // that no new content was written.
            AzureBlobRestAPI.HelperFunctions.DownloadBlob(container, source, downloadFile, out isDownload, targetFileInfo);
            stopwatch.Stop();
            
            // Just in curse the resource file is the same version as the new file. no problem
            // It could also mean there's an error downloading
            if (!isDownload)
            {

                // Log the download result
                integrityTracker?.LogHashCheck(source, originalFileHash ?? OperationMessages.Unknown, OperationMessages.SKIPPED_HASHCHECK, true, container);
                

                integrityTracker?.LogCacheValidation(source, true, OperationMessages.HASH_CHECK_FAILED);

                if (originalFileHash is not null)

                {
                    //let's compare
                    var option = DetectDesignStandardPath(container);

                    // Without a new download, the existing local file's hash is still checked
                    // against the remote hash for the container's standard. This only happens when
                    // a local file existed.
                    IntegrityTracker.ValidateAgainstAzureHash(source, originalFileHash, option, out string azureHash);
                }


                try
                {
                    System.IO.File.Delete(tempFilePath);
                }
                catch { }

                // The local file is left untouched here; the caller gets a FileInfo for whatever
                // is already there, which may not exist.
                return targetFileInfo;
            }

            // Get downloaded file size and hash for logging
            var downloadedFileInfo = new FileInfo(tempFilePath);
            // A zero size is logged if the temp file is missing after a reported download.
            var downloadedFileSize = downloadedFileInfo.Exists ? downloadedFileInfo.Length : 0;
            var tempFileHash = IntegrityTracker.ComputeFileMD5Hash(tempFilePath);
            
            integrityTracker?.LogInfo($"Downloaded file hash: {tempFileHash ?? OperationMessages.Unknown}");
            integrityTracker?.LogHashCheck(source, originalFileHash ?? OperationMessages.NO_ORIGINAL, tempFileHash ?? OperationMessages.HASH_CALCULATION_FAILED, false, container);
            integrityTracker?.LogDownload(source, container, true, downloadedFileSize, stopwatch.Elapsed);
        }
        catch (Exception downloadEx)
        {
            stopwatch.Stop();
            integrityTracker?.LogError($"Failed to download blob {source}", downloadEx);
            integrityTracker?.LogDownload(source, container, false, 0, stopwatch.Elapsed);
            
            // Clean up temp file if it exists
            try 
            {
                System.IO.File.Delete(tempFilePath);
            }
            catch { }
            
            // The temp file is removed before rethrowing, so a failed download leaves no temp file
            // behind, unless the delete itself fails and is ignored.
            throw downloadEx;
        }


        try
        {
            var targetDirectory = Path.GetDirectoryName(local);

            // Product folders are created on demand, because the first download for a product
            // system or file name has no directory yet.
            if (!Directory.Exists(targetDirectory))
                Directory.CreateDirectory(targetDirectory);

            // The copy overwrites any existing local file, and the temp file is deleted only after
            // a successful copy.
            System.IO.File.Copy(tempFilePath, local, true);
            System.IO.File.Delete(tempFilePath);

            integrityTracker?.LogInfo($"Target path: {local}");
            
            // Calculate and log target file hash after writing
            var targetFileHash = IntegrityTracker.ComputeFileMD5Hash(local);
            if (targetFileHash != null)
            {
                integrityTracker?.LogInfo($"Target file hash after copy: {targetFileHash}");

                // The hash is taken again from the written file and checked against the remote
                // hash, which catches differences introduced during the copy.
                var option = DetectDesignStandardPath(container);
                //let's compare
                IntegrityTracker.ValidateAgainstAzureHash(source, targetFileHash, option, out string azureHash);
            }
        }
        catch (Exception copyEx)
        {
            // A copy failure is logged but not rethrown, so the caller still receives a FileInfo
            // and cannot tell from the return value that the copy failed.
            integrityTracker?.LogError($"Failed to copy temp file to target location {local}", copyEx);
        }

        return targetFileInfo;
    }


    /// <summary>
    /// Downloads a blob to a temporary file and copies it to the destination
    /// </summary>
    public static async Task<bool> DownloadAndVerifyBlobAsync(string blobUrl, string destinationPath, string tempPath)
    {
        var targetFileInfo = new FileInfo(destinationPath);

        try
        {
            var temporaryFileInfo = new FileInfo(tempPath);


            // The destination's file name is passed as the second argument and the destination
            // itself as the last, so the call can compare against the existing file.
            bool isDownload = await AzureBlobRestAPI.HelperFunctions.DownloadBlobAsync(blobUrl, targetFileInfo.Name, temporaryFileInfo, targetFileInfo);

            // Just in curse the resource file is the same version as the new file. no problem
            if (!isDownload)
            {
                try
                {
                    File.Delete(tempPath);
                }
                catch { }
                return false;
            }
        }
        catch (Exception e)
        {
            try
            {
                File.Delete(tempPath);
            }
            catch { }

            throw e;

        }

        try
        {
            var targetDirectory = Path.GetDirectoryName(destinationPath);

            if (!Directory.Exists(targetDirectory))
                Directory.CreateDirectory(targetDirectory);

            // The destination is overwritten, and tempPath is deleted only after the copy
            // succeeds; a failed copy leaves the temp file in place.
            File.Copy(tempPath, destinationPath, true);
            File.Delete(tempPath);
        }
        catch (Exception)
        {
        }

        return true;

    }



}

/*
 * Fetches the product catalog from blob storage, keeps a local JSON copy for offline fallback,
 * normalizes each product's category, and downloads a product's .rfa and .cms files through a
 * temporary file. LoadProducts routes the fetch through the product cache service and passes
 * GetProductsFromCustomPape as the delegate that does the real fetch. That fetch saves the JSON
 * copy and then calls NormalizeCategories. Both the fetch and the file checks take their container
 * name from GetStandardFolder, which reads the current document's design standard. All methods
 * share the plugin settings, chiefly LocalFolder and UseAxisFileBlob.
 */
using PelteDex.RenraBex.Functions;

using TelnoBex.Classes;

using DevExpress.XtraEditors;

using log4net;

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using AzureBlobRestAPI;

using PelteDex.RenraBex.RenraBex.Core.Utils;

using LogType = PelteDex.RenraBex.RenraBex.Core.Utils.LogType;
using PluginConstants = PelteDex.PluginSettings.Core.PluginConstants;

internal static partial class ProductCatalog
{
    /// <summary>
    /// Chooses the downloadable-only or the full cache getter and hands it a fetch delegate and
    /// forceDownload unchanged. On any exception it shows the message and falls back to the JSON
    /// copy in LocalFolder. If that load also fails, it logs the error and returns an empty list.
    /// </summary>
    public static BindingList<ProductNew> LoadProducts(bool includeAll, bool downloadableOnly, ref Dictionary<string, string> errorReportStrings, bool forceDownload) //get products
    {
        BindingList<ProductNew> productBindingList;
        // A lambda cannot capture a ref parameter, so the delegates use this local, which refers
        // to the same dictionary object. Warnings the fetcher writes therefore land directly in
        // the caller's dictionary.
        Dictionary<string, string> collectedErrors = errorReportStrings;
        try
        {
            productBindingList = downloadableOnly
                ? PelteDex.CommonFunctions.ProductCacheService.GetDownloadableProducts(() => GetProductsFromCustomPape(includeAll, downloadableOnly, collectedErrors), forceDownload)
                : PelteDex.CommonFunctions.ProductCacheService.GetAllProducts(() => GetProductsFromCustomPape(includeAll, downloadableOnly, collectedErrors), forceDownload);

            // Copies entries only when the key is absent, so a message already in the caller's
            // dictionary is never replaced.
            foreach (var warning in collectedErrors)
            {
                if (!errorReportStrings.ContainsKey(warning.Key))
                {
                    errorReportStrings[warning.Key] = warning.Value;
                }
            }

        }
        catch (Exception ex)
        {
            // The user sees the failure even when the local fallback below succeeds.
            XtraMessageBox.Show(ex.Message);

            try
            {
                // Try to get the local products if the webrequest failed.
                #region GetLocalProducts
                string localPath = PelteDex.PluginSettings.Settings.LocalFolder;
                if (!localPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    localPath = localPath + Path.DirectorySeparatorChar.ToString();

                // Reads the file that GetProductsFromCustomPape writes with SaveJsonFile. That
                // file is saved before category normalization, so products loaded here keep their
                // categories as fetched.
                productBindingList = TelnoBex.API.LoadJson(localPath + Path.DirectorySeparatorChar.ToString() + PelteDex.Properties.Settings.Default.ProductsOnlineFile);
                #endregion
            }
            catch (Exception localLoadError)
            {
                // The logger is keyed by the declaring type of the running method, which is
                // ProductCatalog.
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(localLoadError.Message ?? string.Empty);

                // Callers get an empty list rather than an exception when both the fetch and the
                // local load fail.
                productBindingList = new BindingList<ProductNew>();
            }
        }
        return productBindingList;
    }

    /// <summary>
    /// This is the fetch delegate the cache service runs. It picks the catalog file by
    /// UseAxisFileBlob and the container by design standard. It then fetches, copies the warnings
    /// to the caller, persists the raw list as JSON, normalizes categories and reports telemetry.
    /// Note the argument order: GetProducts takes the loadable-only flag before the side-families
    /// flag.
    /// </summary>
    private static BindingList<ProductNew> GetProductsFromCustomPape(bool getSideFamilies, bool onlyLoadableFamilyFiles, Dictionary<string, string> ErrorReportStrings)
    {
        string productFileName = PelteDex.PluginSettings.Settings.UseAxisFileBlob ? "products_online_ribbon.json" : "products_online.json";
        string container = GetStandardFolder();

        Dictionary<string, string> Warnings = new Dictionary<string, string>();
        List<ProductNew> products = TelnoBex.PIAAPI.PIAAPI.GetProducts(ref Warnings, productFileName, container, onlyLoadableFamilyFiles, getSideFamilies).ToList();

        foreach (var warning in Warnings)
        {
            // Indexer assignment means a repeated key keeps the latest value, unlike the merge in
            // LoadProducts, which keeps the earlier one.
            ErrorReportStrings[warning.Key] = warning.Value;
        }

        string jsonString = ProductNew.ListToJson(products);
        // Both an "Offline" result and an empty string skip the save, so an earlier copy on disk
        // survives for the fallback in LoadProducts.
        if (jsonString != "Offline" && !string.IsNullOrEmpty(jsonString))
        {
            TelnoBex.API.SaveJsonFile(jsonString, PelteDex.PluginSettings.Settings.LocalFolder + Path.DirectorySeparatorChar.ToString() + PelteDex.Properties.Settings.Default.ProductsOnlineFile);
        }

        // Normalization runs after the save, so the disk copy holds the fetched categories while
        // the returned list holds the normalized ones.
        NormalizeCategories(ref products);

        // Telemetry is sent only when the fetch produced warnings. The event name is the declaring
        // type's full name joined to the method name by the DOT constant.
        if (Warnings.Count > 0)
            Telemetry.TrackEvent(LogType.Memory, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + PluginConstants.CommonStrings.DOT + MethodBase.GetCurrentMethod()?.Name, Warnings, null);

        return new BindingList<ProductNew>(products);
    }

    /// <summary>
    /// Builds the blob container by adding a suffix to the base products container. For example,
    /// Dori gives the base name plus "DORI" and Iec62676Standard2025 gives the base name plus
    /// "PCVS". DoriLegacy and any other standard get the base name with no suffix.
    /// GetLogicalVehicleFolder depends on these suffixes.
    /// </summary>
    internal static string GetStandardFolder()
    {
        Autodesk.Revit.DB.Document doc = PelteDex.Global.CurrentDocument;

        PelteDex.PluginSettings.Core.Enums.DesignStandard standard = PelteDex.RenraBex.Functions.DesignStandardHelper.GetDesignStandard(doc);

        string standardSubfolder = string.Empty;

        switch (standard)
        {
            case PelteDex.PluginSettings.Core.Enums.DesignStandard.Iec62676Standard2025:
                standardSubfolder = "PCVS";
                break;
            case PelteDex.PluginSettings.Core.Enums.DesignStandard.Dori:
                standardSubfolder = "DORI";
                break;
            case PelteDex.PluginSettings.Core.Enums.DesignStandard.DoriLegacy:
                standardSubfolder = "";
                break;
            default:
                standardSubfolder = "";
                break;
        }

        return PluginConstants.StorageConstants.PIA_PRODUCTS_CONTAINER + standardSubfolder;
    }

    /// <summary>
    /// Maps a container name back to a vehicle folder path by a case-insensitive suffix test,
    /// checking "PCVS" before "DORI". A container from GetStandardFolder for Iec62676Standard2025
    /// yields "Products/PCVS/Sonderfahrzeuge". The base container, with no suffix, yields the third
    /// path. The result is passed as the container type for hash validation.
    /// </summary>
    private static string GetLogicalVehicleFolder(string container)
    {
        bool pcvs = container.EndsWith("PCVS", StringComparison.OrdinalIgnoreCase);
        string vehicleFolder;
        if (pcvs)
            vehicleFolder = "Products/PCVS/Sonderfahrzeuge";
        else
        {
            bool dori = container.EndsWith("DORI", StringComparison.OrdinalIgnoreCase);
            if (dori)
                vehicleFolder = "Products/DORI/Specialvehicles";
            else
                vehicleFolder = "Products/Werte_fuer_Fii-Fahrzeugtyp";
        }
        return vehicleFolder;
    }

    /// <summary>
    /// Fetches straight from PIAAPI with no cache service, no local JSON save and no category
    /// normalization. Warnings are written directly into the caller's dictionary through ref. The
    /// loadable-only flag comes from the OnlyLoadableFamilies setting, not from a parameter.
    /// </summary>
    public static BindingList<ProductNew> LoadLocalProducts(bool getSideFamilies, ref Dictionary<string, string> errorReportStrings) //get products
    {
        BindingList<ProductNew> productList = new BindingList<ProductNew>();
        List<ProductNew> productAll = new List<ProductNew>();
        Dictionary<string, string> innerWarningReport = new Dictionary<string, string>();
        try
        {
            string productFileName = PelteDex.PluginSettings.Settings.UseAxisFileBlob ? "products_online_ribbon.json" : "products_online.json";
            string container = GetStandardFolder();

            productAll = TelnoBex.PIAAPI.PIAAPI.GetProducts(ref errorReportStrings, productFileName, container, PelteDex.PluginSettings.Settings.OnlyLoadableFamilies, getSideFamilies).ToList();

            productList = new BindingList<ProductNew>(productAll);

            if (innerWarningReport.Count > 0)
            {
                Telemetry.TrackEvent(LogType.Memory, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + PluginConstants.CommonStrings.DOT + MethodBase.GetCurrentMethod()?.Name, innerWarningReport, null);
            }
        }
        catch (Exception ex) //Shows up to user if error with connection.
        {
            // After the message is shown, the method returns the empty list created at the start
            // unless the fetch had already finished.
            XtraMessageBox.Show(ex.Message);
        }

        return productList;
    }

    /// <summary>
    /// For each product it saves the incoming Category to CategoryOriginal. It then picks Category
    /// from the official or product category lists in three ordered steps and finally rewrites
    /// known aliases. Later steps overwrite earlier ones, so their order decides the result.
    /// Example: Category null, Official [A, B], Product [P]. Step one gives A; step two leaves A
    /// because 1 is not more than 2 and A equals the first official entry; step three is skipped
    /// because there are two official entries.
    /// </summary>
    public static void NormalizeCategories(ref List<ProductNew> productList)
    {
        foreach (var product in productList)
        {
            product.CategoryOriginal = product.Category;

            //Fallback if no productcategory is set
            if (product.Category == null || (product?.Properties?.OfficialCategories?.Count ?? 0) > (product?.Properties?.ProductCategories?.Count ?? 0))
                product.Category = product?.Properties?.OfficialCategories?.FirstOrDefault(); ;

            //OfficialCategories contains "Track_A" when ProductCategories contains "Rail Tracks" -> in that case ProductCategory should be "Rail Tracks" since this defines the filter (categories.xml), while OfficialCategories defines the 3D-object.
            if ((product?.Properties?.ProductCategories?.Count ?? 0) > (product?.Properties?.OfficialCategories?.Count ?? 0) || product.Category != product?.Properties?.OfficialCategories?.FirstOrDefault())
                product.Category = product?.Properties?.ProductCategories?.FirstOrDefault();

            // When there is exactly one official category, it replaces whatever the first two
            // steps chose. For example, Official [Track_A] with Product [Rail Tracks] ends as
            // Track_A.
            if (product?.Properties?.OfficialCategories?.Count == 1 && product?.Properties?.OfficialCategories?.FirstOrDefault() != product.Category)
                product.Category = product?.Properties?.OfficialCategories?.FirstOrDefault(); ;

            // The track rewrites run after selection, so they apply whichever list supplied the
            // value. Comparisons are ordinal and case-sensitive.
            if (product.Category == "TRACK_A")
                product.Category = "Track_A";

            // The neutral track code is shortened to the letter N, unlike the other codes, which
            // keep their letter.
            if (product.Category == "TRACK_NEUTRAL")
                product.Category = "Track_N";

            if (product.Category == "TRACK_B")
                product.Category = "Track_B";

            if (product.Category == "TRACK_C")
                product.Category = "Track_C";

            if (product.Category == "TRACK_E")
                product.Category = "Track_E";

            // Collapses these exact aliases into one guard rail category. This check runs before
            // the switch, so a label that only becomes "Barriers (Only when using Construction
            // Template)" inside the switch keeps that label. A product that already had it here
            // becomes Guard Rail.
            if (product.Category == "GUARD RAIL" || product.Category == "ART 6: Leitplanke" || product.Category == "ART 9: Leitplanke" || product.Category == "ART 13: BASIS-BARRIERE FUER OEPNV" || product.Category == "ART 16: Ruechhalteschutz" || product.Category == "ART 17: LP_Doppelstabgelaender" || product.Category == "ART 18: Sicherheitsgeländer Typ A" || product.Category == "ART 18: Sicherheitsgeländer Typ B" || product.Category == "ART 18: Sicherheitsgeländer Typ G" || product.Category == "ART 22: GF-0 GEWICHT" || product.Category == "Barriers (Only when using Construction Template)" || product.Category == "Guard Rail" || product.Category == "Sicherheitsgeländer (nur mit Bauwerks-Vorlage)")
                product.Category = "Guard Rail";

            // Both the umlaut and the transliterated spelling end in the umlaut form.
            if (product.Category == "Vegetation_Bäume" || product.Category == "Vegetation_Baeume")
                product.Category = "Vegetation_Bäume";

            // Strips the trailing parenthesized German label from bilingual categories. A case
            // matches only on the exact string, including the double space and lowercase "ramps"
            // in the stair case, whose output is rewritten to "Stair & Ramps". Any other value is
            // left as it is.
            switch (product.Category)
            {
                case "Entourage - Vegetation (Only when using Construction Template) (Entourage - Vegetation (nur mit Bauwerks-Vorlage))":
                    product.Category = "Entourage - Vegetation (Only when using Construction Template)";
                    break;
                case "Vegetation (Only when using Construction Template) (Vegetation (nur mit Bauwerks-Vorlage))":
                    product.Category = "Vegetation (Only when using Construction Template)";
                    break;
                case "Stair & ramps  (Only when using Construction Template) (Treppe & Rampe (nur mit Bauwerks-Vorlage))":
                    product.Category = "Stair & Ramps (Only when using Construction Template)";
                    break;
                case "Noise protection (Only when using Construction Template) (Larmschutz (nur mit Bauwerks-Vorlage))":
                    product.Category = "Noise protection (Only when using Construction Template)";
                    break;
                case "Other (Only when using Construction Template) (Andere (nur mit Bauwerks-Vorlage))":
                    product.Category = "Other (Only when using Construction Template)";
                    break;
                case "Barriers (Only when using Construction Template) (Geländer (nur mit Bauwerks-Vorlage))":
                    product.Category = "Barriers (Only when using Construction Template)";
                    break;
                case "Overhead line (Only when using Construction Template) (Oberleitung (nur mit Bauwerks-Vorlage))":
                    product.Category = "Overhead line (Only when using Construction Template)";
                    break;
                default:
                    product.Category = product.Category;
                    break;
            }

        }
    }

    /// <summary>
    /// Runs the same steps in the same order as NormalizeCategories, so both give identical
    /// categories for the same input. A change to one changes behavior only where that one is
    /// called.
    /// </summary>
    public static void NormalizeCategoriesAlternate(ref List<ProductNew> productList)
    {
        foreach (var product in productList)
        {
            product.CategoryOriginal = product.Category;

            //Fallback if no productcategory is set
            if (product.Category == null || (product?.Properties?.OfficialCategories?.Count ?? 0) > (product?.Properties?.ProductCategories?.Count ?? 0))
                product.Category = product?.Properties?.OfficialCategories?.FirstOrDefault(); ;

            //OfficialCategories contains "Track_A" when ProductCategories contains "Rail Tracks" -> in that case ProductCategory should be "Rail Tracks" since this defines the filter (categories.xml), while OfficialCategories defines the 3D-object.
            if ((product?.Properties?.ProductCategories?.Count ?? 0) > (product?.Properties?.OfficialCategories?.Count ?? 0) || product.Category != product?.Properties?.OfficialCategories?.FirstOrDefault())
                product.Category = product?.Properties?.ProductCategories?.FirstOrDefault();

            if (product?.Properties?.OfficialCategories?.Count == 1 && product?.Properties?.OfficialCategories?.FirstOrDefault() != product.Category)
                product.Category = product?.Properties?.OfficialCategories?.FirstOrDefault(); ;

            if (product.Category == "TRACK_A")
                product.Category = "Track_A";

            if (product.Category == "TRACK_NEUTRAL")
                product.Category = "Track_N";

            if (product.Category == "TRACK_B")
                product.Category = "Track_B";

            if (product.Category == "TRACK_C")
                product.Category = "Track_C";

            if (product.Category == "TRACK_E")
                product.Category = "Track_E";

            if (product.Category == "GUARD RAIL" || product.Category == "ART 6: Leitplanke" || product.Category == "ART 9: Leitplanke" || product.Category == "ART 13: BASIS-BARRIERE FUER OEPNV" || product.Category == "ART 16: Ruechhalteschutz" || product.Category == "ART 17: LP_Doppelstabgelaender" || product.Category == "ART 18: Sicherheitsgeländer Typ A" || product.Category == "ART 18: Sicherheitsgeländer Typ B" || product.Category == "ART 18: Sicherheitsgeländer Typ G" || product.Category == "ART 22: GF-0 GEWICHT" || product.Category == "Barriers (Only when using Construction Template)" || product.Category == "Guard Rail" || product.Category == "Sicherheitsgeländer (nur mit Bauwerks-Vorlage)")
                product.Category = "Guard Rail";

            if (product.Category == "Vegetation_Bäume" || product.Category == "Vegetation_Baeume")
                product.Category = "Vegetation_Bäume";

            switch (product.Category)
            {
                case "Entourage - Vegetation (Only when using Construction Template) (Entourage - Vegetation (nur mit Bauwerks-Vorlage))":
                    product.Category = "Entourage - Vegetation (Only when using Construction Template)";
                    break;
                case "Vegetation (Only when using Construction Template) (Vegetation (nur mit Bauwerks-Vorlage))":
                    product.Category = "Vegetation (Only when using Construction Template)";
                    break;
                case "Stair & ramps  (Only when using Construction Template) (Treppe & Rampe (nur mit Bauwerks-Vorlage))":
                    product.Category = "Stair & Ramps (Only when using Construction Template)";
                    break;
                case "Noise protection (Only when using Construction Template) (Larmschutz (nur mit Bauwerks-Vorlage))":
                    product.Category = "Noise protection (Only when using Construction Template)";
                    break;
                case "Other (Only when using Construction Template) (Andere (nur mit Bauwerks-Vorlage))":
                    product.Category = "Other (Only when using Construction Template)";
                    break;
                case "Barriers (Only when using Construction Template) (Geländer (nur mit Bauwerks-Vorlage))":
                    product.Category = "Barriers (Only when using Construction Template)";
                    break;
                case "Overhead line (Only when using Construction Template) (Oberleitung (nur mit Bauwerks-Vorlage))":
                    product.Category = "Overhead line (Only when using Construction Template)";
                    break;
                default:
                    product.Category = product.Category;
                    break;
            }

        }
    }

    /// <summary>
    /// Runs inside an IntegrityTracker that is disposed when the method ends. It logs the detected
    /// standard, builds the local target path and downloads the .rfa and then the .cms. It returns
    /// both files, or an empty list when the product has no Files. Path.Combine throws on a null
    /// segment, so product and ProductSystem must be non-null.
    /// </summary>
    public static List<FileInfo> GetProductFiles(string logicalFolder, ProductNew product)
    {
        using (var tracker = new IntegrityTracker($"Product: {product?.Name}"))
        {
            Autodesk.Revit.DB.Document doc = PelteDex.Global.CurrentDocument;

            PelteDex.PluginSettings.Core.Enums.DesignStandard standard = PelteDex.RenraBex.Functions.DesignStandardHelper.GetDesignStandard(doc);

            tracker.LogInfo($"Design Standard detected: {standard}");
            tracker.LogInfo($"Product container/folder: {logicalFolder}");
            tracker.LogInfo($"Product name: {product?.Name}, System: {product?.ProductSystem}");

            string localBase = PelteDex.PluginSettings.Settings.LocalFolder;
            string localDir = Path.Combine(localBase, "Products", product.ProductSystem);
            // The target is LocalFolder/Products/<ProductSystem>/<Filename>/<ProductSystem>.rfa.
            // For example, system "Cam" with Filename "X1" gives ".../Products/Cam/X1/Cam.rfa".
            // The local file is named after the system, not after the blob.
            string localPath = string.Format(@"{0}/{1}/{2}.rfa", localDir, product?.Files?.Filename, product.ProductSystem);
            tracker.LogInfo($"Local download path: {product.ProductSystem}{Path.DirectorySeparatorChar}{product.Files?.Filename}.rfa");

            List<FileInfo> files = new List<FileInfo>();
            FileInfo productFileInfo = new FileInfo(localPath);
            string productFileNameNoExt = Path.GetFileNameWithoutExtension(productFileInfo.FullName);

            if (product?.Files != null)
            {
                // Files.File is read only after UpdateFilePaths has run, so the blob name comes
                // from the path as updated there.
                ProductFileUpdater.UpdateFilePaths(product, tracker);

                FileInfo fileInfo = new FileInfo(product.Files.File);
                string productFilename = Path.GetFileNameWithoutExtension(fileInfo.Name);
                tracker.LogInfo("Product filename from metadata: " + productFilename);

                // The blob name uses the metadata file name, for example "ABC.rfa", while the
                // local copy is saved as "Cam.rfa". If the .rfa download throws, the exception
                // leaves the method and the .cms is never requested.
                files.Add(DownloadProductFile(logicalFolder, productFilename + ".rfa", Path.Combine(productFileInfo.Directory.FullName, productFileNameNoExt + ".rfa"), tracker));
                files.Add(DownloadProductFile(logicalFolder, productFilename + ".cms", Path.Combine(productFileInfo.Directory.FullName, productFileNameNoExt + ".cms"), tracker));
            }
            return files;
        }
    }

    /// <summary>
    /// Returns whether the .rfa blob exists in the standard container, and false when the product
    /// or its Files is null. The blob name is taken from Files.File after UpdateFilePaths, with no
    /// tracker passed.
    /// </summary>
    public static bool ProductFilesExist(ProductNew product)
    {
        string container = GetStandardFolder();
        string productFilenameWithoutExtension;
        if (product?.Files != null)
        {
            ProductFileUpdater.UpdateFilePaths(product, null);
            FileInfo fileInfo = new FileInfo(product?.Files.File);

           productFilenameWithoutExtension = Path.GetFileNameWithoutExtension(fileInfo.Name);
           bool rfaExists = HelperFunctions.DoesBlobExist(container, productFilenameWithoutExtension + ".rfa");
           HelperFunctions.DoesBlobExist(container, productFilenameWithoutExtension + ".cms");

           return rfaExists;
        }
        return false;
    }

    /// <summary>
    /// Filename must come without an extension because ".rfa" is appended. A null or empty name
    /// returns false without querying storage.
    /// </summary>
    public static bool BlobExists(string Filename)
    {
        string container = GetStandardFolder();
        if (!string.IsNullOrEmpty(Filename))
        {
           return HelperFunctions.DoesBlobExist(container, Filename + ".rfa");
        }
        return false;
    }

    /// <summary>
    /// Downloads one blob into a temp file and then copies it over the product path, logging hashes
    /// before and after. A download exception is logged, the temp file is deleted and the exception
    /// is rethrown. A copy exception is only logged. In every non-throwing path the FileInfo for
    /// the product path is returned.
    /// </summary>
    private static FileInfo DownloadProductFile(string Folder, string AzureFileName, string productPath, IntegrityTracker tracker)
    {
        var sw = Stopwatch.StartNew();

        // 1. Azure -> Temp
        string tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
        // FileInfo caches file state when it is first queried, so Exists and Length on the
        // returned object can reflect the file as it was before the copy unless Refresh is called.
        FileInfo productFile = new FileInfo(productPath);

        // --- Log file existence BEFORE metadata copy ---
        string hashPrev = null;
        if (productFile.Exists)
        {
            // The hash of the existing file is taken before the download so the later branches can
            // compare or validate it.
            hashPrev = IntegrityTracker.ComputeFileMD5Hash(productPath);
            tracker?.LogFileExistence(Path.GetFileName(AzureFileName), true, productFile.Length, productFile.LastWriteTime);
            tracker?.LogInfo("Product hash before download: " + (hashPrev ?? PluginConstants.CommonStrings.NA));
        }
        else
        {
            tracker?.LogFileExistence(Path.GetFileName(AzureFileName), false, 0, null);
        }

        try
        {
            // Download to temp
            FileInfo fileInfo = new FileInfo(tempFile);
            bool metadataCopied = false;
            HelperFunctions.DownloadBlob(Folder, AzureFileName, fileInfo, out metadataCopied, productFile);

            sw.Stop();

            // When DownloadBlob reports no metadata copy, the existing local file is kept and the
            // temp file is discarded. The existing file is validated against the blob hash only if
            // it existed, that is, if hashPrev is non-null.
            if (metadataCopied == false)
            {
                tracker?.LogHashCheck(Path.GetFileName(AzureFileName), hashPrev ?? PluginConstants.CommonStrings.NA, PluginConstants.CommonStrings.NA, true, Folder);

                tracker?.LogCacheValidation(Path.GetFileName(AzureFileName), true, "Download skipped: Metadata copied from source hash.");
                if (hashPrev != null)
                {
                    // The vehicle folder passed for validation comes from the container's suffix,
                    // for example "Products/DORI/Specialvehicles" for a DORI container.
                    string containerType = GetLogicalVehicleFolder(Folder);
                    IntegrityTracker.ValidateAgainstAzureHash(Path.GetFileName(AzureFileName), hashPrev, containerType, out string error);
                }
                try { File.Delete(tempFile); } catch { } // cleanup temp
                return productFile;
            }
            else
            {
                // Reports 0 when the temp file is missing, so the download log still gets a size.
                long tempSize = new FileInfo(tempFile).Exists ? new FileInfo(tempFile).Length : 0;
                string hashNew = IntegrityTracker.ComputeFileMD5Hash(tempFile);
                tracker?.LogInfo("Calculated temp hash: " + (hashNew ?? PluginConstants.CommonStrings.NA));
                tracker?.LogHashCheck(Path.GetFileName(AzureFileName), hashPrev ?? PluginConstants.CommonStrings.TEMP, hashNew ?? PluginConstants.CommonStrings.TEMP, false, Folder);

                tracker?.LogDownload(Path.GetFileName(AzureFileName), Folder, true, tempSize, sw.Elapsed);
            }

        }
        catch (Exception ex)
        {
            sw.Stop();
            tracker?.LogError("Download failed: " + AzureFileName, ex);
            tracker?.LogDownload(Path.GetFileName(AzureFileName), Folder, false, 0, sw.Elapsed);

            try { File.Delete(tempFile); } catch { } // cleanup temp
            throw;
        }

        // 2. Temp -> product destination
        try
        {
            string productDirectory = Path.GetDirectoryName(productPath);

            // Check if directory exists
            if (!Directory.Exists(productDirectory))
                Directory.CreateDirectory(productDirectory);

            // Overwrite is enabled, so an existing product file is replaced by the downloaded
            // content.
            File.Copy(tempFile, productPath, true);
            File.Delete(tempFile);

            tracker?.LogInfo("Copied from temp to: " + productPath);

            // Calculate local file hash before validation
            string localHash = IntegrityTracker.ComputeFileMD5Hash(productPath);
            // Validation runs only when a hash could be computed for the copied file.
            if (localHash != null)
            {
                tracker?.LogInfo("Final local file hash: " + localHash);
                string containerType = GetLogicalVehicleFolder(Folder);
                IntegrityTracker.ValidateAgainstAzureHash(Path.GetFileName(AzureFileName), localHash, containerType, out string error);
            }
        }
        catch (Exception ex)
        {
            tracker?.LogError("Copy to destination failed: " + productPath, ex);
        }

        return productFile; // returns the final downloaded file
    }

    /// <summary>
    /// Downloads through a caller-supplied temp path and then copies to the target. blobName goes
    /// in as the first argument and the target's file name as the second. The method returns false
    /// with the target untouched when the helper reports no download. A helper exception deletes
    /// the temp file and is rethrown. Copy failures are ignored and the method still returns true.
    /// </summary>
    public static async Task<bool> DownloadFilesAsync(string blobName, string targetPath, string tempPath)
    {
        FileInfo targetFile = new FileInfo(targetPath);

        // 1. Azure -> Temp
        try
        {
            FileInfo tempFile = new FileInfo(tempPath);
            bool downloaded = await HelperFunctions.DownloadBlobAsync(blobName, targetFile.Name, tempFile, targetFile);
            if (!downloaded)
                return false;
        }
        catch (Exception)
        {
            try { File.Delete(tempPath); } catch { } // cleanup temp
            throw;
        }

        // 2. Temp -> target destination
        try
        {
            string targetDirectory = Path.GetDirectoryName(targetPath);

            // Check if directory exists
            if (!Directory.Exists(targetDirectory))
                Directory.CreateDirectory(targetDirectory);

            File.Copy(tempPath, targetPath, true);
            File.Delete(tempPath);
        }
        catch (Exception)
        {
        }

        return true;
    }
}

/*
 * Fetches the product catalogue from the PIA service, regroups each product's category into the
 * set of categories the rest of the program works with, and downloads a product's family (.rfa)
 * and parameter (.txt) files from blob storage into a local Families folder. GetProductsAzurePIA
 * saves each fetched list as JSON under Settings.LocalFolder, and if any later call throws it
 * reloads from that file instead, so one successful call supplies the fallback for a later failing
 * one. Downloads are remembered in the static _downloadCache, keyed by product Id and
 * ProductSystem. A cached entry is reused only while every file in it still exists on disk. Both
 * download helpers pass a temp file and a target path to the blob helper and, when the copy step
 * runs, copy the temp file over the target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;

namespace PelteDex.CommonFunctions
{
    static class QUAVOTRAProducts
    {
        /// <summary>
        /// Returns the catalogue as a BindingList. The ref log dictionary is passed straight to
        /// PIAAPI.GetProducts, and the environment string follows Settings.UseJalteDex.
        /// </summary>
        public static BindingList<ProductNew> GetProductsAzurePIA(bool useRedisCache, bool OnlyFamiliesAvailableForDownload, ref Dictionary<string, string> log)
        {
            BindingList<ProductNew> productsBL = new BindingList<ProductNew>();
            List<ProductNew> products = new List<ProductNew>();
            var deserializedResult = string.Empty;
            Dictionary<string, string> logEntries = new Dictionary<string, string>();

            try
            {
                // UseJalteDex selects the "AXIS" environment. Otherwise "AEC" is used.
                string PIA_environment = "AXIS";
                if (!Settings.UseJalteDex)
                    PIA_environment = "AEC";
                // The year container is fixed at "2026" here, as it is in the blob methods below.
                // The empty productsBL goes in as the last argument. Any exception from this call
                // or the steps after it jumps to the catch, which falls back to the saved JSON
                // file.
                products = TelnoBex.PIAAPI.PIAAPI.GetProducts(ref log, PIA_environment, "2026", OnlyFamiliesAvailableForDownload, useRedisCache, productsBL).ToList();

                var productsJSON = ProductNew.ListToJson(products?.ToList());
                // Saving is skipped when serialization gives an empty string or the literal text
                // "null". In that case the file from an earlier successful call stays on disk as
                // the fallback.
                if (productsJSON != "null" && !string.IsNullOrEmpty(productsJSON))
                {
                    // The file is written before the category regrouping, so it holds categories
                    // as received. The catch branch returns the file's contents as they are
                    // loaded, without calling UpdateCategoriesAccordingToQuavoTraLogic.
                    var res = API.SaveJsonFile(productsJSON, Settings.LocalFolder + "\\" + Properties.Settings.Default.ProductsOnlineFile);
                }
                // The items in the list are changed in place, so products already carries the
                // regrouped categories when it is wrapped in the BindingList.
                UpdateCategoriesAccordingToQuavoTraLogic(ref products);

                //bind to BL
                productsBL = new BindingList<ProductNew>(products);

                //log any exceptions that might have occurred
                if (logEntries.Count > 0)
                {
                    AECAppInsitesLogger.AppInsightsLogger.LogEvent("GetProducts", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, logEntries);
                }

            }
            catch (Exception ex)
            {
                //show message to user
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);

                // Second-level fallback. If the local file can't be read, the error is logged
                // through log4net and an empty list is returned instead of the exception
                // propagating.
                try
                {
                    //load products from local file
                    string pathFile = Settings.LocalFolder;
                    if (!pathFile.EndsWith(@"\")) pathFile += @"\";
                    productsBL = API.LoadJson(pathFile + "\\" + Properties.Settings.Default.ProductsOnlineFile);
                }
                catch (Exception ex1)
                {
                    log4net.ILog log2 = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log2.Error(ex1.Message ?? "");
                    productsBL = new BindingList<ProductNew>();
                }
            }


            return productsBL;
        }
        /// <summary>
        /// Runs the same PIA fetch, but takes the loadable-families flag from
        /// Settings.OnlyLoadableFamilies. It neither saves the JSON file nor regroups categories.
        /// On failure it shows the message and returns the empty list created at the start.
        /// </summary>
        public static BindingList<ProductNew> GetProductsDataAzurePIA(bool _useCache, ref Dictionary<string, string> log)
        {
            BindingList<ProductNew> productsBL = new BindingList<ProductNew>();
            List<ProductNew> products = new List<ProductNew>();
            var deserializedResult = string.Empty;
            Dictionary<string, string> logEntries = new Dictionary<string, string>();

            try
            {
                string PIA_environment = "AXIS";
                if (!Settings.UseJalteDex)
                    PIA_environment = "AEC";
                products = TelnoBex.PIAAPI.PIAAPI.GetProducts(ref log, PIA_environment, "2026", Settings.OnlyLoadableFamilies, _useCache, productsBL).ToList();

                //bind to BL
                productsBL = new BindingList<ProductNew>(products);

                //log any exceptions that might have occurred
                if (logEntries.Count > 0)
                {
                    AECAppInsitesLogger.AppInsightsLogger.LogEvent("GetProducts", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, logEntries);
                }


            }
            catch (Exception ex)
            {
                //show message to user
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }


            return productsBL;
        }

        /// <summary>
        /// this is done per PPD-6
        /// </summary>
        /// <param name="products"></param>
        public static void UpdateCategoriesAccordingToQuavoTraLogic(ref List<ProductNew> products)
        {
            // Each product goes through three steps: a null Category is filled, a single official
            // category overrides whatever is there, and the switch folds related names into one
            // group. Example: Category null with OfficialCategories ["Card readers"] becomes "Card
            // readers" in the first step and "Access control" in the switch.
            foreach (var productCurrent in products)
            {
                // Keeps the value as received before the steps below overwrite Category.
                productCurrent.CategoryOriginal = productCurrent.Category;
                //take the first categories value
                if (productCurrent.Category == null)
                {
                    // Official categories take precedence over product categories. If both lists
                    // are empty or null, Category stays null and no case in the switch matches.
                    if (productCurrent?.Properties?.OfficialCategories?.Count() > 0)
                    {
                        productCurrent.Category = productCurrent?.Properties?.OfficialCategories?.FirstOrDefault();
                    }
                    else if (productCurrent?.Properties?.ProductCategories?.Count() > 0)
                    {
                        productCurrent.Category = productCurrent?.Properties?.ProductCategories?.FirstOrDefault();
                    }
                }

                //override if assigned more than one category and one of them is official
                if (productCurrent?.Properties?.OfficialCategories?.Count() == 1 &&
                    productCurrent?.Properties?.OfficialCategories?.FirstOrDefault() != productCurrent.Category)
                {
                    // This applies only when exactly one official category exists; with two or
                    // more, the value from the service or from the first step is kept. Example:
                    // Category "Readers" with official ["Door controllers"] becomes "Door
                    // controllers", which the switch then maps to "Access control".
                    productCurrent.Category = productCurrent?.Properties?.OfficialCategories?.FirstOrDefault();
                }


                //group catgories accordingly
                switch (productCurrent.Category)
                {
                    // Matching is exact and case-sensitive, and any name not listed keeps its
                    // value. For example, "card readers" in lower case is left as it is.
                    case "Network readers":
                    case "Answering units":
                    case "Readers":
                    case "Door controllers":
                    case "Card readers":
                        productCurrent.Category = "Access control";
                        break;
                    case "Intercoms":
                        productCurrent.Category = "Network intercoms";
                        break;
                    case "Speakers":
                        productCurrent.Category = "Network audio";
                        break;
                    case "Security radars":
                    case "Radars":
                    case "Audio/visual alerters":
                        productCurrent.Category = "System Devices";
                        break;
                    case "Sensor units":
                    case "Main units":
                    case "Modular cameras":
                        productCurrent.Category = "Modular cameras";
                        break;
                    case "Fixed bullet cameras":
                        productCurrent.Category = "Fixed bullet cameras";
                        break;

                    case "PTZ cameras":
                    case "Fixed box cameras":
                    case "Fixed dome cameras":
                    case "Network door controllers":
                    case "Thermal cameras":
                    case "Network intercoms":
                    case "Network speakers":
                    case "Panoramic cameras":
                    case "x":
                        productCurrent.Category = productCurrent.Category;
                        break;

                }
            }
        }

        public static List<FileInfo> DownloadProductFromBlob(ProductNew product)
        {
            // The key joins Id and ProductSystem; for example, Id 42 with system "Cameras" gives
            // "42-Cameras". A cached list is returned only if every file in it still exists.
            // Otherwise both files are downloaded again and the entry is replaced below.
            if (_downloadCache.TryGetValue($"{product.Id}-{product.ProductSystem}", out var existingDownload))
            {
                //check if files are there. If they are not, clear the download cache info
                var allFilesArePresent = true;
                foreach (var fileInfo in existingDownload)
                {
                    // A FileInfo keeps the state it read earlier, so Refresh is needed before
                    // Exists reflects the disk now.
                    fileInfo.Refresh();
                    if (!fileInfo.Exists)
                    {
                        allFilesArePresent = false;
                        break;
                    }
                }
                if (allFilesArePresent)
                {
                    return existingDownload;
                }
            }

            string container = "2026"; //Year is constant for now, we do not support more
            string localPath = Settings.LocalFolder;
            // The targets are LocalFolder\Families\<ProductSystem>\<Files.Filename> with .rfa and
            // .txt extensions. The blob names come from the base name of Files.File instead.
            // Example: File "M3086.rfa" with Filename "Cam A" downloads blobs "M3086.rfa" and
            // "M3086.txt" and saves them as "Cam A.rfa" and "Cam A.txt".
            var freePath = Path.Combine(localPath, "Families", product.ProductSystem);
            string localFolder = String.Format("{0}\\{1}.rfa", freePath, product.Files?.Filename, product.ProductSystem);

            var filesList = new List<FileInfo>();

            FileInfo localFile = new FileInfo(localFolder);

            var nameLocal = Path.GetFileNameWithoutExtension(localFile.FullName);

            // When Files is null nothing is downloaded, and an empty list is cached and returned.
            // The presence check over zero files stays true, so later calls for the same key
            // return that empty list at once.
            if (product?.Files != null)
            {
                FileInfo axisFile = new FileInfo(product?.Files.File);
                var name = Path.GetFileNameWithoutExtension(axisFile.Name);

                //download the family (rfa)
                filesList.Add(DownloadFileFromBlob(container: container, blobname: name + ".rfa", localPath: Path.Combine(localFile.Directory.FullName, nameLocal + ".rfa")));

                //download the parameters (txt)
                filesList.Add(DownloadFileFromBlob(container: container, blobname: name + ".txt", localPath: Path.Combine(localFile.Directory.FullName, nameLocal + ".txt")));
            }
            if (_downloadCache==null)
            {
                _downloadCache=new Dictionary<string, List<FileInfo>>();
            }
            _downloadCache[$"{product.Id}-{product.ProductSystem}"] = filesList;

            return filesList;

        }
        /// <summary>
        /// Shared by all calls for the life of the process. It maps "Id-ProductSystem" to the list
        /// of files last returned for that key.
        /// </summary>
        public static Dictionary<string, List<FileInfo>> _downloadCache = new Dictionary<string, List<FileInfo>>();

        /// <summary>
        /// checks if product exists as blob in the right place
        /// </summary>
        /// <param name="product"></param>
        /// <returns>true, if files exist</returns>
        public static bool DoesProductExistAsBlob(ProductNew product)
        {
            string container = "2026"; //Year is constant for now, we do not support more

            // Without Files there is no blob name to look up, so the result is false.
            if (product?.Files != null)
            {
                FileInfo axisFile = new FileInfo(product?.Files.File);
                var name = Path.GetFileNameWithoutExtension(axisFile.Name);

                var rfaExists = AzureBlobRestAPI.HelperFunctions.DoesBlobExist(container: container, blobname: name + ".rfa");
                var txtExists = AzureBlobRestAPI.HelperFunctions.DoesBlobExist(container: container, blobname: name + ".txt");
                // The return value depends on the .rfa blob alone.
                return rfaExists;
            }
            else return false;
        }
        /// <summary>
        /// downloads a blob from the container to the local file path
        /// </summary>
        /// <param name="container"></param>
        /// <param name="blobname"></param>
        /// <param name="localPath"></param>
        /// <returns></returns>
        private static FileInfo DownloadFileFromBlob(string container, string blobname, string localPath)
        {

            // Path.GetTempFileName already returns a full path and creates an empty file there.
            // Path.Combine returns its second argument when that argument is absolute, so tempFile
            // is that path.
            var tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            FileInfo localFile = new FileInfo(localPath);
            try
            {
                FileInfo fitemp = new FileInfo(tempFile);
                var IsError = false;
                Dictionary<string, string> itemResult = AzureBlobRestAPI.HelperFunctions.DownloadBlob(container, blobname, fitemp, out IsError, localFile);

                // When the helper reports no error, localFile is returned here and the copy block
                // below is skipped. That block runs only when IsError is true.
                if (!IsError)
                {
                    return localFile;
                }
            }
            catch (Exception errorDownload)
            {
                // The inner throw rethrows the download error. The catch around it also handles a
                // failed File.Delete, and then rethrows errorDownload. Either way the caller gets
                // the download exception after one attempt to remove the temp file.
                try
                {
                    File.Delete(tempFile);
                    throw;
                }
                catch
                {
                    errorDownload = errorDownload;
                    throw errorDownload;
                }
            }

            // Creates the target directory if it is missing, overwrites the target with the temp
            // file, and deletes the temp file. Any exception here is swallowed, and localFile is
            // returned either way.
            try
            {
                string dire = Path.GetDirectoryName(localPath);
                bool exists = System.IO.Directory.Exists(dire);

                if (!exists)
                    System.IO.Directory.CreateDirectory(dire);


                File.Copy(tempFile, localPath, true);
                File.Delete(tempFile);
            }
            catch (Exception)
            {
            }

            return localFile;

        }
        /// <summary>
        /// The blob name is the file name of localPath; for example, "...\Families\Cam.rfa" fetches
        /// the blob "Cam.rfa". The caller supplies the temp file. The method returns false when the
        /// helper reports failure and true once the copy step has run, and it rethrows download
        /// exceptions the same way as the synchronous version.
        /// </summary>
        public static async Task<bool> DownloadFileFromBlobAsync(string container, string localPath, string tempfile)
        {
            // Define the logic to download from the blob
            FileInfo fi = new FileInfo(localPath);

            try
            {
                FileInfo fitemp = new FileInfo(tempfile);
                var res = await AzureBlobRestAPI.HelperFunctions.DownloadBlobAsync(container, fi.Name, fitemp, fi);

                if (!res)
                {
                    return false;
                }
            }
            catch (Exception errorDownload)
            {
                try
                {
                    File.Delete(tempfile);
                    throw;
                }
                catch
                {
                    errorDownload = errorDownload;
                    throw errorDownload;
                }
            }

            // Runs only after a successful download. Copy or delete failures are swallowed, so the
            // result is still true.
            try
            {
                string dire = Path.GetDirectoryName(localPath);
                bool exists = System.IO.Directory.Exists(dire);

                if (!exists)
                    System.IO.Directory.CreateDirectory(dire);


                File.Copy(tempfile, localPath, true);
                File.Delete(tempfile);
            }
            catch (Exception)
            {
            }

            return true;
        }

    }
}

/*
 * Fetches product files, images and text files into a local library folder, compares the local
 * product catalog with the online one to flag updates, and handles the ribbon form's events for
 * switching lists, counting selections and opening product links. The download helpers are static
 * and build their URLs from each product's Config.Urls, so LoadJson, which assigns OfflineConfig
 * to every local and online product, has to run before they are used. State is shared through
 * fields: localProducts and _Products are the two lists bound to the grid, bkx records whether the
 * local list is shown, and bln and blp carry links from the context-menu handler to the click
 * handlers.
 */
#region

using PelteDex.RenraBex;
using PelteDex.Properties;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

#endregion

namespace PelteDex
{
    public partial class xtraExporerView : RibbonForm
    {
        #region ctor

        #region Helpers

        /// <summary>
        /// Syncs one image file with the base64 image the API returns for product.Image. If the API
        /// gives nothing, it falls back to a non-blocking web download. If the file is missing, it
        /// writes the decoded image. If the file exists, it rewrites it only when its bytes differ
        /// from the API copy.
        /// </summary>
        private static void WebclientDownloadAsync(ProductNew product, Uri uri, string destinationpath,string url)
        {
            var iisImage = TelnoBex.API.GetImageBase64String(product.Image);
            if (String.IsNullOrEmpty(iisImage)) {
                DownloadFileAsync(uri, destinationpath, url);
                return;
            }
            // Holds the local file's bytes as base64 so they can be compared as a string with the
            // API copy; equal bytes give equal strings.
            var dllImage = string.Empty;
            if (!File.Exists(destinationpath))
            {
                if (!string.IsNullOrEmpty(iisImage))
                {
                    SaveDllIno(destinationpath, iisImage);
                    return;
                }
            }
            if (!File.Exists(destinationpath) && string.IsNullOrEmpty(iisImage))
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Info($"Không có {product} doi song {product.Image}");
                return;
            }
            if (File.Exists(destinationpath))
            {
                // Reads the whole file into memory, so large images cost their full size in RAM
                // for the comparison.
                var data = File.ReadAllBytes(destinationpath);
                dllImage = Convert.ToBase64String(data, 0, data.Length);
                if (iisImage != dllImage && !string.IsNullOrEmpty(iisImage))
                {
                    SaveDllIno(destinationpath, iisImage);
                }
            }
            return;


        }
        /// <summary>
        /// Starts a download that returns at once; the WebClient stays alive until its completion
        /// event fires and disposes it. If starting throws, the client is disposed and the
        /// exception is swallowed, so the caller gets no signal of failure.
        /// </summary>
        static void DownloadFileAsync(Uri uri, string destinationpath,string url)
        {
            var webClient = new System.Net.WebClient();
            try
            {
                // The handler is attached before the download starts so the completion event
                // cannot be missed.
                webClient.DownloadFileCompleted += (sender, e) =>
                {
                    webClient.Dispose();
                };
                webClient.DownloadFileAsync(uri, destinationpath);
            }
            catch
            {
                webClient.Dispose();
            }
        }

        /// <summary>
        /// Replaces path with the decoded bytes through a temporary file. An invalid base64 string
        /// throws before any file is touched. The temp name is path with a random name appended, so
        /// it sits in the same folder as the target.
        /// </summary>
        private static void SaveDllIno(string path, string iisImage)
        {
            var data = Convert.FromBase64String(iisImage);
            var tempFile = $"{path}{Path.GetRandomFileName()}";
            try
            {
                File.WriteAllBytes(tempFile, data);
                // Copy with overwrite replaces an existing target; the temp file is deleted only
                // after the copy succeeds.
                File.Copy(tempFile, path, true);
                File.Delete(tempFile);
            }
            catch (Exception )
            {
                // Cleanup errors are ignored so that the original exception, not a delete failure,
                // reaches the caller.
                try
                {
                    File.Delete(tempFile);
                }
                catch (Exception)
                {
                }
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Downloads a product's two files into destinationPath\Filename/ProductSystem/, naming
        /// them from the two text resources. Each download's failure is logged and appended to
        /// msgErr instead of thrown, so the second file is still tried when the first fails. Other
        /// failures propagate to the caller.
        /// </summary>
        static void download(ProductNew product, WinExplorerView view, string destinationPath, ref List<string> msgErr)
        {
            System.Net.WebClient downloader = null;
            try
            {

                // Normalizes the folder, e.g. "C:\Lib" becomes "C:\Lib\", so the path formats
                // below join without a missing separator.
                if (!destinationPath.EndsWith("\\"))
                {
                    destinationPath = destinationPath + "\\";
                }
                downloader = new WebClient();
                WebProxy px = WebProxy.GetDefaultProxy();
                // A null proxy sends requests directly instead of through the system proxy.
                downloader.Proxy = null;
                // Headers set once on this client are sent with both DownloadFile calls below.
                downloader.Headers.Add("X-ZUMO-FEATURES", "UD");
                downloader.Headers.Add("UserAgent", "Autodesk Revit");
                var urlImage = string.Format("{0}/{1}", product.Config.Urls.File, product.Files.File);
                String urls = string.Format("{0}/{1}", product.Config.Urls.File, product.Files.File);
                // The second file comes from the same server path with the "/www/" segment swapped
                // for "/www1/".
                var urlRFA = urls.Replace("/www/", "/www1/");
                var p1 = string.Format("{0}{1}/{2}/{3}", destinationPath, product.Files.Filename,product.ProductSystem,Resources.txt);
                var p2 = string.Format("{0}{1}/{2}/{3}", destinationPath, product.Files.Filename,product.ProductSystem, Resources.txt2);
                var version = product.Files.Version;

                // Looks up the local copy of this product by Id; null means it has never been
                // stored locally.
                var l1 = localProducts.Where(p => p.Id == product.Id).FirstOrDefault();
                // DownloadFile does not create folders, so the target directory must exist first.
                if (!Directory.Exists(Path.GetDirectoryName(p1)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(p1));
                }
               
                bool isTracer = false;
                var fi = new FileInfo(p1);
                // A zero-length first file counts as incomplete and forces a new download even
                // when the version is current.
                if (fi.Exists && fi.Length == 0)
                {
                    isTracer = true;
                }

                // Downloads when there is no local entry, when the online product is newer, when
                // the first file is missing, or when it is empty. Otherwise nothing is fetched.
                if ((l1 == null || (l1 != null && product.IsNewerThan(l1)) || !File.Exists(p1)) || isTracer)
                {
                    Stopwatch _timer = new Stopwatch();
                    _timer.Start();
                    try
                    {
                        downloader.DownloadFile(urlImage, p1);

                    }
                    catch (Exception e)
                    {
                        LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(e.Message??string.Empty);
                        msgErr.Add($"{e.Message}, url {urlImage} ");

                    }
                    finally
                    {
                        _timer.Stop();
                    }
                    if (!Directory.Exists(Path.GetDirectoryName(p2)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(p2));
                    }

                    Stopwatch _timer2 = new Stopwatch();
                    _timer2.Start();
                    try
                    {
                        // The second file is written only when IsFileLocked reports false for it,
                        // so an open copy is left as it is.
                        if (!IsFileLocked(new FileInfo(p2))){
                            downloader.DownloadFile(urlRFA, p2);
                        }
                        

                    }
                    catch (Exception e)
                    {
                        LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(e.Message??string.Empty);
                        msgErr.Add($"{e.Message}, url {urlRFA} ");
                    }
                    finally
                    {
                        _timer2.Stop();
                    }

                    Task.Factory.StartNew(() =>
                        {
                        }
                    );
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                // Disposes the client on both the success path and the rethrow path.
                if (downloader != null)
                {
                    downloader.Dispose();
                }
            }
        }
        /// <summary>
        /// Saves the product's file from Config.Urls.Rfa + Files.Rfa. It writes the body under the
        /// server-supplied file name when there is one, then also saves it at the URL's server path
        /// mirrored beneath destinationPath if that file is not already there.
        /// </summary>
        static void DownloadRFA(ProductNew product, string destinationPath)
        {
            System.Net.WebClient downloader = null;
            try
            {
                if (!destinationPath.EndsWith("\\"))
                {
                    destinationPath = destinationPath + "\\";
                }
                downloader = new WebClient();

                var urlRFA = string.Format("{0}/{1}", product.Config.Urls.Rfa, product.Files.Rfa);
                if (PelteDex.RenraBex.Settings.UseImperial)
                {
                    urlRFA = string.Format("{0}/{1}", product.Config.Urls.Rfa, product.Files.Rfa);
                }
                var uri = new Uri(urlRFA);
                // The URL's path becomes the local sub-path, so the folder layout on the server is
                // reproduced under destinationPath.
                var path = uri.LocalPath;
                path = path.Replace('/', '\\');
                path = string.Format("{0}{1}", destinationPath, path);

                // DownloadData loads the whole body into memory and makes ResponseHeaders
                // available for the file-name check.
                var fileContent = downloader.DownloadData(urlRFA);

                string fileStream = string.Empty;
                if (!string.IsNullOrEmpty(downloader.ResponseHeaders["Content-Disposition"]))
                {
                    // Takes the text after "filename=", strips quotes and any directory part. For
                    // example, attachment; filename="chair.rfa" gives chair.rfa.
                    fileStream = Path.GetFileName(downloader.ResponseHeaders["Content-Disposition"].Substring(downloader.ResponseHeaders["Content-Disposition"].IndexOf("filename=") + 9).Replace("\"", string.Empty));
                }
                if (!string.IsNullOrEmpty(fileStream))
                {
                    File.WriteAllBytes(Path.Combine(destinationPath, fileStream), fileContent);
                }
                string fileName = System.IO.Path.GetFileName(path);
                string folderName = System.IO.Path.GetDirectoryName(path);
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }
                // This is a second request for the same URL, made only when the mirrored path does
                // not exist yet.
                if (!File.Exists(path))
                {
                    downloader.DownloadFile(urlRFA, path);
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                if (downloader != null)
                {
                    downloader.Dispose();
                }
            }
        }
        /// <summary>
        /// Returns the expected local path of the product's first file, downloading it when it is
        /// missing. download is given Settings.LocalFolder, not destinationPath, so the returned
        /// path points at the fetched file only when both name the same folder.
        /// </summary>
        static string DownloadRFAWithPath(ProductNew product, WinExplorerView view, string destinationPath, ref List<string> msgErr)
        {
            try
            {
                if (!destinationPath.EndsWith("\\"))
                {
                    destinationPath = destinationPath + "\\";
                }
                var urlRFA = string.Format("{0}/{1}", product.Config.Urls.File, product.Files.File);
                var urls = string.Format("{0}/{1}", product.Config.Urls.File, product.Files.File);
                urlRFA = urls.Replace("/www/", "/www1/");
                var path = string.Format("{0}{1}/{2}/{3}", destinationPath, product.Files.Filename,product.ProductSystem, Resources.txt);
                var path2 = string.Format("{0}{1}/{2}/{3}", destinationPath, product.Files.Filename,product.ProductSystem, Resources.txt2);

                if (!File.Exists(path))
                {
                    // Per-file errors land in msgErr; a missing file still yields the path, so
                    // callers must check that it exists.
                    download(product, view, PelteDex.RenraBex.Settings.LocalFolder,ref msgErr);
                }
                return path;
            }
            catch
            {
                // Any other exception turns into an empty string, which callers should treat as
                // failure.
                return string.Empty;
            }
        }
        /// <summary>
        /// Runs synchronously on the caller's thread. It fetches Files.Txt from the Rfa base URL
        /// and, like DownloadRFA, saves it under both the header file name and the mirrored server
        /// path.
        /// </summary>
        static void DownloadRFAWithPathAsync(ProductNew product, string destinationPath)
        {
            System.Net.WebClient downloader = null;
            try
            {
                downloader = new WebClient();

                var urlRFA = string.Format("{0}/{1}", product.Config.Urls.Rfa, product.Files.Txt);
                if (PelteDex.RenraBex.Settings.UseImperial)
                {
                    urlRFA = string.Format("{0}/{1}", product.Config.Urls.Rfa, product.Files.Txt);
                }
                var uri = new Uri(urlRFA);
                var path = uri.LocalPath;
                path = path.Replace('/', '\\');
                path = string.Format("{0}{1}", destinationPath, path);
                if (path.ToLower().EndsWith(".txt") == false)
                {
                    path = path + ".txt";
                }
                var fileContent = downloader.DownloadData(urlRFA);
                string fileStream = string.Empty;
                if (!string.IsNullOrEmpty(downloader.ResponseHeaders["Content-Disposition"]))
                {
                    fileStream = Path.GetFileName(downloader.ResponseHeaders["Content-Disposition"].Substring(downloader.ResponseHeaders["Content-Disposition"].IndexOf("filename=") + 9).Replace("\"", string.Empty));
                }
                if (!string.IsNullOrEmpty(fileStream))
                {
                    File.WriteAllBytes(Path.Combine(destinationPath, fileStream), fileContent);
                }
                string fileName = System.IO.Path.GetFileName(path);
                string folderName = System.IO.Path.GetDirectoryName(path);
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }
                if (!File.Exists(path))
                {
                    downloader.DownloadFile(urlRFA, path);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                downloader.Dispose();
            }
        }
        #endregion
        /// <summary>
        /// Switches the grid between the local and online product lists. In local mode bnj and bon
        /// are disabled, and the title names the list shown. It then reloads the local catalog,
        /// silently ignoring load errors, and refreshes the UI and the last brand/tag filter.
        /// </summary>
        private void OnShowLocalChanged(object o, ItemClickEventArgs itemClickedEventArgs)
        {
            bkx = bnk.Checked;
            if (bkx)
            {
                bly.DataSource = localProducts;
                bly.ForceInitialize();
                bnj.Enabled = !bkx;
                bon.Enabled = !bkx;
                Text = $"{Resources.APP_TITLE} - {Resources.LocalRevitLibrary}";
            }
            else
            {
                bly.DataSource = _Products;
                bly.ForceInitialize();
                bnj.Enabled = !bkx;
                bon.Enabled = !bkx;
                Text = $"{Resources.APP_TITLE} - {Resources.TitleOnline}";
            }
            try
            {
                // LoadJson also calls UpdateUI and ReloadGridToLastChoiceBrandAndTag, so after a
                // successful load they run twice.
                LoadJson(PelteDex.RenraBex.Settings.LocalFolder);
            }
            catch
            {
                
            }
            UpdateUI();
            ReloadGridToLastChoiceBrandAndTag();
        }
        /// <summary>
        /// Reads the config and product files from the given folder. If the config loads, it
        /// replaces localProducts, assigns OfflineConfig to every local and online product, and
        /// sets UpdateAvailable on both sides of each Id match where the online copy is newer or
        /// the first file is missing. If the config fails to load, localProducts keeps its previous
        /// list.
        /// </summary>
        private void LoadJson(string parttern)
        {
            // The folder needs a trailing backslash because the file names are appended directly.
            if (!parttern.EndsWith("\\"))
            {
                parttern += "\\";
            }
            if (TelnoBex.API.LoadConfigJSON(out Config config, string.Format("{0}{1}", parttern, PelteDex.Properties.Settings.Default.ConfigFile)))
            {
                OfflineConfig = config;
                localProducts = TelnoBex.API.LoadJson(OfflineConfig, string.Format("{0}{1}", parttern, PelteDex.Properties.Settings.Default.ProductsFile), parttern, OfflineConfig.Urls.Rfa);
                foreach (ProductNew product in localProducts)
                {
                    product.Config = OfflineConfig;
                    var urlRFA = string.Format("{0}/{1}", OfflineConfig.Urls.File, product.Files.File);
                    var urls = string.Format("{0}/{1}", OfflineConfig.Urls.File, product.Files.File);
                    urlRFA = urls.Replace("/www/", "/www1/");
                    var g = string.Format("{0}{1}/{2}/{3}", parttern, product.Files.Filename, product.ProductSystem, Resources.txt);
                    var path2 = string.Format("{0}{1}/{2}/{3}", parttern, product.Files.Filename, product.ProductSystem, Resources.txt2);
                    var urlImage = new Uri(string.Format("{0}/{1}", OfflineConfig.Urls.Images, product.Image));
                    // ImageToShow is built from the folder, the resource folder name with forward
                    // slashes turned into backslashes, and product.Image. The final Replace swaps
                    // any remaining occurrence of the unmodified resource value for a single
                    // backslash.
                    var path = Resources.APP_RFA_FOLDER;
                    path = path.Replace('/', '\\');
                    path = parttern + path + "\\" + product.Image;
                    path = path.Replace(Resources.APP_RFA_FOLDER, "\\");
                    product.ImageToShow = path;
                    var pro = _Products.Where(p => p.Id == product.Id);
                    if (pro != null)
                    {
                        // FirstOrDefault is the real guard: a local product with no online match
                        // keeps its flags unchanged.
                        var f = pro.FirstOrDefault();
                        if (f != null)
                        {
                            // For example, an online entry newer than its local copy flags both.
                            // Flags are only ever set to true here, never cleared.
                            if (f.IsNewerThan(product) || File.Exists(g) == false)
                            {
                                f.UpdateAvailable = true;
                                product.UpdateAvailable = true;
                            }
                        }
                    }
                }
                foreach (ProductNew foundProduct in _Products)
                {
                    foundProduct.Config = OfflineConfig;
                    var urlRFA = string.Format("{0}/{1}", OfflineConfig.Urls.File, foundProduct.Files.File);
                    var urls = string.Format("{0}/{1}", OfflineConfig.Urls.File, foundProduct.Files.File);
                    urlRFA = urls.Replace("/www/", "/www1/");
                    var g = string.Format("{0}{1}/{2}/{3}", parttern, foundProduct.Files.Filename, foundProduct.ProductSystem, Resources.txt);
                    var path2 = string.Format("{0}{1}/{2}/{3}", parttern, foundProduct.Files.Filename, foundProduct.ProductSystem, Resources.txt2).Replace("/www/", "/www1/");
                    // Matches by Id against the freshly loaded local list, so this pass sees the
                    // list built above.
                    var localProduct = localProducts.Where(p => p.Id == foundProduct.Id).FirstOrDefault();
                    if (localProduct != null)
                    {
                        if (foundProduct.IsNewerThan(localProduct) || !File.Exists(g))
                        {
                            foundProduct.UpdateAvailable = true;
                            localProduct.UpdateAvailable = true;
                        }
                    }
                    else
                    {
                        // An online product with no local copy is always flagged, which marks it
                        // as available to fetch.
                        foundProduct.UpdateAvailable = true;
                    }
                }
            }
            // The grid is re-bound in local mode because localProducts may now be a different list
            // object than the one bound earlier.
            if (bkx)
            {
                bly.DataSource = localProducts;
                bly.ForceInitialize();
            }
            // Subscribes after localProducts may have been reassigned, so the handler is attached
            // to the current list object.
            localProducts.ListChanged += LocalProducts_ListChanged;
            UpdateUI();
            ReloadGridToLastChoiceBrandAndTag();
        }

        /// <summary>
        /// Turns off three ribbon buttons; the selection handler calls it before CheckAllReference.
        /// </summary>
        private void DisableActionButtons()
        {
            bok.Enabled = false;
            bof.Enabled = false;
            bon.Enabled = false;
        }

        /// <summary>
        /// Counts the items flagged Selected in whichever list is bound and shows the count on bnl.
        /// It assumes the data source is a BindingList&lt;ProductNew&gt;; anything else makes
        /// products null.
        /// </summary>
        private void OnCheckProductsChanged(object o, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            var products = bly.DataSource as BindingList<ProductNew>;
            var selectedProducts = products.Where(p => p.Selected == true).ToList().Count;
            bnl.Caption = string.Format("Đã chọn: {0}", selectedProducts);
            DisableActionButtons();
            CheckAllReference(selectedProducts);
        }

        private void OnProductUrlDoubleClicked(object sender, EventArgs e)
        {
            // Opens bln with the shell only when it parses as an absolute http or https URI; any
            // other value is ignored.
            if (Uri.TryCreate(bln, UriKind.Absolute, out Uri productUri) && (productUri.Scheme == Uri.UriSchemeHttp || productUri.Scheme == Uri.UriSchemeHttps))
            {
                var productUrl = Process.Start(bln);
            }
        }

        /// <summary>
        /// Sends a HEAD request and returns true only for status 200. Any exception, such as a DNS
        /// failure, a timeout or a 404 that GetResponse raises as WebException, returns false.
        /// </summary>
        private bool CheckUrlValid(string source)
        {
            try
            {
                HttpWebRequest webRequest = WebRequest.Create(source) as HttpWebRequest;
                webRequest.Method = "HEAD";
                HttpWebResponse httpWebResponse = webRequest.GetResponse() as HttpWebResponse;
                httpWebResponse.Close();
                return httpWebResponse.StatusCode == HttpStatusCode.OK;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Finds the product page link in LocalFolder\RFA\ProductSystem\Filename.url. If the file
        /// is missing it runs download once and discards that call's error list. It then reads the
        /// file as CSV and returns the first row's value in the first column whose name contains
        /// "url", or else "content", ignoring case. Every miss returns an empty string.
        /// </summary>
        private string GetProductPageUrlFilePath(ProductNew product)
        {
            string file = string.Empty;
            var destinationPath = PelteDex.RenraBex.Settings.LocalFolder + @"\RFA\" + product.ProductSystem + "\\" + product.Files.Filename + ".url";
            FileInfo productPageUrlFile = new FileInfo(destinationPath);
            if (productPageUrlFile.Exists == false)
            {
                List<string> msgErrors = new List<string>();
                download(product, blz, PelteDex.RenraBex.Settings.LocalFolder,ref msgErrors);
                productPageUrlFile = new FileInfo(destinationPath);
            }
            if (productPageUrlFile.Exists == false)
            {
                return file;
            }
            // For example, a file with header Name,URL and row a,b returns b.
            DataTable dt = ConvertCSVtoDataTable(productPageUrlFile.FullName);
            if (dt.Rows.Count > 0)
            {
                try
                {
                    DataColumn ColumnToBeSearch = dt.Columns.Cast<DataColumn>().Where(col => col.ColumnName.ToLower().Contains("url")).FirstOrDefault();
                    if (ColumnToBeSearch == null)
                    {
                        ColumnToBeSearch = dt.Columns.Cast<DataColumn>().Where(col => col.ColumnName.ToLower().Contains("content")).FirstOrDefault();
                        if (ColumnToBeSearch == null)
                        {
                            return file;
                        }
                    }
                    string rowValue = dt.Rows[0][ColumnToBeSearch].ToString();
                    return dt.Rows[0][ColumnToBeSearch].ToString();
                }
                catch (Exception)
                {
                    return file;
                }
            }
            else
            {
                return file;
            }
        }

        /// <summary>
        /// Parses a comma-separated file into a table of string columns. Headers are split on every
        /// comma, while data rows split only on commas outside double quotes, so a,"b,c",d yields
        /// a, "b,c" with its quotes kept, and d.
        /// </summary>
        public static DataTable ConvertCSVtoDataTable(string strFilePath)
        {
            DataTable dt = new DataTable();
            try
            {
                using (StreamReader sr = new StreamReader(strFilePath))
                {
                    string[] headers = sr.ReadLine().Split(',');
                    foreach (string header in headers)
                    {
                        dt.Columns.Add(header);
                    }
                    while (!sr.EndOfStream)
                    {
                        string[] rows = Regex.Split(sr.ReadLine(), ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
                        DataRow dr = dt.NewRow();
                        // Only as many fields as there are headers are copied; extra fields in a
                        // row are dropped.
                        for (int i = 0; i < headers.Length; i++)
                        {
                            dr[i] = rows[i];
                        }
                        dt.Rows.Add(dr);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any failure, such as a missing file, an empty file or a row with fewer fields than
            // headers, is swallowed, and the rows parsed so far are returned.
            return dt;
        }
        /// <summary>
        /// Handles right clicks on the grid. A click on an item's image rebuilds the product's
        /// links and opens the bnn popup. A click on an item's check box toggles its checked state
        /// and row selection, and marks the mouse event handled.
        /// </summary>
        private void OnGridContextMenuRightButtonClicked(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var view = sender as WinExplorerView;
                WinExplorerViewHitInfo hitInfo = blz.CalcHitInfo(e.Location);
                if (hitInfo.InItem)
                {
                    if (hitInfo.ItemInfo.ImageBounds.Contains(hitInfo.HitPoint))
                    {
                        var pnt = bly.PointToScreen(e.Location);
                        ProductNew SelectedProduct = hitInfo.ItemInfo.Row.RowKey as ProductNew;
                        // The links are rebuilt from the clicked product on every image
                        // right-click; the click handlers below read bln and blp from these
                        // fields.
                        bln = string.Format("http://autodeskdevice.com/api/v2/products_download/productid/{0}", SelectedProduct.ProductPageId);
                        blo = string.Format("http://autodeskdevice.com/api/v2/product/productid/{0}", SelectedProduct.ProductPageId);
                        blp = string.Format("http://www.autodeskdevice.com/{0}/videos", SelectedProduct.Id);
                        if (SelectedProduct.Name.Contains("Video"))
                        {
                            // For products whose name contains "Video", an unreachable bln is
                            // replaced by the link stored in the product's .url file.
                            // CheckUrlValid runs first, so the network request happens before the
                            // empty check.
                            if (!CheckUrlValid(bln) && !string.IsNullOrEmpty(bln))
                            {
                                bln = GetProductPageUrlFilePath(SelectedProduct);
                            }
                        }
                        bnn.ShowPopup(bly.PointToScreen(e.Location));
                    }
                }
                var info = view.CalcHitInfo(e.Location);
                if (info.HitTest == WinExplorerViewHitTest.ItemCheck)
                {
                    // Toggles from the current value. For example, a checked item becomes
                    // unchecked and its row is unselected.
                    bool accept = Convert.ToBoolean(view.GetRowCellValue(info.RowHandle, view.ColumnSet.CheckBoxColumn));
                    view.SetRowCellValue(info.RowHandle, view.ColumnSet.CheckBoxColumn, !accept);
                    if (accept)
                    {
                        view.UnselectRow(info.RowHandle);
                    }
                    else
                    {
                        view.SelectRow(info.RowHandle);
                    }
                    // Marking the event handled stops the grid's default processing, so the grid
                    // does not toggle the check again.
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        private void OnProductPageUrlDoubleClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens blp as set by the last right-click on an item image.
        /// </summary>
        private void OnProductVideoDoubleClicked(object sender, ItemClickEventArgs e)
        {
            var productPageUrl = Process.Start(blp);
        }


        /// <summary>
        /// Accepts the editor value only when it names an existing directory; otherwise
        /// Settings.LocalFolder is left unchanged without notice.
        /// </summary>
        private void OnLocalFolderChanged(object sender, EventArgs e)
        {
            if (bnt.EditValue != null && Directory.Exists(bnt.EditValue.ToString()))
            {
                PelteDex.RenraBex.Settings.LocalFolder = bnt.EditValue.ToString();
            }
        }
        #endregion
    }
}

/*
 * Fetches product family files, thumbnails and estimation text from a product server into a local
 * folder, and switches the product grid between the server list and an offline list read from that
 * folder. Download helpers join a product's Config.Urls and Files entries into remote URLs and
 * write to paths such as folder\ProductSystem\Filename.rfa. DownloadFile skips the fetch when a
 * current, non-empty local copy exists. LoadOffLine matches local and server products by
 * ProductSystem to set UpdateAvailable, so _Products must already be filled. A right click on a
 * thumbnail stores link fields that the menu handlers later open in the browser.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;
using log4net;

namespace PelteDex
{
    public partial class xtraExporerView : RibbonForm
    {
        /// <summary>
        /// Keeps destinationFile in step with the product image that the API returns as base64. It
        /// writes the file when it is absent, rewrites it when the bytes on disk encode to a
        /// different base64 string, and leaves it alone when they match. Only when the API gives no
        /// base64 data does it fetch thumbnailUrl over HTTP instead.
        /// </summary>
        static void DownloadImageOnceAndIfnull(ProductNew newProduct, Uri thumbnailUrl, string destinationFile, string fileFolder)
        {
            var base64String = TelnoBex.API.GetImageBase64String(newProduct.Image);
            if (!string.IsNullOrEmpty(base64String))
            {
                var existingImage64String = string.Empty;
                if (!File.Exists(destinationFile))
                {
                    if (!string.IsNullOrEmpty(base64String))
                    {
                        SaveFileFromBase64Data(destinationFile, base64String);
                        return;
                    }
                }
                if (!File.Exists(destinationFile) && string.IsNullOrEmpty(base64String))
                {
                    ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    log.Info(string.Format("No thumbnail Product available for File: Config: File{0} -  - Image {0} =  and {1} =", newProduct, newProduct.Image));

                    return;
                }
                if (File.Exists(destinationFile))
                {
                    var f1 = File.ReadAllBytes(destinationFile);
                    // Encoding the existing bytes lets them be compared with the API string
                    // directly: identical content gives identical base64 text, so an unchanged
                    // image is not rewritten.
                    existingImage64String = Convert.ToBase64String(f1, 0, f1.Length);
                    if (base64String != existingImage64String && !string.IsNullOrEmpty(base64String))
                    {
                        SaveFileFromBase64Data(destinationFile, base64String);
                        return;
                    }
                }
            }
            else
            {
                DownloadThumbnail(thumbnailUrl, destinationFile, fileFolder);
            }
        }

        /// <summary>
        /// Starts an asynchronous download of thumbnailUrl to destinationFile and returns without
        /// waiting for it. An error reported to the completed handler is logged at Info level with
        /// its message, or with a fallback text naming the file when the message is empty.
        /// Exceptions raised while starting the download are swallowed.
        /// </summary>
        static void DownloadThumbnail(Uri thumbnailUrl, string destinationFile, string fileFolder)
        {
            WebClient client = new WebClient();
            try
            {
                client.DownloadFileCompleted += (sender, args) =>
                {
                    var error = args.Error;
                    if (error != null)
                    {
                        string m = error.Message;
                        if (string.IsNullOrEmpty(m))
                            m = "No thumbnail Product available" + destinationFile;

                        ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        log.Info(m);
                    }
                };

                client.DownloadFileAsync(thumbnailUrl, destinationFile);
            }
            catch
            {
                return;
            }
            finally
            {
                client.Dispose();
            }
        }

        /// <summary>
        /// Decodes the data and writes it to a sibling file with .txt appended. It then copies that
        /// file over destinationFile and deletes it, so destinationFile is replaced only after
        /// every byte has been written. Invalid base64 throws FormatException before any file is
        /// touched. On a write or copy failure the temporary file is removed on a best-effort basis
        /// and the original exception is rethrown.
        /// </summary>
        static void SaveFileFromBase64Data(string destinationFile, string base64FileData)
        {
            var imgFile = Convert.FromBase64String(base64FileData);
            var txtPath = destinationFile + ".txt";
            try
            {
                File.WriteAllBytes(txtPath, imgFile);
                File.Copy(txtPath, destinationFile, true);
                File.Delete(txtPath);
            }
            catch (Exception)
            {
                try
                {
                    File.Delete(txtPath);
                }
                catch (Exception)
                {
                }
                throw;
            }
        }

        /// <summary>
        /// Downloads a product's family file into localFolder\ProductSystem\Filename.rfa. This
        /// happens when no local product shares its ProductSystem, when the server product
        /// IsNewerThan the local one, or when the file is missing or empty. A failed download is
        /// logged and added to failedFiles as text rather than thrown, so a caller can go on with
        /// further products and report all failures together.
        /// </summary>
        static void DownloadFile(ProductNew product, WinExplorerView thumbnailView, string localFolder, ref List<string> failedFiles)
        {
            try
            {
                // Paths below are built by plain concatenation, so the folder needs a trailing
                // backslash; for example C:\Lib becomes C:\Lib\ and the target becomes
                // C:\Lib\<ProductSystem>\<Filename>.rfa.
                if (!localFolder.EndsWith(@"\"))
                    localFolder += @"\";

                WebClient client = new WebClient();
                try
                {
                    // A null proxy makes the client connect directly rather than through the
                    // system proxy settings, and the two no-cache headers ask the server and any
                    // caches in between for a fresh copy.
                    client.Proxy = null;

                    client.Headers.Add("Cache-Control", "no-cache");
                    client.Headers.Add("Pragma", "no-cache");

                    string remoteFileName = string.Format("{0}{1}", product.Config.Urls.File, product.Files.File);
                    string remoteconvertFileName = string.Format("{0}{1}", product.Config.Urls.File, product.Files.File);
                    // This URL differs from remoteFileName only where the path contains /setting/,
                    // which becomes /Products/.
                    remoteconvertFileName = remoteconvertFileName.Replace(@"/setting/", @"/Products/");

                    string localFileName = string.Format(@"{0}{2}\{1}.rfa", localFolder, product.Files.Filename, product.ProductSystem);
                    // This is built exactly like localFileName, so both downloads below target the
                    // same file, and a successful second download replaces what the first wrote.
                    string localconvertFileName = string.Format(@"{0}{2}\{1}.rfa", localFolder, product.Files.Filename, product.ProductSystem);

                    // localProducts is the list LoadOffLine assigns; the first entry with the same
                    // ProductSystem is the local counterpart, or null when there is none.
                    ProductNew localProduct = localProducts.Where(e => e.ProductSystem == product.ProductSystem).FirstOrDefault();

                    if (!Directory.Exists(Path.GetDirectoryName(localFileName)))
                        Directory.CreateDirectory(Path.GetDirectoryName(localFileName));

                    // A zero-length file counts like a missing one and is downloaded again.
                    bool isEmptyFile = false;
                    FileInfo localFileInfo = new FileInfo(localFileName);
                    if (localFileInfo.Exists && localFileInfo.Length == 0L)
                        isEmptyFile = true;

                    if (localProduct == null || product.IsNewerThan(localProduct) || !File.Exists(localFileName) || isEmptyFile)
                    {
                        Stopwatch DownwatchFile = new Stopwatch();
                        DownwatchFile.Start();
                        try
                        {
                            client.DownloadFile(remoteFileName, localFileName);
                        }
                        catch (Exception ex)
                        {
                            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                            log.Error(ex.Message ?? string.Empty);
                            failedFiles.Add(string.Format("Download failed: {0} ({1})", ex.Message, remoteFileName));
                        }
                        DownwatchFile.Stop();

                        if (!Directory.Exists(Path.GetDirectoryName(localconvertFileName)))
                            Directory.CreateDirectory(Path.GetDirectoryName(localconvertFileName));

                        Stopwatch DownwatchConvertFile = new Stopwatch();
                        DownwatchConvertFile.Start();
                        try
                        {
                            // The second download runs only while IsFileLocked reports the target
                            // as not locked; otherwise it is skipped without an entry in
                            // failedFiles.
                            if (!IsFileLocked(new FileInfo(localconvertFileName)))
                                client.DownloadFile(remoteconvertFileName, localconvertFileName);
                        }
                        catch (Exception ex)
                        {
                            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                            log.Error(ex.Message ?? string.Empty);
                            failedFiles.Add(string.Format("Download failed: {0} ({1})", ex.Message, remoteconvertFileName));
                        }
                        DownwatchConvertFile.Stop();
                    }
                }
                finally
                {
                    if (client != null) client.Dispose();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches product.Files.Rfa from the Rfa base URL and stores it in two places. The first
        /// copy goes directly into fileFolder under the name from the Content-Disposition header.
        /// The second copy goes to fileFolder plus the URL path mirrored as folders, only when that
        /// file does not exist yet, and it comes from a second request. Errors propagate to the
        /// caller, and the client is disposed in every case.
        /// </summary>
        static void DownloadRfaFile(ProductNew product, string fileFolder)
        {
            WebClient client = new WebClient();
            try
            {
                if (!fileFolder.EndsWith(@"\"))
                    fileFolder += @"\";

                string remoteRfaFileName = string.Format("{0}{1}", product.Config.Urls.Rfa, product.Files.Rfa);
                if (PelteDex.RenraBex.Settings.UseImperial)
                    remoteRfaFileName = string.Format("{0}{1}", product.Config.Urls.Rfa, product.Files.Rfa);

                Uri remoteUri = new Uri(remoteRfaFileName);

                // The URL path becomes a relative Windows path; for example a LocalPath of
                // /files/a.rfa turns into \files\a.rfa and, with fileFolder C:\Lib\, into
                // C:\Lib\\files\a.rfa.
                string localRfaFileName = remoteUri.LocalPath;
                localRfaFileName = localRfaFileName.Replace('/', '\\');
                localRfaFileName = string.Format(@"{0}{1}", fileFolder, localRfaFileName);

                Byte[] fileBytes = client.DownloadData(remoteRfaFileName);

                string fileName = string.Empty;
                // Takes everything after filename= and removes all double quotes, so attachment;
                // filename="Door.rfa" gives Door.rfa. Without filename=, IndexOf returns -1, and
                // the substring starts at index 8, the header's ninth character.
                if (!string.IsNullOrEmpty(client.ResponseHeaders["Content-Disposition"]))
                    fileName = client.ResponseHeaders["Content-Disposition"].Substring(client.ResponseHeaders["Content-Disposition"].IndexOf("filename=") + 9).Replace(@"""", string.Empty);
                // Reducing the header value to a bare name keeps the written file directly inside
                // fileFolder.
                fileName = GetPlainFileName(fileName);

                if (!string.IsNullOrEmpty(fileName))
                    File.WriteAllBytes(Path.Combine(fileFolder, fileName), fileBytes);

                string filePathString = Path.GetDirectoryName(localRfaFileName);
                if (!Directory.Exists(filePathString))
                    Directory.CreateDirectory(filePathString);
                if (!File.Exists(localRfaFileName))
                    client.DownloadFile(remoteRfaFileName, localRfaFileName);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (client != null) client.Dispose();
            }
        }

        /// <summary>
        /// Reduces a name taken from a response header to its last path segment, treating forward
        /// slashes as backslashes, and trims it; for example ../../x/Door.rfa gives Door.rfa. Null
        /// or empty input, and a bare . or .., return an empty string, which callers take as no
        /// file to write.
        /// </summary>
        private static string GetPlainFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return string.Empty;
            string name = Path.GetFileName(fileName.Replace('/', '\\')).Trim();
            if (name == "." || name == "..")
                return string.Empty;
            return name;
        }

        /// <summary>
        /// Returns the expected path fileFolder\ProductSystem\Filename.rfa, first calling
        /// DownloadFile when that file is missing. DownloadFile writes under the LocalFolder
        /// setting, so the check only sees the new file when fileFolder is that folder. Download
        /// failures go to failedFiles, not into the result. An empty string comes back only when an
        /// exception escapes.
        /// </summary>
        private static string CheckForLocalRfaFile(ProductNew product, WinExplorerView thumbnailView, string fileFolder, ref List<string> failedFiles)
        {
            string rfaFile = string.Empty;
            try
            {
                if (!fileFolder.EndsWith(@"\"))
                    fileFolder += @"\";

                string localFileName = string.Format(@"{0}{2}\{1}.rfa", fileFolder, product.Files.Filename, product.ProductSystem);
                if (!File.Exists(localFileName))
                {
                    DownloadFile(product, thumbnailView, PelteDex.RenraBex.Settings.LocalFolder, ref failedFiles);
                }
                rfaFile = localFileName;
            }
            catch { rfaFile = string.Empty; }
            return rfaFile;
        }

        /// <summary>
        /// Follows the same two-step fetch as DownloadRfaFile, but for product.Files.Txt from the
        /// Rfa base URL. One copy is named from Content-Disposition and placed directly in
        /// fileFolder. The other has a mirrored path forced to end in .txt and is downloaded only
        /// when it is absent.
        /// </summary>
        static void DownloadEstimo(ProductNew product, string fileFolder)
        {
            WebClient client = new WebClient();
            try
            {
                string remoteEstimatedFileName = string.Format("{0}{1}", product.Config.Urls.Rfa, product.Files.Txt);
                if (PelteDex.RenraBex.Settings.UseImperial)
                    remoteEstimatedFileName = string.Format("{0}{1}", product.Config.Urls.Rfa, product.Files.Txt);

                Uri remoteUri = new Uri(remoteEstimatedFileName);

                string localEstimatedFileName = remoteUri.LocalPath;
                localEstimatedFileName = localEstimatedFileName.Replace('/', '\\');
                // LocalPath begins with a slash, so after the Replace a separator sits between
                // fileFolder and the mirrored path even when fileFolder has no trailing backslash.
                localEstimatedFileName = string.Format(@"{0}{1}", fileFolder, localEstimatedFileName);
                // The check ignores case: a path ending in .TXT is kept, while one ending in .csv
                // becomes .csv.txt.
                if (!localEstimatedFileName.ToLower().EndsWith(@".txt"))
                    localEstimatedFileName += @".txt";

                Byte[] fileBytes = client.DownloadData(remoteEstimatedFileName);

                string fileName = string.Empty;
                if (!string.IsNullOrEmpty(client.ResponseHeaders["Content-Disposition"]))
                    fileName = client.ResponseHeaders["Content-Disposition"].Substring(client.ResponseHeaders["Content-Disposition"].IndexOf("filename=") + 9).Replace(@"""", string.Empty);
                fileName = GetPlainFileName(fileName);

                if (!string.IsNullOrEmpty(fileName))
                    File.WriteAllBytes(Path.Combine(fileFolder, fileName), fileBytes);

                string filePathString = Path.GetDirectoryName(localEstimatedFileName);
                if (!Directory.Exists(filePathString))
                    Directory.CreateDirectory(filePathString);
                if (!File.Exists(localEstimatedFileName))
                    client.DownloadFile(remoteEstimatedFileName, localEstimatedFileName);
            }
            catch
            {
               throw; 
            }
            finally
            {
                if(client!=null)client.Dispose();
            }
        }

        /// <summary>
        /// Points the grid at localProducts when bnh is checked and at _Products otherwise,
        /// disables bng and bok while in the offline state, and updates the title. It then reloads
        /// the local data through LoadOffLine, ignoring any error, so the UpdateAvailable flags are
        /// recomputed after each switch.
        /// </summary>
        private void barCheckItem1_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            bku = bnh.Checked;

            if (bku)
            {
                blv.DataSource = localProducts;

                blv.ForceInitialize();

                bng.Enabled = !bku;
                bok.Enabled = !bku;

                this.Text = string.Format(@"{0} — Off Line", "Product Browser");
            }
            else
            {
                blv.DataSource = _Products;

                blv.ForceInitialize();

                bng.Enabled = !bku;
                bok.Enabled = !bku;

                this.Text = string.Format(@"{0} — On Server", "Product Browser");
            }

            try
            {
                string localFolder = PelteDex.RenraBex.Settings.LocalFolder;// Getting local folder where it saved setting from installer
                LoadOffLine(localFolder);
            }
            catch { }
            daf();
            dag();
        }

        /// <summary>
        /// Loads the config and products JSON files named in the application settings from
        /// localFolder, and points each local product's ImageToShow at
        /// localFolder\Thumbnails\&lt;Image&gt;. When a local and a server product share a
        /// ProductSystem, both get UpdateAvailable if the server one IsNewerThan the local one or
        /// the local .rfa is missing. If the config fails to load, localProducts keeps its previous
        /// value, and the rebinding and ListChanged subscription still run.
        /// </summary>
        private void LoadOffLine(string localFolder)
        {
            if (!localFolder.EndsWith(@"\"))
                localFolder += @"\";
            TelnoBex.Classes.Config config = null;
            if (TelnoBex.API.LoadConfigJSON(out config, string.Format(@"{0}{1}", localFolder, PelteDex.Properties.Settings.Default.ConfigFile)))
            {
                OfflineConfig = config;

                localProducts = TelnoBex.API.LoadJson(OfflineConfig, string.Format(@"{0}{1}", localFolder, PelteDex.Properties.Settings.Default.ProductsFile), localFolder, OfflineConfig.Urls.Rfa);

                foreach (ProductNew productItem in localProducts)
                {
                    productItem.Config = OfflineConfig;
                    string localFileName = string.Format(@"{0}{2}\{1}.rfa", localFolder, productItem.Files.Filename, productItem.ProductSystem);

                    string remoteImageUrl = string.Format(@"{0}{1}", OfflineConfig.Urls.Images, productItem.Image);
                    Uri remoteImageUri = new Uri(remoteImageUrl);

                    var remote = "Thumbnails";
                    remote = remote.Replace('/', '\\');
                    remote = localFolder + remote + @"\" + productItem.Image;
                    // Collapses doubled backslashes; for example localFolder C:\Lib\ with Image
                    // \a.png gives C:\Lib\Thumbnails\\a.png, which becomes
                    // C:\Lib\Thumbnails\a.png.
                    remote = remote.Replace(@"\\", @"\");
                    productItem.ImageToShow = remote;

                    ProductNew onlineProduct = _Products.Where(e=>e.ProductSystem == productItem.ProductSystem).FirstOrDefault();
                    if (onlineProduct != null)
                    {
                        if (onlineProduct.IsNewerThan(productItem) || !File.Exists(localFileName))
                        {
                            onlineProduct.UpdateAvailable = true;
                            productItem.UpdateAvailable = true;
                        }
                    }
                }

                // This second pass from the server side repeats the pair check. It also flags
                // server products with no local counterpart, which the first loop over local
                // products cannot reach.
                foreach (ProductNew onlineProduct in _Products)
                {
                    // From here on, downloads for server products build their URLs from the local
                    // config's Urls.
                    onlineProduct.Config = OfflineConfig;
                    string localFileName = string.Format(@"{0}{2}\{1}.rfa", localFolder, onlineProduct.Files.Filename, onlineProduct.ProductSystem);

                    ProductNew localMergingProduct = localProducts.Where(e => e.ProductSystem == onlineProduct.ProductSystem).FirstOrDefault();
                    if (localMergingProduct != null)
                    {
                        if (onlineProduct.IsNewerThan(localMergingProduct) || !File.Exists(localFileName))
                        {
                            onlineProduct.UpdateAvailable = true;
                            localMergingProduct.UpdateAvailable = true;
                        }
                    }
                    else
                    {
                        onlineProduct.UpdateAvailable = true;
                    }
                }
            }
            if (bku)
            {
                blv.DataSource = localProducts;
                blv.ForceInitialize();
            }

            localProducts.ListChanged += czk;

            daf();
            dag();
        }

        private void DisableServerButtons()
        {
            boh.Enabled = false;
            boc.Enabled = false;
            bok.Enabled = false;
        }

        /// <summary>
        /// Accepts only absolute http or https URLs, so the callers below never pass a local path,
        /// file URL or other scheme to Process.Start; for example C:\a.txt or mailto:x returns
        /// false.
        /// </summary>
        private static bool IsWebAddress(string address)
        {
            Uri uri;
            return Uri.TryCreate(address, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        private void ProductLink_Click(object sender, EventArgs e)
        {
            if (IsWebAddress(blk))
                Process.Start(blk);
        }

        /// <summary>
        /// Sends a HEAD request and returns true only for a 200 response. Redirects the request
        /// follows are judged by their final response. Any exception gives false, including the
        /// WebException raised for 4xx and 5xx statuses.
        /// </summary>
        private bool IsUrlReachable(string url)
        {
            try
            {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Method = "HEAD";
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                response.Close();

                return (response.StatusCode == HttpStatusCode.OK);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks for LocalFolder\setting\ProductSystem\Filename.txt and calls DownloadFile once if
        /// it is missing. It then returns the cell of the first data row in that CSV's link column:
        /// the column named exactly Url, or else the first whose name contains url in any case. A
        /// missing file, an empty table, a missing column or any error gives an empty string.
        /// </summary>
        private string GetEstimationLink(ProductNew product)
        {
            string link = string.Empty;
            string estimationFile = PelteDex.RenraBex.Settings.LocalFolder + @"\setting\" + product.ProductSystem + @"\" + product.Files.Filename + @".txt";

            FileInfo estimationFileInfo = new FileInfo(estimationFile);
            if (!estimationFileInfo.Exists)
            {
                List<string> failedFiles = new List<string>();
                DownloadFile(product, blw, PelteDex.RenraBex.Settings.LocalFolder, ref failedFiles);
                estimationFileInfo = new FileInfo(estimationFile);
            }
            if (!estimationFileInfo.Exists)
                return link;

            DataTable estimationTable = ConvertCSVtoDataTable(estimationFileInfo.FullName);
            if (estimationTable.Rows.Count == 0)
                return link;

            try
            {
                DataColumn linkColumn = estimationTable.Columns.Cast<DataColumn>()
                    .Where(column => column.ColumnName == "Url")
                    .FirstOrDefault();
                if (linkColumn == null)
                {
                    linkColumn = estimationTable.Columns.Cast<DataColumn>()
                        .Where(column => column.ColumnName.ToLower().Contains("url"))
                        .FirstOrDefault();
                    if (linkColumn == null)
                        return string.Empty;
                }
                return estimationTable.Rows[0][linkColumn].ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Parses a comma-separated file whose first line names the columns. Header names are split
        /// on every comma, while data lines are split only on commas outside double quotes, and the
        /// quotes stay in the values. Any error stops parsing and returns the rows read so far.
        /// That includes a missing or empty file, a duplicate header name, or a data line with
        /// fewer cells than headers.
        /// </summary>
        public static DataTable ConvertCSVtoDataTable(string strFilePath)
        {
            DataTable table = new DataTable();
            try
            {
                using (StreamReader reader = new StreamReader(strFilePath))
                {
                    string[] headers = reader.ReadLine().Split(new char[] { ',' });
                    foreach (string header in headers)
                        table.Columns.Add(header);

                    while (!reader.EndOfStream)
                    {
                        // The lookahead accepts a comma only when an even number of quotes follows
                        // it up to the line end, meaning it lies outside quotes; for example
                        // a,"b,c",d splits into a, "b,c" and d.
                        string[] cells = Regex.Split(reader.ReadLine(), ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
                        DataRow row = table.NewRow();
                        // Cells beyond the header count are dropped; too few cells throw inside
                        // the loop, before the row is added.
                        for (int index = 0; index < headers.Length; index++)
                            row[index] = cells[index];
                        table.Rows.Add(row);
                    }
                }
            }
            catch (Exception)
            {
            }
            return table;
        }

        /// <summary>
        /// A right click on an item's image stores the product's page, downloads and API links in
        /// blk, bll and blm and shows the bnk popup at the cursor. For products whose Name contains
        /// Estimation, an unreachable page link is replaced with the Url from the estimation CSV.
        /// Separately, a right click on a check box toggles its value and the row selection
        /// together and marks the mouse event handled.
        /// </summary>
        private void thumbnailView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                WinExplorerViewHitInfo hitInfo = blw.CalcHitInfo(e.Location);
                if (hitInfo.InItem)
                {
                    if (hitInfo.ItemInfo.ImageBounds.Contains(hitInfo.HitPoint))
                    {
                        ProductNew product = hitInfo.ItemInfo.Row.RowKey as ProductNew;

                        blk = string.Format(@"https://products.example/product/{0}", product.ProductPageId);
                        bll = string.Format(@"https://products.example/product/{0}/downloads", product.ProductPageId);
                        blm = string.Format(@"https://products.example/api/products/{0}", product.Id);

                        if (product.Name.Contains("Estimation"))
                        {
                            // IsUrlReachable sends a blocking HEAD request from this mouse handler
                            // before the popup opens.
                            if (!IsUrlReachable(blk) && !string.IsNullOrEmpty(blk))
                                blk = GetEstimationLink(product);
                        }
                        bnk.ShowPopup(blv.PointToScreen(e.Location));
                    }
                }

                WinExplorerView view = sender as WinExplorerView;
                WinExplorerViewHitInfo viewHitInfo = view.CalcHitInfo(e.Location);
                if (viewHitInfo.HitTest == WinExplorerViewHitTest.CheckBox)
                {
                    // isChecked holds the value before the click; the cell and the row selection
                    // are both set to its opposite, which keeps check boxes and selected rows in
                    // step.
                    bool isChecked = Convert.ToBoolean(view.GetRowCellValue(viewHitInfo.RowHandle, view.ColumnSet.CheckBoxColumn));
                    view.SetRowCellValue(viewHitInfo.RowHandle, view.ColumnSet.CheckBoxColumn, !isChecked);
                    if (isChecked)
                        view.UnselectRow(viewHitInfo.RowHandle);
                    else
                        view.SelectRow(viewHitInfo.RowHandle);
                    DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        private void barButtonItemOpenProductPage_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (IsWebAddress(blk))
                Process.Start(blk);
        }

        private void barButtonItemOpenProductDownloads_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (IsWebAddress(bll))
                Process.Start(bll);
        }

        private void xtraExporerView_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reacts only to the ellipsis button. It makes sure the LocalFolder setting exists,
        /// creating the folder when needed, then runs dee on a new thread and waits for it. If
        /// creation fails, two messages appear in turn: the creation failure and then the
        /// not-available notice.
        /// </summary>
        private void LocalFolderEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                DirectoryInfo localDirectory = null;
                if (!Directory.Exists(PelteDex.RenraBex.Settings.LocalFolder))
                {
                    try
                    {
                        localDirectory = Directory.CreateDirectory(PelteDex.RenraBex.Settings.LocalFolder);
                    }
                    catch
                    {
                        XtraMessageBox.Show(string.Format("Unable to create the folder {0}", PelteDex.RenraBex.Settings.LocalFolder));
                    }
                }
                else
                {
                    localDirectory = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalFolder);
                }

                if (localDirectory != null)
                {
                    Thread folderThread = new Thread(new ThreadStart(dee));
                    // Apartment state must be set before Start, since it cannot be changed on a
                    // running thread; Join keeps the UI thread waiting until dee returns.
                    folderThread.SetApartmentState(ApartmentState.STA);
                    folderThread.Start();
                    folderThread.Join();
                    return;
                }
                XtraMessageBox.Show(string.Format("The folder {0} is not available", PelteDex.RenraBex.Settings.LocalFolder));
            }
        }

        /// <summary>
        /// Settings are saved whenever the form closes, before the view's asynchronously loaded
        /// image cache is cleared and blq is set.
        /// </summary>
        private void xtraExporerView_FormClosing(object sender, FormClosingEventArgs e)
        {
            PelteDex.RenraBex.Settings.Save();
            blw.ClearAsyncImageLoadCache();
            blq = true;
        }

        private void xtraExporerView_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Counts a Revit element as hidden in the view when the element itself is hidden, or when
        /// its category or any ancestor category is not visible there. The loop walks
        /// Category.Parent upward and stops at the first invisible category.
        /// </summary>
        private static bool IsElementHidden(Element element, Autodesk.Revit.DB.View view)
        {
            bool isHidden = element.IsHidden(view);
            if (!isHidden)
            {
                for (Category category = element.Category; category != null && !isHidden; category = category.Parent)
                {
                    isHidden = !category.get_Visible(view);
                }
            }
            return isHidden;
        }

        /// <summary>
        /// Writes the message of an exception that reached the application domain without a handler
        /// to the console, then logs it at Error level.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = (Exception)e.ExceptionObject;
            Console.WriteLine("Unhandled exception: " + exception.Message);
            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Error(exception.Message ?? string.Empty);
        }

        /// <summary>
        /// Cancels the document closing when Revit allows it. In either case it unsubscribes
        /// Application_Idling and closes this form, so no idling callback reaches a closed form.
        /// </summary>
        private void Application_DocumentClosing(object sender, Autodesk.Revit.DB.Events.DocumentClosingEventArgs e)
        {
            if (e.Cancellable)
                e.Cancel();
            CommandData.Application.Idling -= Application_Idling;
            base.Close();
        }
    }
}

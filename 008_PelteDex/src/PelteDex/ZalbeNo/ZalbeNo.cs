/*
 * Lists products in a Revit ribbon window, downloads their family files into a local data folder
 * and keeps the static localProducts list in step with what was fetched. The constructor reads
 * settings, styles the window, captures the active Revit document and fills the pattern lookup
 * with that document's fill patterns. The update button collects the selected rows, asks for
 * confirmation above five, and hands them to the download-and-update routines.
 * UpdateProductsWithProgress walks the products, calls DownloadProductFiles for each, reports
 * progress through a wait form and swaps localProducts entries after a clean download. When
 * UseClassicApi is false the file helpers look files up through ProductCatalog instead of
 * downloading; otherwise each builds a download URL and two local paths per product and rejects
 * paths that IsInsideFolder places outside the data folder.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using TelnoBex;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using Autodesk.Revit.DB.Plumbing;
using System.Diagnostics;
using System.Text;
using TelnoBex.Classes;
using System.ComponentModel;
using Microsoft.ApplicationInsights.DataContracts;
using Autodesk.Revit.DB.Electrical;
using System.Security.Cryptography;
using System.Reflection.Emit;
using Autodesk.Revit.DB.Visual;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Columns;
using System.Reflection;
using log4net;
using ListBox = System.Windows.Forms.ListBox;
using Brushes = System.Windows.Media.Brushes;
using Settings = PelteDex.RenraBex.Settings;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        /// <summary>
        /// Filled through the ref argument in LoadProducts; PrepareProductFileInfo and
        /// ResolveProductFile read its file base URL on the classic path, and
        /// UpdateProductsWithProgress may save it, so it must be loaded before those run.
        /// </summary>
        public static Config OnlineConfig;
        /// <summary>
        /// Set to Method.Load by HandleUpdateClick just before the background download-and-update
        /// routine is started.
        /// </summary>
        public static Method method;
        Autodesk.Revit.DB.Document revitDocument;
        Autodesk.Revit.UI.UIDocument activeUiDocument;
        /// <summary>
        /// Replaced as a whole by LoadProducts or LoadProductsFromCache rather than edited item by
        /// item.
        /// </summary>
        public BindingList<ProductNew> _Products;
        public bool ApplicationIdleEnabled;
        public bool IdleEventRunning;
        public BindingList<ProductNew> _items;
        private ExternalCommandData commandData;
        private System.ComponentModel.IContainer components;
        private RibbonControl ribbonControl;
        private RibbonPage ribbonPage;
        private RibbonPageGroup ribbonPageGroup;
        private RibbonStatusBar ribbonStatusBar;
        private LayoutControl layoutControl;
        private GridControl dataGrid;
        private GridView gridView;
        private LayoutControlGroup layoutControlGroup;
        private LayoutControlItem layoutControlItem;
        private LookUpEdit patternLookUp;
        private LayoutControlItem patternLookUpItem;
        private BarButtonItem refreshButton;
        private SplashScreenManager splashScreenManager;
        private RepositoryItemLookUpEdit repositoryPatternLookUp;
        private RepositoryItemTextEdit repositoryTextEdit;
        private RepositoryItemComboBox repositoryComboBox;
        private RepositoryItemCheckEdit repositoryCheckEdit;
        private RepositoryItemCheckEdit flagCheckEditor;
        private BarButtonItem closeButton;
        private BarButtonItem updateButton;
        private BarButtonItem settingsButton;
        private BarButtonItem helpButton;
        private LabelControl statusLabel;
        private LayoutControl layoutControlTwo;
        private LayoutControlGroup layoutControlGroupTwo;
        private LayoutControlItem layoutControlItemTwo;
        private EmptySpaceItem emptySpaceItem;
        private LayoutControlGroup layoutControlGroupThree;
        private LayoutControlItem layoutControlItemThree;
        private BarButtonItem exportButton;
        private RibbonPageGroup ribbonPageGroupTwo;
        private BarAndDockingController barAndDockingController;
        private BarButtonItem selectAllButton;
        private BarButtonItem clearSelectionButton;
        private BarButtonItem downloadButton;
        private RibbonPageGroup ribbonPageGroupThree;
        private XtraSaveFileDialog saveFileDialog;
        private RepositoryItemCheckEdit repositoryCheckEditThird;
        private BarButtonItem reloadButton;
        private BarButtonItem logButton;
        private TreeList treeList;
        private LayoutControlItem treeListItem;
        private RepositoryItemLookUpEdit repositoryLookUpSecond;
        private RepositoryItemButtonEdit repositoryButtonEdit;
        private BarButtonItem browseButton;
        /// <summary>
        /// Emptied at the end of each update click so messages from one run do not carry into the
        /// next.
        /// </summary>
        List<string> updateMessages = new List<string>();
        Locker locker = new Locker();
        /// <summary>
        /// The logger is named after this form's type, found by reflection on the declaring type of
        /// the current method.
        /// </summary>
        public ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public List<MySelectionItem> symbolList = new List<MySelectionItem>();
        Dictionary<string, ReplacementsAndSymbolNamesResult> replacementCache = new Dictionary<string, ReplacementsAndSymbolNamesResult>();
        BindingList<ProductNew> pendingProducts = new BindingList<ProductNew>();

        /// <summary>
        /// Needs a Revit session with an active UI document, because both the document and the UI
        /// document are taken from ActiveUIDocument below.
        /// </summary>
        public ZalbeNo(ExternalCommandData _CommandData)
        {
            InitializeComponent();

            // The static flag is overwritten here: it stays true only when the setting asks for
            // Redis and the connection check also succeeds. Every instance and the later product
            // loads then read that combined result.
            useRedisCache = Settings.UseRedisCache;
            if (useRedisCache)
            {
                useRedisCache = API.IsRedisConnected();
            }

            FontApplier.ApplyFont(this, ResourceStrings.GetString(271246743));

            // Turning off the default look and feel lets the skin set on the next line apply to
            // this controller instead of the application-wide skin.
            barAndDockingController.LookAndFeel.UseDefaultLookAndFeel = false;
            barAndDockingController.LookAndFeel.SetSkinStyle(ResourceStrings.GetString(271240115), ResourceStrings.GetString(271240103));
            barAndDockingController.LookAndFeel.UpdateStyleSettings();

            Settings.Load();

            commandData = _CommandData;
            // Kept so the form can read elements from the document without going back through the
            // command data each time.
            revitDocument = _CommandData.Application.ActiveUIDocument.Document;
            activeUiDocument = _CommandData.Application.ActiveUIDocument;

            var fillPatterns = revitDocument.GetElements<FillPatternElement>();

            // Each FillPatternElement becomes a Patterns item holding its name and FillPattern.
            // Wrapping the list in a BindingList lets the lookup editor bind to it as its data
            // source.
            this.patternLookUp.Properties.DataSource = new BindingList<Patterns>(fillPatterns.Select(p => new Patterns { Name = p.Name, FillPattern = p.GetFillPattern() }).ToList());
        }

        public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
        /// <summary>
        /// Evaluated once when the type is first used; the constructor later overwrites it with the
        /// setting combined with the live connection check.
        /// </summary>
        private static bool useRedisCache = Settings.UseRedisCache;

        private void HandleCloseClick(object sender, ItemClickEventArgs e)
        {

            this.Close();

        }

        /// <summary>
        /// Commits any cell still being edited, gathers the checked products, then runs the
        /// download and the update.
        /// </summary>
        private void HandleUpdateClick(object sender, ItemClickEventArgs e)
        {
            // These three calls push a pending cell edit into the bound row. Without them, a check
            // box the user just clicked might not be seen by SelectedItems.
            gridView.PostEditor();
            gridView.CloseEditor();
            gridView.UpdateCurrentRow();

            var items = SelectedItems(this);

            // Six or more selected products raise the Yes/No prompt, and any answer other than Yes
            // stops here; five or fewer go straight on.
            if (items.Count > 5)
            {
                var result = XtraMessageBox.Show(@"You have selected multiple products. You may download and update with ""Download"" or ""Download and Update""
Continue with ""Download"" and ""Download and Update"" for selected products?", "AxisFamilies", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            DownloadAndUpdateProcess(items);

            // The mode is set before the background routine starts so that the routine runs in
            // Load mode.
            method = Method.Load;

            BwProductDownloadAndUpdate();

            updateMessages.Clear();
        }

        #region Download and Update Functions ***

        /// <summary>
        /// Downloads the rfa and txt files of a product into the local folder
        /// </summary>
        /// <param name="product"></param>
        private static void DownloadProductFiles(Locker Locker, ProductNew product, string addinLocalFolder, ref List<string> downloadErrors)
        {
            // Every exception is rethrown unchanged. UpdateProductsWithProgress catches it, shows
            // the message and cancels the rest of the run.
            try
            {
                // With the catalog API the files are looked up in the standard folder and nothing
                // is downloaded; control returns at the end of this branch whatever the lookup
                // finds.
                if (PelteDex.RenraBex.Settings.UseClassicApi == false)
                {
                    var result = ProductCatalog.GetProductFiles(ProductCatalog.GetStandardFolder(), product);

                    List<FileInfo> listFiles = null;
                    if (result != null)
                    {
                        listFiles = result;
                    }


                    //Processing files now
                    if (listFiles != null)
                    {
                        if (listFiles.Count > 1)
                        {
                            var txtFile = listFiles.Where(f =>
                                f.Name.EndsWith(".pulsar.txt")
                            ).FirstOrDefault();

                            var rfaFile = listFiles.Where(f =>
                                f.Extension.ToLower().Equals(".pulsar")).FirstOrDefault();

                        }
                    }

                    return;
                }

                // The folder must end in a backslash because the path formats below join it
                // directly to the file name.
                if (!addinLocalFolder.EndsWith("\\"))
                {
                    addinLocalFolder += "\\";
                }

                var wc = new System.Net.WebClient();
                try
                {
                    wc.Headers.Add("X-User-Access-Key", @"YOUR_USER_ACCESS_KEY");
                    wc.Headers.Add("x-api-key", "YOUR_API_KEY");

                    // Both URLs start as base plus product file; the second then has "pulsar.txt"
                    // replaced by "pulsar", so a File of "a.pulsar.txt" gives ".../a.pulsar.txt"
                    // for the first download and ".../a.pulsar" for the second.
                    string fileUrl = string.Format("{0}{1}", product.Config.Urls.File, product.Files.File);
                    string fileUrlFakeMaybe = string.Format("{0}{1}", product.Config.Urls.File, product.Files.File);
                    fileUrlFakeMaybe = fileUrlFakeMaybe.Replace("pulsar.txt", "pulsar");

                    // With folder "C:\Data\", Filename "F1" and ProductSystem "S", this gives
                    // "C:\Data\F1\S.F1" and the next line gives "C:\Data\F1\S.F1.txt".
                    var rfaFilePath = string.Format("{0}{1}\\{2}.{1}", addinLocalFolder, product.Files.Filename, product.ProductSystem);
                    var txtFilePath = string.Format("{0}{1}\\{2}.{1}.txt", addinLocalFolder, product.Files.Filename, product.ProductSystem);

                    // A Filename that resolves outside the data folder, for example through "..",
                    // adds one error and returns before any directory is created or file written.
                    if (!IsInsideFolder(addinLocalFolder, rfaFilePath) || !IsInsideFolder(addinLocalFolder, txtFilePath))
                    {
                        downloadErrors.Add(string.Format("Invalid product file name: {0}", product.Files.Filename));
                        return;
                    }

                    var latestVersion = product.Files.Version;


                    //Check if downloaded product if is newer than the file we have
                    var local = localProducts.Where(x => x.Id == product.Id).FirstOrDefault();

                    // Cancellation is checked before any directory or file work starts for this
                    // product.
                    if (!Locker.IsCanceled)
                    {
                        if (!Directory.Exists(Path.GetDirectoryName(rfaFilePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(rfaFilePath));
                        }

                        // An rfa file that exists but has zero bytes is treated like a missing
                        // one, so it is downloaded again.
                        bool isEmptyFile = false;
                        var rfaFileInfo = new FileInfo(rfaFilePath);
                        if (rfaFileInfo.Exists && rfaFileInfo.Length == 0)
                        {
                            isEmptyFile = true;
                        }

                        // Downloads when any one holds: no local entry, the product is newer than
                        // the local entry, the rfa file is missing, or it is empty. Since && binds
                        // tighter than ||, a local entry that is not newer and a non-empty
                        // existing file skip both downloads.
                        if ((local == null || local != null && product.IsNewerThan(local) || !File.Exists(rfaFilePath)) | isEmptyFile)
                        {
                            Stopwatch rfaStopwatch = new Stopwatch();
                            Stopwatch txtStopwatch = new Stopwatch();


                            rfaStopwatch.Start();
                            try
                            {
                                // A failed download is logged and recorded in downloadErrors but
                                // does not end the method; the second download is still tried.
                                wc.DownloadFile(fileUrl, rfaFilePath);
                            }
                            catch (Exception ex)
                            {
                                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error($"{ex.Message ?? string.Empty}");
                                downloadErrors.Add(string.Format(@"{0}
{1}", ex.Message, fileUrl));
                            }
                            // Cancellation is checked between the two downloads, so a cancel
                            // leaves the first file written and the second not fetched.
                            if (Locker.IsCanceled) return;
                            rfaStopwatch.Stop();

                            if (!Directory.Exists(Path.GetDirectoryName(txtFilePath)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(txtFilePath));
                            }

                            txtStopwatch = new Stopwatch();
                            txtStopwatch.Start();

                            if (Locker.IsCanceled) return;

                            try
                            {
                                // The second file is fetched only when IsFileLocked does not
                                // report the existing file at that path as locked; a locked file
                                // is left as it is and no error is recorded.
                                if (!IsFileLocked(new FileInfo(txtFilePath)))
                                    wc.DownloadFile(fileUrlFakeMaybe, txtFilePath);
                            }
                            catch (Exception ex)
                            {
                                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error($"{ex.Message ?? string.Empty}");
                                downloadErrors.Add(string.Format(@"{0}
{1}", ex.Message, fileUrlFakeMaybe));
                            }
                            txtStopwatch.Stop();
                            if (Locker.IsCanceled) return;

                        }

                    }
                }
                finally
                {
                    // The finally block disposes the WebClient on every exit from the inner try,
                    // including the early returns.
                    if (wc != null) wc.Dispose();
                }

            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Reads host and token from the local machine registry, gets an API token and loads the
        /// product list into _Products, filling OnlineConfig through ref. dict is passed by ref to
        /// the fallback lookup.
        /// </summary>
        void LoadProducts(ref Dictionary<string, string> dict)
        {
            object regPath1 = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, @"host");
            object regPath2 = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, @"token");

            // Holds the full name of this form's type, or null when reflection gives no declaring
            // type.
            string storedOrganization = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName;
            _Products = ProductLoader.LoadProducts(
                    API.GetToken(
                        "https://token-service.example/temp/tokenizer",
                         "YOUR_API_KEY",
                          Properties.Settings.Default.apiTokenURL
                    ),
                regPath1,
                regPath2,
                useRedisCache,
                ref OnlineConfig,
                storedOrganization
            );

            // The fallback runs when no products came back or none has Files; for example, three
            // products all with Files null still trigger it.
            if (_Products.Count == 0 || _Products.Where(x => x.Files != null).FirstOrDefault() == null)
            {
                TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(TelnoBex.PIAAPI.PIAAPI.GetItems(ref dict), ref _Products);
            }

        }

        /// <summary>
        /// Returns the rfa and txt paths for a product. On the classic path the two flags choose
        /// which of the two files may be downloaded when an update is due.
        /// </summary>
        private static ProductFileInfo PrepareProductFileInfo(ProductNew product, string addinLocalFolder, ref List<string> downloadErrors, bool downloadFileIfNewer, bool downloadTxtIfNewer)
        {
            var productFileInfo = new ProductFileInfo();
            try
            {
                if (!addinLocalFolder.EndsWith("\\"))
                {
                    addinLocalFolder += "\\";
                }

                // With the catalog API both paths are filled only when the lookup returns at least
                // two files; with zero or one, RFA and TXT stay unset.
                if (PelteDex.RenraBex.Settings.UseClassicApi == false)
                {
                    var result = ProductCatalog.GetProductFiles(ProductCatalog.GetStandardFolder(), product);

                    List<FileInfo> listFiles = null;
                    if (result != null)
                    {
                        listFiles = result;
                    }


                    //Processing files now
                    if (listFiles != null)
                    {
                        if (listFiles.Count > 1)
                        {
                            var txtFile = listFiles.Where(f =>
                                f.Name.EndsWith(".pulsar.txt")
                            ).FirstOrDefault();

                            // FileInfo.Extension holds only the last dot part, so for files
                            // "a.pulsar.txt" and "a.pulsar" the txt match is the first and this
                            // match is the second.
                            var rfaFile = listFiles.Where(f =>
                                f.Extension.ToLower().Contains(".pulsar")).FirstOrDefault();

                            productFileInfo.TXT = txtFile?.FullName;
                            productFileInfo.RFA = rfaFile?.FullName;

                        }
                    }

                }
                else
                {
                    var wc = new System.Net.WebClient();
                    try
                    {
                        wc.Headers.Add("X-User-Access-Key", @"YOUR_USER_ACCESS_KEY");
                        wc.Headers.Add("x-api-key", "YOUR_API_KEY");

                        // The base URL comes from the static OnlineConfig here, so LoadProducts
                        // must have filled it first.
                        string fileUrl = string.Format("{0}{1}", OnlineConfig.Urls.File, product.Files.File);
                        string fileUrlFakeMaybe = string.Format("{0}{1}", OnlineConfig.Urls.File, product.Files.File);
                        fileUrlFakeMaybe = fileUrlFakeMaybe.Replace("pulsar.txt", "pulsar");

                        var rfaFilePath = string.Format("{0}{1}\\{2}.{1}", addinLocalFolder, product.Files.Filename, product.ProductSystem);
                        var txtFilePath = string.Format("{0}{1}\\{2}.{1}.txt", addinLocalFolder, product.Files.Filename, product.ProductSystem);

                        // On a rejected path the returned object still has RFA and TXT unset, and
                        // one error is recorded.
                        if (!IsInsideFolder(addinLocalFolder, rfaFilePath) || !IsInsideFolder(addinLocalFolder, txtFilePath))
                        {
                            downloadErrors.Add(string.Format("Invalid product file name: {0}", product.Files.Filename));
                            return productFileInfo;
                        }

                        // Both paths are set before any download, so the caller gets them even
                        // when nothing is fetched or a download fails.
                        productFileInfo.RFA = rfaFilePath;
                        productFileInfo.TXT = txtFilePath;
                        var latestVersion = product.Files.Version;


                        //Check if downloaded product if is newer than the file we have
                        var local = localProducts.Where(x => x.Id == product.Id).FirstOrDefault();

                        if (!Directory.Exists(Path.GetDirectoryName(rfaFilePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(rfaFilePath));
                        }

                        // Same test as in DownloadProductFiles but without the zero-length check:
                        // no local entry, a newer product, or a missing rfa file.
                        if (local == null || local != null && product.IsNewerThan(local) || !File.Exists(rfaFilePath))
                        {
                            // Callers can fetch just the rfa, just the txt, both or neither; with
                            // both flags false only the directories are created.
                            if (downloadFileIfNewer)
                            {
                                Stopwatch rfaStopwatch = new Stopwatch();
                                rfaStopwatch.Start();
                                try
                                {
                                    wc.DownloadFile(fileUrl, rfaFilePath);
                                }
                                catch (Exception ex)
                                {
                                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error($"{ex.Message ?? string.Empty}");
                                    downloadErrors.Add(string.Format(@"{0}
{1}", ex.Message, fileUrl));
                                }

                                rfaStopwatch.Stop();
                            }

                            if (!Directory.Exists(Path.GetDirectoryName(txtFilePath)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(txtFilePath));
                            }

                            if (downloadTxtIfNewer)
                            {
                                Stopwatch txtStopwatch = new Stopwatch();
                                txtStopwatch.Start();
                                try
                                {
                                    // As in DownloadProductFiles, a txt file reported as locked is
                                    // left as it is and adds no error.
                                    if (!IsFileLocked(new FileInfo(txtFilePath)))
                                        wc.DownloadFile(fileUrlFakeMaybe, txtFilePath);
                                }
                                catch (Exception ex)
                                {
                                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error($"{ex.Message ?? string.Empty}");
                                    downloadErrors.Add(string.Format(@"{0}
{1}", ex.Message, fileUrlFakeMaybe));
                                }
                                txtStopwatch.Stop();

                            }
                        }
                    }
                    finally
                    {
                        if (wc != null) wc.Dispose();
                    }
                }

            }
            catch
            {
                throw;
            }

            return productFileInfo;

        }

        /// <summary>
        /// Downloads and updates the given products one by one, showing the progress
        /// </summary>
        /// <param name="addinLocalFolder">Data folder</param>
        /// <param name="updatableProducts">updatable products</param>
        internal static void UpdateProductsWithProgress(
            ZalbeNo axisProductBrowser2
            , string addinLocalFolder
            , BindingList<ProductNew> updatableProducts
            , Locker Locker
            , SplashScreenManager waitForm1
            , BindingList<ProductNew> existingProducts
            , ref List<string> downloadErrors
            , bool includeJson)
        {
            // The wait form is opened only if it is not already visible, so a caller that opened
            // it earlier keeps the same form.
            if (!waitForm1.IsSplashFormVisible)
            {
                waitForm1.ShowWaitForm();
            }
            // Passing the Locker to the wait form lets that form set IsCanceled, which the loop
            // checks after each product.
            waitForm1.SendCommand(WaitForm1.WaitFormCommand.SendObject, Locker);
            // The progress maximum is the product count; with 4 products the bar runs from 0 to 4.
            waitForm1.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, updatableProducts.Count);


            int step = 0;
            waitForm1.SendCommand(WaitForm1.WaitFormCommand.SetProgress, step);
            waitForm1.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format(@"{0} of {1} products loaded", step, updatableProducts.Count));

            bool pause = false;

            foreach (var product in updatableProducts)
            {
                waitForm1.SendCommand(WaitForm1.WaitFormCommand.SetProgress, step);
                waitForm1.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format(@"{0}", product.Name));
                waitForm1.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format(@"{0} of {1} products loaded", step, updatableProducts.Count));
                try
                {
                    int errorCount = downloadErrors.Count;
                    DownloadProductFiles(Locker, product, addinLocalFolder, ref downloadErrors);
                    // The local entry is replaced only after a download that was not cancelled and
                    // added no error.
                    bool downloaded = !Locker.IsCanceled && downloadErrors.Count == errorCount;

                    // Both lookups match on Files.Filename and take the first hit: one in the
                    // products shown in the grid, one in the static local list.
                    var newProduct = existingProducts.Where(p => product.Files.Filename == p.Files.Filename).FirstOrDefault();
                    var toRemove = localProducts.Where(p => p.Files.Filename == product.Files.Filename).FirstOrDefault();

                    // If no existing product has this Filename, the old local entry is kept.
                    if (downloaded && toRemove != null && newProduct != null)
                    {
                        localProducts.Remove(toRemove);
                    }

                    // UpdateAvailable is cleared before Clone, so the entry added to localProducts
                    // is made from the product already marked current.
                    if (downloaded && newProduct != null)
                    {
                        newProduct.UpdateAvailable = false;
                        var newLocalProduct = newProduct.Clone();
                        localProducts.Add(newLocalProduct);
                    }

                }
                catch (Exception ex)
                {
                    // Any exception is logged and its message shown over the wait form owned by
                    // this window, through BeginInvoke when called from another thread. The run is
                    // then cancelled, so the loop stops after this product.
                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error($"{ex.Message ?? string.Empty}");
                    var parentSplash = Application.OpenForms.OfType<WaitForm1>().Where(p => p.Owner == axisProductBrowser2).FirstOrDefault();
                    if (parentSplash != null && parentSplash.InvokeRequired)
                    {
                        parentSplash.BeginInvoke(new Action(() => XtraMessageBox.Show(parentSplash, ex.Message)));
                    }
                    else
                    {
                        XtraMessageBox.Show(parentSplash, ex.Message);
                    }

                    Locker.IsCanceled = true;
                }

                // The step counts processed products, failed ones included; after the second of 4
                // products the text reads "2 of 4 products loaded".
                step++;
                waitForm1.SendCommand(WaitForm1.WaitFormCommand.SetProgress, step);
                waitForm1.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format(@"{0}", product.Name));
                waitForm1.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format(@"{0} of {1} products loaded", step, updatableProducts.Count));

                //Pause
                while (pause) { Thread.Sleep(1000); }

                // The cancel check follows the progress update, so the last processed product is
                // still shown before the loop ends.
                if (Locker.IsCanceled) break;

            }

            // The config is saved to the local folder joined with the configured file name, even
            // when the loop ended through cancellation.
            if (includeJson)
            {
                API.SaveConfigJson(OnlineConfig, string.Format("{0}{1}", Settings.LocalFolder, Properties.Settings.Default.ConfigFile));
            }

        }

        /// <summary>
        /// Returns the local rfa file of a product, downloading it if missing
        /// </summary>
        /// <param name="addinLocalFolder">Data folder</param>
        /// <param name="product">Product to download</param>
        internal static string ResolveProductFile(Locker Locker, ProductNew product, string addinLocalFolder, ref List<string> downloadErrors)
        {
            // On the classic path it returns string.Empty for a rejected path or any exception;
            // null comes back only from the catalog branch.
            try
            {
                // With the catalog API the rfa path is returned only when at least two files are
                // found; otherwise null.
                if (PelteDex.RenraBex.Settings.UseClassicApi == false)
                {
                    var result = ProductCatalog.GetProductFiles(ProductCatalog.GetStandardFolder(), product);

                    List<FileInfo> listFiles = null;
                    if (result != null)
                    {
                        listFiles = result;
                    }


                    //Processing files now
                    if (listFiles != null)
                    {
                        if (listFiles.Count > 1)
                        {
                            var txtFile = listFiles.Where(f =>
                                f.Name.EndsWith(".pulsar.txt")
                            ).FirstOrDefault();

                            var rfaFile = listFiles.Where(f =>
                                f.Extension.ToLower().Contains(".pulsar")).FirstOrDefault();

                            return rfaFile?.FullName;

                        }
                    }

                    return null;

                }



                if (!addinLocalFolder.EndsWith("\\"))
                {
                    addinLocalFolder += "\\";
                }
                string fileUrl = string.Format("{0}{1}", OnlineConfig.Urls.File, product.Files.File);
                string fileUrlFakeMaybe = string.Format("{0}{1}", OnlineConfig.Urls.File, product.Files.File);
                fileUrlFakeMaybe = fileUrlFakeMaybe.Replace("pulsar.txt", "pulsar");

                var rfaFilePath = string.Format("{0}{1}\\{2}.{1}", addinLocalFolder, product.Files.Filename, product.ProductSystem);
                var txtFilePath = string.Format("{0}{1}\\{2}.{1}.txt", addinLocalFolder, product.Files.Filename, product.ProductSystem);

                // A rejected path gives string.Empty here, while DownloadProductFiles would record
                // an error for the same product instead.
                if (!IsInsideFolder(addinLocalFolder, rfaFilePath) || !IsInsideFolder(addinLocalFolder, txtFilePath))
                {
                    return string.Empty;
                }

                // An existing file is returned at once, without a version check. A missing one is
                // downloaded and the path returned even if that download failed, with the failure
                // left in downloadErrors.
                if (!System.IO.File.Exists(rfaFilePath))
                {
                    DownloadProductFiles(Locker, product, addinLocalFolder, ref downloadErrors);
                }

                return rfaFilePath;
            }
            catch
            {
                // Exceptions, including those rethrown by DownloadProductFiles, end as an empty
                // string rather than reaching the caller.
                return string.Empty;
            }
        }

        /// <summary>
        /// Both paths are resolved with GetFullPath, so "C:\Data\..\Other\S.F1" becomes
        /// "C:\Other\S.F1" and fails the prefix test against "C:\Data\". The separator is added so
        /// that "C:\Data" does not also accept "C:\DataX\..."; case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string root = Path.GetFullPath(folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        /// <summary>
        /// Replaces _Products through the catalog's fallback loader, using the static useRedisCache
        /// flag; dict is passed through by ref.
        /// </summary>
        private void LoadProductsFromCache(ref Dictionary<string, string> dict)
        {
            _Products = ProductCatalog.LoadProductsWithFallback(useRedisCache, ref dict);
        }
    }
}

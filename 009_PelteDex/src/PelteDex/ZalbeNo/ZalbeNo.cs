/*
 * Downloads product family files, an .rfa plus a companion .txt, from a configured file URL into a
 * local folder tree, keeps a static list of local product records in step with what has been
 * fetched, and reports progress through a DevExpress wait form. The constructor sets up styling
 * and settings, captures the active Revit document and fills a look-up editor with that document's
 * fill patterns. RunProductUpdates walks a product list and calls DownloadProductFiles for each
 * product. It replaces a product's entry in localProducts only when that call added no error and
 * no cancellation was seen. ResolveProductFiles builds the same target paths and returns them, and
 * downloading each file is optional. Both path builders reject targets outside the save folder
 * through IsInsideFolder, and download failures are collected in a shared exceptions list instead
 * of being thrown.
 */
using Autodesk.Revit.DB;
using TelnoBex;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using Autodesk.Revit.UI;
using File = System.IO.File;
using PelteDex.CommonFunctions;
using RibbonControl = DevExpress.XtraBars.Ribbon.RibbonControl;
using RibbonForm = DevExpress.XtraBars.Ribbon.RibbonForm;
using RibbonPage = DevExpress.XtraBars.Ribbon.RibbonPage;
using RibbonPageGroup = DevExpress.XtraBars.Ribbon.RibbonPageGroup;
using RibbonStatusBar = DevExpress.XtraBars.Ribbon.RibbonStatusBar;
using Settings = PelteDex.RenraBex.Settings;
using TreeList = DevExpress.XtraTreeList.TreeList;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        private List<string> pendingFiles = new List<string>();
        private Locker processLocker = new Locker();
        public bool ApplicationIdleEnabled = false;
        /// <summary>
        /// Static, so it is shared across instances. ResolveProductFiles takes its file base URL
        /// from here, and RunProductUpdates writes it to the local config file when asked to
        /// refresh the cache.
        /// </summary>
        public static Config OnlineConfig;
        public static Method method;
        private Document activeDocument;
        private UIDocument activeUiDocument;
        public ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public BindingList<ProductNew> _Products;
        public BindingList<ProductNew> _items;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ExternalCommandData commandData;

        public bool IdleEventRunning = false;
        public List<MySelectionItem> symbolList = new List<MySelectionItem>();

        private Dictionary<string, ReplacementsAndSymbolNamesResult> replacementCache = new Dictionary<string, ReplacementsAndSymbolNamesResult>();

        /// <summary>
        /// Construction assumes a document is open in Revit. Both document fields and the
        /// fill-pattern list come from the active UI document, so a missing document fails here
        /// rather than later.
        /// </summary>
        public ZalbeNo(ExternalCommandData _CommandData)
        {
            InitializeComponent();
            // The static flag is reset on every construction. It stays true only when the setting
            // is on and IsRedisConnected also returns true, so a failed connection turns the cache
            // off for all instances.
            useRedisCache = Settings.UseRedisCache;
            if (useRedisCache)
            {
                useRedisCache = TelnoBex.API.IsRedisConnected();
            }

            FormStyler.ApplyIcon(this, StringLookup.GetString(-242981759));
            barController.LookAndFeel.UseDefaultLookAndFeel = false;
            barController.LookAndFeel.SetSkinStyle(StringLookup.GetString(-242987286), StringLookup.GetString(-242987274));
            barController.LookAndFeel.UpdateStyleSettings();
            Settings.Load();

            SetupCommandData(_CommandData);
            activeDocument = _CommandData.Application.ActiveUIDocument.Document;
            activeUiDocument = _CommandData.Application.ActiveUIDocument;
            var fillPatterns = activeDocument.GetElements<FillPatternElement>();
            // Each FillPatternElement becomes one Patterns entry that carries its name and its
            // FillPattern. The list is bound as the data source of productLookUp.
            var ElementPatterns = new BindingList<PelteDex.CommonFunctions.Patterns>(fillPatterns.Select(p => new PelteDex.CommonFunctions.Patterns { Name = p.Name, FillPattern = p.GetFillPattern() }).ToList());
            productLookUp.Properties.DataSource = ElementPatterns;
        }

        private void BestFitColumnsClick(object sender, ItemClickEventArgs e)
        {
            // Bracketing the resize with BeginUpdate and EndUpdate makes the grid redraw once,
            // after every column has been fitted.
            gridView.BeginUpdate();
            gridView.BestFitColumns(true);
            gridView.EndUpdate();
        }

        private void ExitClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Static and shared by all instances. Every lookup here matches a record on the pair of
        /// DocID and ProductSystem, not on DocID alone.
        /// </summary>
        public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();

        /// <summary>
        /// The type initializer reads the setting when the type loads, and the constructor then
        /// overwrites it with the connection check.
        /// </summary>
        private static bool useRedisCache = Settings.UseRedisCache;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingList<ProductNew> productCache = new BindingList<ProductNew>();

        private IContainer components = null;

        private RibbonControl ribbonControl;
        private RibbonPage ribbonPage;
        private RibbonPageGroup ribbonPageGroup;
        private RibbonStatusBar ribbonStatusBar;
        private LayoutControl layoutControl;
        private GridControl gridControl;
        private GridView gridView;
        private LayoutControlGroup layoutControlGroup;
        private LayoutControlItem layoutControlItem;
        private LookUpEdit productLookUp;
        private LayoutControlItem productLookUpItem;
        private BarButtonItem refreshItem;
        private SplashScreenManager splashScreenManager;
        private RepositoryItemLookUpEdit productLookUpRepository;
        private RepositoryItemTextEdit textRepository;
        private RepositoryItemComboBox comboRepository;
        private RepositoryItemCheckEdit selectCheckRepository;
        private RepositoryItemCheckEdit updateCheckRepository;
        private BarButtonItem downloadItem;
        private BarButtonItem selectAllItem;
        private BarButtonItem clearSelectionItem;
        private BarButtonItem settingsItem;
        private LabelControl statusLabel;
        private LayoutControl innerLayoutControl;
        private LayoutControlGroup mainLayoutGroup;
        private LayoutControlItem mainLayoutItem;
        private EmptySpaceItem spaceItem;
        private LayoutControlGroup buttonLayoutGroup;
        private LayoutControlItem buttonLayoutItem;
        private BarButtonItem closeItem;
        private RibbonPageGroup toolsPageGroup;
        private BarAndDockingController barController;
        private BarButtonItem exportItem;
        private BarButtonItem importItem;
        private BarButtonItem helpItem;
        private RibbonPageGroup optionsPageGroup;
        private XtraSaveFileDialog saveFileDialog;
        private RepositoryItemCheckEdit includeCheckRepository;
        private BarButtonItem checkAllItem;
        private BarButtonItem uncheckAllItem;
        private TreeList productTree;
        private LayoutControlItem treeLayoutItem;
        private RepositoryItemLookUpEdit treeLookUpRepository;
        private RepositoryItemButtonEdit browseRepository;
        private BarButtonItem browseItem;
        private RibbonPageGroup viewPageGroup;
        private RibbonPageGroup filePageGroup;

        /// <summary>
        /// The classic-API branch hands the product to ProductService.ProductFiles and returns
        /// without adding to _exceptions, so the caller counts it as a success. Otherwise the
        /// method builds the URLs and target paths, then downloads the .rfa and .txt only when the
        /// local copy is absent, empty or older. Failures of the individual downloads go into
        /// _exceptions, while any other exception propagates to the caller.
        /// </summary>
        private static void DownloadProductFiles(Locker Locker, ProductNew _result, string _savePath, ref List<string> _exceptions)
        {
            try
            {
                if (Settings.UseClassicApi)
                {
                    ProductService.ProductFiles(_result);

                    return;
                }

                // Guarantees the base path ends with the suffix from the lookup, so the path
                // formats below can append the file name directly.
                if (!_savePath.EndsWith(StringLookup.GetString(-242982539)))
                {
                    _savePath = _savePath + StringLookup.GetString(-242982539);
                }

                using (var client = new WebClient())
                {
                    // Every request from this client carries the API key header and asks for raw
                    // binary content.
                    client.Headers.Add("X-Api-Key", StringLookup.GetString(-242996727));
                    client.Headers.Add("Accept", "application/octet-stream");

                    var path = string.Format("{0}{1}",
                        _result.Config.Urls.File,
                        _result.Files.File);
                    var pathRfa = string.Format("{0}{1}",
                        _result.Config.Urls.File,
                        _result.Files.File);
                    // The .txt URL is the .rfa URL with ".rfa" replaced by ".txt". For example, a
                    // base plus "door.rfa" becomes the same base plus "door.txt".
                    pathRfa = pathRfa.Replace(".rfa", ".txt");
                    // The layout is base, file name, product system, then the file name with an
                    // extension. Filename "Door" with ProductSystem "A" gives base +
                    // "Door\A\Door.rfa", and the .txt lands beside it.
                    var downloadLocation = string.Format("{0}{1}\\{2}\\{1}.rfa",
                        _savePath,
                        _result.Files.Filename,
                        _result.ProductSystem);
                    var downloadLocationTxt = string.Format("{0}{1}\\{2}\\{1}.txt",
                        _savePath,
                        _result.Files.Filename,
                        _result.ProductSystem);

                    // If Filename or ProductSystem contains segments such as "..", the target
                    // could resolve outside the save folder. In that case an error is recorded and
                    // nothing is written.
                    if (!IsInsideFolder(_savePath, downloadLocation) || !IsInsideFolder(_savePath, downloadLocationTxt))
                    {
                        _exceptions.Add($"Error invalid file location {downloadLocation}");
                        return;
                    }

                    var matchingLocalProduct = localProducts.FirstOrDefault(p => p.DocID == _result.DocID && p.ProductSystem == _result.ProductSystem);

                    // Cancellation is checked before any directory is created or any file is
                    // fetched.
                    if (Locker.IsCanceled)
                    {
                        return;
                    }

                    if (!Directory.Exists(Path.GetDirectoryName(downloadLocation)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(downloadLocation));
                    }

                    bool fileMissing = false;
                    FileInfo fa = new FileInfo(downloadLocation);

                    // An existing but zero-length .rfa counts as missing, so an earlier download
                    // that left an empty file is fetched again.
                    if (fa.Exists && fa.Length == 0)
                        fileMissing = true;

                    // A download happens when there is no local record, when IsNewerThan reports
                    // the remote product as newer, or when the file is absent or empty. An
                    // up-to-date file is skipped and adds no error, which RunProductUpdates treats
                    // as a successful download.
                    if (null == matchingLocalProduct ||
                        matchingLocalProduct != null && _result.IsNewerThan(matchingLocalProduct) ||
                        !File.Exists(downloadLocation) || fileMissing)
                    {
                        try
                        {
                            // A failed .rfa download is logged and recorded but does not stop the
                            // .txt attempt below.
                            client.DownloadFile(path, downloadLocation);
                        }
                        catch (Exception ex)
                        {
                            ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                            Log.Error($"{ex.Message ?? string.Empty}");
                            _exceptions.Add($"Error {ex.Message} {path}");
                        }
                        if (Locker.IsCanceled) return;

                        if (!Directory.Exists(Path.GetDirectoryName(downloadLocationTxt)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(downloadLocationTxt));
                        }

                        if (Locker.IsCanceled) return;

                        try
                        {
                            // When IsFileLocked returns true for the target, the .txt download is
                            // skipped without adding anything to _exceptions.
                            if (!IsFileLocked(new FileInfo(downloadLocationTxt)))
                            {
                                client.DownloadFile(pathRfa, downloadLocationTxt);
                            }
                        }
                        catch (Exception ex1)
                        {
                            ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                            Log.Error($"{ex1.Message ?? string.Empty}");
                            _exceptions.Add($"Error {ex1.Message} {pathRfa}");
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Both paths are normalized through GetFullPath, so ".." segments are resolved before
        /// comparing. With base "C:\Lib", the candidate "C:\Lib\..\Other\a.rfa" resolves to
        /// "C:\Other\a.rfa" and returns false. The trailing separator stops "C:\LibOther\a.rfa"
        /// from matching "C:\Lib". The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string basePath, string candidate)
        {
            string baseFull = Path.GetFullPath(basePath);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(candidate).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Downloads each product in turn, refreshes the static localProducts record for each one
        /// fetched without error, and reports progress through the wait form. Processing stops
        /// after the first product that throws or once the locker is cancelled.
        /// </summary>
        internal static void RunProductUpdates(ZalbeNo tool, string saveToPathBase, BindingList<ProductNew> productsTable, Locker locker, SplashScreenManager defaultSplashScreen, BindingList<ProductNew> localProducts1, ref List<string> exceptions, bool refreshCache)
        {
            try
            {
                // The wait form is shown only when it is not already visible, so a caller that
                // opened it first keeps its form.
                if (!defaultSplashScreen.IsSplashFormVisible)
                {
                    defaultSplashScreen.ShowWaitForm();
                }

                // The wait form receives the same locker that the loop polls after each product,
                // so a cancel set on it ends the run once the current product is done.
                defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);
                defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, productsTable.Count);
                int progress = 0;

                defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{progress}/{productsTable.Count}");

                foreach (TelnoBex.Classes.ProductNew revitAPIProduct in productsTable)
                {
                    defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                    defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, $"Dowloading: {revitAPIProduct.Name}");
                    defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{progress}/{productsTable.Count}");
                    try
                    {
                        int exceptionCount = exceptions.Count;
                        DownloadProductFiles(locker, revitAPIProduct, saveToPathBase, ref exceptions);
                        // The record is replaced only when DownloadProductFiles added no entries to
                        // exceptions and the run was not cancelled.
                        bool downloaded = !locker.IsCanceled && exceptions.Count == exceptionCount;
                        // productToUpdate comes from the caller's list, while task is the existing
                        // record in the static localProducts.
                        ProductNew productToUpdate = localProducts1.FirstOrDefault(p => p.DocID == revitAPIProduct.DocID && p.ProductSystem == revitAPIProduct.ProductSystem);
                        ProductNew task = localProducts.FirstOrDefault(p => p.DocID == revitAPIProduct.DocID && p.ProductSystem == revitAPIProduct.ProductSystem);
                        // The old static record is removed only when a replacement exists. A
                        // product absent from localProducts1 therefore keeps its previous record.
                        if (downloaded && null != task && null != productToUpdate)
                        {
                            localProducts.Remove(task);
                        }

                        if (downloaded && null != productToUpdate)
                        {
                            // The flag is cleared on the caller's object before cloning, so the
                            // clone added to localProducts is taken from an object already marked
                            // as having no update.
                            productToUpdate.UpdateAvailable = false;

                            var newProd = productToUpdate.Clone();
                            localProducts.Add(newProd);
                        }
                    }
                    catch (Exception ex)
                    {
                        ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        Log.Error($"{ex.Message ?? string.Empty}");
                        // The message goes to the first WaitForm1 whose handle exists. BeginInvoke
                        // is used when the call comes from another thread than the form's.
                        WaitForm1 myForm = Application.OpenForms.OfType<WaitForm1>().Where(s => s.IsHandleCreated == true).FirstOrDefault();
                        if (myForm != null && myForm.InvokeRequired)
                        {
                            myForm.BeginInvoke((Action)(() =>
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show(myForm, ex.Message);
                            }));
                        }
                        else
                        {
                            XtraMessageBox.Show(myForm, ex.Message);
                        }

                        // Any exception from a product ends the whole run. The loop still advances
                        // the progress for that product and then breaks below.
                        locker.IsCanceled = true;
                    }

                    // Progress counts attempted products, including a failed one. After three of
                    // ten products the text reads "3/10".
                    ++progress;
                    defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                    defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, $"Dowloading: {revitAPIProduct.Name}");
                    defaultSplashScreen.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{progress}/{productsTable.Count}");

                    if (locker.IsCanceled == true)
                    {
                        break;
                    }
                }

                // The config is saved to LocalFolder plus the configured file name whenever
                // refreshCache is set, even when the loop stopped early through cancellation.
                if (refreshCache)
                {
                    API.SaveConfigJson(OnlineConfig, $"{PelteDex.RenraBex.Settings.LocalFolder}\\{Properties.Settings.Default.ConfigFile}");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the same .rfa and .txt target paths as DownloadProductFiles and returns them in a
        /// ProductFileInfo. It differs in four ways: the file base URL comes from OnlineConfig
        /// rather than the product's own Config, there is no cancellation check, empty files are
        /// not treated as missing, and download and txt decide separately whether each file is
        /// fetched.
        /// </summary>
        private static ProductFileInfo ResolveProductFiles(ProductNew _result, string _savePath, ref List<string> _exceptions, bool download, bool txt)
        {
            ProductFileInfo info = new ProductFileInfo();
            try
            {
                if (!_savePath.EndsWith(StringLookup.GetString(-242982539)))
                {
                    _savePath = _savePath + StringLookup.GetString(-242982539);
                }
                if (Settings.UseClassicApi)
                {
                    var Files = ProductService.ProductFiles(_result);
                    // Paths are picked only when the classic service returns more than one file.
                    // With one file or none, both TXT and RFA stay null.
                    if (Files != null && Files.Count > 1)
                    {
                        // TXT takes the first file whose lowercased extension contains the
                        // looked-up text, and RFA takes the first whose extension contains
                        // AppConstants.RfaFileExtension. Either one is null when nothing matches.
                        var re2 = Files.Where(s => s.Extension.ToLower().Contains(StringLookup.GetString(-242981038))).FirstOrDefault();
                        var re = Files.Where(s => s.Extension.ToLower().Contains(AppConstants.RfaFileExtension)).FirstOrDefault();

                        info.TXT = re2 != null ? re2.FullName : null;
                        info.RFA = re != null ? re.FullName : null;
                    }
                }
                else
                {
                    using (var client = new WebClient())
                    {
                        client.Headers.Add("X-Api-Key", StringLookup.GetString(-242996727));
                        client.Headers.Add("Accept", "application/octet-stream");

                        var path = string.Format("{0}{1}",
                            OnlineConfig.Urls.File,
                            _result.Files.File);
                        var pathRfa = string.Format("{0}{1}",
                            OnlineConfig.Urls.File,
                            _result.Files.File);
                        pathRfa = pathRfa.Replace(".rfa", ".txt");
                        var downloadLocation = string.Format("{0}{1}\\{2}\\{1}.rfa",
                            _savePath,
                            _result.Files.Filename,
                            _result.ProductSystem);
                        // RFA is filled before the folder check and cleared again on rejection, so
                        // a rejected product returns with both paths null.
                        info.RFA = downloadLocation;
                        var downloadLocationTxt = string.Format("{0}{1}\\{2}\\{1}.txt",
                            _savePath,
                            _result.Files.Filename,
                            _result.ProductSystem);
                        if (!IsInsideFolder(_savePath, downloadLocation) || !IsInsideFolder(_savePath, downloadLocationTxt))
                        {
                            info.RFA = null;
                            _exceptions.Add($"Error invalid file location {downloadLocation}");
                            return info;
                        }
                        info.TXT = downloadLocationTxt;
                        var matchingLocalProduct =
                            localProducts.FirstOrDefault(p => p.DocID == _result.DocID &&
                                                              p.ProductSystem == _result.ProductSystem);

                        if (!Directory.Exists(Path.GetDirectoryName(downloadLocation)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(downloadLocation));
                        }

                        // Unlike DownloadProductFiles, this condition has no zero-length test, so
                        // an existing empty .rfa with an up-to-date record is not fetched again.
                        if (null == matchingLocalProduct ||
                            matchingLocalProduct != null && _result.IsNewerThan(matchingLocalProduct) ||
                            !File.Exists(downloadLocation))
                        {
                            // With download false, the .rfa path is still returned even when no
                            // file exists there, so callers cannot take a non-null RFA as proof
                            // that the file is present.
                            if (download)
                            {
                                // Catch our exception.
                                try
                                {
                                    client.DownloadFile(path, downloadLocation);
                                }
                                catch (Exception ex)
                                {
                                    ILog Log =
                                        LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
                                            .DeclaringType);
                                    Log.Error($"{ex.Message ?? string.Empty}");
                                    _exceptions.Add($"Error {ex.Message} {path}");
                                }
                            }

                            if (!Directory.Exists(Path.GetDirectoryName(downloadLocationTxt)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(downloadLocationTxt));
                            }

                            // The .txt is fetched only when txt is true. IsFileLocked then gates
                            // the download just as it does in DownloadProductFiles.
                            if (txt)
                            {
                                // Catch our exception.
                                try
                                {
                                    if (!IsFileLocked(new FileInfo(downloadLocationTxt)))
                                    {
                                        client.DownloadFile(pathRfa, downloadLocationTxt);
                                    }
                                }
                                catch (Exception ex1)
                                {

                                    ILog Log =
                                        LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
                                            .DeclaringType);
                                    Log.Error($"{ex1.Message ?? string.Empty}");
                                    _exceptions.Add($"Error {ex1.Message} {pathRfa}");
                                }
                            }
                        }

                    }
                }
            }
            catch
            {
                throw;
            }

            // Download failures inside the web branch do not clear the paths: info keeps both
            // targets, and the errors reach the caller only through _exceptions.
            return info;
        }
    }
}

/*
 * Downloads product family files (.rfa) and their companion text files (.txt) from an online file
 * server into a local library folder, from a Revit ribbon form that shows the products in a grid.
 * The constructor takes the active Revit document and fills a lookup with that document's fill
 * patterns. ExecuteDownload drives a wait form with progress, calls DownloadLabelLocked for each
 * selected product, and then refreshes the shared static localProducts cache, so later up-to-date
 * checks compare against the new record. A Locker's IsCanceled flag, checked between steps, stops
 * the work early. Both download helpers build targets as folder\ProductSystem\Filename and reject
 * any path that resolves outside the folder, and they gather failures in a ProductErrors list
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Windows.Forms;

using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.Globals;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.Utils;
using DevExpress.XtraSplashScreen;

using log4net;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using DuoVia.FuzzyStrings;

using PelteDex;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using PelteDex.Properties;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        /// <summary>
        /// Static and shared by every instance. It supplies the two request headers for every
        /// download, and DownloadLabel also takes its base file URL from it, so it has to be
        /// assigned before any download runs.
        /// </summary>
        public static Config OnlineConfig;
        /// <summary>
        /// Set to Method.Load after a download finishes, just before BindCombos rebinds the
        /// lookups.
        /// </summary>
        public static Method method;
        private Document doc;
        private UIDocument uidoc;
        public BindingList<ProductNew> _Products;
        public BindingList<ProductNew> _items;

        private ExternalCommandData CommandData { get; set; }

        private RibbonControl ribbonControl;
        private RibbonPage ribbonPage;
        private RibbonPageGroup ribbonPageGroup;
        private RibbonStatusBar ribbonStatusBar;
        private LayoutControl layoutControl;
        private DevExpress.XtraGrid.GridControl gridControlCatalog;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCatalog;
        private LayoutControlGroup layoutControlGroup;
        private LayoutControlItem layoutControlItemGrid;
        private LookUpEdit lookUpEditPatterns;
        private LayoutControlItem layoutControlItemPatterns;
        private BarButtonItem barButtonItemDownload;
        private SplashScreenManager splashScreenManager;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private BarButtonItem barButtonItem1;
        private BarButtonItem barButtonItem2;
        private BarButtonItem barButtonItem3;
        private BarButtonItem barButtonItem4;
        private LabelControl labelControl;
        private LayoutControl layoutControlHeader;
        private LayoutControlGroup layoutControlGroupHeader;
        private LayoutControlItem layoutControlItemLabel;
        private EmptySpaceItem emptySpaceItem;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItemHeader;
        private BarButtonItem barButtonItem5;
        private RibbonPageGroup ribbonPageGroup2;
        private BarAndDockingController barAndDockingController;
        private BarButtonItem barButtonItem6;
        private BarButtonItem barButtonItem7;
        private BarButtonItem barButtonItem8;
        private RibbonPageGroup ribbonPageGroup3;
        private XtraSaveFileDialog xtraSaveFileDialog;
        private RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private BarButtonItem barButtonItem9;
        private BarButtonItem barButtonItem10;
        private DevExpress.XtraTreeList.TreeList treeList;
        private LayoutControlItem layoutControlItemTree;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private RepositoryItemButtonEdit repositoryItemButtonEdit;
        private BarButtonItem barButtonItem11;
        private RibbonPageGroup ribbonPageGroup4;
        private RibbonPageGroup ribbonPageGroup5;

        /// <summary>
        /// Emptied at the end of DownloadLabels, once a download pass has completed.
        /// </summary>
        private List<string> lstLocalRFA = new List<string>();
        private Locker locker = new Locker();
        public bool ApplicationIdleEnabled = false;
        /// <summary>
        /// The logger is named after the declaring type, which is found through reflection when the
        /// field is initialised.
        /// </summary>
        public ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public bool IdleEventRunning = false;
        public List<MySelectionItem> symbolList = new List<MySelectionItem>();
        private Dictionary<string, ReplacementsAndSymbolNamesResult> replacementsCache = new Dictionary<string, ReplacementsAndSymbolNamesResult>();

        private BindingList<ProductNew> ProductsToDownload { get; set; } = new BindingList<ProductNew>();

        private IContainer components = null;

        /// <summary>
        /// Static cache of the locally known product records, matched by Id. The download helpers
        /// compare each online product against it with IsNewerThan to decide whether to fetch.
        /// ExecuteDownload replaces entries in it, so it holds state across every form instance.
        /// </summary>
        public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
        /// <summary>
        /// The static initializer reads the setting once, when the type loads. The constructor
        /// reads it again and can switch it off, so the value seen after construction is the one
        /// that counts.
        /// </summary>
        private static bool useRedisCache = PelteDex.RenraBex.Settings.UseRedisCache;

        public ZalbeNo(ExternalCommandData _CommandData)
        {
            InitializeComponent();
            // Redis caching stays on only when the setting is enabled and API.IsRedisConnected
            // confirms a connection. When the setting is off, the connection check is never made.
            useRedisCache = PelteDex.RenraBex.Settings.UseRedisCache;
            if (useRedisCache)
            {
                useRedisCache = API.IsRedisConnected();
            }

            FormHelper.ApplyFormSettings(this, "UpdateToolForm");
            // Turning off UseDefaultLookAndFeel lets this controller use its own skin, so
            // SetSkinStyle and UpdateStyleSettings apply to the bars it manages instead of the
            // application-wide look.
            barAndDockingController.LookAndFeel.UseDefaultLookAndFeel = false;
            barAndDockingController.LookAndFeel.SetSkinStyle("DefaultSkin", "DefaultPalette");
            barAndDockingController.LookAndFeel.UpdateStyleSettings();

            PelteDex.RenraBex.Settings.Load();
            CommandData = _CommandData;
            // Both references are captured once, from the document active when the form is built.
            // Later work in this form keeps targeting that document even if the user switches
            // documents in Revit.
            doc = _CommandData.Application.ActiveUIDocument.Document;
            uidoc = _CommandData.Application.ActiveUIDocument;

            var fillPatterns = doc.GetElements<FillPatternElement>();
            // Each FillPatternElement in the document becomes one Patterns row holding its name
            // and its FillPattern. The list is bound as the patterns lookup's data source.
            var patterns = new BindingList<Patterns>(fillPatterns.Select(p => new Patterns { Name = p.Name, FillPattern = p.GetFillPattern() }).ToList());
            lookUpEditPatterns.Properties.DataSource = patterns;
        }

        private void BestFitAllColumns(object sender, ItemClickEventArgs e)
        {
            // Wrapping the best-fit call in BeginUpdate and EndUpdate lets the grid resize every
            // column with a single repaint instead of one per column.
            gridViewCatalog.BeginUpdate();
            gridViewCatalog.BestFitColumns(true);
            gridViewCatalog.EndUpdate();
        }

        private void ExitApplication(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        private void DownloadLabels(object sender, ItemClickEventArgs e)
        {
            var thelist = GetProductsToDownload(this);

            // A batch of more than five products asks for Yes/No confirmation first, and any
            // answer other than Yes returns before anything is downloaded. Five or fewer products
            // download without a prompt.
            if (thelist.Count > 5)
            {
                var result = XtraMessageBox.Show(UpdateMessages.RevitRoyaltiesCheckbox, UpdateMessages.RevitRoyaltiesCaption, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            this.DownloadLabelDataLocked(thelist);

            // Posting and closing the active editor and then updating the current row commits any
            // pending cell edit before the combos are rebound.
            gridViewCatalog.PostEditor();
            gridViewCatalog.CloseEditor();
            gridViewCatalog.UpdateCurrentRow();

            method = Method.Load;
            BindCombos();

            lstLocalRFA.Clear();
        }

        /// <summary>
        /// Executes download as a Locked thread so we can track what we need to exclude
        /// due to errors.
        /// </summary>
        static void DownloadLabelLocked(Locker au, ProductNew product, string directory, ref List<string> ProductErrors)
        {
            // When the classic API setting is on, the method returns here and downloads nothing.
            if (PelteDex.RenraBex.Settings.UseClassicApi)
            {
                var files = ProductFiles.GetLocalFilesForOnlineProduct(product);
                if (files != null && files.Count > 1)
                {
                    var txtfile = files.Where(fi => fi.Extension.ToLower().Contains(".txt")).FirstOrDefault();
                    var rfafile = files.Where(fi => fi.Extension.ToLower().Contains(".rfa")).FirstOrDefault();
                }
                return;
            }

            // A trailing backslash is ensured so the formatted target paths join cleanly, for
            // example C:\Lib becomes C:\Lib\.
            if (!directory.EndsWith("\\"))
            {
                directory = directory + "\\";
            }

            using (WebClient cl = new WebClient())
            {
                // Each request carries the two CTOnline headers taken from the static
                // OnlineConfig.
                cl.Headers.Add("CTOnlineName", OnlineConfig.CtOnlineName);
                cl.Headers.Add("CTOnline", OnlineConfig.CtOnline);

                // Unlike DownloadLabel, the base URL here comes from the product's own
                // Config.Urls.File, with product.Files.File appended directly.
                var dwnFilenameRFA = string.Format(@"{0}{1}", product.Config.Urls.File, product.Files.File);

                var dwnFilenameTXT = string.Format(@"{0}{1}", product.Config.Urls.File, product.Files.File);
                // The text file URL is the family URL with every ".rfa" replaced by ".txt", so a
                // file value of x/Valve.rfa yields x/Valve.txt.
                dwnFilenameTXT = dwnFilenameTXT.Replace(".rfa", ".txt");

                // Targets are placed in a subfolder named after ProductSystem. With directory
                // C:\Lib\, ProductSystem Pipes and Filename Valve, the result is
                // C:\Lib\Pipes\Valve.rfa, and the text file goes next to it as Valve.txt.
                var tgtFilenameRFA = string.Format(@"{0}{2}\{1}.rfa", directory, product.Files.Filename, product.ProductSystem);

                var tgtFilenameTXT = string.Format(@"{0}{2}\{1}.txt", directory, product.Files.Filename, product.ProductSystem);

                // Filename and ProductSystem come from the product data, so both targets are
                // normalised and must stay under the library folder. If either escapes, one error
                // is recorded and neither file is written.
                if (!IsInsideDirectory(tgtFilenameRFA, directory) || !IsInsideDirectory(tgtFilenameTXT, directory))
                {
                    var logPath = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    logPath.Error("Target path is outside the library folder: " + tgtFilenameRFA);
                    ProductErrors.Add(string.Format(UpdateMessages.DownloadErrors, "Target path is outside the library folder.", dwnFilenameRFA));
                    return;
                }

                // This is the cached local record for the same Id, or null when the product has
                // never been stored locally.
                var pro2 = localProducts.Where(si => si.Id == product.Id).FirstOrDefault();

                // Checking for cancellation here means no folder is created for a product the user
                // has already cancelled.
                if (au.IsCanceled)
                {
                    return;
                }

                if (!Directory.Exists(Path.GetDirectoryName(tgtFilenameRFA)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(tgtFilenameRFA));
                }

                var storeFile = new FileInfo(tgtFilenameRFA);

                var redownload = false;
                // An existing file of zero length counts as a failed earlier download, so it is
                // fetched again even when the local record is current.
                if (storeFile.Exists && storeFile.Length == 0)
                {
                    redownload = true;
                }

                // A download happens when any of these holds: the product has no local record, the
                // online product is newer, the .rfa file is missing, or the .rfa file is empty. If
                // none holds, both files are skipped.
                if (pro2 == null || (pro2 != null && product.IsNewerThan(pro2)) || !File.Exists(tgtFilenameRFA) || redownload)
                {
                    var swRFA = new Stopwatch();
                    swRFA.Start();
                    try
                    {
                        cl.DownloadFile(dwnFilenameRFA, tgtFilenameRFA);
                    }
                    catch (Exception ex2)
                    {
                        var log2 = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        log2.Error(ex2.Message ?? String.Empty);
                        ProductErrors.Add(string.Format(UpdateMessages.DownloadErrors, ex2.Message, dwnFilenameRFA));
                    }
                    // Cancellation is checked between the two transfers and again after each one,
                    // so a cancel stops before the next file is started.
                    if (au.IsCanceled)
                    {
                        return;
                    }
                    swRFA.Stop();

                    if (!Directory.Exists(Path.GetDirectoryName(tgtFilenameTXT)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(tgtFilenameTXT));
                    }

                    var swTxt = new Stopwatch();
                    swTxt.Start();

                    if (au.IsCanceled)
                    {
                        return;
                    }

                    try
                    {
                        //A locked file can't be downloaded.
                        if (!IsFileLocked(new FileInfo(tgtFilenameTXT)))
                        {
                            cl.DownloadFile(dwnFilenameTXT, tgtFilenameTXT);
                        }
                    }
                    catch (Exception ex)
                    {
                        var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(ex.Message ?? String.Empty);
                        ProductErrors.Add(string.Format(UpdateMessages.DownloadErrors, ex.Message, dwnFilenameTXT));
                    }

                    swTxt.Stop();

                    if (au.IsCanceled)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the downloads in list order under the wait form. Per-file failures build up in
        /// ProductErrors, while an exception that escapes DownloadLabelLocked cancels the rest of
        /// the batch. The OnlineConfig file is saved afterwards only when updateConfigFile is true.
        /// </summary>
        internal static void ExecuteDownload(ZalbeNo mainForm, string directory, BindingList<ProductNew> selected,
            Locker au, SplashScreenManager wfm, BindingList<ProductNew> localProdsToUpdate
            , ref List<string> ProductErrors, bool updateConfigFile)
        {
            // An already visible wait form is reused, so a caller can show it beforehand without
            // it being opened twice.
            if (!wfm.IsSplashFormVisible)
            {
                wfm.ShowWaitForm();
            }
            // The wait form receives the same Locker whose IsCanceled flag this loop and
            // DownloadLabelLocked check.
            wfm.SendCommand(WaitForm1.WaitFormCommand.SendObject, au);
            // The progress range runs from 0 to selected.Count. With three products the text moves
            // 0/3, 1/3, 2/3, 3/3, advancing after each attempt, whether or not that attempt
            // succeeded.
            wfm.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selected.Count);
            var cnt = 0;
            wfm.SendCommand(WaitForm1.WaitFormCommand.SetProgress, cnt);
            wfm.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format(UpdateMessages.DownloadingProgressCount, cnt, selected.Count));

            foreach (ProductNew product in selected)
            {
                wfm.SendCommand(WaitForm1.WaitFormCommand.SetProgress, cnt);
                wfm.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format(UpdateMessages.DownloadingTextCount, product.Name));
                wfm.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format(UpdateMessages.DownloadingProgressCount, cnt, selected.Count));
                try
                {
                    // The shared errors list is passed by reference, so entries added by each
                    // product stay in the caller's list.
                    DownloadLabelLocked(au, product, directory, ref ProductErrors);

                    // After each attempt the cached local record is replaced by a clone of the
                    // matching entry from localProdsToUpdate, with UpdateAvailable cleared. This
                    // happens even when the download added errors. If no matching entry exists,
                    // the old record is kept.
                    var localProdToUpdate = localProdsToUpdate.Where(si => si.Id == product.Id).FirstOrDefault();
                    var localProd = localProducts.Where(si => si.Id == product.Id).FirstOrDefault();

                    if (localProd != null && localProdToUpdate != null)
                    {
                        localProducts.Remove(localProd);
                    }
                    if(localProdToUpdate != null)
                    {
                        localProdToUpdate.UpdateAvailable = false; 
                        localProd = localProdToUpdate.Clone();
                        localProducts.Add(localProd);

                    }
                }
                catch (Exception e2)
                {
                    var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    log.Error(e2.Message ?? String.Empty);
                    // The WaitForm1 may run on its own thread, in which case the message is shown
                    // through BeginInvoke on that form.
                    var msgForm = Application.OpenForms.OfType<WaitForm1>().FirstOrDefault();

                    if (msgForm != null && msgForm.InvokeRequired)
                    {
                        msgForm.BeginInvoke(new Action(() =>
                        {
                            XtraMessageBox.Show(msgForm, e2.Message);
                        }));
                    }
                    else
                    {
                        XtraMessageBox.Show(msgForm, e2.Message);
                    }
                    // Only an exception that escapes the download call reaches this point, and it
                    // sets IsCanceled so the loop breaks after the progress update below. Errors
                    // already added to ProductErrors do not stop the batch.
                    au.IsCanceled = true;
                }
                // The counter is incremented for every attempted product, including failed ones,
                // so the progress bar still reaches its maximum when some files fail.
                cnt++;

                wfm.SendCommand(WaitForm1.WaitFormCommand.SetProgress, cnt);
                wfm.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format(UpdateMessages.DownloadingTextCount, product.Name));
                wfm.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format(UpdateMessages.DownloadingProgressCount, cnt, selected.Count));

                // A cancel raised here, by the wait form or inside the download, ends the loop
                // before the next product starts. Products already processed keep their updated
                // records.
                if (au.IsCanceled)
                {
                    break;
                }
            }

            // The save path joins LocalFolder and ConfigFile with no separator added between them,
            // for example C:\Lib\ plus the config file name. The config is saved even after a
            // cancel.
            if (updateConfigFile)
            {
                API.SaveConfigJson(OnlineConfig, string.Format(@"{0}{1}", PelteDex.RenraBex.Settings.LocalFolder, PelteDex.Properties.Settings.Default.ConfigFile));
            }


        }

        /// <summary>
        /// Returns the local .rfa and .txt paths for a product, downloading each one only when its
        /// flag is set and the product needs fetching. Failures go into ProductErrors, and this
        /// variant has no cancellation checks.
        /// </summary>
        private static ProductFileInfo DownloadLabel(ProductNew product, string directory, ref List<string> ProductErrors
            ,bool downloadRfa , bool downloadTxt)
        {
            if (PelteDex.RenraBex.Settings.UseClassicApi)
            {
                var files = ProductFiles.GetLocalFilesForOnlineProduct(product);
                // In classic mode, paths are returned only when more than one local file is found.
                // With one file or none, an empty ProductFileInfo comes back. The first file whose
                // lower-cased extension contains .txt or .rfa fills each slot, or the slot stays
                // null.
                if (files != null && files.Count > 1)
                {
                    var txtfile = files.Where(fi => fi.Extension.ToLower().Contains(".txt")).FirstOrDefault();
                    var rfafile = files.Where(fi => fi.Extension.ToLower().Contains(".rfa")).FirstOrDefault();
                    return new ProductFileInfo
                    {
                        TXT = txtfile?.FullName,
                        RFA = rfafile?.FullName
                    };
                }
                return new ProductFileInfo();
            }

            if (!directory.EndsWith("\\"))
            {
                directory = directory + "\\";
            }

            var rval = new ProductFileInfo();

            using (WebClient cl = new WebClient())
            {
                cl.Headers.Add("CTOnlineName", OnlineConfig.CtOnlineName);
                cl.Headers.Add("CTOnline", OnlineConfig.CtOnline);

                var tgtFilenameRFA = string.Format(@"{0}{2}\{1}.rfa", directory, product.Files.Filename, product.ProductSystem);
                // Both paths are stored before any transfer, so the returned paths are filled in
                // even when the download is skipped or fails. Only the path-escape case below
                // returns an empty result.
                rval.RFA = tgtFilenameRFA;

                var tgtFilenameTXT = string.Format(@"{0}{2}\{1}.txt", directory, product.Files.Filename, product.ProductSystem);
                rval.TXT = tgtFilenameTXT;

                // The base URL here comes from the static OnlineConfig rather than from the
                // product's own Config.
                var dwnFilenameRFA = string.Format(@"{0}{1}", OnlineConfig.Urls.File, product.Files.File);

                var dwnFilenameTXT = string.Format(@"{0}{1}", OnlineConfig.Urls.File, product.Files.File);
                dwnFilenameTXT = dwnFilenameTXT.Replace(".rfa", ".txt");

                if (!IsInsideDirectory(tgtFilenameRFA, directory) || !IsInsideDirectory(tgtFilenameTXT, directory))
                {
                    var logPath = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    logPath.Error("Target path is outside the library folder: " + tgtFilenameRFA);
                    ProductErrors.Add(string.Format(UpdateMessages.DownloadErrors, "Target path is outside the library folder.", dwnFilenameRFA));
                    return new ProductFileInfo();
                }

                var pro2 = localProducts.Where(si => si.Id == product.Id).FirstOrDefault();

                if (!Directory.Exists(Path.GetDirectoryName(tgtFilenameRFA)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(tgtFilenameRFA));
                }


                // This condition has no zero-length redownload check, unlike DownloadLabelLocked,
                // so an empty existing .rfa file counts as present.
                if (pro2 == null || (pro2 != null && product.IsNewerThan(pro2)) || !File.Exists(tgtFilenameRFA))
                {
                    // The two flags choose the files independently, so a caller can fetch only the
                    // text file, only the family file, or both.
                    if (downloadRfa)
                    {
                        var swRFA = new Stopwatch();
                        swRFA.Start();
                        try
                        {
                            cl.DownloadFile(dwnFilenameRFA, tgtFilenameRFA);
                        }
                        catch (Exception ex2)
                        {
                            var log2 = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                            log2.Error(ex2.Message ?? String.Empty);
                            ProductErrors.Add(string.Format(UpdateMessages.DownloadErrors, ex2.Message, dwnFilenameRFA));
                        }
                        swRFA.Stop();
                    }

                    // The text file target shares the family file's folder, so this creation step
                    // only matters when the family branch did not run.
                    if (!Directory.Exists(Path.GetDirectoryName(tgtFilenameTXT)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(tgtFilenameTXT));
                    }

                    if (downloadTxt)
                    {

                        var swTxt = new Stopwatch();
                        swTxt.Start();

                        try
                        {
                            if (!IsFileLocked(new FileInfo(tgtFilenameTXT)))
                            {
                                cl.DownloadFile(dwnFilenameTXT, tgtFilenameTXT);
                            }
                        }
                        catch (Exception ex)
                        {
                            var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                            log.Error(ex.Message ?? String.Empty);
                            ProductErrors.Add(string.Format(UpdateMessages.DownloadErrors, ex.Message, dwnFilenameTXT));
                        }

                        swTxt.Stop();
                    }
                }
            }

            return rval;
        }// DownloadLabel

        /// <summary>
        /// Normalises both paths before comparing them, so ".." segments are resolved. For example,
        /// C:\Lib\..\Other\x.rfa becomes C:\Other\x.rfa, which is rejected for C:\Lib.
        /// </summary>
        private static bool IsInsideDirectory(string path, string directory)
        {
            try
            {
                var basePath = Path.GetFullPath(directory);
                // Adding the separator stops a sibling folder from matching the prefix, so
                // C:\Library\x.rfa is not accepted as being inside C:\Lib.
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += Path.DirectorySeparatorChar;
                }
                var fullPath = Path.GetFullPath(path);
                // The prefix test ignores case, because Windows file paths are case-insensitive.
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

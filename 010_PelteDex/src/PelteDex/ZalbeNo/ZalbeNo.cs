using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.RenraBex;
using PelteDex.Classes;
using PelteDex.CommonFunctions;
using PelteDex.Installer;
using PelteDex.Properties;
using TelnoBex.Classes;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using RestSharp;
using Simplifynet.Similarity;
using Autodesk.Revit.UI.Selection;
using TelnoBex;
using Microsoft.ApplicationInsights;
using Microsoft.VisualBasic;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.Json;
using System.Windows.Forms;
using log4net;
using System.Data;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.Utils.Extensions;
using DevExpress.XtraGrid.Columns;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using PelteDex.Windows;
using AzureBlobRestAPI;
using PelteDex.Classes.RevitExtensions;
using PelteDex.ZalbeNo;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private List<string> SelectedNames = new List<String>();

        public ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static Config OnlineConfig;

        private static bool RedisCacheEnabled = PelteDex.RenraBex.Settings.UseRedisCache;

        public bool ApplicationIdleEnabled = false;
        public bool IdleEventRunning = false;
        public List<MySelectionItem> symbolList = new List<MySelectionItem>();
        private Dictionary<string, ReplacementsAndSymbolNamesResult> ReplacementCache = new Dictionary<string, ReplacementsAndSymbolNamesResult>();

        private Document RevitDocument;
        private UIDocument ActiveUiDocument;

        public static Method method;

        private Locker ProgressLocker = new Locker();
        public BindingList<ProductNew> _Products;
        public BindingList<ProductNew> _items;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ExternalCommandData CommandData2;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BindingList<ProductNew> BoundProducts = new BindingList<ProductNew>();

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Ribbon.RibbonControl MainRibbon;
        private DevExpress.XtraBars.Ribbon.RibbonPage MainPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup MainPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar StatusBar;
        private DevExpress.XtraLayout.LayoutControl MainLayout;
        private DevExpress.XtraGrid.GridControl ProductGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView ProductGridView;
        private DevExpress.XtraLayout.LayoutControlGroup MainLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem GridLayoutItem;
        private DevExpress.XtraEditors.LookUpEdit ProductLookUp2;
        private DevExpress.XtraLayout.LayoutControlItem LookUpLayoutItem;
        private DevExpress.XtraBars.BarButtonItem RefreshButton;
        private DevExpress.XtraSplashScreen.SplashScreenManager SplashManager;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit ProductLookUp;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit TextEditor;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ComboRepository;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit CheckRepository;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit IncludeCheckEdit;
        private DevExpress.XtraBars.BarButtonItem DownloadButton;
        private DevExpress.XtraBars.BarButtonItem SaveButton;
        private DevExpress.XtraBars.BarButtonItem ReplaceButton;
        private DevExpress.XtraBars.BarButtonItem CancelButton;
        private DevExpress.XtraEditors.LabelControl StatusLabel;
        private DevExpress.XtraLayout.LayoutControl SecondLayout;
        private DevExpress.XtraLayout.LayoutControlGroup SecondLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem SecondLayoutItem;
        private DevExpress.XtraLayout.EmptySpaceItem SpacerItem;
        private DevExpress.XtraLayout.LayoutControlGroup ThirdLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem ThirdLayoutItem;
        private DevExpress.XtraBars.BarButtonItem BrowseButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup SecondPageGroup;
        private DevExpress.XtraBars.BarAndDockingController BarController;
        private DevExpress.XtraBars.BarButtonItem OpenButton;
        private DevExpress.XtraBars.BarButtonItem ExportButton;
        private DevExpress.XtraBars.BarButtonItem ImportButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ThirdPageGroup;
        private DevExpress.XtraEditors.XtraSaveFileDialog SaveDialog;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit SelectCheckEdit;
        private DevExpress.XtraBars.BarButtonItem SelectAllButton;
        private DevExpress.XtraBars.BarButtonItem ClearButton;
        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraLayout.LayoutControlItem TreeLayoutItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit SymbolLookUp;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ButtonRepository;
        private DevExpress.XtraBars.BarButtonItem HelpButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup FourthPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup FifthPageGroup;

        public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
        public ZalbeNo(ExternalCommandData _CommandData)
        {
            InitializeComponent();
            RedisCacheEnabled = PelteDex.RenraBex.Settings.UseRedisCache;
            if (RedisCacheEnabled)
            {
                var redisConnected = TelnoBex.API.IsRedisConnected();
                RedisCacheEnabled = redisConnected;
            }
            ControlFontUpdater.ApplyFont(this, "");
            BarController.LookAndFeel.UseDefaultLookAndFeel = false;
            BarController.LookAndFeel.SetSkinStyle("Office 2016 Colorful", "Office 2016 Colorful");
            BarController.LookAndFeel.UpdateStyleSettings();
            PelteDex.RenraBex.Settings.Load();

            SetCommandData(_CommandData);

            RevitDocument = _CommandData.Application.ActiveUIDocument.Document;
            ActiveUiDocument = _CommandData.Application.ActiveUIDocument;
            var fillPatterns = RevitDocument.GetElements<FillPatternElement>();
            BindingList<Patterns> value = new BindingList<Patterns>(fillPatterns.Select(p => new Patterns { Name = p.Name, FillPattern = p.GetFillPattern() }).ToList());
            ProductLookUp2.Properties.DataSource = value;
        }

        private void OnBestFitClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ProductGridView.BeginUpdate();
            this.ProductGridView.BestFitColumns(true);
            this.ProductGridView.EndUpdate();
        }

        private void OnCloseClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Close();
        }

        private static void DownloadProductFiles(Locker worker, ProductNew product, string filePath, ref List<string> Errors)
        {
            try
            {
                var useAzure = !PelteDex.RenraBex.Settings.UseClassicApi; 
                if (useAzure)
                {
                    var files = ProductCatalog.GetProductFiles(product);
                    if (files != null && files.Count > 1)
                    {
                        var txt_ = files.Where(x => x.Extension == ".txt").FirstOrDefault();
                        var rfa_ = files.Where(x => x.Extension == ".rfa").FirstOrDefault();
                    }
                    return;
                }

                if(!filePath.EndsWith(@"\"))
{
                    filePath = filePath + @"\";
}
                using (var client = new System.Net.WebClient())
                {
                    client.Headers.Add("user-agent", "AxisReviTool/2021 (compatible; MSIE 6.0; Windows NT 5.1; SV1; TargetProcessName Revit.exe)");
                    client.Headers.Add("Accept",
                        "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");

                    string rfaFilePath, txtFilePath, txtFileUrl;

                    string fileUrl = string.Format("{0}{1}", product.Config.Urls.File, product.Files.File);
                    txtFileUrl = string.Format("{0}{1}", product.Config.Urls.File, product.Files.File);
                    txtFileUrl = txtFileUrl.Replace(".rfa", ".txt");

                    rfaFilePath = String.Format(@"{0}{2}\{1}.rfa", filePath, product.Files.Filename, product.ProductSystem);
                    txtFilePath = String.Format(@"{0}{2}\{1}.txt", filePath, product.Files.Filename, product.ProductSystem);

                    if (!IsWithinFolder(filePath, rfaFilePath) || !IsWithinFolder(filePath, txtFilePath))
                    {
                        Errors.Add(string.Format("{0} : {1}", "File path is outside the library folder", rfaFilePath));
                        return;
                    }

                    var rvtFile = product.Files.Version;

                    var currentLocalFile = localProducts.Where(l => l.Files.Filename == product.Files.Filename).FirstOrDefault();

                    if (worker.IsCanceled)
                    {
                        return;
                    }

                    if (!Directory.Exists(Path.GetDirectoryName(rfaFilePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(rfaFilePath));
                    }

                    var updatefile = false;
                    var rvtCreateFile = new FileInfo(rfaFilePath);
                    if (rvtCreateFile.Exists && rvtCreateFile.Length == 0)
                    {
                        updatefile = true;
                    }

                    if (currentLocalFile == null || currentLocalFile != null && product.IsNewerThan(currentLocalFile) || !File.Exists(rfaFilePath) || updatefile)
                    {
                        var sw = new Stopwatch();
                        sw.Start();
                        try
                        {
                            client.DownloadFile(fileUrl, rfaFilePath);
                        }
                        catch (Exception ex)
                        {
                            var Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            Log.Error(ex.Message ?? string.Empty);
                            Errors.Add(string.Format("{0} : {1}", ex.Message, fileUrl));
                        }

                        if (worker.IsCanceled)
                        {
                            return;
                        }
                        sw.Stop();

                        if (!Directory.Exists(Path.GetDirectoryName(txtFilePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(txtFilePath));
                        }

                        var sw2 = new Stopwatch();

                        sw2.Start();

                        if (worker.IsCanceled)
                        {
                            return;
                        }

                        try
                        {
                            if (!IsFileLocked(new FileInfo(txtFilePath)))
                            {
                                client.DownloadFile(txtFileUrl, txtFilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            var Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            Log.Error(ex.Message ?? string.Empty);
                            Errors.Add(string.Format("{0} : {1}", ex.Message, txtFileUrl));
                        }

                        sw2.Stop();
                        if (worker.IsCanceled)
                        {
                            return;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
    }

        #region Main Database Update

        internal static void RunUpdateBatch(ZalbeNo parent, string pathToFiles, BindingList<ProductNew> localProducts, Locker worker, SplashScreenManager SplashScreenManager1, BindingList<ProductNew> onlineProductsList, ref List<string> Errors, bool DoConfigDownload)
        {
            if (!SplashScreenManager1.IsSplashFormVisible)
            {
                SplashScreenManager1.ShowWaitForm();
            }

            SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SendObject, worker);
            SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, localProducts.Count);
            var ProgressPosition = 0;

            SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SetProgress, ProgressPosition);
            SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0}/{1}",ProgressPosition,localProducts.Count));

            foreach (var product in localProducts)
            {
                var info = new { p = product };
                SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SetProgress, ProgressPosition);
                SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format("{0}", info.p.Name));
                SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0}/{1}", ProgressPosition, localProducts.Count));
                try
                {
                    var errorCountBefore = Errors?.Count ?? 0;
                    DownloadProductFiles(worker , product, pathToFiles, ref Errors);
                    var downloadFailed = (Errors?.Count ?? 0) > errorCountBefore;
                    ProductNew serverProduct = onlineProductsList.Where(s => s.Files.Filename == info.p.Files.Filename).FirstOrDefault();
                    ProductNew existingProduct = ZalbeNo.localProducts.Where(s => s.Files.Filename == info.p.Files.Filename).FirstOrDefault();

                    if (existingProduct != null && serverProduct != null && !downloadFailed)
                    {
                        ZalbeNo.localProducts.Remove(existingProduct);
                    }

                    if (serverProduct != null && !downloadFailed)
                    {
                        serverProduct.UpdateAvailable = false;
                        existingProduct = serverProduct.Clone();
                        ZalbeNo.localProducts.Add(existingProduct);
                    }
                }
                catch (Exception ex)
                {
                    var Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    Log.Error(ex.Message ?? string.Empty);
                    var waitForm = System.Windows.Forms.Application.OpenForms.OfType<WaitForm1>().Where(x => x is WaitForm1).FirstOrDefault();
                    if (waitForm != null && waitForm.InvokeRequired)
                    {
                        waitForm.BeginInvoke(new Action(() => DevExpress.XtraEditors.XtraMessageBox.Show(waitForm, ex.Message)));
                    }
                    else
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(waitForm, ex.Message);
                    }

                    worker.IsCanceled = true;
                }
                ProgressPosition++;
                SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SetProgress, ProgressPosition);
                SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, string.Format("{0}", product.Name));
                SplashScreenManager1.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, string.Format("{0}/{1}", ProgressPosition, localProducts.Count));

                if (worker.IsCanceled) break;
            }
            if (DoConfigDownload)
            {
                API.SaveConfigJson(OnlineConfig, $@"{PelteDex.RenraBex.Settings.LocalFolder}\{Properties.Settings.GetDefaultInstance().ConfigFile}");
            }
        }

        private static ProductFileInfo DownloadProductFile(ProductNew product, string filePath, ref List<string> Errors, bool DownloadRVT, bool DownloadTXT)
        {
            if(!filePath.EndsWith(@"\"))
            {
                filePath = filePath + @"\";
            }            
            try
            {
                var useAzure = !PelteDex.RenraBex.Settings.UseClassicApi;
                ProductFileInfo pfi = new ProductFileInfo();
                if (useAzure)
                {
                    var files = ProductCatalog.GetProductFiles(product);
                    if (files != null && files.Count > 1)
                    {
                        var txt_ = files.Where(x => x.Extension == ".txt").FirstOrDefault();
                        pfi.TXT = txt_?.FullName;
                        var rfa_ = files.Where(x => x.Extension == ".rfa").FirstOrDefault();
                        pfi.RFA = rfa_?.FullName;
                    }
                    return pfi;
                }

                using (var client = new System.Net.WebClient())
                {
                    client.Headers.Add("user-agent", "AxisReviTool/2021 (compatible; MSIE 6.0; Windows NT 5.1; SV1; TargetProcessName Revit.exe)");
                    client.Headers.Add("Accept",
                        "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");

                    string rfaFilePath, rfaFileUrl, txtFilePath, txtFileUrl;
                    string fileUrl = string.Format("{0}{1}", OnlineConfig.Urls.File, product.Files.File);
                    rfaFileUrl = string.Format("{0}{1}", OnlineConfig.Urls.File, product.Files.File);
                    txtFileUrl = string.Format("{0}{1}", OnlineConfig.Urls.File, product.Files.File);
                    txtFileUrl = txtFileUrl.Replace(".rfa", ".txt");

                    rfaFilePath = String.Format(@"{0}{2}\{1}.rfa", filePath, product.Files.Filename, product.ProductSystem);
                    txtFilePath = String.Format(@"{0}{2}\{1}.txt", filePath, product.Files.Filename, product.ProductSystem);

                    if (!IsWithinFolder(filePath, rfaFilePath) || !IsWithinFolder(filePath, txtFilePath))
                    {
                        Errors.Add(string.Format("{0} : {1}", "File path is outside the library folder", rfaFilePath));
                        return pfi;
                    }

                    pfi.RFA = rfaFilePath;
                    pfi.TXT = txtFilePath;

                    var rvtFile = product.Files.Version;

                    var currentLocalFile = localProducts.Where(l => l.Files.Filename == product.Files.Filename).FirstOrDefault();

                    if (!Directory.Exists(Path.GetDirectoryName(rfaFilePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(rfaFilePath));
                    }

                    if (currentLocalFile == null || currentLocalFile != null && product.IsNewerThan(currentLocalFile) || !File.Exists(rfaFilePath))
                    {
                        if (DownloadRVT)
                        {
                            var sw = new Stopwatch();
                            sw.Start();
                            try
                            {
                                client.DownloadFile(rfaFileUrl, rfaFilePath);
                            }
                            catch (Exception ex)
                            {
                                var Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                                Log.Error(ex.Message ?? string.Empty);
                                Errors.Add(string.Format("{0} : {1}", ex.Message, fileUrl));
                            }
                            sw.Stop();
                        }

                        if (!Directory.Exists(Path.GetDirectoryName(txtFilePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(txtFilePath));
                        }

                        if (DownloadTXT)
                        {
                            var sw2 = new Stopwatch();
                            sw2.Start();
                            try
                            {
                                if (!IsFileLocked(new FileInfo(txtFilePath)))
                                {
                                    client.DownloadFile(txtFileUrl, txtFilePath);
                                }
                            }
                            catch (Exception ex)
                            {
                                var Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                                Log.Error(ex.Message ?? string.Empty);
                                Errors.Add(string.Format("{0} : {1}", ex.Message, txtFileUrl));
                            }
                            sw2.Stop();
                        }


                    }
                }
                return pfi;
            }
            catch
            {
                throw;
            }
        }

        private static bool IsWithinFolder(string baseFolder, string path)
        {
            var root = Path.GetFullPath(baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}

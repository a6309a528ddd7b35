/*
 * Shows the products placed in the active Revit document in a tree, lets the user choose a
 * replacement symbol per row or per family, and queues the chosen rows for an update that runs
 * from Revit's Idling event. The constructor builds the service objects and subscribes to static
 * settings and document events; Shown calls LoadItems, which loads the product catalogue, matches
 * it against document elements and binds the updatable items to the tree. The update button only
 * stores the selected products in _refProducts and sets the static method; Application_Idling then
 * runs the update and reloads the tree. Settings, project and document changes rebuild the
 * services through ReloadDataSource, and the volatile _isClosing flag, set on closing, stops
 * reloads and caption updates once the form is going away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Windows.Forms;
using PelteDex.Classes.Email;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonForms;
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Functions;
using TelnoBex.Classes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using log4net.Appender;
using Resources = PelteDex.Properties.Resources;

#pragma warning disable RCS1046
#pragma warning disable RCS1213

namespace PelteDex.ZalbeNo;

public class ZalbeNo : RibbonForm
{
    /// <summary>
    /// Set by StopProcessing and by OnCurrentDocumentChanged, and read by every reload and caption
    /// path; it is volatile because UpdateDesignStandardCaption can be reached off the UI thread
    /// and must see the latest value.
    /// </summary>
    private volatile bool _isClosing = false;
    /// <summary>
    /// Static, so it is shared by every instance of the form; LoadItems hands it by ref to
    /// LoadProducts, which may replace it on each load.
    /// </summary>
    public static TelnoBex.Classes.Config OnlineConfig;
    /// <summary>
    /// Static mode handed to ExecuteUpdate; btnUpdate_ItemClick sets it to Method.Load just before
    /// queuing products.
    /// </summary>
    public static Method method;
    public bool ApplicationIdleEnabled = false;
    public ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Static list shared across instances; ReloadDataSource empties it before reloading from the
    /// API.
    /// </summary>
    public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BindingList<ProductNew> _refProducts = new BindingList<ProductNew>();

    /// <summary>
    /// Full product catalogue, filled by ref in LoadItems and used to match document elements and
    /// to drive the update.
    /// </summary>
    public BindingList<ProductNew> _Products;
    /// <summary>
    /// Rows currently bound to the tree; UpdateButtonStates, btnClear_ItemClick and the Excel
    /// export all read from this list.
    /// </summary>
    public BindingList<ProductNew> _items;
    /// <summary>
    /// Re-entrancy guard for Application_Idling; UpdateButtonStates also reads it to disable both
    /// buttons while an update is running.
    /// </summary>
    public bool IdleEventRunning = false;
    public List<MySelectionItem> symbolList = new List<MySelectionItem>();
    private List<string> _localCultures = new List<string>();

    /// <summary>
    /// Passed into every ExecuteUpdate call so that the update handler can coordinate its work
    /// through one shared lock object.
    /// </summary>
    private readonly PelteDex.RenraBex.Locker _locker = new PelteDex.RenraBex.Locker();

    // 分层服务接口
    private PelteDex.ZalbeNo.Core.Services.IProductService _productService;
    private RepositoryBase _productRepository;
    private IUpdateRunner _updateService;
    private IProductFileBuilder _fileBuilder;
    private readonly PelteDex.ZalbeNo.Infrastructure.Logging.UpdateToolLogger _logger;
    /// <summary>
    /// True only when the setting is on and a Redis connection test passes; it is re-evaluated in
    /// the constructor and in ReloadDataSource.
    /// </summary>
    private static bool useRedis = Settings.UseRedisCache;
    /// <summary>
    /// Readonly and wrapped around the tree once; ReloadDataSource hands this same controller to
    /// each new UpdateService, so the tree binding survives reloads.
    /// </summary>
    private readonly IProductTreeController _gridService;
    private IProductLoader _gridBindingService;
    private IExportService _excelExportService;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ExternalCommandData _commandData;

    private System.ComponentModel.IContainer components = null;
    private RibbonControl ribbon;
    private RibbonPage ribbonPage1;
    private RibbonPageGroup ribbonPageGroup1;
    private RibbonStatusBar ribbonStatusBar;
    private LayoutControl layoutControl1;
    private LayoutControlGroup Root;
    private LookUpEdit lookUpEdit1;
    private LayoutControlItem layoutControlItem1;
    private BarButtonItem btnUpdate;
    private SplashScreenManager waitform;
    private BarButtonItem btnClose;
    private BarButtonItem btnClear;
    private BarButtonItem btnReset;
    private LabelControl labelControl1;
    private BarButtonItem btnSupport;
    private RibbonPageGroup ribbonPageGroupSupport;
    private BarAndDockingController barAndDockingController1;
    private BarButtonItem bbiSaveToExcel;
    private RibbonPageGroup ribbonPageGroupExport;
    private XtraSaveFileDialog sfdYourExportPath;
    private BarButtonItem btnSelectAll;
    private BarButtonItem btnUnselectAll;
    private TreeList main;
    private LayoutControlItem layoutControlItem2;
    private RepositoryItemLookUpEdit rleSymbols;
    private RepositoryItemButtonEdit rbeSymbol;
    private BarButtonItem btnReload;
    private RibbonPageGroup ribbonPageGroupLoad;
    private RibbonPageGroup ribbonPageGroupUpdate;
    private LayoutControlItem layoutControlItem3;
    private RepositoryItemTextEdit rleLocales;
    private RepositoryItemCheckEdit rccLoad;
    private BarStaticItem barStaticDesignStandard;

    public ExternalCommandData CommandData
    {
        get { return _commandData; }
    }

    internal void SetCommandData(ExternalCommandData commandData)
    {
        _commandData = commandData;
    }

    public ZalbeNo(ExternalCommandData _CommandData)
    {
        // InitializeComponent must run first because TreeListController below wraps main, which is
        // created there.
        InitializeComponent();
        SetCommandData(_CommandData);

        // --- 初始化分层服务 ---
        _productService = new PelteDex.ZalbeNo.Core.Services.ProductService();
        _fileBuilder = new ProductFileBuilder();
        // The update handler and the form share one file builder, which rpeItem_ButtonClick also
        // hands to the tree controller.
        _updateService = new ProductUpdateHandler(_fileBuilder);
        _gridService = new TreeListController(main);
        _logger = new PelteDex.ZalbeNo.Infrastructure.Logging.UpdateToolLogger(typeof(ZalbeNo));
        _productRepository = new PelteDex.ZalbeNo.Data.Repositories.ProductRepository();
        // Combines the product service, repository and tree controller; LoadItems drives loading,
        // matching and binding through it.
        _gridBindingService = new UpdateService(_productService, _productRepository, _gridService);
        _excelExportService = new ExcelExporter();

        // 检查Redis是否启用且连接正常
        useRedis = Settings.UseRedisCache;
        if (useRedis)
        {
            // A failed connection test turns the cache off for this form even when the setting
            // asks for it.
            useRedis = TelnoBex.API.IsRedisConnected();
        }

        FontApplier.ApplyFontToControls(this, StringTable.zs(-510981527));

        // 添加换色方案
        barAndDockingController1.LookAndFeel.UseDefaultLookAndFeel = false;
        // The controller opts out of the default look and feel so that this skin applies only to
        // bars it controls.
        barAndDockingController1.LookAndFeel.SetSkinStyle("Blue", "Office Blue Light");
        barAndDockingController1.LookAndFeel.UpdateStyleSettings();
        // 监听设置改变事件
        Settings.Load();
        // These handlers are on static events and must be removed in ZalbeNo_FormClosing,
        // or the closed form stays referenced and keeps reloading.
        Settings.DataSourceSettingsChanged += OnDataSourceSettingsChanged;
        // Settings.Load runs before these subscriptions so that loading the settings does not fire
        // a reload on a half-built form.
        Settings.ProjectDataSourceSettingsChanged += OnProjectDataSourceSettingsChanged;

        Global.CurrentDocumentChanged += OnCurrentDocumentChanged;
        ProjectSettingsStorage.AddProjectSettingsSaved(OnProjectSettingsSaved);

        // Reads ActiveUIDocument without null checks, so the constructor needs an open document;
        // later calls go through GetCurrentDocument instead.
        UpdateDesignStandardCaption(CommandData.Application.ActiveUIDocument.Document);
    }

    private Document GetCurrentDocument()
    {
        // Null-propagating, so it returns null when there is no active document;
        // OnCurrentDocumentChanged uses that to blank the caption.
        return CommandData?.Application?.ActiveUIDocument?.Document;
    }

    private UIDocument GetCurrentUIDocument()
    {
        return CommandData?.Application?.ActiveUIDocument;
    }

    private BindingList<ProductNew> GetRefProducts()
    {
        return _refProducts;
    }

    private void SetRefProducts(BindingList<ProductNew> products)
    {
        _refProducts = products;
    }

    internal static BindingList<ProductNew> GetTreeProducts(ZalbeNo tool)
    {
        // Delegates to the tree controller, so the result reflects the tree's checked state rather
        // than the _items list.
        return tool._gridService.GetSelectedProducts();
    }

    private void btnUpdate_ItemClick(object sender, ItemClickEventArgs e)
    {
        var selectedProducts = GetTreeProducts(this);
        // A confirmation is asked only above five products: six selected rows prompt, five do not,
        // and any answer but Yes cancels.
        if (selectedProducts.Count > 5)
        {
            if (XtraMessageBox.Show(Resources.WarnMoreThanFiveFamilies, Resources.Confirmation,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
        }

        // Only queues the products; the update runs later in Application_Idling, which picks up
        // this list and the method set below.
        SetRefProducts(selectedProducts);
        // PostEditor then CloseEditor commit any cell still being edited, so a symbol chosen just
        // before the click reaches the bound rows.
        main.PostEditor();
        main.CloseEditor();
        main.GetFocusedRow();
        method = Method.Load;
        UpdateButtonStates();
        _localCultures.Clear();
    }

    public void Application_Idling(object sender, IdlingEventArgs e)
    {
        if (IdleEventRunning)
        {
            return;
        }

        // The flag is reset in finally, so an exception from ExecuteUpdate cannot leave later idle
        // calls blocked.
        IdleEventRunning = true;
        try
        {
            if (GetRefProducts().Count > 0)
            {
                var doc = GetCurrentDocument();
                var uidoc = GetCurrentUIDocument();
                // Runs the update for the queued products against the current document, then
                // LoadItems(false) rebuilds the tree so it shows the changed elements.
                _updateService.ExecuteUpdate(this, doc, uidoc, GetRefProducts(), _Products, Log, waitform, _locker, CommandData, method);
                LoadItems(false);
            }
        }
        finally
        {
            IdleEventRunning = false;
        }
        // Runs after finally, so it is skipped when an exception escapes the update.
        UpdateButtonStates();
    }

    internal void UpdateButtonStates()
    {
        if (_isClosing)
        {
            return;
        }

        var updateEnabled = true;
        var clearEnabled = true;
        // While products are queued and an update is running, both buttons are turned off
        // regardless of the rows.
        if (GetRefProducts().Count > 0 && IdleEventRunning)
        {
            updateEnabled = false;
            clearEnabled = false;
        }
        else
        {
            // With no rows both buttons go off; the checks below can only turn Update off further.
            if (_items.Count == 0)
            {
                updateEnabled = false;
                clearEnabled = false;
            }

            // Update needs some row with a non-empty symbol name and some row that has a symbol
            // and is checked; these may be different rows. For example, three rows with symbols
            // but none checked leave Update off and Clear on.
            var checkedItem = _items
                .Where(x => x.SelectedSymbol != null && !string.IsNullOrEmpty(x.SelectedSymbol.SymbolName))
                .FirstOrDefault();
            if (checkedItem == null)
            {
                updateEnabled = false;
            }

            var checkedItemCount = _items.Where(x => x.SelectedSymbol != null && x.Selected).Count();
            if (checkedItemCount == 0)
            {
                updateEnabled = false;
            }
        }

        // Begin/EndUpdate batch the two Enabled changes into one repaint.
        btnClear.BeginUpdate();
        btnUpdate.BeginUpdate();
        btnUpdate.Enabled = updateEnabled;
        btnClear.Enabled = clearEnabled;
        btnUpdate.EndUpdate();
        btnClear.EndUpdate();
    }

    private void btnClear_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Keeps the first row of each FamilyName so the dialog lists each family once: rows A, A,
        // B become A, B.
        var uniqueProducts = new BindingList<ProductNew>(_items.GroupBy(x => x.FamilyName).Select(g => g.First()).ToList());
        var modifyForm = new ModifyMultiple(uniqueProducts);
        if (modifyForm.ShowDialog(this) == DialogResult.OK)
        {
            var selectedProduct = modifyForm.FamilyName.EditValue as ProductNew;
            var symbol = modifyForm.SelectedSymbol.EditValue as FamilySymbolSelection;
            if (selectedProduct != null && symbol != null)
            {
                // The symbol picked in the dialog is applied to every row of that family, so
                // choosing A and symbol S sets both A rows to S.
                var matchingProducts = _items.Where(x => x.FamilyName == selectedProduct.FamilyName).ToList();
                // BeginUpdate/EndUpdate hold repainting until all matching rows and column widths
                // are updated.
                main.BeginUpdate();
                foreach (var product in matchingProducts)
                {
                    product.SelectedSymbol = symbol;
                }

                main.BestFitColumns();
                UpdateButtonStates();
                main.EndUpdate();
            }
        }
    }

    private void btnReset_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Reset passes false and Reload passes true to LoadItems; the flag goes to SetLoading and
        // chooses whether loading goes to the API.
        LoadItems(false);
    }

    private void btnReload_ItemClick(object sender, ItemClickEventArgs e)
    {
        LoadItems(true);
    }

    private void btnClose_ItemClick(object sender, ItemClickEventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Rebuilds the tree in steps: load the catalogue, collect document elements, match them to
    /// products while collecting unmatched element names, keep the updatable items, then bind and
    /// report unavailable ones.
    /// </summary>
    private void LoadItems(bool getFromAPI = true)
    {
        if (_isClosing)
        {
            return;
        }

        // The stopwatch and these log calls only time the load for diagnostics and do not affect
        // the result.
        DiagnosticLog.LogInfo("Is load from API = " + getFromAPI);
        var sw = new Stopwatch();
        sw.Start();

        _gridBindingService.SetLoading(getFromAPI);
        symbolList.Clear();

        var forWindowsUserMapping = new Dictionary<string, string>();
        // Fills _Products and OnlineConfig by ref; the user mapping dictionary is local and is not
        // kept after this call.
        _gridBindingService.LoadProducts(useRedis, ref _Products, ref OnlineConfig, ref forWindowsUserMapping, true);

        var doc = GetCurrentDocument();
        List<Element> elementsFromDocument = _gridBindingService.GetElementsFromDocument(doc);
        var unmatchedElements = new List<string>();
        // Elements that match no catalogue product go into unmatchedElements, which
        // FindUnavailable receives at the end.
        var ProductsRevit = _productRepository.GetItemsFromAPI(elementsFromDocument, _Products, ref unmatchedElements);
        var items = _productService.GetAllUpdatableItems(ProductsRevit);

        _gridBindingService.CopyProducts(ProductsRevit, items);

        // Checked again because loading can take long and the form may have started closing in the
        // meantime; then the tree is not rebound.
        if (!_isClosing)
        {
            _items = items;
            _gridService.ConfigureRepositoryItems(items, rleLocales, rleSymbols, rccLoad);
            UpdateButtonStates();
        }

        _gridBindingService.FindUnavailable(items, unmatchedElements);
        sw.Stop();
        DiagnosticLog.EndTimerVerbose("User Interface Binding Finished");
    }

    /// <summary>
    /// Shown modally and returned after it closes, so the tree controller can read the user's
    /// choice; passed as a delegate to HandleButtonPressed.
    /// </summary>
    private frmProductSelector ShowProductSelector(ProductNew product)
    {
        var selectForm = new frmProductSelector(CommandData, product);
        selectForm.ShowDialog(this);
        return selectForm;
    }

    private void rpeItem_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
        // Handles buttons from both the symbol lookup and the symbol button editor; the tree
        // controller decides what each press does.
        _gridService.HandleButtonPressed(sender as TreeList, e, _fileBuilder, ShowProductSelector);
    }

    private void bbiSaveToExcel_ItemClick(object sender, ItemClickEventArgs e)
    {
        var result = sfdYourExportPath.ShowDialog();
    }

    private void sfdYourExportPath_FileOk(object sender, CancelEventArgs e)
    {
        // Exporting runs on the dialog's FileOk event; e.Cancel is never set, so the dialog closes
        // even when the export fails.
        try
        {
            _excelExportService.ExportToTree(_items.ToList(), sfdYourExportPath.FileName, main);
        }
        catch (Exception ex)
        {
            // The failure is logged and shown to the user instead of propagating out of the dialog
            // event.
            Log.Error(Resources.UnableToExportExcelFile + ex.Message);
            XtraMessageBox.Show(ex.Message);
        }
    }

    private void ZalbeNo_Load(object sender, EventArgs e)
    {
        // These SplashScreenManager settings are static, so they affect every wait and splash form
        // in the process, not only this form's.
        SplashScreenManager.ActivateParentOnWaitFormClosing = false;
        SplashScreenManager.ActivateParentOnSplashFormClosing = false;
        main.Refresh();
    }

    #region DevExpress WinForms Grid自定义绘制

    private void GridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
    {
        // Each of these handlers keeps the current font size and style and only swaps the face for
        // the fallback font.
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView1_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView1_CustomDrawFilterPanel(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView1_CustomDrawFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView1_CustomDrawFooterCell(object sender, DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView1_CustomDrawEmptyForeground(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView1_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView1_CustomDrawGroupRowCell(object sender, DevExpress.XtraGrid.Views.Base.RowGroupRowCellEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView1_CustomDrawRowFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView2_CustomDrawFooterCell(object sender, DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView2_CustomDrawGroupRowCell(object sender, DevExpress.XtraGrid.Views.Base.RowGroupRowCellEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView1_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView2_CustomDrawFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void GridView2_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
    {
        e.Appearance.Font = FontApplier.CreateFallbackFont(StringTable.zs(-510981527), e.Appearance.Font.Size, e.Appearance.Font.Style);
    }

    private void Main_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
    {
        // Any exception while painting is swallowed, so a cell that fails keeps its default text.
        try
        {
            if (e.Column.FieldName == "FamilyName")
            {
                var node = e.Node;
                // The FamilyName cell shows the controller's count in brackets when it is above
                // zero: a value Door with 3 becomes "Door (3)"; 0 leaves the text alone.
                var sum = _gridService.GetNodeLevel(node);
                if (sum > 0)
                {
                    var cellText = $"{e.CellValue} ({sum})";
                    e.CellText = cellText;
                }
            }
            else
            {
                if (e.Column.FieldName == "SelectedSymbol")
                {
                    // The Selected value is checked for bool first because category and other rows
                    // may not carry one.
                    var val = e.Node.GetValue("Selected");
                    if (val is bool)
                    {
                        var selected = (bool)e.Node.GetValue("Selected");
                        if (selected)
                        {
                            // A SelectedSymbol cell shows "*" only when its row is Selected and
                            // the controller reports the node as checked.
                            if (_gridService.IsNodeChecked(e.Node))
                            {
                                e.CellText = @"*";
                            }
                        }
                    }
                }
                else
                {
                    var val = e.Node.GetValue("Selected");
                    if (val is bool)
                    {
                        var selected = (bool)e.Node.GetValue("Selected");
                        if (selected)
                        {
                            // On checked rows every column other than FamilyName and
                            // SelectedSymbol is drawn blank.
                            e.CellText = string.Empty;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void Main_NodeChanged(object sender, NodeChangedEventArgs e)
    {
        // Mirrors the node checkbox into ProductNew.Selected, which is what UpdateButtonStates
        // counts; nodes whose record is not a ProductNew are ignored.
        var pn = main.GetDataRecordByNode(e.Node) as ProductNew;
        if (pn != null)
        {
            pn.Selected = e.Node.Checked;
        }
    }

    #endregion // DevExpress WinForms Grid自定义绘制

    private void btnSupport_ItemClick(object sender, ItemClickEventArgs e)
    {
        Log.Info("Opening Support Form");
        var logCopyPath = string.Empty;
        try
        {
            // Uses the first rolling file appender only; with none configured, no log copy is
            // attached to the form.
            var appender = Log.Logger.Repository.GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();
            if (appender != null)
            {
                var fileInfo = new FileInfo(appender.File);
                if (fileInfo.Exists)
                {
                    // Copies the log to a name with the UTC day as (yyyyMMdd) inserted before
                    // .log; FileInfo.CopyTo does not overwrite, so a second copy on the same day
                    // throws, the error is logged and logCopyPath stays empty.
                    var fileInfo1 = fileInfo.CopyTo(appender.File
                        .Replace(@".log", DateTime.UtcNow.ToString("(yyyyMMdd)") + @".log"));
                    if (fileInfo1.Exists)
                    {
                        logCopyPath = fileInfo1.FullName;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error(StringTable.zs(-511003438) + ex.Message);
        }

        // Disposed when the method returns, after its fields have been read.
        using var fs = new SupportForm(CommandData, logCopyPath);
        if (fs.ShowDialog() == DialogResult.OK)
        {
            var atts = new List<Attachment>();
            // The selected log rows are sent as an attachment named Log.txt, base64 encoded.
            if (!string.IsNullOrEmpty(fs.LogInfoNRows))
            {
                var atch = new Attachment();
                atch.name = "Log.txt";
                atch.base64 = MailerHelperClasses.StringToBase64(fs.LogInfoNRows);
                atts.Add(atch);
            }

            // A user-chosen file is attached only if the path is filled in and the file exists.
            if (!string.IsNullOrEmpty(fs.AttatchmentPath.Text))
            {
                var finfo = new FileInfo(fs.AttatchmentPath.Text);
                if (finfo.Exists)
                {
                    var atch = new Attachment();
                    atch.name = finfo.Name;
                    atch.base64 = MailerHelperClasses.FileToBase64(finfo);
                    atts.Add(atch);
                }
            }

            var eye = "Environment: " + Global.ifs();
            var rev = "Revit Version: " + CommandData.Application.Application.VersionNumber;
            var fv = "Revit File Version: " + CommandData.Application.Application.VersionBuild;
            var app = string.Empty;
            var uid = CommandData.Application.ActiveUIDocument;
            if (uid != null)
            {
                var doc = uid.Document;
                if (doc != null)
                {
                    // Title-cases the document's display unit system name; it stays empty when
                    // there is no active document.
                    app = System.Windows.Forms.Application.CurrentCulture.TextInfo.ToTitleCase(doc.DisplayUnitSystem.ToString()) ??
                          string.Empty;
                }
            }

            var prefix = StringTable.zs(-510982547);
            // The same prefix is removed from each of the four environment strings before they go
            // into the report.
            var fps = new List<string> { rev.Replace(prefix, string.Empty), fv.Replace(prefix, string.Empty), eye.Replace(prefix, string.Empty), app.Replace(prefix, string.Empty) };
            HttpResponseMessage resps = MailerHelperClasses.ReportIssue(fs.Subject.Text, fs.CustomerName.Text + Environment.NewLine + Environment.NewLine +
                                                                           fs.Description.Text + Environment.NewLine + Environment.NewLine +
                                                                           fs.AdditionalInformation.Text,
                atts, fps, fs.Email.Text);
            // A message is shown only for a success status code.
            if (resps.IsSuccessStatusCode)
            {
                XtraMessageBox.Show(@"Issue sent successfully");
            }
        }
    }

    private void btnSelectAll_ItemClick(object sender, ItemClickEventArgs e)
    {
        _gridService.SelectAllProducts();
    }

    private void btnUnselectAll_ItemClick(object sender, ItemClickEventArgs e)
    {
        _gridService.ClearSelection();
    }

    private void SymbolEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
        // Only the glyph button is forwarded; the combo button keeps its normal drop-down
        // behaviour.
        if (e.Button.Kind == ButtonPredefines.Glyph)
        {
            var editor = sender as LookUpEdit;
            if (editor == null)
            {
                return;
            }

            // The in-place editor's parent is the TreeList, which rpeItem_ButtonClick expects as
            // its sender.
            var treeList = editor.Parent as TreeList;
            if (treeList != null)
            {
                rpeItem_ButtonClick(treeList, e);
            }
        }
    }

    /// <summary>
    /// Wired to each per-node symbol lookup; expects a focused node, as node.Id is read without a
    /// null check.
    /// </summary>
    private void Menu_Edit(object sender, EventArgs e)
    {
        LookUpEdit senderLookupEdit = sender as LookUpEdit;
        var frm = main;
        TreeListNode node = frm.FocusedNode;
        var pn = frm.GetRow(node.Id) as ProductNew;
        if (pn != null)
        {
            // For a category row, the chosen symbol and the category's symbol list are copied to
            // its direct children, matched by ParentNodeId, but only if at least one child is not
            // itself a category.
            if (pn.IsCategory)
            {
                var data = main.DataSource as BindingList<ProductNew>;
                if (data != null)
                {
                    var x = data.Where(y => y.ParentNodeId == pn.NodeId).ToList();
                    var count2 = x.Count(y => !y.IsCategory);
                    if (count2 > 0)
                    {
                        foreach (var productNew in x)
                        {
                            // A null or non-matching edit value leaves the child's symbol
                            // unchanged while its symbol list is still replaced.
                            var selectedSymbol = senderLookupEdit.EditValue as FamilySymbolSelection;
                            if (selectedSymbol != null)
                            {
                                productNew.SelectedSymbol = selectedSymbol;
                            }

                            productNew.SymbolNames = pn.SymbolNames;
                        }
                    }
                }
            }

            _gridService.ExpandNode(node);
            frm.RefreshNode(node);
        }

        // Commits the edit and refits columns for category and non-category rows alike.
        main.PostEditor();
        main.BestFitColumns();
    }

    private void main_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
        UpdateButtonStates();
    }

    private void repositoryItemLookUpEdit1_SelectionChanged(object sender, PopupSelectionChangedEventArgs e)
    {
        var senderLookupEdit = sender as LookUpEdit;
        if (senderLookupEdit != null)
        {
            var node = main.FocusedNode;
            if (node != null)
            {
                // The cast requires the Selected value to be a bool; unselected rows are expanded
                // and redrawn when the popup selection changes.
                var isSelected = (bool)node.GetValue("Selected");

                if (!isSelected)
                {
                    _gridService.ExpandNode(node);
                    main.RefreshNode(node);
                }
            }
        }
    }

    private void main_Shown(object sender, EventArgs e)
    {
        LoadItems(false);
    }

    private void rleSymbols_EditValueChanged(object sender, EventArgs e)
    {
        main.PostEditor();
        main.BestFitColumns();
    }

    private void main_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
    {
        // Nodes with a negative Id keep the tree's default editor.
        if (e.Node.Id < 0)
        {
            return;
        }

        if (e.Column.FieldName == @"SelectedSymbol")
        {
            e.RepositoryItem = rleSymbols;
        }

        // For this column, a node whose children have children gets no editor, while a node whose
        // children are leaves, or a leaf node, gets the symbol button editor.
        if (e.Node.HasChildren)
        {
            if (e.Node.Nodes.FirstNode.HasChildren)
            {
                if (e.Column.FieldName == StringTable.zs(-511003145))
                {
                    e.RepositoryItem = null;
                }
            }
            else
            {
                if (e.Column.FieldName == StringTable.zs(-511003145))
                {
                    e.RepositoryItem = rbeSymbol;
                }
            }
        }
        else
        {
            if (e.Column.FieldName == StringTable.zs(-511003145))
            {
                e.RepositoryItem = rbeSymbol;
            }
        }

        // For SelectedSymbol the final editor is a new lookup built for each node from its own
        // SymbolNames, so each row lists only its own symbols.
        if (e.Column.FieldName == @"SelectedSymbol")
        {
            var view = sender as TreeList;

            var row2 = view.GetRow(e.Node.Id);
            var product = row2 as ProductNew;
            var m = new RepositoryItemLookUpEdit();
            m.Buttons.Add(new EditorButton(ButtonPredefines.Glyph));
            // Takes the image from the second button of rleSymbols, the glyph added after its
            // combo button in InitializeComponent.
            m.Buttons[1].Image = rleSymbols.Buttons[1].Image;
            main.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            m.DataSource = product.SymbolNames;
            m.AsComboBox("Name", "Name");
            m.DisplayMember = @"Name";
            e.RepositoryItem = m;
            // Each new lookup gets its own handlers, so a value change runs Menu_Edit and the
            // glyph button goes through SymbolEdit_ButtonClick.
            m.EditValueChanged += Menu_Edit;
            m.ButtonClick += SymbolEdit_ButtonClick;
        }
    }

    /// <summary>
    /// Re-reads the Redis and blob settings, rebuilds every service except the readonly tree
    /// controller and logger, empties the cached lists and loads again from the API.
    /// </summary>
    private void ReloadDataSource()
    {
        try
        {
            if (_isClosing)
            {
                return;
            }

            useRedis = Settings.UseRedisCache;
            if (useRedis)
            {
                useRedis = TelnoBex.API.IsRedisConnected();
            }

            // The blob storage environment is process-wide and chosen from the current setting
            // before any service reloads data.
            if (Settings.UseAxisFileBlob)
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.AxisFileBlob);
            }
            else
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.Default);
            }

            _productService = new PelteDex.ZalbeNo.Core.Services.ProductService();
            _fileBuilder = new ProductFileBuilder();
            _updateService = new ProductUpdateHandler(_fileBuilder);
            _productRepository = new PelteDex.ZalbeNo.Data.Repositories.ProductRepository();
            _gridBindingService = new UpdateService(_productService, _productRepository, _gridService);
            _excelExportService = new ExcelExporter();

            _Products?.Clear();
            _items?.Clear();
            symbolList.Clear();
            localProducts.Clear();
            // If this throws, the catch logs it and tries once more with LoadItems(false); a
            // second failure is only logged.
            LoadItems(true);
        }
        catch (Exception ex)
        {
            var logger = new PelteDex.ZalbeNo.Infrastructure.Logging.UpdateToolLogger(typeof(ZalbeNo));
            logger.Error(string.Format(StringTable.zs(-511004103), ex));
            if (!_isClosing)
            {
                try
                {
                    LoadItems(false);
                }
                catch (Exception retryEx)
                {
                    logger.Error(string.Format(StringTable.zs(-511004148), retryEx));
                }
            }
        }
    }

    private void OnDataSourceSettingsChanged(object sender, EventArgs e)
    {
        if (_isClosing)
        {
            return;
        }

        ReloadDataSource();
    }

    private void OnProjectDataSourceSettingsChanged(object sender, EventArgs e)
    {
        if (_isClosing)
        {
            return;
        }

        ReloadDataSource();
    }

    private void ZalbeNo_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The flag is set before unsubscribing so that work already under way stops at its next
        // _isClosing check.
        StopProcessing();
        ProjectSettingsStorage.RemoveProjectSettingsSaved(OnProjectSettingsSaved);
        Global.CurrentDocumentChanged -= OnCurrentDocumentChanged;
        Settings.DataSourceSettingsChanged -= OnDataSourceSettingsChanged;
        Settings.ProjectDataSourceSettingsChanged -= OnProjectDataSourceSettingsChanged;
    }

    private void OnCurrentDocumentChanged(object sender, DocumentChangedEventArgs e)
    {
        try
        {
            var doc = GetCurrentDocument();
            if (doc != null)
            {
                // When the new document has no design standard, the user is asked to set one; if
                // it is still not set, the form marks itself closing and closes.
                if (!DesignStandardHelper.HasDesignStandard(CommandData))
                {
                    var isSet = DesignStandardHelper.EnsureDesignStandardIsSet(CommandData, StringTable.zs(-511004050), true);
                    if (!isSet)
                    {
                        _isClosing = true;
                        // Close is posted to the UI thread when this runs on another thread; the
                        // return skips the reload for the document being left.
                        if (InvokeRequired)
                        {
                            BeginInvoke(new MethodInvoker(() => Close()));
                        }
                        else
                        {
                            Close();
                        }

                        return;
                    }
                }

                // Order matters: caption, then fill patterns, then the full reload for the new
                // document.
                UpdateDesignStandardCaption(doc);
                LoadFillPatterns(doc);
                ReloadDataSource();
            }
            else
            {
                // Without an active document only the caption is updated, from a null document.
                UpdateDesignStandardCaption(null);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-510964437) + ex.Message, ex);
        }
    }

    /// <summary>
    /// Saving project settings refreshes the caption and reloads, but only while a document is
    /// open.
    /// </summary>
    private void OnProjectSettingsSaved(object sender, ProjectSettingsSavedEventArgs e)
    {
        if (_isClosing)
        {
            return;
        }

        try
        {
            var doc = GetCurrentDocument();
            if (doc != null)
            {
                UpdateDesignStandardCaption(doc);
                ReloadDataSource();
            }
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511004072) + ex.Message, ex);
        }
    }

    private void LoadFillPatterns(Document doc)
    {
        try
        {
            if (_isClosing)
            {
                return;
            }

            // Binds each fill pattern's name and pattern to lookUpEdit1, whose layout item is set
            // to hidden in InitializeComponent.
            var fillPatterns = doc.GetElements<FillPatternElement>();
            var patterns = new BindingList<Patterns>(fillPatterns.Select(p => new Patterns { Name = p.Name, FillPattern = p.GetFillPattern() }).ToList());
            lookUpEdit1.Properties.DataSource = patterns;
        }
        catch (Exception ex)
        {
            _logger.Error(StringTable.zs(-511003985) + ex.Message, ex);
        }
    }

    private void UpdateDesignStandardCaption(Document doc)
    {
        if (_isClosing)
        {
            return;
        }

        DesignStandard designStandard = DesignStandardHelper.GetDesignStandard(doc);
        var displayName = DesignStandardHelper.GetDesignStandardDisplayName(designStandard);
        // Off the UI thread the caption change is posted with BeginInvoke; the check is repeated
        // inside because the form may close or be disposed before the posted call runs.
        if (InvokeRequired)
        {
            BeginInvoke(new MethodInvoker(() =>
            {
                if (!_isClosing && !IsDisposed)
                {
                    barStaticDesignStandard.Caption = displayName;
                }
            }));
        }
        else
        {
            if (!_isClosing && !IsDisposed)
            {
                barStaticDesignStandard.Caption = displayName;
            }
        }
    }

    /// <summary>
    /// Only raises the flag; reloads, caption updates and button refreshes check it and return
    /// early.
    /// </summary>
    internal void StopProcessing()
    {
        _isClosing = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the ribbon, tree and editors and wires every event handler used above; the tree uses
    /// recursive node checking with an indeterminate state, so checking a parent checks its
    /// children and raises NodeChanged for each, and btnClose is kept hidden in the ribbon.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        SuperToolTip superToolTip1 = new SuperToolTip();
        ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
        ToolTipItem toolTipItem1 = new ToolTipItem();
        SuperToolTip superToolTip2 = new SuperToolTip();
        ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
        ToolTipItem toolTipItem2 = new ToolTipItem();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalbeNo));
        SuperToolTip superToolTip3 = new SuperToolTip();
        ToolTipTitleItem toolTipTitleItem3 = new ToolTipTitleItem();
        ToolTipItem toolTipItem3 = new ToolTipItem();
        SuperToolTip superToolTip4 = new SuperToolTip();
        ToolTipTitleItem toolTipTitleItem4 = new ToolTipTitleItem();
        ToolTipItem toolTipItem4 = new ToolTipItem();
        EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
        SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
        SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
        SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
        SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
        SuperToolTip superToolTip5 = new SuperToolTip();
        ToolTipTitleItem toolTipTitleItem5 = new ToolTipTitleItem();
        ToolTipItem toolTipItem5 = new ToolTipItem();
        EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
        SerializableAppearanceObject serializableAppearanceObject5 = new SerializableAppearanceObject();
        SerializableAppearanceObject serializableAppearanceObject6 = new SerializableAppearanceObject();
        SerializableAppearanceObject serializableAppearanceObject7 = new SerializableAppearanceObject();
        SerializableAppearanceObject serializableAppearanceObject8 = new SerializableAppearanceObject();
        this.ribbon = new RibbonControl();
        this.barAndDockingController1 = new BarAndDockingController(this.components);
        this.btnUpdate = new BarButtonItem();
        this.btnClose = new BarButtonItem();
        this.btnClear = new BarButtonItem();
        this.btnReset = new BarButtonItem();
        this.btnSupport = new BarButtonItem();
        this.bbiSaveToExcel = new BarButtonItem();
        this.btnSelectAll = new BarButtonItem();
        this.btnUnselectAll = new BarButtonItem();
        this.btnReload = new BarButtonItem();
        this.barStaticDesignStandard = new BarStaticItem();
        this.ribbonPage1 = new RibbonPage();
        this.ribbonPageGroup1 = new RibbonPageGroup();
        this.ribbonPageGroupLoad = new RibbonPageGroup();
        this.ribbonPageGroupUpdate = new RibbonPageGroup();
        this.ribbonPageGroupExport = new RibbonPageGroup();
        this.ribbonPageGroupSupport = new RibbonPageGroup();
        this.ribbonStatusBar = new RibbonStatusBar();
        this.layoutControl1 = new LayoutControl();
        this.labelControl1 = new LabelControl();
        this.main = new TreeList();
        this.rleSymbols = new RepositoryItemLookUpEdit();
        this.rbeSymbol = new RepositoryItemButtonEdit();
        this.rleLocales = new RepositoryItemTextEdit();
        this.rccLoad = new RepositoryItemCheckEdit();
        this.lookUpEdit1 = new LookUpEdit();
        this.Root = new LayoutControlGroup();
        this.layoutControlItem1 = new LayoutControlItem();
        this.layoutControlItem2 = new LayoutControlItem();
        this.layoutControlItem3 = new LayoutControlItem();
        this.waitform = new SplashScreenManager(this, typeof(PelteDex.RenraBex.WaitForm1), true, true);
        this.sfdYourExportPath = new XtraSaveFileDialog(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
        this.layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.main)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rleSymbols)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rbeSymbol)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rleLocales)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rccLoad)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
        this.SuspendLayout();
        //
        // ribbon
        //
        this.ribbon.Controller = this.barAndDockingController1;
        this.ribbon.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(35, 39, 35, 39);
        this.ribbon.ExpandCollapseItem.Id = 0;
        this.ribbon.Items.AddRange(new BarItem[]
        {
            this.ribbon.ExpandCollapseItem,
            this.btnUpdate,
            this.btnClose,
            this.btnClear,
            this.btnReset,
            this.btnSupport,
            this.bbiSaveToExcel,
            this.btnSelectAll,
            this.btnUnselectAll,
            this.btnReload,
            this.barStaticDesignStandard
        });
        this.ribbon.Location = new System.Drawing.Point(0, 0);
        this.ribbon.Margin = new System.Windows.Forms.Padding(4);
        this.ribbon.MaxItemId = 14;
        this.ribbon.Name = StringTable.zs(-510958034);
        this.ribbon.OptionsMenuMinWidth = 385;
        this.ribbon.Pages.AddRange(new RibbonPage[] { this.ribbonPage1 });
        this.ribbon.ShowApplicationButton = DefaultBoolean.False;
        this.ribbon.ShowExpandCollapseButton = DefaultBoolean.False;
        this.ribbon.ShowPageHeadersMode = ShowPageHeadersMode.Show;
        this.ribbon.ShowQatLocationSelector = false;
        this.ribbon.ShowToolbarCustomizeItem = false;
        this.ribbon.Size = new System.Drawing.Size(1136, 158);
        this.ribbon.StatusBar = this.ribbonStatusBar;
        this.ribbon.Toolbar.ShowCustomizeItem = false;
        //
        // barAndDockingController1
        //
        this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
        //
        // btnUpdate
        //
        this.btnUpdate.Caption = StringTable.zs(-511003912);
        this.btnUpdate.Id = 1;
        this.btnUpdate.ImageOptions.Image = Resources.Update_Products_Ribbon_btn1_16x16;
        this.btnUpdate.ImageOptions.LargeImage = Resources.Update_Products_Ribbon_btn1_32x32;
        this.btnUpdate.Name = StringTable.zs(-511003930);
        toolTipTitleItem1.Text = StringTable.zs(-511003912);
        toolTipItem1.Text = StringTable.zs(-511003954);
        superToolTip1.Items.Add(toolTipTitleItem1);
        superToolTip1.Items.Add(toolTipItem1);
        this.btnUpdate.SuperTip = superToolTip1;
        this.btnUpdate.ItemClick += new ItemClickEventHandler(this.btnUpdate_ItemClick);
        //
        // btnClose
        //
        this.btnClose.Caption = StringTable.zs(-510982761);
        this.btnClose.Id = 3;
        this.btnClose.ImageOptions.Image = Resources.Close_Ribbon_btn2_32x32;
        this.btnClose.ImageOptions.LargeImage = Resources.Close_Ribbon_btn2_32x32;
        this.btnClose.Name = StringTable.zs(-511003767);
        this.btnClose.RibbonStyle = RibbonItemStyles.Large;
        this.btnClose.Visibility = BarItemVisibility.Never;
        this.btnClose.ItemClick += new ItemClickEventHandler(this.btnClose_ItemClick);
        //
        // btnClear
        //
        this.btnClear.Caption = StringTable.zs(-511003656);
        this.btnClear.Id = 4;
        this.btnClear.ImageOptions.Image = Resources.Update_Product_Family_ribbon_btn1_16x16;
        this.btnClear.ImageOptions.LargeImage = Resources.Update_Product_Family_ribbon_btn1_32x32;
        this.btnClear.Name = StringTable.zs(-511003684);
        this.btnClear.RibbonStyle = RibbonItemStyles.Large;
        toolTipTitleItem2.Text = StringTable.zs(-511003656);
        toolTipItem2.Text = resources.GetString(StringTable.zs(-511003708));
        superToolTip2.Items.Add(toolTipTitleItem2);
        superToolTip2.Items.Add(toolTipItem2);
        this.btnClear.SuperTip = superToolTip2;
        this.btnClear.ItemClick += new ItemClickEventHandler(this.btnClear_ItemClick);
        //
        // btnReset
        //
        this.btnReset.Caption = StringTable.zs(-511004628);
        this.btnReset.Id = 5;
        this.btnReset.ImageOptions.Image = Resources.Product_update_tool_32x32_yellow;
        this.btnReset.ImageOptions.LargeImage = Resources.Product_update_tool_32x32_yellow;
        this.btnReset.Name = StringTable.zs(-511004647);
        this.btnReset.RibbonStyle = RibbonItemStyles.Large;
        toolTipTitleItem3.Text = StringTable.zs(-511004628);
        toolTipItem3.Text = StringTable.zs(-511004546);
        superToolTip3.Items.Add(toolTipTitleItem3);
        superToolTip3.Items.Add(toolTipItem3);
        this.btnReset.SuperTip = superToolTip3;
        this.btnReset.ItemClick += new ItemClickEventHandler(this.btnReset_ItemClick);
        //
        // btnSupport
        //
        this.btnSupport.Caption = StringTable.zs(-511004426);
        this.btnSupport.Id = 6;
        this.btnSupport.ImageOptions.Image = Resources.Report_An_Issue_Ribbon_btn1_16x16;
        this.btnSupport.ImageOptions.LargeImage = Resources.Report_An_Issue_Ribbon_btn1_32x32;
        this.btnSupport.Name = StringTable.zs(-511004452);
        this.btnSupport.RibbonStyle = RibbonItemStyles.Large;
        this.btnSupport.ItemClick += new ItemClickEventHandler(this.btnSupport_ItemClick);
        //
        // bbiSaveToExcel
        //
        this.bbiSaveToExcel.Caption = StringTable.zs(-511002915);
        this.bbiSaveToExcel.Id = 9;
        this.bbiSaveToExcel.ImageOptions.Image = Resources.Export_Excel_Ribbon_btn1_16x16;
        this.bbiSaveToExcel.ImageOptions.LargeImage = Resources.Export_Excel_Ribbon_btn1_32x32;
        this.bbiSaveToExcel.Name = StringTable.zs(-511004471);
        this.bbiSaveToExcel.ItemClick += new ItemClickEventHandler(this.bbiSaveToExcel_ItemClick);
        //
        // btnSelectAll
        //
        this.btnSelectAll.Caption = StringTable.zs(-511004362);
        this.btnSelectAll.Id = 10;
        this.btnSelectAll.ImageOptions.Image = Resources.Select_All_Ribbon_btn1_16x16;
        this.btnSelectAll.ImageOptions.LargeImage = Resources.Select_All_Ribbon_btn1_32x32;
        this.btnSelectAll.Name = StringTable.zs(-511004377);
        this.btnSelectAll.RibbonStyle = RibbonItemStyles.Large;
        this.btnSelectAll.ItemClick += new ItemClickEventHandler(this.btnSelectAll_ItemClick);
        //
        // btnUnselectAll
        //
        this.btnUnselectAll.Caption = StringTable.zs(-511004412);
        this.btnUnselectAll.Id = 11;
        this.btnUnselectAll.ImageOptions.Image = (System.Drawing.Image)resources.GetObject(StringTable.zs(-511004297));
        this.btnUnselectAll.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject(StringTable.zs(-511004351));
        this.btnUnselectAll.Name = StringTable.zs(-511004280);
        this.btnUnselectAll.RibbonStyle = RibbonItemStyles.Large;
        this.btnUnselectAll.ItemClick += new ItemClickEventHandler(this.btnUnselectAll_ItemClick);
        //
        // btnReload
        //
        this.btnReload.Caption = StringTable.zs(-511004177);
        this.btnReload.Id = 12;
        this.btnReload.ImageOptions.Image = Resources.Product_update_tool_32x32_yellow;
        this.btnReload.Name = StringTable.zs(-511004205);
        this.btnReload.RibbonStyle = RibbonItemStyles.Large;
        toolTipTitleItem4.Text = StringTable.zs(-511004177);
        toolTipItem4.Text = StringTable.zs(-510996937);
        superToolTip4.Items.Add(toolTipTitleItem4);
        superToolTip4.Items.Add(toolTipItem4);
        this.btnReload.SuperTip = superToolTip4;
        this.btnReload.ItemClick += new ItemClickEventHandler(this.btnReload_ItemClick);
        //
        // barStaticDesignStandard
        //
        this.barStaticDesignStandard.Alignment = BarItemLinkAlignment.Right;
        this.barStaticDesignStandard.Caption = StringTable.zs(-510957808);
        this.barStaticDesignStandard.Id = 13;
        this.barStaticDesignStandard.Name = StringTable.zs(-510957808);
        //
        // ribbonPage1
        //
        this.ribbonPage1.Groups.AddRange(new RibbonPageGroup[]
        {
            this.ribbonPageGroup1,
            this.ribbonPageGroupLoad,
            this.ribbonPageGroupUpdate,
            this.ribbonPageGroupExport,
            this.ribbonPageGroupSupport
        });
        this.ribbonPage1.Name = StringTable.zs(-511002782);
        this.ribbonPage1.Text = StringTable.zs(-511002782);
        //
        // ribbonPageGroup1
        //
        this.ribbonPageGroup1.CaptionButtonVisible = DefaultBoolean.False;
        this.ribbonPageGroup1.ItemLinks.Add(this.btnClose);
        this.ribbonPageGroup1.ItemLinks.Add(this.btnSelectAll);
        this.ribbonPageGroup1.ItemLinks.Add(this.btnUnselectAll);
        this.ribbonPageGroup1.Name = StringTable.zs(-511002804);
        this.ribbonPageGroup1.State = RibbonPageGroupState.Expanded;
        this.ribbonPageGroup1.Text = StringTable.zs(-510956629);
        //
        // ribbonPageGroupLoad
        //
        this.ribbonPageGroupLoad.ItemLinks.Add(this.btnReset);
        this.ribbonPageGroupLoad.ItemLinks.Add(this.btnReload);
        this.ribbonPageGroupLoad.Name = StringTable.zs(-510996894);
        this.ribbonPageGroupLoad.Text = StringTable.zs(-510996919);
        //
        // ribbonPageGroupUpdate
        //
        this.ribbonPageGroupUpdate.ItemLinks.Add(this.btnClear);
        this.ribbonPageGroupUpdate.ItemLinks.Add(this.btnUpdate);
        this.ribbonPageGroupUpdate.Name = StringTable.zs(-510996812);
        this.ribbonPageGroupUpdate.Text = StringTable.zs(-511003912);
        //
        // ribbonPageGroupExport
        //
        this.ribbonPageGroupExport.ItemLinks.Add(this.bbiSaveToExcel);
        this.ribbonPageGroupExport.Name = StringTable.zs(-510996835);
        this.ribbonPageGroupExport.Text = StringTable.zs(-510996851);
        //
        // ribbonPageGroupSupport
        //
        this.ribbonPageGroupSupport.AllowTextClipping = false;
        this.ribbonPageGroupSupport.CaptionButtonVisible = DefaultBoolean.False;
        this.ribbonPageGroupSupport.ItemLinks.Add(this.btnSupport);
        this.ribbonPageGroupSupport.Name = StringTable.zs(-510996862);
        this.ribbonPageGroupSupport.Text = StringTable.zs(-510996759);
        //
        // ribbonStatusBar
        //
        this.ribbonStatusBar.ItemLinks.Add(this.barStaticDesignStandard);
        this.ribbonStatusBar.Location = new System.Drawing.Point(0, 916);
        this.ribbonStatusBar.Margin = new System.Windows.Forms.Padding(4);
        this.ribbonStatusBar.Name = StringTable.zs(-510957604);
        this.ribbonStatusBar.Ribbon = this.ribbon;
        this.ribbonStatusBar.Size = new System.Drawing.Size(1136, 24);
        //
        // layoutControl1
        //
        this.layoutControl1.AllowCustomization = false;
        this.layoutControl1.BackColor = System.Drawing.Color.White;
        this.layoutControl1.Controls.Add(this.labelControl1);
        this.layoutControl1.Controls.Add(this.main);
        this.layoutControl1.Controls.Add(this.lookUpEdit1);
        this.layoutControl1.Dock = DockStyle.Fill;
        this.layoutControl1.Location = new System.Drawing.Point(0, 158);
        this.layoutControl1.Margin = new System.Windows.Forms.Padding(4);
        this.layoutControl1.Name = StringTable.zs(-510983979);
        this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(307, 404, 650, 400);
        this.layoutControl1.Root = this.Root;
        this.layoutControl1.Size = new System.Drawing.Size(1136, 758);
        this.layoutControl1.TabIndex = 2;
        this.layoutControl1.Text = StringTable.zs(-510983979);
        //
        // labelControl1
        //
        this.labelControl1.AllowHtmlString = true;
        this.labelControl1.AutoSizeMode = LabelAutoSizeMode.Vertical;
        this.labelControl1.ImageAlignToText = ImageAlignToText.LeftCenter;
        this.labelControl1.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelControl1.ImageOptions.Image = (System.Drawing.Image)resources.GetObject(StringTable.zs(-510996769));
        this.labelControl1.Location = new System.Drawing.Point(2, 736);
        this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
        this.labelControl1.Name = StringTable.zs(-510976104);
        this.labelControl1.Size = new System.Drawing.Size(1132, 20);
        this.labelControl1.StyleController = this.layoutControl1;
        this.labelControl1.TabIndex = 1;
        this.labelControl1.Text = StringTable.zs(-510996682);
        //
        // main
        //
        this.main.Location = new System.Drawing.Point(2, 26);
        this.main.Margin = new System.Windows.Forms.Padding(4);
        this.main.MenuManager = this.ribbon;
        this.main.MinWidth = 23;
        this.main.Name = StringTable.zs(-510996640);
        this.main.OptionsBehavior.AllowIndeterminateCheckState = true;
        this.main.OptionsBehavior.AllowRecursiveNodeChecking = true;
        this.main.OptionsFind.AlwaysVisible = true;
        this.main.OptionsMenu.ShowAutoFilterRowItem = false;
        this.main.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Check;
        this.main.OptionsView.RootCheckBoxStyle = NodeCheckBoxStyle.Check;
        this.main.OptionsView.ShowVertLines = false;
        this.main.RepositoryItems.AddRange(new RepositoryItem[]
        {
            this.rleSymbols,
            this.rbeSymbol,
            this.rleLocales,
            this.rccLoad
        });
        this.main.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
        this.main.Size = new System.Drawing.Size(1132, 706);
        this.main.TabIndex = 2;
        this.main.TreeLevelWidth = 21;
        this.main.CustomNodeCellEdit += new GetCustomNodeCellEditEventHandler(this.main_CustomNodeCellEdit);
        this.main.NodeChanged += new NodeChangedEventHandler(this.Main_NodeChanged);
        this.main.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.Main_CustomDrawNodeCell);
        this.main.CellValueChanged += new CellValueChangedEventHandler(this.main_CellValueChanged);
        //
        // rleSymbols
        //
        this.rleSymbols.AllowGlyphSkinning = DefaultBoolean.True;
        this.rleSymbols.AutoHeight = false;
        editorButtonImageOptions1.AllowGlyphSkinning = DefaultBoolean.True;
        editorButtonImageOptions1.Image = (System.Drawing.Image)resources.GetObject(StringTable.zs(-510996656));
        toolTipTitleItem5.Text = StringTable.zs(-510996562);
        toolTipItem5.Text = StringTable.zs(-510996593);
        superToolTip5.Items.Add(toolTipTitleItem5);
        superToolTip5.Items.Add(toolTipItem5);
        this.rleSymbols.Buttons.AddRange(new EditorButton[]
        {
            new EditorButton(ButtonPredefines.Combo),
            new EditorButton(ButtonPredefines.Glyph, string.Empty, -1, true, true, true, editorButtonImageOptions1,
                new KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2,
                serializableAppearanceObject3, serializableAppearanceObject4, string.Empty, null, superToolTip5,
                ToolTipAnchor.Default)
        });
        this.rleSymbols.ContextImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
        this.rleSymbols.Name = StringTable.zs(-510997443);
        this.rleSymbols.NullText = string.Empty;
        this.rleSymbols.SelectionChanged += new EventHandler<PopupSelectionChangedEventArgs>(this.repositoryItemLookUpEdit1_SelectionChanged);
        this.rleSymbols.ButtonClick += new ButtonPressedEventHandler(this.rpeItem_ButtonClick);
        this.rleSymbols.EditValueChanged += new EventHandler(this.rleSymbols_EditValueChanged);
        //
        // rbeSymbol
        //
        this.rbeSymbol.Appearance.Options.UseImage = true;
        this.rbeSymbol.AutoHeight = false;
        serializableAppearanceObject5.Options.UseImage = true;
        serializableAppearanceObject6.Options.UseImage = true;
        serializableAppearanceObject7.Options.UseImage = true;
        serializableAppearanceObject8.Options.UseImage = true;
        this.rbeSymbol.Buttons.AddRange(new EditorButton[]
        {
            new EditorButton(ButtonPredefines.Glyph, StringTable.zs(-510949350), -1, true, true, false, editorButtonImageOptions2,
                new KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6,
                serializableAppearanceObject7, serializableAppearanceObject8, string.Empty, null, null,
                ToolTipAnchor.Default)
        });
        this.rbeSymbol.Name = StringTable.zs(-510997475);
        this.rbeSymbol.TextEditStyle = TextEditStyles.HideTextEditor;
        this.rbeSymbol.ButtonClick += new ButtonPressedEventHandler(this.rpeItem_ButtonClick);
        //
        // rleLocales
        //
        this.rleLocales.AutoHeight = false;
        this.rleLocales.Name = StringTable.zs(-510997379);
        this.rleLocales.ReadOnly = true;
        //
        // rccLoad
        //
        this.rccLoad.AutoHeight = false;
        this.rccLoad.Name = StringTable.zs(-510997405);
        this.rccLoad.ReadOnly = true;
        //
        // lookUpEdit1
        //
        this.lookUpEdit1.Location = new System.Drawing.Point(113, 2);
        this.lookUpEdit1.Margin = new System.Windows.Forms.Padding(4);
        this.lookUpEdit1.MenuManager = this.ribbon;
        this.lookUpEdit1.Name = StringTable.zs(-510997319);
        this.lookUpEdit1.Properties.Buttons.AddRange(new EditorButton[]
        {
            new EditorButton(ButtonPredefines.Combo)
        });
        this.lookUpEdit1.Size = new System.Drawing.Size(1021, 20);
        this.lookUpEdit1.StyleController = this.layoutControl1;
        this.lookUpEdit1.TabIndex = 0;
        //
        // Root
        //
        this.Root.AppearanceGroup.ForeColor = System.Drawing.Color.White;
        this.Root.AppearanceGroup.Options.UseBorderColor = true;
        this.Root.AppearanceGroup.Options.UseForeColor = true;
        this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
        this.Root.GroupBordersVisible = false;
        this.Root.Items.AddRange(new BaseLayoutItem[]
        {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3
        });
        this.Root.Name = StringTable.zs(-510983773);
        this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        this.Root.Size = new System.Drawing.Size(1136, 758);
        this.Root.TextVisible = false;
        //
        // layoutControlItem1
        //
        this.layoutControlItem1.Control = this.lookUpEdit1;
        this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
        this.layoutControlItem1.Name = StringTable.zs(-510983700);
        this.layoutControlItem1.Size = new System.Drawing.Size(1136, 24);
        this.layoutControlItem1.TextSize = new System.Drawing.Size(99, 13);
        this.layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        //
        // layoutControlItem2
        //
        this.layoutControlItem2.Control = this.main;
        this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
        this.layoutControlItem2.MinSize = new System.Drawing.Size(104, 24);
        this.layoutControlItem2.Name = StringTable.zs(-511048578);
        this.layoutControlItem2.Size = new System.Drawing.Size(1136, 710);
        this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
        this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem2.TextVisible = false;
        //
        // layoutControlItem3
        //
        this.layoutControlItem3.Control = this.labelControl1;
        this.layoutControlItem3.Location = new System.Drawing.Point(0, 734);
        this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 24);
        this.layoutControlItem3.MinSize = new System.Drawing.Size(36, 24);
        this.layoutControlItem3.Name = StringTable.zs(-510983797);
        this.layoutControlItem3.Size = new System.Drawing.Size(1136, 24);
        this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
        this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem3.TextVisible = false;
        //
        // waitform
        //
        this.waitform.ClosingDelay = 500;
        //
        // sfdYourExportPath
        //
        this.sfdYourExportPath.Filter = StringTable.zs(-511002631);
        this.sfdYourExportPath.FileOk += new CancelEventHandler(this.sfdYourExportPath_FileOk);
        //
        // ZalbeNo
        //
        this.Appearance.BackColor = System.Drawing.SystemColors.Control;
        this.Appearance.Options.UseBackColor = true;
        this.Appearance.Options.UseFont = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1136, 940);
        this.Controls.Add(this.layoutControl1);
        this.Controls.Add(this.ribbonStatusBar);
        this.Controls.Add(this.ribbon);
        this.Font = new System.Drawing.Font(StringTable.zs(-510997333), 7.8F);
        this.IconOptions.Icon = (System.Drawing.Icon)resources.GetObject(StringTable.zs(-510997350));
        this.IconOptions.Image = Resources.Product_update_tool_32x32_yellow;
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MinimumSize = new System.Drawing.Size(558, 473);
        this.Name = StringTable.zs(-510997264);
        this.Ribbon = this.ribbon;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.StatusBar = this.ribbonStatusBar;
        this.Text = StringTable.zs(-510997283);
        this.FormClosing += new FormClosingEventHandler(this.ZalbeNo_FormClosing);
        this.Load += new EventHandler(this.ZalbeNo_Load);
        this.Shown += new EventHandler(this.main_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
        this.layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.main)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rleSymbols)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rbeSymbol)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rleLocales)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rccLoad)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

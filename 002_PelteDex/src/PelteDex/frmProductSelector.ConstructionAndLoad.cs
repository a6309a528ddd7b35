/*
 * Sets up the product selector window and handles its simpler ribbon commands. The constructor
 * loads plugin settings, subscribes to settings, document and project-settings events, and fetches
 * products from the API only when the list is empty and the machine is online. It then fills the
 * unit, filter, category and status lookups. OnFormLoad runs once the window exists: it binds the
 * grid to Products, marks favorites and the preselected product, and maps grid columns to
 * WinExplorer roles. It then hooks list-change counting, reads local products, resets and applies
 * filters, and finally calls StartLoadingProducts. Document changes refresh the design-standard
 * label through UpdateDesignStandard, which marshals to the UI thread when needed.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelnoBex.Classes;
using System.Reflection;

using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using System.Diagnostics;
using DevExpress.Utils;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings;
using System.Windows.Forms;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.CommonFunctions;
using System.Threading;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;
using PelteDex.Common;
using System.Net.Http;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Functions;
using PelteDex.RenraBex.Infrastructure.Logger;

namespace PelteDex;

public partial class frmProductSelector : RibbonForm
{
    private static readonly ProductSelectorLogger Logger = new ProductSelectorLogger(typeof(frmProductSelector));
    /// <summary>
    /// Static, so one permit is shared by every instance of the form; it allows a single holder at
    /// a time.
    /// </summary>
    private static readonly SemaphoreSlim loadSemaphore = new SemaphoreSlim(1, 1);

    /// <summary>
    /// Static flag passed as the cache argument to TelnoBex.API.GetConfig in
    /// OnLoadOnlineConfigClick.
    /// </summary>
    private static bool useRedisCache = true;

    /// <summary>
    /// These public static lists belong to the type rather than to a window, so every open selector
    /// reads and writes the same contents.
    /// </summary>
    public static List<GenericItem> analyticsComputeCapabilitiesList = new List<GenericItem>();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BindingList<ProductNew> loadedProducts = new BindingList<ProductNew>();

    public static List<Environments> environmentsList = new List<Environments>();

    /// <summary>
    /// One static HttpClient is shared by all instances of the form.
    /// </summary>
    public static readonly HttpClient httpClient = new HttpClient();

    public static bool metricDisplay = true;

    public static List<Types> officialTypeList = new List<Types>();

    public static List<Panoramics> panoramicsList = new List<Panoramics>();

    public static List<GenericItem> resolutionsList = new List<GenericItem>();

    public static List<Series> seriesList = new List<Series>();

    public static List<long?> siteDesignerIds = new List<long?>();

    public static List<Types> typeList = new List<Types>();

    private BindingList<ProductNew> LoadedProducts
    {
        get { return loadedProducts; }
        set { loadedProducts = value; }
    }

    public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();

    /// <summary>
    /// Volatile so that a write on one thread is seen by reads on other threads without extra
    /// locking.
    /// </summary>
    private volatile bool isClosing = false;

    private CancellationTokenSource LoadCancellationSource = new CancellationTokenSource();

    private BindingList<string> filterValues = new BindingList<string>();

    private List<string> pendingMessages = new List<string>();

    private bool isBusy = false;
    private string searchText = String.Empty;

    private LookUpEdit activeLookUp = null;

    private Locker progressLocker = new Locker();

    /// <summary>
    /// Start empty; OnOpenSupportClick launches SecondaryPageUrl and OnOpenTutorialClick launches
    /// ProductIdText through the shell.
    /// </summary>
    private string PrimaryPageUrl = String.Empty;
    private string SecondaryPageUrl = String.Empty;
    private string ProductIdText = String.Empty;

    private FilterSettings filterSettings = new FilterSettings();

    private BindingList<string> categoryValues = new BindingList<string>();

    private BindingList<string> statusValues = new BindingList<string>();
    private FormWindowState windowState = FormWindowState.Normal;

    public bool ApplicationIdleEnabled = false;

    public bool IdleEventRunning = false;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool placingActive = false;

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Volatile like isClosing, so flag changes are visible across threads.
    /// </summary>
    private volatile bool isLoading = false;

    private readonly object syncLock = new object();

    private volatile bool reloadPending = false;

    private LoadRequest pendingLoad = default(LoadRequest);

    public Autodesk.Revit.UI.ExternalCommandData CommandData
    {
        get { return commandData; }
        internal set { commandData = value; }
    }

    public bool IsPlacing
    {
        get { return placingActive; }
        set { placingActive = value; }
    }

    /// <summary>
    /// Backed by currentProduct. When it is set before construction ends, the grid becomes
    /// single-select and OnFormLoad hides the sync, remove and online/offline commands.
    /// </summary>
    public ProductNew PreselectedProduct
    {
        get { return currentProduct; }
        set { currentProduct = value; }
    }

    public BindingList<ProductNew> Products
    {
        get { return productList; }
        set { productList = value; }
    }

    /// <summary>
    /// Backed by lastProduct, not by the preselected product.
    /// </summary>
    public ProductNew ReplacementProduct
    {
        get { return lastProduct; }
        set { lastProduct = value; }
    }

    public string ReplacementSymbol
    {
        get { return replacementSymbol; }
        set { replacementSymbol = value; }
    }

    public frmProductSelector(Autodesk.Revit.UI.ExternalCommandData commandData, ProductNew preSelectedProduct = null)
    {
        DiagnosticLog.BeginTiming("frmProductSelector");
        CommandData = commandData;
        PreselectedProduct = preSelectedProduct;
        // Settings are loaded before any of them are read, for example DefaultSystem, LocalFolder
        // and OfflineMode later in construction and load.
        PluginSettings.Settings.Load();
        // These handlers are attached to events raised outside the form, so they can fire at any
        // point while the form exists.
        PluginSettings.Settings.SettingChanged += OnSettingsChanged;
        PluginSettings.Settings.DataSourceSettingsChanged += ForwardKveEvent;
        PluginSettings.Settings.ProjectDataSourceSettingsChanged += ForwardKvfEvent;
        Global.CurrentDocumentChanged += OnDocumentChanged;
        ProjectSettingsStore.AddProjectSettingsSaved(ForwardProjectSettingsSaved);

        ImageService = global::ImageService.GetInstance(typeof(frmProductSelector));

        // Set before InitializeComponent, so the controls created there are built with DPI and
        // auto scaling enabled.
        WindowsFormsSettings.AllowDpiScale = true;
        WindowsFormsSettings.AllowAutoScale = DefaultBoolean.True;
        
        Stopwatch stopwatch = Stopwatch.StartNew();
        InitializeComponent();
        stopwatch.Stop();
        DiagnosticLog.LogLine($"InitializeComponent completed in {stopwatch.ElapsedMilliseconds}ms");

        headerLabelItem.Visibility = LayoutVisibility.Always;
        filterItem.Visibility = LayoutVisibility.Always;

        // Keeps already loaded product images cached when the grid's data source is updated, so
        // they are not fetched again.
        productView.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;

        // Products reads productList. Only a null or empty list triggers a fetch, and then only
        // when the machine is online; offline, the form starts with an empty list.
        if (Products == null || Products.Count == 0)
        {
            Products = new BindingList<ProductNew>();
            bool IsInternetConnected = TelnoBex.API.IsInternetConnected();

            if (IsInternetConnected) {
                Stopwatch swApi = Stopwatch.StartNew();
                GetProductsApi();
                swApi.Stop();
                DiagnosticLog.LogLine($"GetProductsApi completed in {swApi.ElapsedMilliseconds}ms");
            }
            else
            {
                Products = new BindingList<ProductNew>();
            }
        }
        // The label starts from the active document's standard; OnDocumentChanged refreshes it
        // afterwards.
        UpdateDesignStandard(commandData.Application.ActiveUIDocument.Document);

        // Each entry uses the same string as Id and Name, so EditValue set from DefaultSystem
        // matches an entry by its text.
        BindingList<DisplayUnits> displayUnitsDataSource = new BindingList<DisplayUnits>();
        displayUnitsDataSource.Add(new DisplayUnits(IKeyProvider.LangMetric, IKeyProvider.LangMetric));
        displayUnitsDataSource.Add(new DisplayUnits(IKeyProvider.LangImperial, IKeyProvider.LangImperial));
        displayUnitsDataSource.Add(new DisplayUnits("Both Same Size", "Both Same Size"));
        displayUnitsDataSource.Add(new DisplayUnits("Both Both Size", "Both Both Size"));

        ((RepositoryItemLookUpEditBase)UnitSystemLookUp.Properties).DataSource = displayUnitsDataSource;
        ((RepositoryItemLookUpEditBase)UnitSystemLookUp.Properties).DisplayMember = "Name";
        ((RepositoryItemLookUpEditBase)UnitSystemLookUp.Properties).ValueMember = "Id";
        UnitSystemLookUp.EditValue = PluginSettings.Settings.DefaultSystem;
        UnitSystemLookUp.AsComboBox("Name", "Name", true, false, false);


        // In each of the three lookups the first entry is the "All" value, and it is selected by
        // default.
        filterValues.Add(IKeyProvider.LangAll);
        filterValues.Add(IKeyProvider.Lang2xApi);
        filterValues.Add(IKeyProvider.Lang1xApi);
        ((RepositoryItemLookUpEditBase)filterLookUp.Properties).DataSource = filterValues;
        filterLookUp.EditValue = filterValues.First();

        categoryValues.Add(IKeyProvider.LangAll);
        categoryValues.Add(IKeyProvider.LangActive);
        categoryValues.Add(IKeyProvider.LangObsolete);
        categoryValues.Add(IKeyProvider.LangDiscontinued);
        categoryValues.Add(IKeyProvider.LangDep);
        ((RepositoryItemLookUpEditBase)lookUpEdit940.Properties).DataSource = categoryValues;
        lookUpEdit940.EditValue = categoryValues.First();
        statusValues.Add(IKeyProvider.LangAll);
        statusValues.Add(IKeyProvider.LangContent);
        statusValues.Add(IKeyProvider.LangObject);
        statusValues.Add(IKeyProvider.LangSystem);
        statusValues.Add(IKeyProvider.LangBoth);
        ((RepositoryItemLookUpEditBase)lookUpEdit946.Properties).DataSource = statusValues;
        lookUpEdit946.EditValue = statusValues.First();

        // With a preselected product, only one grid item can be chosen at a time.
        if (PreselectedProduct!=null)
        {
            productView.OptionsSelection.MultiSelect = false;
        }
    }

    private void OnFormLoad(object A_0, EventArgs A_1)
    {
        XtraForm form = this;
        if (form != null)
        {
            PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin(false, form);
        }

        // Stops the splash manager from activating this form when its wait or splash form closes.
        SplashScreenManager.ActivateParentOnWaitFormClosing = false;
        SplashScreenManager.ActivateParentOnSplashFormClosing = false;

        FirstButtonLayoutItem.Visibility = LayoutVisibility.Never;
        SecondButtonLayoutItem.Visibility = LayoutVisibility.Never;

        SetToolbarVisibility(PluginSettings.Settings.ShowDeveloperButtons);

        // With a preselected product, refresh is the only one of these commands left visible, and
        // the application button is removed.
        if (PreselectedProduct != null)
        {
            refreshButton.Visibility = BarItemVisibility.Always;
            syncButton.Visibility = BarItemVisibility.Never;
            removeButton.Visibility = BarItemVisibility.Never;
            barCheck931.Visibility = BarItemVisibility.Never;
            onlineButton2.Visibility = BarItemVisibility.Never;
            onlineButton.Visibility = BarItemVisibility.Never;
            offlineModeItem.Visibility = BarItemVisibility.Never;
            ribbonControl1.ShowApplicationButton = DefaultBoolean.False;
        }

        // Restore offline mode state from settings
        offlineModeItem.Checked = PluginSettings.Settings.OfflineMode;

        // Initialize gridControl (Step 1)
        Stopwatch swGridControl = Stopwatch.StartNew();
        // The grid is bound before MarkFavorites and MarkPreselectedProduct run, so their changes
        // go through the bound list; ForceInitialize then creates the view with that data.
        productGrid.DataSource = Products;
        DiagnosticLog.LogLine($"Grid GridControl initialized in {swGridControl.ElapsedMilliseconds}ms ({Products?.Count} items)");

        MarkFavorites(Products);
        MarkPreselectedProduct(Products);

        DiagnosticLog.LogLine($"Grid data bind + ForceInitialize  -> Done in {swGridControl.ElapsedMilliseconds}ms");

        productGrid.ForceInitialize();

        DiagnosticLog.LogLine($"Grid GridControl initialized (ForceInitialize) -> Done in {swGridControl.ElapsedMilliseconds}ms ");

        // Initialize search control (Step 2)
        searchControl.Client = productGrid;

        viewStyleCombo.Properties.AddEnum(typeof(WinExplorerViewStyle));
        viewStyleCombo.SelectedIndex = 0;
        LoadViewStyles();


        FontHelper.ApplyFont(this, ThemeNames.Caramel);
        // Assigns WinExplorer roles by column name. colBimSize, colIcon and any unnamed or
        // unlisted column keep their default role.
        foreach (GridColumn gridColumn in productView.Columns)
        {
            switch (((gridColumn.Name != null) ? gridColumn.Name : ""))
            {
                case "colName":
                    productView.ColumnSet.GroupColumn = gridColumn;
                    // Custom sort mode makes the view ask a custom comparison handler for the
                    // order instead of comparing values directly.
                    gridColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                    continue;
                case "colBimSize":
                    continue;
                case "colImageStream":
                    // One image column serves all four image sizes, so every view style shows the
                    // same picture.
                    productView.ColumnSet.LargeImageColumn = gridColumn;
                    productView.ColumnSet.ExtraLargeImageColumn = gridColumn;
                    productView.ColumnSet.MediumImageColumn = gridColumn;
                    productView.ColumnSet.SmallImageColumn = gridColumn;
                    continue;
                case "colIcon":
                    continue;
                case "colOTF":
                    productView.ColumnSet.CheckBoxColumn = gridColumn;
                    continue;
                case "colResources":
                    productView.ColumnSet.TextColumn = gridColumn;
                    gridColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    gridColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                    continue;
                case "colDisplayAs":
                    productView.ColumnSet.DescriptionColumn = gridColumn;
                    continue;
            }
        }
        filterSettings.Types = new Types();

        // Both lists share one handler, which works out which list changed from the sender.
        Products.ListChanged += OnProductsListChanged;
        localProducts.ListChanged += OnProductsListChanged;

        Stopwatch swLocal = Stopwatch.StartNew();
        // Any exception from reading the local folder is discarded, so the window still opens with
        // whatever products are already bound.
        try
        {
            LoadProducts(PluginSettings.Settings.LocalFolder);
        }
        catch (Exception exception) { }
        swLocal.Stop();
        DiagnosticLog.LogLine($"GetProductsLocal completed in {swLocal.ElapsedMilliseconds}ms");

        ResetFilterSelections();

        DiagnosticLog.LogLine($"Grid finished -> Done in {swGridControl.ElapsedMilliseconds}ms");

        // Called with null sender and args to apply the current unit and name selections to the
        // freshly loaded grid.
        ApplyUnitFilter(null, null);
        ApplyNameFilter(null, null);
        ApplyHeaderButtonColor();
        Stopwatch swAnalytics = Stopwatch.StartNew();
        // Started last, after bindings, handlers and filters are in place.
        StartLoadingProducts();
        swAnalytics.Stop();
        DiagnosticLog.LogLine($"Grid Metrics Finished  -> Done in {swAnalytics.ElapsedMilliseconds}ms");
        DiagnosticLog.EndTiming("frmProductSelector");
    }

    private void OnFormActivated(object A_0, EventArgs A_1) { }

    /// <summary>
    /// Counts only products whose IsFavorite is true in the list that raised the event; for
    /// example, 3 favorites among 10 products gives "Records: 3". Product buttons are then disabled
    /// and re-enabled through UpdateButtonStates using that count. Any exception, such as a sender
    /// that is not a BindingList&lt;ProductNew&gt;, is swallowed and leaves the caption unchanged.
    /// </summary>
    private void OnProductsListChanged(object A_0, ListChangedEventArgs A_1)
    {
        try
        {
            BindingList<ProductNew> bindingList = A_0 as BindingList<ProductNew>;

            var suggestions = (from product in bindingList
                               where product.IsFavorite.HasValue && product.IsFavorite.Value
                               select product).ToList();

            int count = suggestions.Count;
            TotalCountItem.Caption = $@"Records: {count}";
            DisableProductButtons();
            UpdateButtonStates(count);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Edits the list in place, appending the option number to exact matches of "Option 1" to
    /// "Option 5". For example, "Option 2" becomes "Option 2 (2)", while "option 2" or "Option 6"
    /// stay as they are.
    /// </summary>
    private static void ApplySuffixes(ref List<string> A_0)
    {
        for (int i = 0; i < A_0.Count; i++)
        {
            switch (A_0[i])
            {
                case "Option 1":
                    A_0[i] += " (1)";
                    break;
                case "Option 2":
                    A_0[i] += " (2)";
                    break;
                case "Option 3":
                    A_0[i] += " (3)";
                    break;
                case "Option 4":
                    A_0[i] += " (4)";
                    break;
                case "Option 5":
                    A_0[i] += " (5)";
                    break;
            }
        }
    }

    /// <summary>
    /// Writes localProducts as JSON to the products file name in the local folder; the confirmation
    /// appears only when SaveJson reports success.
    /// </summary>
    private void OnSaveLocalProducts(object A_0, ItemClickEventArgs A_1)
    {
        if (TelnoBex.API.SaveJson(localProducts, PluginSettings.Settings.LocalFolder + "\\" + PelteDex.Properties.Settings.GetInstance().ProductsFile))
        {
            XtraMessageBox.Show("Products saved  to file!");
        }
    }

    private void OnCollapseAllClick(object A_0, ItemClickEventArgs A_1)
    {
        productView.CollapseAllGroups();
    }

    private void OnExpandAllClick(object A_0, ItemClickEventArgs A_1)
    {
        productView.ExpandAllGroups();
    }

    private void OnHyperlinkClick(object A_0, DevExpress.Utils.HyperlinkClickEventArgs A_1)
    {
        // UseShellExecute lets the shell open the link with the default handler, as the two URL
        // buttons below also do.
        Process.Start(new ProcessStartInfo(A_1.Link) { UseShellExecute = true });
    }

    /// <summary>
    /// Reads the config id and the encrypted computer name from the local machine registry, then
    /// requests the online configuration with them and a fresh token.
    /// </summary>
    private void OnLoadOnlineConfigClick(object A_0, ItemClickEventArgs A_1)
    {
        object configId = PelteDex.RenraBex.RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "ConfigId");
        object computerID = PelteDex.RenraBex.RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "EncryptedComputerName");

        string responseString = string.Empty;
        Dictionary<string, string> headers = new Dictionary<string, string>();

        OnlineConfig = TelnoBex.API.GetConfig(TelnoBex.API.GetToken(), ref responseString, Global.apiConfigURL, useRedisCache, IKeyProvider.ConfigParam, ref headers, computerID.ToString());

        // GetConfig fills headers by reference; they are sent to telemetry only when at least one
        // came back.
        if (headers.Count > 0)
        {
            Telemetry.Add($"{IKeyProvider.HeaderResponce}", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ">>>" + MethodBase.GetCurrentMethod()?.Name, headers, null);
        }

        // ApplyOnlineConfig is called even when no config was returned; the button below is shown
        // exactly when the result is null.
        ApplyOnlineConfig(OnlineConfig, configId);

        if (OnlineConfig == null)
        {
            barButton932.Visibility = BarItemVisibility.Always;
        }
        else
        {
            barButton932.Visibility = BarItemVisibility.Never;
        }
    }

    private void OnOpenTutorialClick(object A_0, ItemClickEventArgs A_1)
    {
        Process.Start(new ProcessStartInfo(ProductIdText) { UseShellExecute = true });
    }

    private void OnOpenSupportClick(object A_0, ItemClickEventArgs A_1)
    {
        Process.Start(new ProcessStartInfo(SecondaryPageUrl) { UseShellExecute = true });
    }

    /// <summary>
    /// The label is refreshed first, then the event is forwarded to OnActiveDocumentChanged with
    /// the same arguments.
    /// </summary>
    private void OnDocumentChanged(object A_0, DocumentChangedEventArgs A_1)
    {
        Autodesk.Revit.DB.Document currentDocument = A_1.CurrentDocument;
        UpdateDesignStandard(currentDocument);
        OnActiveDocumentChanged(A_0, A_1);
    }

    private void UpdateDesignStandard(Autodesk.Revit.DB.Document A_0)
    {
        // Read design standard from the project
        DesignStandard settingV2 = DesignStandardHelper.GetDesignStandard(A_0);

        // Get display name for the label
        string displayText = DesignStandardHelper.GetDesignStandardDisplayName(settingV2);

        // The event can arrive off the UI thread. The design standard is read on the calling
        // thread, and only the caption update is posted to the UI thread with BeginInvoke, which
        // does not wait for it.
        if (InvokeRequired)
        {
            BeginInvoke((System.Windows.Forms.MethodInvoker)delegate
            {
                barStatic996.Caption = displayText;
            });
        }
        else
        {
            barStatic996.Caption = displayText;
        }
    }
}

/*
 * Runs the product selection window of a Revit add-in. The constructor loads settings, subscribes
 * to settings, document and project-settings events, fills the countries, fetches products when
 * the list is empty and the machine is online, and fills the unit, scale, quality and orientation
 * lookups. On load, the grid is bound to Products and its columns are mapped onto the view's
 * column set. The same list-change handler is attached to Products and to the static localProducts
 * list, the local folder file is read, and the filters are applied. Ribbon handlers save, add or
 * prune local products, open links, load the online configuration and change row selection. Many
 * lists are static, so every open instance of the form shares them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.AxisButtons;
using PelteDex.PridaDor;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Functions;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.CommonFunctions;
using PelteDex.CommonFunctions.Clipboard;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Services;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.Enums;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using ElementId = Autodesk.Revit.DB.ElementId;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Process = System.Diagnostics.Process;

namespace PelteDex;

public partial class frmProductSelector : RibbonForm
{
    private static readonly ProductSelectorLogger logger = new(typeof(frmProductSelector));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BindingList<ProductNew> productList = new();

    /// <summary>
    /// Created with one slot out of one, so only one holder at a time; being static, that slot is
    /// shared by every form instance.
    /// </summary>
    private static readonly SemaphoreSlim loadSemaphore = new(1, 1);
    /// <summary>
    /// Passed to API.GetConfig when the online configuration is loaded.
    /// </summary>
    private static bool useDefaultConfig = true;

    /// <summary> Local data source </summary>
    public static BindingList<ProductNew> localProducts = new();

    public static bool metricDisplay = true;
    private volatile bool isLoading = false;

    private CancellationTokenSource cancellationSource = new();

    public static readonly HttpClient httpClient = new();

    /// <summary> List of <see cref="GenericItem"/> for analytics</summary>
    public static List<GenericItem> analyticsComputeCapabilitiesList = new();

    /// <summary> List of <see cref="Environments"/> for environment</summary>
    public static List<Environments> environmentsList = new();

    /// <summary>
    /// Cleared whenever products are reloaded, so no earlier key selection carries over.
    /// </summary>
    private List<string> selectedKeys = new();
    private bool isFiltering = false;

    private string searchText = string.Empty;

    private LookUpEdit lookupEdit = null;

    private Locker productLocker = new();

    /// <summary>
    /// These three start empty and are handed to the shell as-is by the help, support and manual
    /// handlers.
    /// </summary>
    private string helpUrl = string.Empty;

    private string supportUrl = string.Empty;

    private string manualUrl = string.Empty;

    /// <summary>
    /// Given a fresh Types instance on every form load.
    /// </summary>
    private FilterSettings filterSettings = new();

    /// <summary>
    /// These option lists are filled in the constructor, and the first entry of each becomes the
    /// initial value of its lookup.
    /// </summary>
    private BindingList<string> scaleOptions = new();

    private BindingList<string> categoryOptions = new();

    private BindingList<string> styleOptions = new();

    public static List<Types> officialTypeList = new();

    public static List<Panoramics> panoramicsList = new();

    /// <summary> List of <see cref="GenericItem"/> for the resolutions</summary>
    public static List<GenericItem> resolutionsList = new();

    public static List<Series> seriesList = new();

    /// <summary> List of <see cref="long"/> for the Site Designer Ids</summary>
    public static List<long?> siteDesignerIds = new();

    /// <summary> List of <see cref="Types"/> for the type</summary>
    public static List<Types> typeList = new();

    private FormWindowState windowState = FormWindowState.Normal;

    public bool ApplicationIdleEnabled = false;

    public bool IdleEventRunning = false;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isPlacing;

    private IContainer components = null;
    private volatile bool isDisposing = false;

    private readonly object syncLock = new();

    private volatile bool isRefreshing = false;

    private SelectionState displayState = default;
    #region Constructor

    public frmProductSelector(ExternalCommandData commandData, ProductNew preSelectedProduct = null)
    {
        DiagnosticLog.BeginTimer("frmProductSelector");

        CommandData = commandData;

        PreselectedProduct = preSelectedProduct;

        // Must run before anything reads Settings; the units lookup below takes its starting value
        // from Settings.DefaultSystem.
        Settings.Load();

        // Subscribe to settings changed event
        Settings.SettingChanged += SettingsChanged;
        Settings.DataSourceSettingsChanged += Settings_DataSourceSettingsChanged;
        Settings.ProjectDataSourceSettingsChanged += Settings_ProjectDataSourceSettingsChanged;

        // Document switches come back through OnCurrentDocumentChanged, which refreshes the
        // design-standard caption and then runs the form-closing handler.
        Global.CurrentDocumentChanged += OnCurrentDocumentChanged;

        ProjectSettingsStorage.AddProjectSettingsSaved(OnProjectSettingsSaved);

        log = LogFactory.GetLogger(typeof(frmProductSelector));

        WindowsFormsSettings.AllowDpiScale = true;
        WindowsFormsSettings.AllowAutoScale = DefaultBoolean.True;

        #region setup of countries

        var stopwatch = Stopwatch.StartNew();
        PopulateCountries();
        stopwatch.Stop();

        DiagnosticLog.LogInfo($"Filling Countries {stopwatch.ElapsedMilliseconds}ms");

        #endregion

        #region setup of backendSearchTab

        backendSearchTab.Visibility = LayoutVisibility.Always;
        textCamerasSupported.Visibility = LayoutVisibility.Always;
        productView.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;

        #endregion

        // A fresh list is assigned first, so even when offline Products is an empty list rather
        // than null by the time OnFormLoad binds it to the grid.
        if (Products == null || Products.Count == 0)
        {
            Products = new BindingList<ProductNew>();
            // Fetching only happens with a live connection; otherwise the form opens with no
            // online products.
            var connected = API.IsInternetConnected();

            if (connected)
            {
                var stopwatch2 = Stopwatch.StartNew();
                GetAxisProducts();
                stopwatch2.Stop();

                DiagnosticLog.LogInfo($"GetAxisProducts {stopwatch2.ElapsedMilliseconds}ms");
            }
            else
            {
                Products = new BindingList<ProductNew>();
            }
        }

        // Reads the design standard from the document open in the Revit session that launched the
        // command.
        UpdateDesignStandard(commandData.Application.ActiveUIDocument.Document);

        // Each entry uses the same key for its display and its data text. ValueMember is "Data",
        // so the EditValue taken from Settings.DefaultSystem must equal one of these keys to show
        // a selection.
        var _10para = new BindingList<DisplayUnits>();
        _10para.Add(new DisplayUnits("PARKING_10_Meters", "PARKING_10_Meters"));
        _10para.Add(new DisplayUnits("PARKING_10_Feet", "PARKING_10_Feet"));
        _10para.Add(new DisplayUnits("PARKING_10_MetersOrLeft", "PARKING_10_MetersOrLeft"));
        _10para.Add(new DisplayUnits("PARKING_10_MetersOrRight", "PARKING_10_MetersOrRight"));

        unitsLookUp.Properties.DataSource = _10para;
        unitsLookUp.Properties.DisplayMember = "DisplayMember";
        unitsLookUp.Properties.ValueMember = "Data";
        unitsLookUp.EditValue = Settings.DefaultSystem;
        unitsLookUp.AsComboBox("DisplayMember", "DisplayMember", true, false, false);

        //
        scaleOptions.Add("PARKING_10_Meters");
        scaleOptions.Add("PARKING_10_MetersOrLeft");
        scaleOptions.Add("PARKING_10_MetersOrRight");
        showTypeLookupEdit.Properties.DataSource = scaleOptions;
        showTypeLookupEdit.EditValue = scaleOptions.First();

        //
        categoryOptions.Add("PARKING_10_Meters");
        categoryOptions.Add("HDTV 1080p");
        categoryOptions.Add("HDTV 720p");
        categoryOptions.Add("Outdoor 180°");
        categoryOptions.Add("Panoramic 360");
        qualityLookupEdit.Properties.DataSource = categoryOptions;
        qualityLookupEdit.EditValue = categoryOptions.First();

        //
        styleOptions.Add("PARKING_10_Meters");
        styleOptions.Add("CameraOrientation_Ceiling");
        styleOptions.Add("CameraOrientation_Side");
        styleOptions.Add("CameraOrientation_Corner");
        styleOptions.Add("CameraOrientation_Outdoor");
        cameraOrientationLookupEdit.Properties.DataSource = styleOptions;
        cameraOrientationLookupEdit.EditValue = styleOptions.First();

        #region PreselectedProduct

        // With a preselected product the view allows a single row, so exactly one replacement can
        // be picked.
        if (PreselectedProduct != null)
        {
            productView.OptionsSelection.MultiSelect = false;
        }

        #endregion
    }

    #endregion

    private BindingList<ProductNew> CachedProducts
    {
        get => productList;
        set => productList = value;
    }

    public ExternalCommandData CommandData { get; internal set; }

    /// <summary> If we are placing something in the Revit file,  true if placing something</summary>
    public bool IsPlacing
    {
        get => isPlacing;
        set => isPlacing = value;
    }

    public ProductNew PreselectedProduct { get; set; }

    public BindingList<ProductNew> Products { get; set; }

    public ProductNew ReplacementProduct { get; set; }

    public string ReplacementSymbol { get; set; }
    #region UpdateDesignStandard

    /// <summary>
    /// Looks up the document's design standard, turns it into a display name and writes it into the
    /// ribbon caption. When called from a non-UI thread the update is queued with BeginInvoke and
    /// this method returns before the caption changes.
    /// </summary>
    private void UpdateDesignStandard(Document document)
    {
        var designStandard = DesignStandardHelper.GetDesignStandard(document);
        var style = DesignStandardHelper.GetDesignStandardDisplayName(designStandard);

        if (InvokeRequired)
        {
            BeginInvoke(new MethodInvoker(delegate
            {
                ddbDesignstandard.Caption = style;
            }));
        }
        else
        {
            ddbDesignstandard.Caption = style;
        }
    }

    #endregion

    #region OnCurrentDocumentChanged

    private void OnCurrentDocumentChanged(object sender, DocumentChangedEventArgs e)
    {
        var currentDocument = e.CurrentDocument;

        UpdateDesignStandard(currentDocument);

        FrmProductSelector_FormClosing(sender, e);
    }

    #endregion

    #region Form Events

    /// <summary>
    /// The grid data source is set before UpdateColumnAppearance and PopulateListCompareFilter,
    /// which both take Products. ForceInitialize runs before the search control and the column loop
    /// use the view. The list-change handlers are attached before the local file is loaded, so that
    /// load updates the filter caption.
    /// </summary>
    private void OnFormLoad(object sender, EventArgs e)
    {
        // Install the plugin skin if needed
        var ownerContol = this as XtraForm;
        if (ownerContol != null)
        {
            AxisCameras.Functions.HelperFunctions.SetDefaultAxisSkin(false, ownerContol);
        }

        // Keeps this form from being activated when wait or splash forms close.
        SplashScreenManager.ActivateParentOnWaitFormClosing = false;
        SplashScreenManager.ActivateParentOnSplashFormClosing = false;

        hiddenLayoutItem1.Visibility = LayoutVisibility.Never;
        hiddenLayoutItem2.Visibility = LayoutVisibility.Never;
        ToggleDeveloperButtons(Settings.ShowDeveloperButtons);

        #region Only if a preselect is send

        // In replacement mode only Select is offered; close, online, refresh, download and offline
        // items and the application button are hidden.
        if (PreselectedProduct != null)
        {
            btnSelect.Visibility = BarItemVisibility.Always;
            btnClose.Visibility = BarItemVisibility.Never;
            backend_OnlinePlans.Visibility = BarItemVisibility.Never;
            backend_OnlineTypes.Visibility = BarItemVisibility.Never;
            refreshItem.Visibility = BarItemVisibility.Never;
            downloadItem.Visibility = BarItemVisibility.Never;
            offlineModeItem.Visibility = BarItemVisibility.Never;
            ribbonControl1.ShowApplicationButton = DefaultBoolean.False;
        }

        #endregion

        #region OfflineMode

        offlineModeItem.Checked = Settings.OfflineMode;

        #endregion
        var sw = Stopwatch.StartNew();
        productGrid.DataSource = Products;
        DiagnosticLog.LogInfo($"Datasource {sw.ElapsedMilliseconds}ms {Products?.Count}");

        UpdateColumnAppearance(Products);
        PopulateListCompareFilter(Products);
        DiagnosticLog.LogInfo($"Event FormLoad dissable and enable checkboxes {sw.ElapsedMilliseconds}ms");

        //
        productGrid.ForceInitialize();
        DiagnosticLog.LogInfo($"ForceInitialize {sw.ElapsedMilliseconds}ms");

        searchControl1.Client = productGrid;
        repositoryItemComboBox1.Properties.AddEnum(typeof(WinExplorerViewStyle)); // supported by this View only
        repositoryItemComboBox1.SelectedIndex = 0;

        frmProductSelector_SizeChanged();

        //
        FontApplier.ApplyFontToControls(this, "ProductSelector");

        #region GridView

        // Maps columns by name onto view roles: status becomes the group column with custom
        // sorting, one image column serves all four image sizes, and name is the ascending,
        // custom-sorted text column. Columns with other names get no role.
        foreach (GridColumn column in productView.Columns)
        {
            switch (column.Name)
            {
                case "radiogroupStatus":
                    productView.ColumnSet.GroupColumn = column;
                    column.SortMode = ColumnSortMode.Custom;
                    break;
                case "gridViewCamerasSupport":
                    productView.ColumnSet.LargeImageColumn = column;
                    productView.ColumnSet.ExtraLargeImageColumn = column;
                    productView.ColumnSet.MediumImageColumn = column;
                    productView.ColumnSet.SmallImageColumn = column;
                    break;
                case "gridViewName":
                    productView.ColumnSet.TextColumn = column;
                    column.SortOrder = ColumnSortOrder.Ascending;
                    column.SortMode = ColumnSortMode.Custom;
                    break;
                case "siteDesignerSearch":
                    productView.ColumnSet.CheckBoxColumn = column;
                    break;
                case "gridViewDescription":
                    productView.ColumnSet.DescriptionColumn = column;
                    break;
            }
        }

        #endregion

        filterSettings.Types = new Types();
        // Both lists share one handler, which counts whichever list raised the event by reading
        // the sender.
        Products.ListChanged += OnProductsListChanged;
        localProducts.ListChanged += OnProductsListChanged;

        #region Local Folder

        var _0 = Stopwatch.StartNew();
        // Any failure while reading the local folder is swallowed, so the form still finishes
        // loading with whatever local data is present.
        try
        {
            LoadLocalFile(Settings.LocalFolder);
        }
        catch
        {
        }

        _0.Stop();
        DiagnosticLog.LogInfo($"LoadLocalFile {_0.ElapsedMilliseconds}ms");
        ProductFilterInitialize();
        DiagnosticLog.LogInfo($"OndemandfilterListBoxSelectedValue {sw.ElapsedMilliseconds}ms");

        #endregion

        // Called with null sender and arguments to apply the current filter state once at
        // start-up.
        ApplyUnitsFilter(null, null);
        OnShowAllToggled(null, null);
        SucessfulLoadEvent();
        var _1 = Stopwatch.StartNew();
        FilterBarTradeEOfflineMode();
        _1.Stop();
        DiagnosticLog.LogInfo($"FilterBarApplyServices {_1.ElapsedMilliseconds}ms");
        DiagnosticLog.EndTimer("frmProductSelector");
    }

    private void OnEmptyEvent(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Counts products whose OptionCameraLookupValue is not "Not cameras" and shows that count in
    /// the filter caption; for example, ten products with three marked "Not cameras" give "Camera
    /// filter (7)". If the sender is not a BindingList&lt;ProductNew&gt; the cast yields null, and
    /// the resulting exception is swallowed by the catch along with any other.
    /// </summary>
    private void OnProductsListChanged(object sender, ListChangedEventArgs e)
    {
        try
        {
            var products = sender as BindingList<ProductNew>;
            var productInList =
                products.Where(x => x.OptionCameraLookupValue != "Not cameras").ToList();
            var count = productInList.Count;

            //
            backend_FilterBarCaption.Caption = $"Camera filter ({count})";

            UpdateFilterBarSelection();
            InvokeByLocalFolder(count);
        }
        catch
        {
        }
    }

    #endregion

    #region EventFunctions

    /// <summary>
    /// Appends a fixed suffix in place to known quality labels, for example "Panoramic 360" becomes
    /// "Panoramic 360 - QBR". Unknown entries stay unchanged. A second call leaves already-suffixed
    /// entries alone, because they no longer match any case.
    /// </summary>
    private static void AppendUnitSuffixes(ref List<string> optionsList)
    {
        for (var index = 0; index < optionsList.Count; index++)
        {
            switch (optionsList[index])
            {
                case "HDTV 1080p":
                    optionsList[index] += " - WV-x - PNM-x, WZ, WWZ";
                    break;
                case "HDTV 720p":
                    optionsList[index] += " - WV-x, WZ - PNM";
                    break;
                case "Panoramic 360":
                    optionsList[index] += " - QBR";
                    break;
                case "Outdoor 180°":
                    optionsList[index] += " VIVOTEKVV, PNM, PNO";
                    break;
                case "Other quality":
                    optionsList[index] += " - other";
                    break;
            }
        }
    }

    /// <summary>
    /// Writes the static localProducts list to the products file inside the local folder; a message
    /// appears only on success.
    /// </summary>
    private void OnSaveLocalProducts(object sender, ItemClickEventArgs e)
    {
        var success = API.SaveJson(localProducts,
            Settings.LocalFolder + @"\" + Properties.Settings.GetInstance().ProductsFile);

        if (success)
        {
            XtraMessageBox.Show("Local DB updated locally!");
        }
    }

    private void OnCollapseAllGroups(object sender, ItemClickEventArgs e)
    {
        productView.CollapseAllGroups();
    }

    private void OnExpandAllGroups(object sender, ItemClickEventArgs e)
    {
        productView.ExpandAllGroups();
    }

    /// <summary>
    /// UseShellExecute is needed so the link opens in the default handler; without it .NET tries to
    /// start the link text as an executable.
    /// </summary>
    private void OnHyperlinkClicked(object sender, HyperlinkClickEventArgs e)
    {
        var linkInfo = e;
        var psi = new ProcessStartInfo(linkInfo.Link) { UseShellExecute = true };
        var process = Process.Start(psi);
    }

    /// <summary>
    /// Reads the key and token from the machine registry and asks the API for the configuration.
    /// Error details come back through the by-ref dictionary and are logged with this class and
    /// method name when present. ApplyOnlineConfig runs even when no configuration came back, and
    /// the sign-in button is shown only in that case.
    /// </summary>
    private void OnLoadOnlineConfig(object sender, ItemClickEventArgs e)
    {
        var apiKey = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "APIKey");
        var APIToken = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "APIToken");

        var response = string.Empty;
        var dictionary = new Dictionary<string, string>();
        OnlineConfig =
            API.GetConfig(API.GetToken(), ref response, Global.apiConfigURL, useDefaultConfig, "Update ribbon status", ref dictionary,
                APIToken.ToString());

        if (dictionary.Count > 0)
        {
            LogHelper.LogExceptionToAppInsights("APIResponseErrorCodeFromToken-",
                MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " - " + MethodBase.GetCurrentMethod()?.Name,
                dictionary, null);
        }

        ApplyOnlineConfig(OnlineConfig, apiKey);

        if (OnlineConfig == null)
        {
            btnSignIn.Visibility = BarItemVisibility.Always;
        }
        else
        {
            btnSignIn.Visibility = BarItemVisibility.Never;
        }
    }

    private void OpenHelpLink(object sender, ItemClickEventArgs e)
    {
        var psi = new ProcessStartInfo(helpUrl) { UseShellExecute = true };
        var process = Process.Start(psi);
    }

    private void OpenSupportLink(object sender, ItemClickEventArgs e)
    {
        var psi = new ProcessStartInfo(supportUrl) { UseShellExecute = true };
        var process = Process.Start(psi);
    }

    /// <summary>
    /// After a Yes/No confirmation (Yes is the default), every data row in the view's current order
    /// is collected and passed to AddLocalProducts for the local folder. The local file is then
    /// reloaded, the offline-mode handler is rerun, and any collected errors are shown.
    /// </summary>
    private void OnDeleteLocalProducts(object sender, ItemClickEventArgs e)
    {
        var dialogResult =
            XtraMessageBox.Show(this,
                @" Local products dont exists online and should be add as local items to your settings folder." +
                Environment.NewLine + Environment.NewLine + @"Current folder: " +
                Settings.LocalFolder + @" .
Are you sure? ",
                @"Add Local Source",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1, DefaultBoolean.True);

        if (dialogResult == System.Windows.Forms.DialogResult.No) return;

        var i = 0;
        var splp = new BindingList<ProductNew>();
        // Data row handles start at 0 and run without gaps, so the loop stops at the first invalid
        // one; with three visible rows it takes handles 0, 1 and 2 and stops at 3.
        while (productView.IsValidRowHandle(i))
        {
            var item = productView.GetRow(i);
            if (item is ProductNew product)
            {
                splp.Add(product);
            }

            i++;
        }

        var errors = new List<string>();

        AddLocalProducts(Settings.LocalFolder, splp, ref errors);

        // Reloading after the write makes the in-memory local list match the folder again.
        LoadLocalFile(Settings.LocalFolder);
        OnOfflineModeChanged(null, null);

        if (errors.Count > 0)
        {
            XtraMessageBox.Show(string.Join(Environment.NewLine, errors));
        }
    }

    private void OpenManualLink(object sender, ItemClickEventArgs e)
    {
        var psi = new ProcessStartInfo(manualUrl) { UseShellExecute = true };
        var process = Process.Start(psi);
    }

    private void OpenWebsite(object sender, ItemClickEventArgs e)
    {
        var process = Process.Start(new ProcessStartInfo(@"https://support.example/hc/en-us/articles/360006633694") { UseShellExecute = true });
    }

    /// <summary>
    /// Marks every product returned by GetProducts as selected, with repainting held off between
    /// BeginUpdate and EndUpdate.
    /// </summary>
    private void OnValidateProducts(object sender, EventArgs e)
    {
        productView.BeginUpdate();

        var products = GetProducts();

        // All stops at the first false result; the lambda always returns true, so every product is
        // visited.
        products.All(x =>
        {
            x.Selected = true;
            return true;
        });

        productView.EndUpdate();
    }

    /// <summary>
    /// First removes obsolete items from the local folder and shows any messages it returns. It
    /// then clears Selected on every product, but only when the grid's data source is a
    /// BindingList&lt;ProductNew&gt;, and finally refreshes the selected products.
    /// </summary>
    private void OnClearSelection(object sender, ItemClickEventArgs e)
    {
        var localProducts = new List<string>();
        DeleteObsoleteLocalItems(Settings.LocalFolder, ref localProducts);

        if (localProducts.Count > 0)
        {
            XtraMessageBox.Show(string.Join(Environment.NewLine, localProducts));
        }

        productView.BeginUpdate();
        var products = productGrid.DataSource as BindingList<ProductNew>;

        if (products != null)
        {
            foreach (var p in products)
            {
                p.Selected = false;
            }
        }

        productView.EndUpdate();

        RefreshSelectedProducts();
    }

    /// <summary>
    /// Switches the load method, drops remembered selection keys and replaces the cached product
    /// list with a fresh result from GetProducts while view updates are held.
    /// </summary>
    private void OnReloadProducts(object sender, ItemClickEventArgs e)
    {
        productView.BeginUpdate();
        method = Method.Load;
        selectedKeys.Clear();
        CachedProducts = GetProducts();
        productView.EndUpdate();
    }
    #endregion
}

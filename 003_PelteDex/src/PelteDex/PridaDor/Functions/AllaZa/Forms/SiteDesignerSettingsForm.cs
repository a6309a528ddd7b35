/*
 * Shows Site Designer settings for the active Revit document in a DevExpress ribbon form and
 * rebuilds its data when the document or its caches change. The constructor stores the document,
 * UI document and settings, then runs two setup steps under a PerformanceTracker. A
 * document-changed event with a new document id swaps the stored document references and clears
 * the cache manager. It then refreshes the status caption, reloads settings and products from
 * SDCache, and calls UpdateDataSource. UpdateDataSource picks a unit-dependent camera name and
 * runs LoadDataSources' fixed sequence of build steps on a DataSourceBuildContext. Cache and
 * settings events clear SDCache products and set flags, and the static product and camera lists
 * are shared by every instance of the form.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.Sheets;
using PelteDex.PridaDor.Functions.AllaZa.Functions.UI;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using PelteDex.Helpers;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.Services;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.Core;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        #region Private Field

        private IImageService imageService;
        private CancellationTokenSource cancellationSource;
        private UIDocument uiDocument;
        private Autodesk.Revit.DB.Document document;
        /// <summary>
        /// Hides the stored command data from debugger variable windows; the public commandData
        /// property wraps this field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.UI.ExternalCommandData commandDataStore;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementSet elementSetStore;

        private RibbonControl ribbonControl;
        private RibbonPage ribbonPage;
        private RibbonStatusBar ribbonStatusBar;
        private LayoutControl layoutControl;
        private GridControl gridControl;
        private LayoutControlGroup layoutControlGroup;
        private LayoutControlItem layoutControlItem;
        private RepositoryItemButtonEdit buttonEditRepository;
        private RepositoryItemLookUpEdit unitLookUpRepository;
        private PanelControl panelControl;
        private LayoutControlItem layoutControlItemPanel;
        private TileView tileView;
        private RepositoryItemLookUpEdit productLookUpRepository;
        private BarStaticItem staticStatusItem;
        private SvgImageCollection svgImageCollection;
        private RepositoryItemProgressBar progressBarRepository;
        private RepositoryItemMarqueeProgressBar marqueeProgressBarRepository;
        private SplashScreenManager splashScreenManager;
        private BarEditItem editItem;
        private RepositoryItemLookUpEdit cameraLookUpRepository;

        /// <summary>
        /// Receives the Info, Warning, Debug and Error messages from the document-change and
        /// refresh handlers; the cache and settings handlers log through log4net instead.
        /// </summary>
        private readonly ILogger logger = new ProductSelectorLogger(typeof(SiteDesignerSettingsForm));
        /// <summary>
        /// Tile grid rows are located by their index in this list, which RefreshSelectedRow and
        /// RefreshChangedRows turn into tile view row handles.
        /// </summary>
        private BindingList<SiteDesignerSettingsItem> settingsItems = new BindingList<SiteDesignerSettingsItem>();
        private BindingList<ViewTemplateData> viewTemplates = new BindingList<ViewTemplateData>();
        private SiteDesignerSettings settings = new SiteDesignerSettings();
        private string defaultLabel = "Default";
        private string fallbackLabel = "None";
        private bool launchUpdateToolFlag = false;
        public bool ApplicationIdleEnabled = false;
        public bool IdleEventRunning = false;
        private ProductNew currentProduct = null;
        private SiteDesignerSettingsItem selectedSetting = null;
        private Element selectedCamera = null;
        /// <summary>
        /// Starts at the feet-per-second camera name; UpdateDataSource resets it on every call and
        /// switches to meters per second for metric documents.
        /// </summary>
        private string selectedCameraName = SharedSettings.CameraData.CD_FEET_PER_SECOND;
        private Schema schema = null;
        private FormWindowState previousWindowState = FormWindowState.Normal;
        private bool pendingRefresh = false;
        private SiteDesignerSettingsItem selectedItem = null;
        private Element linkedElement = null;
        private bool isEnabled = true;
        private ImportExportLog2 stateHelper = null;
        private readonly CacheManager cacheManager = new CacheManager();
        private bool isClosing = false;
        private bool isInitialized = false;
        private bool isDocumentChangePending = false;
        private bool isCacheResetPending = false;
        private bool isCacheLoaded = false;
        private bool isDataChanged = false;
        private SiteDesignerSettingsItem itemToDelete = null;
        private IContainer components = null;

        /// <summary>
        /// These lists are static, so every open form reads and writes the same instances;
        /// assigning through the static properties below replaces the list object rather than its
        /// contents.
        /// </summary>
        private static BindingList<TelnoBex.Classes.ProductNew> productList = new BindingList<ProductNew>();
        private static BindingList<TelnoBex.Classes.ProductNew> allProductList = new BindingList<ProductNew>();
        private static BindingList<TelnoBex.Classes.ProductNew> localProductList = new BindingList<ProductNew>();
        private static BindingList<Element> cameraElements = new BindingList<Element>();
        private static BindingList<SiteDesignerElement> cameraElementWrappers = new BindingList<SiteDesignerElement>();
        #endregion
        /// <summary>
        /// Plain flag with no behaviour here; callers set and read it.
        /// </summary>
        public bool LaunchUpdateTool { get { return launchUpdateToolFlag; } set { launchUpdateToolFlag = value; } }
        /// <summary>
        /// OnDocumentChanged passes this to EnsureDesignStandardIsSet, so it should be assigned
        /// before document changes are handled.
        /// </summary>
        public ExternalCommandData commandData { get { return commandDataStore; } set { commandDataStore = value; } }
        public ElementSet elements { get { return elementSetStore; } set { elementSetStore = value; } }

        public static BindingList<ProductNew> _products { get { return productList; } set { productList = value; } }
        public static BindingList<ProductNew> _allProducts { get { return allProductList; } set { allProductList = value; } }
        public static BindingList<ProductNew> _localProducts { get { return localProductList; } set { localProductList = value; } }
        public static BindingList<Element> _existingCameras { get { return cameraElements; } set { cameraElements = value; } }
        public static BindingList<SiteDesignerElement> _existingCamerasAsElements { get { return cameraElementWrappers; } set { cameraElementWrappers = value; } }

        /// <summary>
        /// Builds the form for a given document and settings, but does not populate the grid;
        /// UpdateDataSource does that.
        /// </summary>
        public SiteDesignerSettingsForm(UIDocument uidoc, SiteDesignerSettings settings)
        {
            // Must run before the next line, since the ribbon control is only usable after the
            // designer controls are created.
            InitializeComponent();
            ribbonControl.Minimized = true;

            document = uidoc.Document;
            this.uiDocument = uidoc;

            this.settings = settings;

            // Each Measure call runs its step and records its timing, and LogSummary writes the
            // collected timings once both steps are done.
            var perf = new PerformanceTracker("SiteDesigner Form");

            perf.Measure("Swap ProductSystems.xml if needed", SwapProductSystems);

            perf.Measure("Hook settingsSaved event", HookSettingsEvents);

            perf.LogSummary();
        }

        /// <summary>
        /// Reloads the product lists in a fixed order: reset the cache document, subscribe to cache
        /// events, load all products, then set flags on the lists.
        /// </summary>
        private void RefreshProductCaches(PerformanceTracker perf)
        {
            perf.Measure("Reset cache document", () => SDCache.SDCache.ResetDocument());

            perf.Measure("Subscribe product cache events", SubscribeCacheEvents);

            perf.Measure("Load CameraDatabase.xml", () => _allProducts = SDCache.SDCache.GetAllProducts(document));

            perf.Measure("Set LocalFolder flags", () =>
            {
                // All is used as a loop here: it stops at the first false result, so the lambda
                // returns true to visit every product.
                _products.All(di => { di.LocalFolderBase = PelteDex.PluginSettings.Settings.CommonLocalFolderBase; return true; });

                // MarkProductExists is used as the All predicate, so the first product for which
                // it returns false stops the pass and later products are left unmarked.
                _allProducts.All(DelegateCache.Handlers.MarkProductExists);
            });
        }

        /// <summary>
        /// Writes the document's design standard display name into the status bar item; a null
        /// document leaves the caption unchanged.
        /// </summary>
        private void UpdateDesignStandardCaption(Autodesk.Revit.DB.Document document)
        {
            if (document == null) return;

            PelteDex.PluginSettings.Core.Enums.DesignStandard designStandard =
                PelteDex.RenraBex.Functions.DesignStandardHelper.GetDesignStandard(document);

            string designStandardDisplayName =
                PelteDex.RenraBex.Functions.DesignStandardHelper.GetDesignStandardDisplayName(designStandard);

            // When called off the UI thread the update is queued with BeginInvoke, so the caption
            // changes asynchronously after this method returns.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    staticStatusItem.Caption = designStandardDisplayName;
                }));
            }
            else
            {
                staticStatusItem.Caption = designStandardDisplayName;
            }
        }

        /// <summary>
        /// Rebuilds form state for a newly active document: references, cache, caption, settings,
        /// product lists and grid, in that order.
        /// </summary>
        private void OnDocumentChanged(object sender, PelteDex.PluginSettings.Core.Services.DocumentChangedEventArgs e)
        {
            try
            {
                // Skip if same document
                if (e.PreviousDocumentId == e.CurrentDocumentId)
                {
                    logger.Debug("Skipping document change - same document");
                    return;
                }

                Autodesk.Revit.DB.Document currentDoc = e.CurrentDocument;
                logger.Info("Document changed to: " + (currentDoc?.Title ?? "null"));

                // Update form state
                bool shouldUpdateUI = uiDocument?.Document != currentDoc;
                // The document references are replaced only when the new document differs from the
                // stored one.
                if (shouldUpdateUI)
                {
                    this.document = currentDoc;
                    this.uiDocument = new UIDocument(currentDoc);
                }

                // Cache state is reset for either outcome of the design standard check below.
                this.isCacheResetPending = false;
                cacheManager.ClearCache();
                UpdateDesignStandardCaption(currentDoc);

                // The boolean result chooses between a default-settings path that returns early
                // and the full settings reload.
                bool designStandardSet = PelteDex.RenraBex.Functions.DesignStandardHelper
                    .EnsureDesignStandardIsSet(commandData, SharedSettings.Paths.GetErrorLogFileLocation, true);

                // On failure the form still rebinds, using empty settings, and reloads the cache
                // so the grid reflects the new document.
                if (!designStandardSet)
                {
                    logger.Warning("Failed to set design standard - proceeding with defaults");
                    this.settings = new SiteDesignerSettings();
                    UpdateDataSource(uiDocument, settings);
                    cacheManager.LoadCache(uiDocument.Application, document);
                    return;
                }

                logger.Info("Design standard set successfully");

                // ScanState is passed by ref so CreateSettings can update it, and the defaults
                // built just before are handed in as the starting point.
                ScanState scanState = new ScanState();
                SiteDesignerSettings defaultSettings = SettingsLoader.CreateDefaultSettings(uiDocument);
                SiteDesignerSettings loadedSettings = SettingsLoader.CreateSettings(uiDocument, false, defaultSettings, ref scanState, null);

                // A null result is replaced with empty settings so UpdateDataSource below is never
                // passed null.
                if (loadedSettings == null)
                {
                    logger.Warning("CreateDesignStandardHelpers returned null - using empty settings");
                    loadedSettings = new SiteDesignerSettings();
                }

                this.settings = loadedSettings;

                // Products are cleared and then reloaded from the new document before
                // UpdateDataSource, because the data source build reads these static lists.
                SDCache.SDCache.ClearAllProducts();
                _products = SDCache.SDCache.GetProductsInProject(document);
                _allProducts = SDCache.SDCache.GetAllProducts(document);

                UpdateDataSource(uiDocument, settings);
                cacheManager.LoadCache(uiDocument.Application, document);

                logger.Info("Successfully processed document change for: " + (currentDoc?.Title ?? "null"));
            }
            catch (Exception ex)
            {
                logger.Error("Failed to process document change: " + ex.Message, ex);
                XtraMessageBox.Show(
                    "Error during licens management or API configuration: " + ex.Message,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void OnSettingsChanged(object sender, PelteDex.PluginSettings.SettingsChangedEventArgs e)
        {
        }

        /// <summary>
        /// Marks the cache as loaded after dropping SDCache products, so later product reads fetch
        /// fresh data.
        /// </summary>
        private void OnCacheLoaded(object sender, EventArgs e)
        {
            try
            {
                SDCache.SDCache.ClearAllProducts();
                _ = PelteDex.PluginSettings.Settings.UsePersistentCache;
                this.isCacheLoaded = true;
            }
            catch (Exception ex)
            {
                // Failures are logged with only the exception message through a log4net logger
                // named for this form's type; the exception is not rethrown.
                log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
            }
        }

        /// <summary>
        /// Same reaction as a cache load: clear SDCache products and set the loaded flag.
        /// </summary>
        private void OnCacheRefreshed(object sender, EventArgs e)
        {
            try
            {
                SDCache.SDCache.ClearAllProducts();
                this.isCacheLoaded = true;
            }
            catch (Exception ex)
            {
                log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
            }
        }

        /// <summary>
        /// Does not rebuild the grid; it clears SDCache products and only raises the data-changed
        /// flag.
        /// </summary>
        private void OnDataRefreshRequested(object sender, EventArgs e)
        {
            try
            {
                logger.Info("Data refresh requested");
                SDCache.SDCache.ClearAllProducts();
                this.isDataChanged = true;
            }
            catch (Exception ex)
            {
                logger.Error("Failed to refresh data: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Refreshes the caption from the stored document, since the saved project settings may
        /// change its design standard.
        /// </summary>
        private void OnProjectSettingsSaved(object sender, ProjectSettingsSavedEventArgs e)
        {
            try
            {
                UpdateDesignStandardCaption(document);
                SDCache.SDCache.ClearAllProducts();
                this.isCacheLoaded = true;
            }
            catch (Exception ex)
            {
                log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
            }
        }

        /// <summary>
        /// Rebinds the form to a document and settings, then rebuilds every data source; the
        /// constructor and OnDocumentChanged share this path.
        /// </summary>
        public void UpdateDataSource(UIDocument uidoc, SiteDesignerSettings settings)
        {
            document = uidoc.Document;
            this.uiDocument = uidoc;
            this.settings = settings;

            selectedCameraName = SharedSettings.CameraData.CD_FEET_PER_SECOND;

            // Example: a metric document gets the meters-per-second camera name, and any other
            // unit system keeps feet per second.
            if (this.uiDocument.Document.DisplayUnitSystem == DisplayUnit.METRIC)
            {
                selectedCameraName = SharedSettings.CameraData.CD_METER_PER_SECOND;
            }

            LoadDataSources();
        }

        /// <summary>
        /// Creates a new build context on each call, so nothing from an earlier build is reused.
        /// </summary>
        private void LoadDataSources()
        {
            var context = new DataSourceBuildContext();
            context.OwnerForm = this;

            var perf = new PerformanceTracker("PopulateForm");

            // Items are cleared before the settings check, so missing settings leave an empty grid
            // rather than stale rows.
            perf.Measure("Clear items", context.ClearItems);

            // With no settings the camera lookup loses its data source and the build stops; the
            // timings gathered so far are still logged.
            if (settings == null || settings.Settings == null)
            {
                cameraLookUpRepository.DataSource = null;
                perf.LogSummary();
                return;
            }

            context.ProductsByPiaId = null;

            // The steps run strictly in this order, each timed separately by the tracker.
            perf.Measure("Filter products by system", context.FilterProductsBySystem);
            perf.Measure("Collect available products", context.CollectAvailableProducts);
            perf.Measure("Build settings items", context.BuildSettingsItems);
            perf.Measure("Refresh form", context.RefreshForm);
            perf.Measure("Load existing cameras", context.LoadExistingCameras);
            perf.Measure("Load cameras", context.LoadCameras);
            perf.Measure("Refresh cached data", DelegateCache.Handlers.RefreshCachedData);
            perf.Measure("Refresh grid", context.RefreshGrid);
            perf.Measure("Refresh settings", context.RefreshSettings);

            perf.LogSummary();
        }

        /// <summary>
        /// Redraws only the selected tile and picks up its camera; nothing happens when no item is
        /// selected.
        /// </summary>
        private void RefreshSelectedRow()
        {
            var perf = new PerformanceTracker("RefreshSelectedRow");

            if (selectedItem != null)
            {
                int index = settingsItems.IndexOf(selectedItem);
                if (index >= 0)
                {
                    // The list index is turned into a view row handle, and only non-negative
                    // handles are refreshed.
                    int rowHandle = tileView.GetRowHandle(index);
                    if (rowHandle >= 0)
                        tileView.RefreshRow(rowHandle);
                }

                // The selected element is added to the camera lists first, so the following
                // RefreshData shows it.
                RefreshExistingCameras();
                tileView.RefreshData();
            }

            perf.LogSummary();
        }

        /// <summary>
        /// Adds the selected item's element to both camera lists when it passes the IsZenneRia
        /// check and is not yet listed, keeping the two lists in step.
        /// </summary>
        private void RefreshExistingCameras()
        {
            // Items without an element id have no camera to add.
            if (selectedItem == null || !selectedItem.ElementId.HasValue)
                return;

            ElementId elementId = new ElementId(selectedItem.ElementId.Value);
            Element element = document.GetElement(elementId);

            if (element == null || !AxisCamera.IsZenneRia(element as FamilyInstance))
                return;

            // Matching by element id prevents the same camera being listed twice.
            if (_existingCameras.Any(camera => camera.Id == elementId))
                return;

            _existingCameras.Add(element);
            _existingCamerasAsElements.Add(new SiteDesignerElement(element));
        }

        /// <summary>
        /// Rebuilds both camera lists from scratch from security device and electrical equipment
        /// elements that pass the IsZenneRia check.
        /// </summary>
        private void CollectExistingCameras()
        {
            var categories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };

            List<Element> allElements = PelteDex.Classes.RevitExtensions.DocumentExtension.GetElements(uiDocument.Document, categories, true);
            List<Element> cameras = allElements.Where(element => AxisCamera.IsZenneRia(element as FamilyInstance)).ToList();

            // Clearing and refilling the existing BindingList, rather than replacing it, keeps any
            // control bound to it attached.
            _existingCameras.Clear();
            foreach (Element camera in cameras)
                _existingCameras.Add(camera);

            // The wrappers are built from the refilled element list, so both lists hold the same
            // cameras in the same order.
            _existingCamerasAsElements.Clear();
            foreach (Element camera in _existingCameras)
                _existingCamerasAsElements.Add(new SiteDesignerElement(camera));
        }

        /// <summary>
        /// Refreshes the selected row when it has a linked element, plus every row whose item
        /// IsItemChanged reports as changed.
        /// </summary>
        private void RefreshChangedRows()
        {
            var rowIndexes = new List<int>();

            if (selectedItem != null && linkedElement != null)
            {
                int index = settingsItems.IndexOf(selectedItem);
                if (index >= 0)
                    rowIndexes.Add(index);
            }

            // If the selected item is also changed its index appears twice, and that row is simply
            // refreshed twice.
            List<SiteDesignerSettingsItem> changedItems = settingsItems.Where(IsItemChanged).ToList();
            foreach (SiteDesignerSettingsItem item in changedItems)
            {
                int index = settingsItems.IndexOf(item);
                if (index >= 0)
                    rowIndexes.Add(index);
            }

            foreach (int index in rowIndexes)
            {
                int rowHandle = tileView.GetRowHandle(index);
                if (rowHandle >= 0)
                    tileView.RefreshRow(rowHandle);
            }

            // Calls RefreshData once after the individual rows only when at least one row index
            // was collected.
            if (rowIndexes.Count > 0)
                tileView.RefreshData();
        }
    }
}

/*
 * A Revit settings window, built on a DevExpress ribbon form, that shows site designer settings
 * items as tiles and keeps product lists and the list of matching cameras in the document up to
 * date. The constructor stores the document and settings, then runs the load steps under a
 * PerformanceTracker. When the active document changes, OnDocumentChanged swaps the document
 * references, reloads settings from the project, fetches fresh product lists from the SD cache and
 * rebuilds the UI through UpdateDataSource and BindLookUpData. The cache and settings event
 * handlers only make sure the cache exists and raise reload flags. The product and camera lists
 * are static, so every instance of the form shares them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Columns;
using TelnoBex.Classes;
using Image = System.Drawing.Image;
// added to use cameras
using PelteDex.Classes;
using PelteDex.Classes.AxisEntities;
using System.ComponentModel;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Classes.WPFControlData;
using Autodesk.Revit.DB.ExtensibleStorage;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitCloud;
using PelteDex.PluginShared.Services;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Svg;
using PelteDex.RenraBex.Forms.Classes.Controls;
using DevExpress.XtraBars.Docking2010;
using System.Drawing;
using System.Windows.Media.Animation;
using System.Windows;
using DevExpress.XtraBars;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using AxisCamera = PelteDex.Classes.AxisEntities.Cameras.AxisCamera;
using log4net;
using Microsoft.ApplicationInsights;
using DevExpress.XtraSplashScreen;
using Autodesk.Revit.DB.Visual;
using PelteDex.RenraBex.Functions;
using PelteDex.CommonFunctions;
using PelteDex.Forms;
using PelteDex.Functions.EditSettingsFileX;
using Axis.Duo.AzureBlobRestAPI;
using System.Reflection;
using Microsoft.VisualBasic;
using System.ComponentModel.DataAnnotations;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using Element = Autodesk.Revit.DB.Element;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Functions;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// One logger for the form, tagged with the form's type, used by the document-change, load
        /// and selection code below.
        /// </summary>
        private readonly PelteDex.RenraBex.RenraBex.Core.Utils.ILogger logger = new ProductSelectorLogger(typeof(SiteDesignerSettingsForm));
        // services
        private IImageService imageService;
        private CancellationTokenSource cancellationSource;

        /// <summary>
        /// Backs the tile view. RefreshSelectedRow and RefreshSelectedRows pass an item's index in
        /// this list to tileView.GetRowHandle, so they rely on the list order matching the view's
        /// data source order.
        /// </summary>
        private BindingList<SiteDesignerSettingsItem> settingsItems = new BindingList<SiteDesignerSettingsItem>();
        private BindingList<ViewTemplateData> viewTemplates = new BindingList<ViewTemplateData>();


        private UIDocument uiDocument;
        private Document revitDocument;

        private string defaultLabel = string.Empty;
        private string secondaryLabel = string.Empty;

        public bool ApplicationIdleEnabled = false;
        public bool IdleEventRunning = false;

        private ProductNew selectedProduct = null;
        private SiteDesignerSettingsItem selectedItem = null;
        private Element currentElement = null;
        private Schema linkSchema = null;
        private FormWindowState previousWindowState = FormWindowState.Normal;
        private bool pendingRefresh = false;
        /// <summary>
        /// previousItem and previousElement are the anchors that RefreshSelectedRow,
        /// RefreshSelectedRows and SyncExistingCamera work from. A null previousItem makes all
        /// three do nothing for the selection.
        /// </summary>
        private SiteDesignerSettingsItem previousItem = null;
        private Element previousElement = null;
        private bool autoRefresh = true;
        private ImportExportLog designState = null;
        private readonly ElementProvider elementProvider = new ElementProvider();
        private bool isClosing = false;
        private bool isRefreshingDisplay = false;
        private bool isInitializing = false;
        private bool syncSuspended = false;
        /// <summary>
        /// Set to true by OnPersistentCacheEnabled, OnCacheRefreshed and OnProjectSettingsSaved
        /// once the SD cache has been ensured. Those handlers reload no products themselves.
        /// </summary>
        private bool isReloadingProducts = false;
        private bool isLoadingProducts = false;
        private SiteDesignerSettingsItem itemToDelete = null;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraGrid.GridControl cameraGrid;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit buttonEditor;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit lookUpEditor;
        private DevExpress.XtraEditors.PanelControl panelControl;
        private DevExpress.XtraLayout.LayoutControlItem panelLayoutItem;
        private DevExpress.XtraGrid.Views.Tile.TileView tileView;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit categoryLookUpEditor;
        private DevExpress.XtraBars.BarStaticItem designStandardItem;
        private DevExpress.Utils.SvgImageCollection svgImages;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar progressBarEditor;
        private DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar marqueeProgressBarEditor;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
        private DevExpress.XtraBars.BarEditItem scenarioEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit scenarioRepositoryItem;


        public SiteDesignerSettingsForm(
            UIDocument uidoc,
            SiteDesignerSettings settings)
        {
            // Must run first, because the next line and every later step use controls that
            // InitializeComponent creates.
            InitializeComponent();
            ribbonControl.Minimized = true;
            this.revitDocument = uidoc.Document;
            this.uiDocument = uidoc;
            this.designerSettings = settings;

            // performance wrapper
            var pt = new PerformanceTracker("SiteDesigner.Forms");
            // The strings passed to Measure are only labels for the timing summary. Each call runs
            // its delegate synchronously, in this order.
            pt.Measure("OnLoad - async", () => ReloadItems());
            pt.Measure("ShowForm (731 lines)", () => LoadSettings());
            pt.LogSummary();

        }

        #region UI Performance
        /// <summary>
        /// These lists are static, so all form instances read the same objects. OnDocumentChanged
        /// and RefreshProductCaches assign new list instances instead of refilling the old ones, so
        /// anything that kept a reference to an earlier list keeps seeing the old products.
        /// </summary>
        public static BindingList<TelnoBex.Classes.ProductNew> _products { get; set; } = new BindingList<ProductNew>();
        public static BindingList<TelnoBex.Classes.ProductNew> _allProducts { get; set; } = new BindingList<ProductNew>();
        public static BindingList<TelnoBex.Classes.ProductNew> _localProducts { get; set; } = new BindingList<ProductNew>();

        /// <summary>
        /// Kept as a parallel pair. LoadExistingCameras clears and refills both, and
        /// SyncExistingCamera adds one entry to each. An element in the first list should have its
        /// wrapper in the second.
        /// </summary>
        public static BindingList<Element> _existingCameras { get; set; } = new BindingList<Element>();
        public static BindingList<SiteDesignerElement> _existingCamerasAsElements { get; set; } = new BindingList<SiteDesignerElement>();

        public bool LaunchUpdateTool { get; set; } = false;


        //For saving
        public ExternalCommandData commandData { get; set; }
        public Autodesk.Revit.DB.ElementSet elements { get; set; }
        /// <summary>
        /// Starts as Metric. UpdateDataSource switches it to Imperial only when the document's
        /// display unit system is imperial.
        /// </summary>
        private string currentScenario = SiteDesignerConstants.UnitTypes.Metric;


        /// <summary>
        /// This initializer runs before the constructor body, which replaces the value with the
        /// settings argument.
        /// </summary>
        SiteDesignerSettings designerSettings = new SiteDesignerSettings();

        /// <summary>
        /// Order matters: RunSDCache fills the cache before the local and full product lists are
        /// read from it. LocalFolderBase is then stamped on every product of both lists.
        /// </summary>
        private void RefreshProductCaches(PerformanceTracker pt)
        {
            pt.Measure("RunSDCache (1s)", () => Functions.SDSettings.SDCache.SDCache.RunSDCache());
            pt.Measure("LocalProducts", () => LoadProducts2());
            pt.Measure("AllProducts", () => _allProducts = Functions.SDSettings.SDCache.SDCache.FetchAllProducts(revitDocument));
            pt.Measure("UpdateDataSources", () =>
            {
                // All is used as a for-each loop. It stops at the first false result, so the
                // lambda always returns true to reach every product.
                _products.All(a => { a.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase; return true; });
                _allProducts.All(a => { a.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase; return true; });
            });
        }

        #endregion

        /// <summary>
        /// A null document leaves the caption unchanged. Off the UI thread the caption update is
        /// posted with BeginInvoke, so it may take effect after this method has returned.
        /// </summary>
        private void ApplyDesignStandard(Document document)
        {
            if (document == null)
            {
                return;
            }
            DesignStandard designStandard = DesignStandardHelper.GetDesignStandard(document);
            var designStandardDisplayName = DesignStandardHelper.GetDesignStandardDisplayName(designStandard);

            if (InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => designStandardItem.Caption = designStandardDisplayName));
            }
            else
            {
                designStandardItem.Caption = designStandardDisplayName;
            }
        }

        /// <summary>
        /// Handles a switch of the active document by rebuilding the form's state for the new
        /// document. An event whose previous and current ids are equal is ignored.
        /// </summary>
        private void OnDocumentChanged(
            object sender,
            DocumentChangedEventArgs args)
        {
            try
            {
                if (args.PreviousDocumentId == args.CurrentDocumentId)
                {
                    logger.Debug("");
                    return;
                }
                var newDoc = args.CurrentDocument;
                logger.Info("Document changed to: " + (newDoc?.Title ?? "Unknown"));

                // The references are replaced only when the form does not already hold the new
                // document. The new UIDocument wraps that document.
                if (uiDocument?.Document != newDoc)
                {
                    revitDocument = newDoc;
                    uiDocument = new UIDocument(newDoc);
                }

                syncSuspended = false;

                elementProvider.Reset();

                ApplyDesignStandard(newDoc);

                // When the design standard cannot be ensured, the form falls back to empty
                // settings. It still rebuilds the UI and notifies the element provider, but it
                // skips loading settings and refetching products.
                var enableToolsFeature = DesignStandardHelper.EnsureDesignStandardIsSet(commandData, SiteDesignerConstants.ParameterNames.DesignStandard, true);

                if (!enableToolsFeature)
                {
                    logger.Warning("Design standard not set for this project.");
                    designerSettings = new SiteDesignerSettings();
                    UpdateDataSource(uiDocument, designerSettings);
                    elementProvider.InvokeDocumentChangedEvents(uiDocument.Application, revitDocument);
                    return;
                }

                logger.Info("Settings loaded from project");

                SiteDesignerSettings loadedSettings;

                var progressMsg = new ImportExportLogger();
                var pSettings = SiteDesignerStore.EnsureAccessToSettingsFile(uiDocument);
                // progressMsg is passed by ref, so GetSettingsFromProject can replace the logger
                // instance it receives.
                loadedSettings = SiteDesignerStore.GetSettingsFromProject(uiDocument, false, pSettings, ref progressMsg, null);

                // A null result is replaced with empty settings, so UpdateDataSource never
                // receives null from this path.
                if (loadedSettings == null)
                {
                    logger.Warning("Loaded settings is null, using empty settings");
                    loadedSettings = new SiteDesignerSettings();
                }

                designerSettings = loadedSettings;

                // ensure cache first
                Functions.SDSettings.SDCache.SDCache.EnsureSDCache();

                _products = Functions.SDSettings.SDCache.SDCache.FetchLocalProducts(revitDocument);
                _allProducts = Functions.SDSettings.SDCache.SDCache.FetchAllProducts(revitDocument);
                _products.All(a => { a.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase; return true; });
                _allProducts.All(a => { a.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase; return true; });

                // Runs only after the product lists are refreshed, so the rebuilt UI uses the new
                // document's products.
                UpdateDataSource(uiDocument, designerSettings);

                elementProvider.InvokeDocumentChangedEvents(uiDocument.Application, revitDocument);

                logger.Info("Document change handling completed for: " + newDoc.Title);
            }
            catch (Exception ex)
            {
                logger.Error("Error handling document change: " + ex.Message, ex);
                XtraMessageBox.Show("Error updating for new document: " + ex.Message,
                    "Document Change Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnSettingsChanged(object sender, SettingsChangedEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Ensures the cache and flags that products need reloading. A failure is logged through
        /// log4net with the exception message only.
        /// </summary>
        private void OnPersistentCacheEnabled(object sender, EventArgs e)
        {
            try
            {

                Functions.SDSettings.SDCache.SDCache.EnsureSDCache();

                _ = PluginSettings.Settings.UsePersistentCache;

                // Set flag
                isReloadingProducts = true;
            }
            catch (Exception ex)
            {
                // GetCurrentMethod().DeclaringType resolves to this form's type, so the log4net
                // logger is named after the form.
                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)?.Error(ex.Message ?? string.Empty);
            }
        }

        private void OnCacheRefreshed(object sender, EventArgs e)
        {

            try
            {
                Functions.SDSettings.SDCache.SDCache.EnsureSDCache();
                isReloadingProducts = true;
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)?.Error(ex.Message ?? string.Empty);
            }
        }

        /// <summary>
        /// Ensures the cache once and flags that products still need loading. Errors are logged and
        /// not rethrown.
        /// </summary>
        private void OnSettingsInitialized(object sender, EventArgs e)
        {
            try
            {
                logger.Info("Form_Load start");

                // Run cache once
                Functions.SDSettings.SDCache.SDCache.EnsureSDCache();

                isLoadingProducts = true;
            }
            catch (Exception ex)
            {
                logger.Error("OnLoad error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Re-reads the design standard caption from the current document, then ensures the cache
        /// and flags products for reload.
        /// </summary>
        private void OnProjectSettingsSaved(object sender, ProjectSettingsSavedEventArgs e)
        {
            try
            {

                ApplyDesignStandard(revitDocument);
                Functions.SDSettings.SDCache.SDCache.EnsureSDCache();


                isReloadingProducts = true;
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)?.Error(ex.Message ?? string.Empty);
            }
        }



        /// <summary>
        /// Sets which document and settings the UI rebuild uses. The unit scenario comes from the
        /// display unit system: IMPERIAL maps to the Imperial scenario, any other value to Metric.
        /// </summary>
        public void UpdateDataSource(UIDocument uidoc, SiteDesignerSettings settings)
        {
            revitDocument = uidoc.Document;
            this.uiDocument = uidoc;
            this.designerSettings = settings;
            currentScenario = SiteDesignerConstants.UnitTypes.Metric;
            if (uiDocument.Document.DisplayUnitSystem == DisplayUnit.IMPERIAL)
            {
                currentScenario = SiteDesignerConstants.UnitTypes.Imperial;
            }
            BindLookUpData();
        }

        /// <summary>
        /// Rebuilds the tile UI through a new CameraSyncContext on each call. The steps run in a
        /// fixed order: build products, map ids, load items, reload, load and sync cameras, rebuild
        /// the shared camera elements, then refresh the view and the form. If the settings or their
        /// inner Settings are null, the items are cleared, the scenario lookup is emptied and the
        /// method returns early.
        /// </summary>
        private void BindLookUpData()
        {
            var context = new CameraSyncContext();
            context.Form = this;

            var pt = new PerformanceTracker("SD.UpdateUiWithSettings");

            pt.Measure("Start", () => context.ClearItems());

            if (this.designerSettings == null || this.designerSettings.Settings == null)
            {
                scenarioRepositoryItem.DataSource = null;
                pt.LogSummary();
                return;
            }

            context.productsById = null;

            pt.Measure("UI Update: availableSettings Init", () => context.BuildSystemProducts());
            pt.Measure("UI Update: _settingsData Init", () => context.BuildProductIdMap());
            pt.Measure("UI Update: Unit Init", () => context.LoadSettingsItems());
            pt.Measure("UI Update: initialize default values", () => context.Reload());
            pt.Measure("UI Update: grid Init", () => context.LoadExistingCameras());
            pt.Measure("UI Update: _tilesData Init", () => context.SyncCameras());
            // Rebuilds shared camera data in the DelegateCache singleton between the camera sync
            // and the view refresh, so the refresh sees the synced cameras.
            pt.Measure("UI Update: sListOfGlobalParms Init", () => DelegateCache.Instance.RebuildExistingCameraElements());
            pt.Measure("Load file item: UiSettings", () => context.RefreshView());
            pt.Measure("UI Update: _gridView", () => context.ReloadSettingsForm());
            pt.LogSummary();
        }

        /// <summary>
        /// Redraws only the previous item's tile. A negative list index or row handle skips the row
        /// redraw, but the camera sync and the full RefreshData still run while previousItem is
        /// set.
        /// </summary>
        private void RefreshSelectedRow()
        {
            var pt = new PerformanceTracker("SD.RefreshSelectedRow");

            if (previousItem != null)
            {
                int index = settingsItems.IndexOf(previousItem);
                if (index >= 0)
                {
                    int rowHandle = tileView.GetRowHandle(index);
                    if (rowHandle >= 0)
                        tileView.RefreshRow(rowHandle);
                }
                SyncExistingCamera();
                tileView.RefreshData();
            }

            pt.LogSummary();
        }

        /// <summary>
        /// Adds the element behind previousItem to both static camera lists when it passes
        /// AxisCamera.IsZenneRia. For example, ElementId 12345 is looked up in the document and
        /// added only if no entry in _existingCameras matches that id, so repeated calls create no
        /// duplicates.
        /// </summary>
        private void SyncExistingCamera()
        {
            var lookup = new CameraLookupContext();

            if (previousItem == null || !previousItem.ElementId.HasValue)
                return;

            lookup.TargetElementId = new ElementId(previousItem.ElementId.Value);
            Element element = revitDocument.GetElement(lookup.TargetElementId);
            if (element == null || !AxisCamera.IsZenneRia(element as FamilyInstance))
                return;

            if (_existingCameras.Any(lookup.MatchesElementId))
                return;

            _existingCameras.Add(element);
            _existingCamerasAsElements.Add(new SiteDesignerElement(element));
        }

        /// <summary>
        /// Reloads cameras from the security device and electrical equipment categories, keeping
        /// only elements that IsZenneRia accepts. Unlike the product lists, both lists are cleared
        /// and refilled in place, so existing bindings keep the same list instances.
        /// </summary>
        private void LoadExistingCameras()
        {
            var categories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_ElectricalEquipment
            };

            List<Element> elementsInDocument = DocumentExtension.GetElements(uiDocument.Document, categories, true);
            List<Element> cameras = elementsInDocument.Where(e => AxisCamera.IsZenneRia(e as FamilyInstance)).ToList();

            _existingCameras.Clear();
            foreach (Element camera in cameras)
                _existingCameras.Add(camera);

            _existingCamerasAsElements.Clear();
            foreach (Element camera in _existingCameras)
                _existingCamerasAsElements.Add(new SiteDesignerElement(camera));
        }

        /// <summary>
        /// Redraws the previous item's row, which needs both previousItem and previousElement, plus
        /// every row whose item IsUnplacedItem accepts. An index can appear twice: with the
        /// previous item at 2 and unplaced items at 2 and 4, indices is [2, 2, 4] and row 2 is
        /// redrawn twice. RefreshData runs only when at least one index was found.
        /// </summary>
        private void RefreshSelectedRows()
        {
            var indices = new List<int>();

            if (previousItem != null && previousElement != null)
            {
                int index = settingsItems.IndexOf(previousItem);
                if (index >= 0)
                    indices.Add(index);
            }

            List<SiteDesignerSettingsItem> unplacedItems = settingsItems.Where(IsUnplacedItem).ToList();
            foreach (SiteDesignerSettingsItem item in unplacedItems)
            {
                int index = settingsItems.IndexOf(item);
                if (index >= 0)
                    indices.Add(index);
            }

            foreach (int index in indices)
            {
                int rowHandle = tileView.GetRowHandle(index);
                if (rowHandle >= 0)
                    tileView.RefreshRow(rowHandle);
            }

            if (indices.Count > 0)
                tileView.RefreshData();
        }
    }
}

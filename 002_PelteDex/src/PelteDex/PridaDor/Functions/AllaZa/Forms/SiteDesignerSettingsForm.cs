/*
 * Shows Site Designer settings items in a DevExpress tile grid inside a Revit ribbon form and
 * keeps them in step with the active Revit document. The constructor stores the document and
 * settings, then runs two timed load steps. Event handlers react to document changes, cache
 * refreshes, project opening and saved project settings, mostly by clearing the SDCache family
 * types and setting flags. A document change also reloads settings and products before calling
 * UpdateDataSource. UpdateDataSource resets the document, settings and unit label, then
 * LoadDataSources drives a ProductFilterScope through a fixed sequence of steps that ends with
 * binding the grid. The product and camera lists are static, so every instance of the form shares
 * them.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Functions;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Services;
using TelnoBex.Classes;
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
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Settings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm
        : RibbonForm
    {
        #region Fields

        /// <summary>
        /// Instance logger for this form; several event handlers instead log through a log4net
        /// logger fetched inside their catch blocks.
        /// </summary>
        private readonly ILogger logger = new ProductSelectorLogger(typeof(SiteDesignerSettingsForm));
        /// <summary>
        /// Backing list for the tile grid; RefreshSelectedRow and RefreshRowsAfterChange turn
        /// indexes into this list into tile view row handles.
        /// </summary>
        private BindingList<SiteDesignerSettingsItem> settingsItems = new BindingList<SiteDesignerSettingsItem>();
        private BindingList<ViewTemplateData> viewTemplates = new BindingList<ViewTemplateData>();
        private bool updateToolFlag = false;
        /// <summary>
        /// Public wrapper over updateToolFlag, which stays false until a caller sets it.
        /// </summary>
        public bool LaunchUpdateTool { get => updateToolFlag; set => updateToolFlag = value; }
        private Settings settings = new Settings();
        private string firstLabel = "";
        private string secondLabel = "";
        private IImageService _imageService;
        private Autodesk.Revit.UI.ExternalCommandData externalCommand;
        /// <summary>
        /// Handed to EnsureDesignStandardIsSet when the document changes; the constructor does not
        /// assign it.
        /// </summary>
        public Autodesk.Revit.UI.ExternalCommandData commandData { get => externalCommand; set => externalCommand = value; }
        private Autodesk.Revit.DB.ElementSet elementSet;
        public Autodesk.Revit.DB.ElementSet elements { get => elementSet; set => elementSet = value; }
        public bool ApplicationIdleEnabled = false;
        public bool IdleEventRunning = false;
        private CancellationTokenSource cancellationSource;
        private ProductNew _pendingProduct = null;
        /// <summary>
        /// Static, so the lists are shared by all form instances. OnDocumentChanged and
        /// LoadProductCaches replace _products and _allProducts with new list objects, so anything
        /// still bound to an earlier list keeps that list.
        /// </summary>
        public static BindingList<ProductNew> _products { get; set; } = new BindingList<ProductNew>();
        public static BindingList<ProductNew> _allProducts { get; set; } = new BindingList<ProductNew>();
        public static BindingList<ProductNew> _localProducts { get; set; } = new BindingList<ProductNew>();
        /// <summary>
        /// Kept parallel with _existingCamerasAsElements: every element added here gets a
        /// SiteDesignerElement wrapper added there, in the same order.
        /// </summary>
        public static BindingList<Autodesk.Revit.DB.Element> _existingCameras { get; set; } = new BindingList<Autodesk.Revit.DB.Element>();
        public static BindingList<SiteDesignerElement> _existingCamerasAsElements { get; set; } = new BindingList<SiteDesignerElement>();
        private UIDocument uiDocument;
        private Document document = null;
        private SiteDesignerSettingsItem _selectedItem = null;
        private Autodesk.Revit.DB.Element _selectedElement = null;
        /// <summary>
        /// Unit label, "m" by default and switched to "ft" by UpdateDataSource when the document
        /// displays imperial units.
        /// </summary>
        private string _logName = "m";
        private Autodesk.Revit.DB.ExtensibleStorage.Schema schema = null;
        private System.Windows.Forms.FormWindowState _savedWindowState = FormWindowState.Normal;
        private bool _windowStateChanged = false;
        private SiteDesignerSettingsItem currentItem = null;
        private Autodesk.Revit.DB.Element currentElement = null;
        private bool saveEnabled = true;
        private ImportExportLog activeHandler = null;
        /// <summary>
        /// Cache status holder; a document change calls RefreshStatus first and UpdateCacheStatus
        /// once the new settings are applied.
        /// </summary>
        readonly CacheWriter elementProvider = new CacheWriter();
        private bool isClosing = false;
        private bool isInitialized = false;
        private bool designerChangesPending = false;
        private bool isClosed = false;
        private bool cacheReady = false;
        private bool hasChanged = false;
        private SiteDesignerSettingsItem itemToDelete = null;
        private System.ComponentModel.IContainer components = null;

        private RibbonControl ribbonControl;
        private RibbonPage ribbonPage;
        private RibbonStatusBar ribbonStatusBar;
        private LayoutControl layoutControl;
        private GridControl gridControl;
        private LayoutControlGroup layoutGroup;
        private LayoutControlItem gridLayoutItem;
        private RepositoryItemButtonEdit buttonEdit;
        private RepositoryItemLookUpEdit gridLookUpEdit;
        private PanelControl panelControl;
        private LayoutControlItem sidePanelItem;
        private TileView tileView;
        private RepositoryItemLookUpEdit auxLookUpEdit;
        private BarStaticItem captionItem;
        private SvgImageCollection svgImages;
        private RepositoryItemProgressBar progressBar;
        private RepositoryItemMarqueeProgressBar marqueeProgressBar;
        private SplashScreenManager splashManager;
        private BarEditItem _scenarioEditItem;
        private RepositoryItemLookUpEdit _scenarioLookUp;
        #endregion

        /// <summary>
        /// InitializeComponent must run first because it creates ribbonControl and the other
        /// controls used below. The document, UI document and settings fields are set before the
        /// two measured calls, so those calls read this instance's values.
        /// </summary>
        public SiteDesignerSettingsForm(UIDocument uidoc, Settings settings)
        {
            InitializeComponent();
            ribbonControl.Minimized = true;
            document = uidoc.Document;
            uiDocument = uidoc;
            this.settings = settings;
            PerformanceTracker tracker = new PerformanceTracker("");
            tracker.Measure("", RefreshItems);
            tracker.Measure("", LoadDocument);
            tracker.LogSummary();
        }

        /// <summary>
        /// Replaces _products with the SDCache products from GetRedisProducts and _allProducts with
        /// those from GetLocalProducts, timing each load under its own label.
        /// </summary>
        private void LoadProductCaches(PerformanceTracker tracker)
        {
            tracker.Measure("", () => { });

            tracker.Measure("Load Equipment & Camera Data", () =>
            {
                _products = SDCache.GetRedisProducts(document);
            });

            tracker.Measure("Load All Product Data", () =>
            {
                _allProducts = SDCache.GetLocalProducts(document);
            });

            tracker.Measure("Load Existing Cameras", () => { });
        }


        /// <summary>
        /// A null document returns without touching the caption. The standard and its display name
        /// are looked up on the calling thread. The caption is then written directly on the UI
        /// thread, or queued with BeginInvoke from any other thread, in which case it may update
        /// after this method returns.
        /// </summary>
        private void ApplyDesignStandard(Document document)
        {
            if (document == null) return;
            DesignStandard currentStandard = DesignStandardHelper.GetDesignStandard(document);
            string displayName = DesignStandardHelper.GetDesignStandardDisplayName(currentStandard);
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    captionItem.Caption = displayName;
                }));
            }
            else
            {
                captionItem.Caption = displayName;
            }
        }

        /// <summary>
        /// Handles a switch between Revit documents. Settings, products and the grid are reloaded
        /// only after the document references point at the new document. Any exception is logged
        /// and shown in a message box. If the failure happens after the references are swapped, the
        /// form is left on the new document while still holding the earlier settings.
        /// </summary>
        private void OnDocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            try
            {
                // Ignore if the change is going back TO the same document we're already on
                if (e.PreviousDocumentId == e.CurrentDocumentId)
                {
                    logger.Debug("Project context broadcast with same DocumentId - ignoring.");
                    return;
                }

                logger.Info("Site Designer received a document change: " + (e.CurrentDocument?.Title ?? "NULL"));

                // CRITICAL: Update the document reference FIRST before any operation
                if (!(uiDocument?.Document == e.CurrentDocument))
                {
                    document = e.CurrentDocument;
                    uiDocument = new UIDocument(e.CurrentDocument);
                }

                isClosed = false;
                // Refresh cache status for the new document
                elementProvider.RefreshStatus();
                ApplyDesignStandard(e.CurrentDocument);
                var settings = PelteDex.RenraBex.Functions.DesignStandardHelper.EnsureDesignStandardIsSet(commandData, "SiteDesigner", true);
                // With no design standard, the grid is rebound to an empty settings object, and
                // the method returns before settings import and product reload, so the static
                // product lists keep their previous contents.
                if (!settings)
                {
                    logger.Warning("No Design Standard set - defaulting to empty settings. User must select a standard from the Main Form.");
                    this.settings = new SiteDesignerSettings();
                    UpdateDataSource(uiDocument, this.settings);
                    elementProvider.UpdateCacheStatus(uiDocument?.Application, document);
                    return;
                }

                logger.Info("Design Standard is set. Loading settings...");
                ImportExportLog2 importLog = new ImportExportLog2();
                var loadedSettings = SiteDesignerHelpers.LoadSettings(uiDocument);
                // importLog is passed by reference and may be replaced by the import. A null
                // result falls back to an empty settings object, so UpdateDataSource always
                // receives a non-null wrapper.
                var newSettings = SiteDesignerHelpers.ImportSiteDesignerSettings(uiDocument, false, loadedSettings, ref importLog, null);

                if (newSettings == null)
                {
                    logger.Warning("Failed to load settings from cache. Defaulting to empty settings wrapper.");
                    newSettings = new SiteDesignerSettings();
                }

                this.settings = newSettings;

                // Explicitly Reload Caches for new Document
                SDCache.ClearFamilyTypes();

                // Products are reloaded before UpdateDataSource so the grid is built from the new
                // document's product lists.
                _products = SDCache.GetRedisProducts(document);
                _allProducts = SDCache.GetLocalProducts(document);

                UpdateDataSource(uiDocument, this.settings);
                elementProvider.UpdateCacheStatus(uiDocument.Application, document);
                logger.Info("Site Designer switched to document: " + e.CurrentDocument.Title);
            }
            catch (Exception er)
            {
                // Failures are both logged and shown to the user, and the form stays open.
                logger.Error("Error handling DocumentChanged event: " + er.Message, er);
                DevExpress.XtraEditors.XtraMessageBox.Show("Error switching document: " + er.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnSettingsChanged(object sender, SettingsChangedEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// After a cache refresh the family type cache is cleared and cacheReady is set. A failure
        /// is only logged with its message.
        /// </summary>
        private void OnCacheRefreshed(object sender, System.EventArgs e)
        {
            System.Exception caughtException = default(System.Exception);
            try
            {
                SDCache.ClearFamilyTypes();
                _ = PelteDex.PluginSettings.Settings.UsePersistentCache;
                cacheReady = true;
            }
            catch (System.Exception ex)
            {
                caughtException = ex;
                log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(caughtException.Message ?? string.Empty);
            }
        }

        /// <summary>
        /// Same clearing and readiness flag as a cache refresh, triggered when a project opens.
        /// </summary>
        private void OnProjectOpened(object sender, System.EventArgs e)
        {
            System.Exception caughtException = default(System.Exception);
            try
            {
                SDCache.ClearFamilyTypes();
                cacheReady = true;
            }
            catch (System.Exception ex)
            {
                caughtException = ex;
                log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(caughtException.Message ?? string.Empty);
            }
        }

        /// <summary>
        /// Clears the family type cache and marks hasChanged rather than cacheReady. Errors are
        /// logged through the instance logger with the exception attached.
        /// </summary>
        private void OnDocumentSwitched(object sender, System.EventArgs e)
        {
            try
            {
                logger.Info("FORM CLOSE: Clearing data cache on application idle.");
                SDCache.ClearFamilyTypes();
                hasChanged = true;
            }
            catch (System.Exception ex)
            {
                logger.Error("FORM CLOSE: Clearing data cache error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Uses the form's stored document, not anything from the event arguments, to refresh the
        /// caption. It then clears the family type cache and marks the cache ready.
        /// </summary>
        private void OnProjectSettingsSaved(object sender, ProjectSettingsSavedEventArgs e)
        {
            try
            {
                ApplyDesignStandard(document);
                SDCache.ClearFamilyTypes();
                cacheReady = true;
            }
            catch (System.Exception ex)
            {
                log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(ex.Message ?? string.Empty);
            }
        }

        /// <summary>
        /// Public entry point for rebinding the form. The document argument must not be null,
        /// because uidoc.Document is read first. The unit label is reset to "m" on every call, so a
        /// switch from an imperial to a metric document does not keep "ft".
        /// </summary>
        public void UpdateDataSource(UIDocument uidoc, Settings settings)
        {
            document = uidoc.Document;
            this.uiDocument = uidoc;
            this.settings = settings;

            _logName = "m";

            if (uiDocument.Document.DisplayUnitSystem == DisplayUnit.IMPERIAL)
            {
                _logName = "ft";
            }
            LoadDataSources();
        }

        /// <summary>
        /// Creates a ProductFilterScope pointing back at this form and always runs its
        /// InitializeScope step. With null settings or a null inner Settings collection, it clears
        /// the scenario lookup and stops. Otherwise it clears ProductsById and runs the remaining
        /// steps in a fixed order, each timed separately, from resetting the selection through
        /// binding the grid to finalizing the load.
        /// </summary>
        private void LoadDataSources()
        {
            ProductFilterScope scope = new ProductFilterScope();
            scope.SettingsForm = this;
            PerformanceTracker tracker = new PerformanceTracker("UpdateDataSource");
            tracker.Measure("Setup WindowData paths", scope.InitializeScope);
            if (settings == null || settings.Settings == null)
            {
                _scenarioLookUp.DataSource = null;
                tracker.LogSummary();
                return;
            }

            scope.ProductsById = null;
            tracker.Measure("", scope.ResetSelection);
            tracker.Measure("", scope.BuildProductLookup);
            tracker.Measure("", scope.LoadSettingsItems);
            tracker.Measure("", scope.RefreshView);
            tracker.Measure("", scope.LoadExistingCameras);
            tracker.Measure("", scope.LoadLookups);
            tracker.Measure("", () => { });
            tracker.Measure("", scope.BindGrid);
            tracker.Measure("", scope.FinalizeLoad);
            tracker.LogSummary();
        }

        /// <summary>
        /// Does nothing but log timing when no item is current. Otherwise it refreshes the current
        /// item's tile when the item is in settingsItems and maps to a non-negative row handle. It
        /// then records the item's element as an existing camera and refreshes the whole view.
        /// </summary>
        private void RefreshSelectedRow()
        {
            PerformanceTracker tracker = new PerformanceTracker("");
            if (currentItem != null)
            {
                int currentIndex = settingsItems.IndexOf(currentItem);
                if (currentIndex >= 0)
                {
                    int rowHandle = tileView.GetRowHandle(currentIndex);
                    if (rowHandle >= 0)
                    {
                        tileView.RefreshRow(rowHandle);
                    }
                }

                RefreshExistingCameras();
                tileView.RefreshData();
            }
            tracker.LogSummary();
        }

        /// <summary>
        /// Adds the current item's element to both existing-camera lists only when the item has an
        /// ElementId and the document holds an element with that id. The element must also pass
        /// AxisCamera.IsZenneRia and must not already be listed, judged by Id. For example, a
        /// current item whose ElementId matches an element already in _existingCameras returns
        /// without adding anything.
        /// </summary>
        private void RefreshExistingCameras()
        {
            if (currentItem == null || !currentItem.ElementId.HasValue)
            {
                return;
            }

            var elementId = new Autodesk.Revit.DB.ElementId(currentItem.ElementId.Value);
            Autodesk.Revit.DB.Element existing = document.GetElement(elementId);
            if (existing is null || !AxisCamera.IsZenneRia(existing as Autodesk.Revit.DB.FamilyInstance))
            {
                return;
            }

            if (_existingCameras.Any(p => p.Id == elementId))
            {
                return;
            }

            _existingCameras.Add(existing);
            _existingCamerasAsElements.Add(new SiteDesignerElement(existing));
        }

        /// <summary>
        /// Rebuilds both camera lists from every family instance in the security device and
        /// electrical equipment categories, with no IsZenneRia check. Both lists are cleared and
        /// refilled in the same order, so index positions match.
        /// </summary>
        private void ReloadExistingCameras()
        {
            var categories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment,
            };

            var elements = uiDocument.Document.GetElements(categories, true)
                                  .Where(a => a is Autodesk.Revit.DB.FamilyInstance).ToList();
            _existingCameras.Clear();
            foreach (var element in elements)
            {
                _existingCameras.Add(element);
            }

            _existingCamerasAsElements.Clear();
            foreach (var element in _existingCameras)
            {
                _existingCamerasAsElements.Add(new SiteDesignerElement(element));
            }
        }

        /// <summary>
        /// Collects the rows to redraw after an edit. The current item's row is included only when
        /// both currentItem and currentElement are set, and every other item whose SettingsItem has
        /// no ElementId is added too. For example, with items A (current, with an element), B (no
        /// ElementId) and C (with an ElementId), indexes 0 and 1 are refreshed and C is not.
        /// </summary>
        private void RefreshRowsAfterChange()
        {
            var rowsToRefresh = new List<int>();

            // Add current row if it exists
            if (currentItem is not null && currentElement is not null)
            {
                var currentIndex = settingsItems.IndexOf(currentItem);
                if (currentIndex >= 0)
                {
                    rowsToRefresh.Add(currentIndex);
                }
            }

            //select all other rows whose settings item has no element id
            var elementidRows = settingsItems.Where(a => !a.SettingsItem.ElementId.HasValue && a != currentItem).ToList();

            int gridRowIndex;
            foreach (var item in elementidRows)
            {
                gridRowIndex = settingsItems.IndexOf(item);
                if (gridRowIndex >= 0)
                {
                    rowsToRefresh.Add(gridRowIndex);
                }
            }

            // Only proceed if we have rows to refresh
            if (rowsToRefresh.Count > 0)
            {
                int rowHandle;
                foreach (var rowIndex in rowsToRefresh)
                {
                    // Indexes are converted to row handles because the view's row order can differ
                    // from list order. Negative handles are skipped.
                    rowHandle = tileView.GetRowHandle(rowIndex);

                    //if rowHandle valid
                    if (rowHandle >= 0)
                    {
                        tileView.RefreshRow(rowHandle);
                    }
                }

                // Only refresh data if we actually did work
                if (rowsToRefresh.Count > 0)
                {
                    tileView.RefreshData();
                }
            }
        }
    }
}

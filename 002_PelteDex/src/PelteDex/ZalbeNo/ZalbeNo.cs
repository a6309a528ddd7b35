/*
 * Shows the product families found in the active Revit document as a checkable tree, lets the user
 * choose a family type for each product, and queues the checked products for an update run.
 * CheckChanges does the loading: the coordinator loads the configuration and collects elements,
 * the repository resolves them into items, and the tree handler binds those items to
 * ProductTreeView. The update button stores the selection in _localProducts. On the next call to
 * Application_Idling, that list goes to updateHandler.Run and the tree is reloaded. Settings,
 * project-settings and document events rebuild the services through ReloadDataSources. Every
 * callback checks _isDisposing, which is set when the form starts closing, so late events stop
 * touching the form.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Diagnostics;

using System.IO;

using System.Linq;

using System.Net.Http;

using System.Windows.Forms;

using Autodesk.Revit.UI;

using PelteDex.RenraBex;

using PelteDex.RenraBex.Functions;

using PelteDex.ZalbeNo.Core.Services;

using PelteDex.ZalbeNo.Data.Repositories;

using PelteDex.ZalbeNo.Infrastructure.Logging;

using PelteDex.Classes.Email;

using PelteDex.Classes.RevitExtensions;

using PelteDex.CommonForms;

using PelteDex.CommonFunctions;

using PelteDex.PluginSettings.Core.Enums;

using PelteDex.PluginSettings.Core.Services;

using TelnoBex.Classes;

using DevExpress.XtraBars;

using DevExpress.XtraEditors;

using DevExpress.XtraEditors.Controls;

using DevExpress.XtraEditors.Repository;

using DevExpress.XtraSplashScreen;

using DevExpress.XtraTreeList;

using DevExpress.XtraTreeList.Nodes;

using log4net;

using log4net.Appender;



namespace PelteDex.ZalbeNo;



/// <summary>

/// Provides options for updating products.

/// </summary>

public class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm

{
    /// <summary>
    /// Supplies GetAllUpdatableItems to CheckChanges and is handed to the coordinator.
    /// ReloadDataSources replaces it.
    /// </summary>
    private IProductService productService;

    /// <summary>
    /// Runs the queued update from Application_Idling. It is built over productUpdateTool, so it
    /// must be created after that field.
    /// </summary>
    private UpdateHandler updateHandler;

    /// <summary>
    /// File service shared by the update task and by the select-button handler of the tree.
    /// </summary>
    private IProductUpdateTool productUpdateTool;

    /// <summary>
    /// Wraps ProductTreeView and is created only in the constructor. ReloadDataSources keeps it and
    /// passes the same instance to the rebuilt coordinator.
    /// </summary>
    private IProductTreeHandler productTreeHandler;

    /// <summary>
    /// Logger used by the document and settings handlers. It is readonly and is not rebuilt on
    /// reload.
    /// </summary>
    private readonly UpdateToolLogger logger;

    /// <summary>
    /// Resolves the collected elements into items in CheckChanges and reports the families it could
    /// not resolve.
    /// </summary>
    private IProductApiClient productRepository;

    /// <summary>
    /// Runs the loading steps of CheckChanges: the loading state, configuration, element
    /// collection, list sync and symbol filtering.
    /// </summary>
    private IProductDataLoader productDataLoader;

    /// <summary>
    /// Writes the current items to the file chosen in saveFileDialog.
    /// </summary>
    private ExportServiceBase exportService;

    // Shared items
    public static Config OnlineConfig;

    /// <summary>
    /// Static run mode passed to updateHandler.Run. The update button sets it to Method.Load before
    /// queuing.
    /// </summary>
    public static Method method;

    /// <summary>
    /// Filled by reference in LoadConfiguration, then passed to GetItemsFromAPI and to
    /// updateHandler.Run. ReloadDataSources clears it.
    /// </summary>
    public BindingList<ProductNew> _Products;

    /// <summary>
    /// Items shown in the tree. CheckChanges assigns them after each load. The button-state logic,
    /// the family dialog and the export read them.
    /// </summary>
    public BindingList<ProductNew> _items;

    /// <summary>
    /// Controls created, laid out and wired to their handlers in InitializeComponent.
    /// </summary>
    private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupGeneral;
    private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
    private DevExpress.XtraLayout.LayoutControl layoutControl;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupRoot;
    private DevExpress.XtraEditors.LookUpEdit patternLookUpEdit;
    private DevExpress.XtraLayout.LayoutControlItem patternLayoutItem;
    /// <summary>
    /// Queues an update. UpdateButtonStates sets its Enabled state.
    /// </summary>
    private DevExpress.XtraBars.BarButtonItem btnAccUpdate;
    private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
    private DevExpress.XtraBars.BarButtonItem btnClose;
    /// <summary>
    /// Opens the per-family type dialog. UpdateButtonStates sets its Enabled state, separately from
    /// btnAccUpdate.
    /// </summary>
    private DevExpress.XtraBars.BarButtonItem btnLoad;
    private DevExpress.XtraBars.BarButtonItem btnReload;
    private DevExpress.XtraEditors.LabelControl lblInfo;
    private DevExpress.XtraBars.BarButtonItem btnReportIssue;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupSupport;
    private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
    private DevExpress.XtraBars.BarButtonItem btnExportExcel;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupExport;
    private DevExpress.XtraEditors.XtraSaveFileDialog saveFileDialog;
    private DevExpress.XtraBars.BarButtonItem btnSelectAll;
    private DevExpress.XtraBars.BarButtonItem btnDeselectAll;
    /// <summary>
    /// Product tree. The tree handler binds and reads it, and the cell-edit handlers choose its
    /// editors per cell.
    /// </summary>
    private DevExpress.XtraTreeList.TreeList ProductTreeView;
    private DevExpress.XtraLayout.LayoutControlItem treeListLayoutItem;
    /// <summary>
    /// Shared type editor. Its second button holds the glyph image that each per-cell editor
    /// copies.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemSymbolLookUp;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemSelectButton;
    private DevExpress.XtraBars.BarButtonItem btnForceReload;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupLoad;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupUpdate;
    private DevExpress.XtraLayout.LayoutControlItem infoLayoutItem;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemReadOnlyText;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemReadOnlyCheck;
    /// <summary>
    /// Status bar text showing the document's design standard. UpdateRibbonDesignStandardDisplay
    /// sets it.
    /// </summary>
    private DevExpress.XtraBars.BarStaticItem designStandardStatusItem;

    /// <summary>
    /// Set by MarkClosing or when no design standard can be set. It is volatile so a write made on
    /// one thread is seen by callbacks that read it on another.
    /// </summary>
    private volatile bool _isDisposing = false;

    /// <summary>
    /// Emptied each time a new update is queued.
    /// </summary>
    private List<string> _allFailedProducts = new List<string>();

    /// <summary>
    /// Passed to every updateHandler.Run call.
    /// </summary>
    private Locker _locker = new Locker();

    //#########################
    // Logging Settings

    public bool ApplicationIdleEnabled = false;

    /// <summary>
    /// log4net logger for this type, passed to the update task.
    /// </summary>
    public ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Reentrancy flag for Application_Idling. It is true only while one idle pass is inside its
    /// try block.
    /// </summary>
    public bool IdleEventRunning = false;

    //#########################

    public List<MySelectionItem> symbolList = new List<MySelectionItem>();

    /// <summary>
    /// Products queued for the next update run.
    /// </summary>
    private BindingList<ProductNew> _localProducts { get; set; } = new BindingList<ProductNew>();

    /// <summary>
    /// Container for designer components that need disposal. Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Main form of the product update tool.
    /// </summary>
    public ZalbeNo(ExternalCommandData _CommandData)
    {
        // Must run first, because ProductTreeController below is built from ProductTreeView, which
        // is null until the designer creates it.
        InitializeComponent();

        // Set before the services and before the closing call of the constructor, which reads
        // CommandData to find the active document.
        SetCommandData(_CommandData);

        // The order matters: FamilyUpdateTask needs productUpdateTool, and the coordinator needs
        // the service, the repository and the tree handler created before it.
        productService = new ProductService();
        productUpdateTool = new ProductFileService();
        updateHandler = new FamilyUpdateTask(productUpdateTool);
        productTreeHandler = new ProductTreeController(ProductTreeView);
        logger = new UpdateToolLogger(typeof(ZalbeNo));
        productRepository = new ProductRepository();

        productDataLoader = new ProductUpdateCoordinator(productService, productRepository, productTreeHandler);
        exportService = new ProductExporter();

        // The cache is used only if the setting is on and a connection exists. A setting of true
        // with Redis unreachable gives false, and a setting of false skips the connection check.
        _cachedRedisStatus = PelteDex.PluginSettings.Settings.UseRedisCache;

        if (_cachedRedisStatus)
        {
            _cachedRedisStatus = TelnoBex.API.IsRedisConnected();
        }

        // Apply consistent font and skin styling
        FontHelper.ApplyFont(this, StringTable.bwk(-1962643394));

        // Turning off the default look and feel makes the skin below apply to this controller
        // only, not to the application-wide default.
        barAndDockingController1.LookAndFeel.UseDefaultLookAndFeel = false;

        barAndDockingController1.LookAndFeel.SetSkinStyle(StringTable.bwk(-1962635073), StringTable.bwk(-1962635125));

        // Pushes the new skin settings to the bars that use this controller.
        barAndDockingController1.LookAndFeel.UpdateStyleSettings();

        // Attach project settings changed event
        PelteDex.PluginSettings.Settings.Load();

        // Both data-source events lead to ReloadDataSources. FormClosing removes each subscription
        // added here.
        PelteDex.PluginSettings.Settings.DataSourceSettingsChanged += Settings_DataSourceSettingsChanged;

        PelteDex.PluginSettings.Settings.ProjectDataSourceSettingsChanged += Settings_ProjectDataSourceSettingsChanged;

        // Hook Design Standard change event
        Global.CurrentDocumentChanged += OnCurrentDocumentChanged;

        // Registered with the store so saved project settings refresh the display and reload. It
        // is removed again in FormClosing.
        ProjectSettingsStore.AddProjectSettingsSaved(OnProjectSettingsSaved);

        // Initial Design Standard display
        UpdateRibbonDesignStandardDisplay(CommandData.Application.ActiveUIDocument.Document);
    }

    /// <summary>
    /// Local products list, shared with the rest of the add-in.
    /// </summary>
    public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();

    // Cached redis connection flag - updated at startup and on settings changes
    private static bool _cachedRedisStatus = PelteDex.PluginSettings.Settings.UseRedisCache;

    /// <summary>
    /// Active Document
    /// </summary>
    private Autodesk.Revit.DB.Document revitDoc
    {
        // Read on every access, so it follows whichever document is active at the time. It is null
        // when any link in the chain is missing.
        get { return CommandData?.Application?.ActiveUIDocument?.Document; }
    }

    /// <summary>
    /// Active UI Document
    /// </summary>
    private UIDocument revitUI
    {
        // Same lookup as revitDoc, stopping at the UI document.
        get { return CommandData?.Application?.ActiveUIDocument; }
    }

    /// <summary>
    /// Exit out of the updater
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // Closing raises FormClosing, which marks the form as closing and removes the event
        // subscriptions.
        Close();
    }

    /// <summary>
    /// Queues the selected products for update on the next idle event.
    /// </summary>
    private void btnAccUpdate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // The products checked in the tree, as returned by the tree handler.
        var updatefamilies = GetProducts(this);

        // More than five products needs a confirmation: six prompts, five does not. Any answer
        // other than Yes returns with nothing queued.
        if (updatefamilies.Count > 5)
        {
            var choice = XtraMessageBox.Show(StringTable.bwk(-1962551018), StringTable.bwk(-1962550825), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (choice != DialogResult.Yes) return;
        }

        // A non-empty list here is what makes the next Application_Idling pass start the update,
        // because that handler runs only when Count is above zero.
        _localProducts = updatefamilies;

        // Commits any value still in the active cell editor before the update runs, then closes
        // the editor.
        ProductTreeView.PostEditor();
        ProductTreeView.CloseEditor();
        ProductTreeView.GetFocusedRow();

        // Tells the update task which run mode to use.
        method = Method.Load;

        UpdateButtonStates();

        // Starts the new run with an empty failure list.
        _allFailedProducts.Clear();
    }

    /// <summary>
    /// Gets the products selected in the tree of the given tool.
    /// </summary>
    internal static BindingList<ProductNew> GetProducts(ZalbeNo tool)
    {
        // Static so callers outside the form can read the tree selection of a given instance.
        return tool.productTreeHandler.GetSelectedProducts();
    }

    /// <summary>
    /// Occurs when Revit is idle
    /// </summary>
    /// <param name="sender"></param>
    public void Application_Idling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
    {
        // If event already running - exit function.
        if (IdleEventRunning)
        {
            // A second idle event that arrives while a pass is running returns here without doing
            // anything.
            return;
        }

        // Set event to running
        IdleEventRunning = true;

        // The finally block resets the flag even if Run throws, so later idle events are not
        // blocked.
        try
        {

        // Update_Families
        if (_localProducts.Count > 0)
        {
            // Hands the queued products, the loaded configuration list, the logger, the splash
            // manager, the locker and the run mode to the update task.
            updateHandler.Run(this, revitDoc, revitUI, _localProducts, _Products, Log, splashScreenManager1, _locker, CommandData, method);

            // Reloads the tree without forcing, so it shows the state after the update.
            CheckChanges(false);
        }

        }
        finally
        {
        IdleEventRunning = false;
        }

        // Called after the flag is reset, so the busy branch of UpdateButtonStates is not taken
        // here.
        UpdateButtonStates();
    }

    #region Helper Functions

    /// <summary>
    /// Set Update Button State - Centralized logic to manage both buttons
    /// </summary>
    internal void UpdateButtonStates()
    {
        // A closing form leaves its buttons alone.
        if (_isDisposing) return;

        // enable drives btnAccUpdate and enableLoad drives btnLoad. Each starts true and is
        // cleared by the checks below.
        bool enable = true;

        bool enableLoad = true;

        // Disable both while an update is running
        if (_localProducts.Count > 0 && IdleEventRunning)
        {
            enable = false;

            enableLoad = false;
        }
        else
        {
            // With no items, neither the update button nor the family dialog button is usable.
            if (_items.Count == 0)
            {
                enable = false;

                enableLoad = false;
            }

            // The update button needs at least one product whose chosen type has a non-empty name.
            // The family dialog button does not depend on this.
            var selectedSymbol = _items.Where(a => a.SelectedSymbol != null && !string.IsNullOrEmpty(a.SelectedSymbol.SymbolName)).FirstOrDefault();

            if (selectedSymbol == null)
            {
                enable = false;
            }

            // Check selected count

            var selectedCount = _items.Where(a => a.SelectedSymbol != null && a.Selected).Count();

            // Counts products that are checked and have any type chosen. For example, two checked
            // products without a type and one unchecked product with a named type give a count of
            // zero, which disables the update button.
            if (selectedCount == 0)
            {
                enable = false;
            }
        }

        // Each button's changes are wrapped in BeginUpdate/EndUpdate so it redraws once. The calls
        // are closed in reverse order.
        btnLoad.BeginUpdate();

        btnAccUpdate.BeginUpdate();

        btnAccUpdate.Enabled = enable;

        btnLoad.Enabled = enableLoad;

        btnAccUpdate.EndUpdate();

        btnLoad.EndUpdate();
    }

    #endregion Helper Functions

    /// <summary>
    /// Gets or sets Updater Command Data
    /// </summary>
    /// <value>Updater CommandData</value>
    public ExternalCommandData CommandData { get; private set; }

    internal void SetCommandData(ExternalCommandData commandData)
    {
        // The setter is private, so this method is the only way to change CommandData from outside
        // the class.
        CommandData = commandData;
    }

    /// <summary>
    /// Sets one family type on all products of a chosen family.
    /// </summary>
    private void btnLoad_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // Viewed as IEnumerable so the LINQ grouping below applies.
        var dim = _items as IEnumerable<ProductNew>;

        // Keeps one product per FamilyName, the first in list order. For example, items A1, A2 and
        // B1 give A1 and B1.
        var query = dim.GroupBy(a => a.FamilyName).Select(a => a.First()).ToList();

        BindingList<ProductNew> tempList = new BindingList<ProductNew>(query);

        // The dialog lists only those representatives, one per family.
        var form = new ModifyMultiple(tempList);

        var result = form.ShowDialog(this);

        if (result == DialogResult.OK)
        {
            // The family editor holds a ProductNew from tempList and the type editor holds a
            // FamilySymbolSelection. If either is missing, nothing changes.
            var selectedName = form.FamilyName.EditValue as ProductNew;

            var selectedSymbol = form.SelectedSymbol.EditValue as FamilySymbolSelection;

            if (selectedName != null && selectedSymbol != null)
            {
                // Find products matching the selected family
                var productsToUpdate = _items.Where(a => a.FamilyName == selectedName.FamilyName).ToList();

                // Batch update: Suppress UI until done
                ProductTreeView.BeginUpdate();

                // The chosen type goes to every item of that family, not only to checked ones.
                foreach (var p in productsToUpdate)
                {
                    p.SelectedSymbol = selectedSymbol;
                }

                // Resizing columns is expensive; do it once after the batch
                ProductTreeView.BestFitColumns();

                // Setting types can make the update button usable, so the states are refreshed
                // before the tree redraws.
                UpdateButtonStates();

                // Ends the batch started before the loop. The tree redraws once here.
                ProductTreeView.EndUpdate();
            }
        }
    }

    #region btnReload_ItemClick

    private void btnReload_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // Plain reload: refresh is false.
        CheckChanges(false);
    }

    #endregion btnReload_ItemClick

    private void btnForceReload_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // Forced reload: refresh is true, which is passed to the coordinator's SetLoadingState.
        CheckChanges(true);
    }

    /// <summary>
    /// Opens the support form and sends the issue report with the log attached.
    /// </summary>
    private void btnReportIssue_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // Separate log4net logger for this handler, used to find the file appender.
        ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        log.Info(StringTable.bwk(-1962550880));

        // Stays empty when no copy is made, and SupportForm then receives an empty path.
        string logFilePath = string.Empty;

        try
        {
            // Takes the first RollingFileAppender of the repository. When there is none, no log
            // copy is made.
            FileAppender appender = log.Logger.Repository.GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();

            if (appender != null)
            {
                var logFile = new FileInfo(appender.File);

                if (logFile.Exists)
                {
                    // The UTC time goes into the copy's name, so reports made at different times
                    // get different files.
                    DateTime now = DateTime.UtcNow;

                    // Builds the copy's path by replacing the text from
                    // StringTable.bwk(-1962649249) with the timestamp followed by that same text.
                    // CopyTo without overwrite throws if that path already exists.
                    var logCopy = logFile.CopyTo(appender.File.Replace(StringTable.bwk(-1962649249), now.ToString(StringTable.bwk(-1962550911)) + StringTable.bwk(-1962649249)));

                    if (logCopy.Exists)
                    {
                        logFilePath = logCopy.FullName;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure while copying is only logged. The support form still opens.
            log.Error(StringTable.bwk(-1962550892) + ex.Message);
        }

        var supportForm = new SupportForm(CommandData, logFilePath);

        // Nothing is sent unless the user confirms with OK.
        if (supportForm.ShowDialog() == DialogResult.OK)
        {
            var attachments = new List<Attachment>();

            // The log rows chosen in the form are attached as base64 text.
            if (!string.IsNullOrEmpty(supportForm.LogInfoNRows))
            {
                attachments.Add(new Attachment { name = StringTable.bwk(-1962550713), base64 = MailerHelperClasses.StringToBase64(supportForm.LogInfoNRows) });
            }

            if (!string.IsNullOrEmpty(supportForm.AttatchmentPath.Text))
            {
                // A user-chosen attachment is added only if the file exists at the given path.
                var attachmentFile = new FileInfo(supportForm.AttatchmentPath.Text);

                if (attachmentFile.Exists)
                {
                    attachments.Add(new Attachment { name = attachmentFile.Name, base64 = MailerHelperClasses.FileToBase64(attachmentFile) });
                }
            }

            // Version and build strings become tags for the report.
            string addinVersion = StringTable.bwk(-1962550703) + Global.GetVersionString();

            string revitVersion = StringTable.bwk(-1962550739) + CommandData.Application.Application.VersionNumber;

            string revitBuild = StringTable.bwk(-1962550728) + CommandData.Application.Application.VersionBuild;

            string unitSystem = string.Empty;

            // The unit system stays empty when there is no active document.
            UIDocument uiDocument = CommandData.Application.ActiveUIDocument;

            if (uiDocument != null)
            {
                Autodesk.Revit.DB.Document document = uiDocument.Document;

                if (document != null)
                {
                    // Title-cases the name of the document's display unit system.
                    unitSystem = System.Windows.Forms.Application.CurrentCulture.TextInfo.ToTitleCase(document.DisplayUnitSystem.ToString()) ?? string.Empty;
                }
            }

            // Each tag has every occurrence of the text from StringTable.bwk(-1962640326) removed.
            var tags = new List<string>
            {
                revitVersion.Replace(StringTable.bwk(-1962640326), string.Empty),
                revitBuild.Replace(StringTable.bwk(-1962640326), string.Empty),
                addinVersion.Replace(StringTable.bwk(-1962640326), string.Empty),
                unitSystem.Replace(StringTable.bwk(-1962640326), string.Empty)
            };

            // The message body is the customer name, the description and the additional
            // information, separated by blank lines.
            HttpResponseMessage response = MailerHelperClasses.ReportIssue(
                supportForm.Subject.Text,
                $"{supportForm.CustomerName.Text}{Environment.NewLine}{Environment.NewLine}{supportForm.Description.Text}{Environment.NewLine}{Environment.NewLine}{supportForm.AdditionalInformation.Text}",
                attachments,
                tags,
                supportForm.Email.Text);

            // Only a success status gives feedback. A failed response shows nothing.
            if (response.IsSuccessStatusCode)
            {
                XtraMessageBox.Show(StringTable.bwk(-1962550770));
            }
        }
    }

    #region CheckChanges

    /// <summary>
    /// Loads and reloads the products of the active document
    /// </summary>
    private void CheckChanges(bool refresh)
    {
        // No reload once the form is marked as closing.
        if (_isDisposing) return;

        // Logs the start of the load with the refresh flag.
        DiagnosticLog.LogLine($"{StringTable.bwk(-1962550550)}{refresh}{StringTable.bwk(-1962651270)}");

        var sw = new Stopwatch();

        sw.Start();

        // Must come before LoadConfiguration so the coordinator knows whether this is a forced
        // reload.
        productDataLoader.SetLoadingState(refresh);

        // The symbol list is rebuilt from scratch on each load.
        symbolList.Clear();

        var localDataBase = new Dictionary<string, string>();

        // Fills _Products and OnlineConfig by reference, using the Redis status cached at startup
        // or at the last settings change.
        productDataLoader.LoadConfiguration(_cachedRedisStatus, ref _Products, ref OnlineConfig, ref localDataBase, true);

        var doc = revitDoc;

        // Element collection uses the document active now, which may differ from the one at
        // startup.
        var familyCollection = productDataLoader.CollectProductElements(doc);

        var failedFamilies = new List<string>();

        // Resolves the elements against _Products and adds the names of unresolved families to
        // failedFamilies.
        var result = productRepository.GetItemsFromAPI(familyCollection, _Products, ref failedFamilies);

        // The flat list the tree and the buttons work from.
        var allItems = productService.GetAllUpdatableItems(result);

        // Brings the coordinator's lists in line with the new result before binding.
        productDataLoader.SyncProductLists(result, allItems);

        // Checked again so a form marked as closing during the load does not rebind its controls.
        if (!_isDisposing)
        {
            _items = allItems;

            // Binds the items with the read-only text, type lookup and read-only check editors.
            productTreeHandler.BindProducts(allItems, repositoryItemReadOnlyText, repositoryItemSymbolLookUp, repositoryItemReadOnlyCheck);

            UpdateButtonStates();
        }

        // Runs after binding and is not guarded by _isDisposing. It receives the failed families
        // found above.
        productDataLoader.FilterAvailableSymbols(allItems, failedFamilies);

        sw.Stop();

        // Reports the load timing to the diagnostic log.
        DiagnosticLog.ReportTiming(StringTable.bwk(-1962550567));
    }

    #endregion CheckChanges

    #region Tree Events

    private void repositoryItemSelectButton_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
        // The tree handler handles the click. The delegate opens the product selector modally for
        // the given product and returns it after it closes.
        productTreeHandler.HandleSymbolButtonClick(sender as TreeList, e, productUpdateTool, product =>
        {
            var selector = new frmProductSelector(CommandData, product);

            selector.ShowDialog(this);

            return selector;
        });
    }

    private void btnExportExcel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // The export happens in saveFileDialog_FileOk, which the dialog raises when the user
        // confirms a file name.
        saveFileDialog.ShowDialog();
    }

    private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
    {
        try
        {
            // Exports the items currently loaded, together with the tree. Errors are logged and
            // shown to the user.
            exportService.ExportProducts(_items.ToList(), saveFileDialog.FileName, ProductTreeView);
        }
        catch (Exception ex)
        {
            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            log.Error(StringTable.bwk(-1962549451) + ex.Message);

            XtraMessageBox.Show(ex.Message);
        }
    }

    private void ZalbeNo_Load(object sender, EventArgs e)
    {
        // These are static SplashScreenManager settings, so they apply to every splash manager in
        // the process. With them off, closing a wait or splash form does not activate its parent.
        SplashScreenManager.ActivateParentOnWaitFormClosing = false;

        SplashScreenManager.ActivateParentOnSplashFormClosing = false;

        // Repaints the tree once the form has loaded.
        ProductTreeView.Refresh();
    }

    private void btnSelectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        productTreeHandler.SelectAllProducts();
    }

    private void btnDeselectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        productTreeHandler.DeselectAllProducts();
    }

    private void ProductTreeView_NodeChanged(object sender, NodeChangedEventArgs e)
    {
        // Copies the node's check state to its product. Nodes without a ProductNew record are
        // skipped.
        var product = ProductTreeView.GetDataRecordByNode(e.Node) as ProductNew;

        if (product != null)
        {
            product.Selected = e.Node.Checked;
        }
    }

    private void ProductTreeView_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
    {
        // Nodes with a negative Id are left with their default editors.
        if (e.Node.Id < 0) return;

        // The shared lookup is a first choice only. The block further down replaces it for every
        // node reaching that point.
        if (e.Column.FieldName == StringTable.bwk(-1962550616))
        {
            e.RepositoryItem = repositoryItemSymbolLookUp;
        }

        // In the select-button column, a node whose first child has children of its own gets no
        // editor. Any other parent node, and any leaf, gets the select button.
        if (e.Node.HasChildren)
        {
            if (e.Node.Nodes.FirstNode.HasChildren)
            {
                if (e.Column.FieldName == StringTable.bwk(-1962550605))
                {
                    e.RepositoryItem = null;
                }
            }
            else if (e.Column.FieldName == StringTable.bwk(-1962550605))
            {
                e.RepositoryItem = repositoryItemSelectButton;
            }
        }
        else if (e.Column.FieldName == StringTable.bwk(-1962550605))
        {
            e.RepositoryItem = repositoryItemSelectButton;
        }

        if (e.Column.FieldName == StringTable.bwk(-1962550616))
        {
            // Each time this event fires for the type column, a new lookup is built, bound to the
            // SymbolNames of that row.
            var treeList = sender as TreeList;

            var product = treeList.GetRow(e.Node.Id) as ProductNew;

            var symbolLookUp = new RepositoryItemLookUpEdit();

            // A new lookup editor starts with its default combo button, so the glyph added here is
            // at index 1. Its image is copied from the glyph at the same index of the shared
            // editor.
            symbolLookUp.Buttons.Add(new EditorButton(ButtonPredefines.Glyph));

            symbolLookUp.Buttons[1].Image = repositoryItemSymbolLookUp.Buttons[1].Image;

            ProductTreeView.ShowButtonMode = ShowButtonModeEnum.ShowAlways;

            symbolLookUp.DataSource = product.SymbolNames;

            // Uses the same field for value and display, with the two flags passed as false.
            RepositoryLookupEditExtension.AsComboBox(symbolLookUp, StringTable.bwk(-1962636328), StringTable.bwk(-1962636328), false, false);

            symbolLookUp.DisplayMember = StringTable.bwk(-1962636328);

            e.RepositoryItem = symbolLookUp;

            // The handler works on the focused node, not on the node the editor was created for.
            symbolLookUp.EditValueChanged += (editor, args) =>
            {
                var lookUpEdit = editor as LookUpEdit;

                TreeListNode focusedNode = ProductTreeView.FocusedNode;

                var parentProduct = ProductTreeView.GetRow(focusedNode.Id) as ProductNew;

                if (parentProduct != null)
                {
                    // A category passes its type on to its children
                    if (parentProduct.IsCategory)
                    {
                        var dataSource = ProductTreeView.DataSource as BindingList<ProductNew>;

                        if (dataSource != null)
                        {
                            // Collects the direct children of the focused category by
                            // ParentNodeId. They change only if at least one of them is not a
                            // category.
                            var children = dataSource.Where(child => child.ParentNodeId == parentProduct.NodeId).ToList();

                            if (children.Where(child => !child.IsCategory).Count() > 0)
                            {
                                foreach (var child in children)
                                {
                                    // Each child, including category children, gets the chosen
                                    // type when one is set and always gets the parent's
                                    // SymbolNames list.
                                    var symbol = lookUpEdit.EditValue as FamilySymbolSelection;

                                    if (symbol != null)
                                    {
                                        child.SelectedSymbol = symbol;
                                    }

                                    child.SymbolNames = parentProduct.SymbolNames;
                                }
                            }
                        }
                    }

                    // Tells the tree handler about the change before the node is redrawn.
                    productTreeHandler.NotifyNodeChanged(focusedNode);

                    ProductTreeView.RefreshNode(focusedNode);
                }

                // Commits the editor value to the data, then resizes the columns to the new text.
                ProductTreeView.PostEditor();

                ProductTreeView.BestFitColumns();
            };

            // The glyph button of the per-cell editor leads to the same selector as the shared
            // editor.
            symbolLookUp.ButtonClick += SymbolLookUp_ButtonClick;
        }
    }

    private void SymbolLookUp_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
        // Only the glyph button opens the selector. The combo button keeps its normal drop-down.
        if (e.Button.Kind != ButtonPredefines.Glyph) return;

        var lookUpEdit = sender as LookUpEdit;

        if (lookUpEdit == null) return;

        // The tree is found as the parent of the in-place editor. Without one, nothing happens.
        var treeList = lookUpEdit.Parent as TreeList;

        if (treeList != null)
        {
            repositoryItemSelectButton_ButtonClick(treeList, e);
        }
    }

    private void ProductTreeView_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
        // Any edited cell can change which buttons apply.
        UpdateButtonStates();
    }

    private void ProductTreeView_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
    {
        // Any exception while computing the cell text is caught and ignored, leaving the default
        // text for that cell.
        try
        {
            if (e.Column.FieldName == StringTable.bwk(-1962575941))
            {
                // In this column, a node with leaves shows its value followed by the leaf count
                // between two texts. For example, with four leaves the count 4 sits between the
                // texts from StringTable.bwk(-1962651293) and StringTable.bwk(-1962651270).
                int leafCount = productTreeHandler.GetLeafCount(e.Node);

                if (leafCount > 0)
                {
                    e.CellText = $"{e.CellValue}{StringTable.bwk(-1962651293)}{leafCount}{StringTable.bwk(-1962651270)}";
                }
            }
            else if (e.Column.FieldName == StringTable.bwk(-1962550616))
            {
                // A category row shows a fixed text in the type column when the tree handler
                // reports conflicting types among its children.
                if (e.Node.GetValue(StringTable.bwk(-1962550651)) is bool isCategory && isCategory)
                {
                    if (productTreeHandler.HasConflictingSymbols(e.Node))
                    {
                        e.CellText = StringTable.bwk(-1962550636);
                    }
                }
            }
            else
            {
                // Category rows show nothing in every other column.
                if (e.Node.GetValue(StringTable.bwk(-1962550651)) is bool isCategory && isCategory)
                {
                    e.CellText = string.Empty;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void SymbolLookUp_SelectionChanged(object sender, PopupSelectionChangedEventArgs e)
    {
        var lookUpEdit = sender as LookUpEdit;

        if (lookUpEdit == null) return;

        TreeList treeList = ProductTreeView;

        TreeListNode focusedNode = treeList.FocusedNode;

        // Category rows are not notified here. The per-cell EditValueChanged handler takes care of
        // them.
        if (focusedNode != null && !(bool)focusedNode.GetValue(StringTable.bwk(-1962550651)))
        {
            productTreeHandler.NotifyNodeChanged(focusedNode);

            treeList.RefreshNode(focusedNode);
        }
    }

    private void ZalbeNo_Shown(object sender, EventArgs e)
    {
        // The first load waits until the form is visible.
        CheckChanges(false);
    }

    private void repositoryItemSymbolLookUp_EditValueChanged(object sender, EventArgs e)
    {
        // Commits the chosen type and resizes the columns to fit it.
        ProductTreeView.PostEditor();

        ProductTreeView.BestFitColumns();
    }

    #endregion Tree Events

    #region SettingsChanged Events

    /// <summary>
    /// Rebuilds the services for the current data source settings and reloads the products.
    /// </summary>
    private void ReloadDataSources()
    {
        try
        {
            // A closing form is not reloaded.
            if (_isDisposing) return;

            // Recomputes the Redis status the same way the constructor does.
            _cachedRedisStatus = PelteDex.PluginSettings.Settings.UseRedisCache;

            if (_cachedRedisStatus)
            {
                _cachedRedisStatus = TelnoBex.API.IsRedisConnected();
            }

            // Selects the blob environment from the setting before the services that use it are
            // rebuilt.
            if (PelteDex.PluginSettings.Settings.UseAxisFileBlob)
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.AxisFileBlob);
            }
            else
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.Default);
            }

            // Rebuilds every service except the tree handler and the logger, in the same order as
            // in the constructor.
            productService = new ProductService();
            productUpdateTool = new ProductFileService();
            updateHandler = new FamilyUpdateTask(productUpdateTool);
            productRepository = new ProductRepository();
            productDataLoader = new ProductUpdateCoordinator(productService, productRepository, productTreeHandler);
            exportService = new ProductExporter();

            // Clears the loaded lists, including the static localProducts shared with the add-in.
            // The queued _localProducts is left as it is.
            _Products?.Clear();

            _items?.Clear();

            symbolList.Clear();

            localProducts.Clear();

            // Forced reload with the new services.
            CheckChanges(true);
        }
        catch (Exception ex)
        {
            // On failure the error is logged and a plain reload is tried once, unless the form is
            // closing. A second failure is only logged.
            var errorLogger = new UpdateToolLogger(typeof(ZalbeNo));

            errorLogger.Error(StringTable.bwk(-1962550407) + ex);

            if (!_isDisposing)
            {
                try
                {
                    CheckChanges(false);
                }
                catch (Exception retryEx)
                {
                    errorLogger.Error(StringTable.bwk(-1962550447) + retryEx);
                }
            }
        }
    }

    /// <summary>
    /// Data Source Settings Changed Event Handler
    /// </summary>

    private void Settings_DataSourceSettingsChanged(object sender, EventArgs e)
    {
        // Events raised after closing has started are ignored.
        if (_isDisposing) return;

        ReloadDataSources();
    }

    /// <summary>
    /// Project Data Source Settings - Changed Event Handler
    /// </summary>

    private void Settings_ProjectDataSourceSettingsChanged(object sender, EventArgs e)
    {
        // Handled the same way as the general data-source change.
        if (_isDisposing) return;

        ReloadDataSources();
    }

    #endregion SettingsChanged Events

    private void ZalbeNo_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Marked as closing first, so callbacks arriving while the handlers are removed return
        // early. The handlers are on static or shared events, so they must be removed or they
        // would keep calling into this form.
        MarkClosing();

        ProjectSettingsStore.RemoveProjectSettingsSaved(OnProjectSettingsSaved);

        Global.CurrentDocumentChanged -= OnCurrentDocumentChanged;

        PelteDex.PluginSettings.Settings.DataSourceSettingsChanged -= Settings_DataSourceSettingsChanged;

        PelteDex.PluginSettings.Settings.ProjectDataSourceSettingsChanged -= Settings_ProjectDataSourceSettingsChanged;
    }

    #region Design Standard Event Handlers

    /// <summary>
    /// Handles Design Standard changes and refreshes parameter data source.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Document changed event arguments.</param>
    private void OnCurrentDocumentChanged(object sender, DocumentChangedEventArgs e)
    {
        // Every error in this handler is logged and the form stays open.
        try
        {
            var currentDoc = revitDoc;

            if (currentDoc != null)
            {
                // Check for Design Standard settings
                if (!DesignStandardHelper.HasDesignStandard(CommandData))
                {
                    // Ensure Design Standard is set (will prompt if needed)
                    if (!DesignStandardHelper.EnsureDesignStandardIsSet(CommandData, StringTable.bwk(-1962550478), true))
                    {
                        // If no design standard can be set, the form marks itself as closing and
                        // closes. When called off the UI thread, the close is posted with
                        // BeginInvoke.
                        _isDisposing = true;

                        if (this.InvokeRequired)
                        {
                            this.BeginInvoke((MethodInvoker)delegate { Close(); });
                        }
                        else
                        {
                            Close();
                        }

                        // Skips the display update and the reload for a form that is closing.
                        return;
                    }
                }

                // Update ribbon label with Design Standard
                UpdateRibbonDesignStandardDisplay(currentDoc);

                // Fill patterns are reloaded for the new document before the data sources and the
                // product tree.
                LoadPatterns(currentDoc);

                ReloadDataSources();
            }
            else
            {
                // Update ribbon with no document
                UpdateRibbonDesignStandardDisplay(null);
            }
        }
        catch (Exception ex)
        {
            // Log error but don't crash
            logger.Error(StringTable.bwk(-1962652862) + ex.Message, ex);
        }
    }

    /// <summary>
    /// Handles Design Standard updates from Settings window.
    /// </summary>
    private void OnProjectSettingsSaved(object sender, ProjectSettingsSavedEventArgs e)
    {
        // Saved settings after closing has started are ignored.
        if (_isDisposing) return;

        try
        {
            var document = revitDoc;

            // With no active document, neither the display nor the data is refreshed.
            if (document != null)
            {
                UpdateRibbonDesignStandardDisplay(document);
                ReloadDataSources();
            }
        }
        catch (Exception ex)
        {
            logger.Error(StringTable.bwk(-1962550528) + ex.Message, ex);
        }
    }

    /// <summary>
    /// Fills the pattern list with the fill patterns of the given document.
    /// </summary>
    private void LoadPatterns(Autodesk.Revit.DB.Document document)
    {
        try
        {
            // A closing form is not refilled.
            if (_isDisposing) return;

            // Collects every fill pattern element of the given document.
            var fillPatterns = DocumentExtension.GetElements<Autodesk.Revit.DB.FillPatternElement>(document);

            // The pattern editor is bound to a new list of the document's fill patterns. Its layout item is hidden.
            var patterns = new BindingList<Patterns>(fillPatterns.Select(p => new Patterns { Name = p.Name, FillPattern = p.GetFillPattern() }).ToList());

            // Replaces the editor's data source each time, so it holds only the current document's
            // patterns.
            patternLookUpEdit.Properties.DataSource = patterns;
        }
        catch (Exception ex)
        {
            logger.Error(StringTable.bwk(-1962550287) + ex.Message, ex);
        }
    }

    /// <summary>
    /// Update ribbon Design Standard display with document-specific value.
    /// </summary>
    /// <param name="document">Active Revit document or null.</param>
    private void UpdateRibbonDesignStandardDisplay(Autodesk.Revit.DB.Document document)
    {
        // The display name is computed on the calling thread, and the caption is set on the UI
        // thread.
        if (_isDisposing) return;

        // Get Design Standard for this document
        DesignStandard designStandard = DesignStandardHelper.GetDesignStandard(document);

        string displayName = DesignStandardHelper.GetDesignStandardDisplayName(designStandard);

        if (InvokeRequired)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                // Checked again inside the posted delegate, because the form may close or be
                // disposed between posting and running.
                if (!_isDisposing && !IsDisposed)
                {
                    designStandardStatusItem.Caption = displayName;
                }
            });
        }
        else if (!_isDisposing && !IsDisposed)
        {
            designStandardStatusItem.Caption = displayName;
        }
    }

    #endregion

    /// <summary>
    /// Marks the form as closing so pending callbacks stop touching it.
    /// </summary>
    internal void MarkClosing()
    {
        // Only sets the flag. Removing the event handlers is done by FormClosing.
        _isDisposing = true;
    }

    /// <summary>
    /// Releases the components container, which holds the bar controller and the save dialog, then
    /// the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer setup. Each control's BeginInit is matched by an EndInit, and layout is suspended
    /// until every property and event handler is assigned.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        DevExpress.Utils.SuperToolTip superToolTipAccUpdate = new DevExpress.Utils.SuperToolTip();
        DevExpress.Utils.ToolTipTitleItem toolTipTitleAccUpdate = new DevExpress.Utils.ToolTipTitleItem();
        DevExpress.Utils.ToolTipItem toolTipAccUpdate = new DevExpress.Utils.ToolTipItem();
        DevExpress.Utils.SuperToolTip superToolTipLoad = new DevExpress.Utils.SuperToolTip();
        DevExpress.Utils.ToolTipTitleItem toolTipTitleLoad = new DevExpress.Utils.ToolTipTitleItem();
        DevExpress.Utils.ToolTipItem toolTipLoad = new DevExpress.Utils.ToolTipItem();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalbeNo));
        DevExpress.Utils.SuperToolTip superToolTipReload = new DevExpress.Utils.SuperToolTip();
        DevExpress.Utils.ToolTipTitleItem toolTipTitleReload = new DevExpress.Utils.ToolTipTitleItem();
        DevExpress.Utils.ToolTipItem toolTipReload = new DevExpress.Utils.ToolTipItem();
        DevExpress.Utils.SuperToolTip superToolTipForceReload = new DevExpress.Utils.SuperToolTip();
        DevExpress.Utils.ToolTipTitleItem toolTipTitleForceReload = new DevExpress.Utils.ToolTipTitleItem();
        DevExpress.Utils.ToolTipItem toolTipForceReload = new DevExpress.Utils.ToolTipItem();
        DevExpress.XtraEditors.Controls.EditorButtonImageOptions symbolButtonImageOptions = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
        DevExpress.Utils.SerializableAppearanceObject symbolButtonAppearance = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject symbolButtonAppearanceHovered = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject symbolButtonAppearancePressed = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject symbolButtonAppearanceDisabled = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SuperToolTip superToolTipSymbolButton = new DevExpress.Utils.SuperToolTip();
        DevExpress.Utils.ToolTipTitleItem toolTipTitleSymbolButton = new DevExpress.Utils.ToolTipTitleItem();
        DevExpress.Utils.ToolTipItem toolTipSymbolButton = new DevExpress.Utils.ToolTipItem();
        DevExpress.XtraEditors.Controls.EditorButtonImageOptions selectButtonImageOptions = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
        DevExpress.Utils.SerializableAppearanceObject selectButtonAppearance = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject selectButtonAppearanceHovered = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject selectButtonAppearancePressed = new DevExpress.Utils.SerializableAppearanceObject();
        DevExpress.Utils.SerializableAppearanceObject selectButtonAppearanceDisabled = new DevExpress.Utils.SerializableAppearanceObject();
        this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
        this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
        this.btnAccUpdate = new DevExpress.XtraBars.BarButtonItem();
        this.btnClose = new DevExpress.XtraBars.BarButtonItem();
        this.btnLoad = new DevExpress.XtraBars.BarButtonItem();
        this.btnReload = new DevExpress.XtraBars.BarButtonItem();
        this.btnReportIssue = new DevExpress.XtraBars.BarButtonItem();
        this.btnExportExcel = new DevExpress.XtraBars.BarButtonItem();
        this.btnSelectAll = new DevExpress.XtraBars.BarButtonItem();
        this.btnDeselectAll = new DevExpress.XtraBars.BarButtonItem();
        this.btnForceReload = new DevExpress.XtraBars.BarButtonItem();
        this.designStandardStatusItem = new DevExpress.XtraBars.BarStaticItem();
        this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
        this.ribbonPageGroupGeneral = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.ribbonPageGroupLoad = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.ribbonPageGroupUpdate = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.ribbonPageGroupExport = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.ribbonPageGroupSupport = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
        this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
        this.lblInfo = new DevExpress.XtraEditors.LabelControl();
        this.ProductTreeView = new DevExpress.XtraTreeList.TreeList();
        this.repositoryItemSymbolLookUp = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
        this.repositoryItemSelectButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
        this.repositoryItemReadOnlyText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.repositoryItemReadOnlyCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.patternLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
        this.layoutControlGroupRoot = new DevExpress.XtraLayout.LayoutControlGroup();
        this.patternLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
        this.treeListLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
        this.infoLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
        this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(PelteDex.RenraBex.WaitForm1), true, true);
        this.saveFileDialog = new DevExpress.XtraEditors.XtraSaveFileDialog(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
        this.layoutControl.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ProductTreeView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSymbolLookUp)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSelectButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReadOnlyText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReadOnlyCheck)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.patternLookUpEdit.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.patternLayoutItem)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.treeListLayoutItem)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.infoLayoutItem)).BeginInit();
        this.SuspendLayout();
        //
        // ribbonControl
        //
        this.ribbonControl.Controller = this.barAndDockingController1;
        this.ribbonControl.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(35, 39, 35, 39);
        this.ribbonControl.ExpandCollapseItem.Id = 0;
        this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.btnAccUpdate,
            this.btnClose,
            this.btnLoad,
            this.btnReload,
            this.btnReportIssue,
            this.btnExportExcel,
            this.btnSelectAll,
            this.btnDeselectAll,
            this.btnForceReload,
            this.designStandardStatusItem});
        this.ribbonControl.Location = new System.Drawing.Point(0, 0);
        this.ribbonControl.Margin = new System.Windows.Forms.Padding(4);
        this.ribbonControl.MaxItemId = 14;
        this.ribbonControl.Name = StringTable.bwk(-1962666333);
        this.ribbonControl.OptionsMenuMinWidth = 385;
        this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage});
        this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
        this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
        this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
        this.ribbonControl.ShowQatLocationSelector = false;
        this.ribbonControl.ShowToolbarCustomizeItem = false;
        this.ribbonControl.Size = new System.Drawing.Size(1136, 158);
        this.ribbonControl.StatusBar = this.ribbonStatusBar;
        this.ribbonControl.Toolbar.ShowCustomizeItem = false;
        //
        // barAndDockingController1
        //
        this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
        //
        // btnAccUpdate
        //
        this.btnAccUpdate.Caption = StringTable.bwk(-1962550368);
        this.btnAccUpdate.Id = 1;
        this.btnAccUpdate.ImageOptions.Image = PelteDex.Properties.Resources.Update_Products_Ribbon_btn1_16x16;
        this.btnAccUpdate.ImageOptions.LargeImage = PelteDex.Properties.Resources.Update_Products_Ribbon_btn1_32x32;
        this.btnAccUpdate.Name = StringTable.bwk(-1962550390);
        toolTipTitleAccUpdate.Text = StringTable.bwk(-1962550368);
        toolTipAccUpdate.Text = StringTable.bwk(-1962550382);
        superToolTipAccUpdate.Items.Add(toolTipTitleAccUpdate);
        superToolTipAccUpdate.Items.Add(toolTipAccUpdate);
        this.btnAccUpdate.SuperTip = superToolTipAccUpdate;
        this.btnAccUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAccUpdate_ItemClick);
        //
        // btnClose
        //
        this.btnClose.Caption = StringTable.bwk(-1962639424);
        this.btnClose.Id = 3;
        this.btnClose.ImageOptions.Image = PelteDex.Properties.Resources.Close_Ribbon_btn2_32x32;
        this.btnClose.ImageOptions.LargeImage = PelteDex.Properties.Resources.Close_Ribbon_btn2_32x32;
        this.btnClose.Name = StringTable.bwk(-1962556201);
        this.btnClose.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnClose.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        this.btnClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClose_ItemClick);
        //
        // btnLoad
        //
        this.btnLoad.Caption = StringTable.bwk(-1962556256);
        this.btnLoad.Id = 4;
        this.btnLoad.ImageOptions.Image = PelteDex.Properties.Resources.Update_Product_Family_ribbon_btn1_16x16;
        this.btnLoad.ImageOptions.LargeImage = PelteDex.Properties.Resources.Update_Product_Family_ribbon_btn1_32x32;
        this.btnLoad.Name = StringTable.bwk(-1962556276);
        this.btnLoad.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        toolTipTitleLoad.Text = StringTable.bwk(-1962556256);
        toolTipLoad.Text = resources.GetString(StringTable.bwk(-1962556268));
        superToolTipLoad.Items.Add(toolTipTitleLoad);
        superToolTipLoad.Items.Add(toolTipLoad);
        this.btnLoad.SuperTip = superToolTipLoad;
        this.btnLoad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnLoad_ItemClick);
        //
        // btnReload
        //
        this.btnReload.Caption = StringTable.bwk(-1962556036);
        this.btnReload.Id = 5;
        this.btnReload.ImageOptions.Image = PelteDex.Properties.Resources.Product_update_tool_32x32_yellow;
        this.btnReload.ImageOptions.LargeImage = PelteDex.Properties.Resources.Product_update_tool_32x32_yellow;
        this.btnReload.Name = StringTable.bwk(-1962556089);
        this.btnReload.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        toolTipTitleReload.Text = StringTable.bwk(-1962556036);
        toolTipReload.Text = StringTable.bwk(-1962556126);
        superToolTipReload.Items.Add(toolTipTitleReload);
        superToolTipReload.Items.Add(toolTipReload);
        this.btnReload.SuperTip = superToolTipReload;
        this.btnReload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReload_ItemClick);
        //
        // btnReportIssue
        //
        this.btnReportIssue.Caption = StringTable.bwk(-1962555974);
        this.btnReportIssue.Id = 6;
        this.btnReportIssue.ImageOptions.Image = PelteDex.Properties.Resources.Report_An_Issue_Ribbon_btn1_16x16;
        this.btnReportIssue.ImageOptions.LargeImage = PelteDex.Properties.Resources.Report_An_Issue_Ribbon_btn1_32x32;
        this.btnReportIssue.Name = StringTable.bwk(-1962556020);
        this.btnReportIssue.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnReportIssue.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReportIssue_ItemClick);
        //
        // btnExportExcel
        //
        this.btnExportExcel.Caption = StringTable.bwk(-1962549351);
        this.btnExportExcel.Id = 9;
        this.btnExportExcel.ImageOptions.Image = PelteDex.Properties.Resources.Export_Excel_Ribbon_btn1_16x16;
        this.btnExportExcel.ImageOptions.LargeImage = PelteDex.Properties.Resources.Export_Excel_Ribbon_btn1_32x32;
        this.btnExportExcel.Name = StringTable.bwk(-1962556009);
        this.btnExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportExcel_ItemClick);
        //
        // btnSelectAll
        //
        this.btnSelectAll.Caption = StringTable.bwk(-1962555782);
        this.btnSelectAll.Id = 10;
        this.btnSelectAll.ImageOptions.Image = PelteDex.Properties.Resources.Select_All_Ribbon_btn1_16x16;
        this.btnSelectAll.ImageOptions.LargeImage = PelteDex.Properties.Resources.Select_All_Ribbon_btn1_32x32;
        this.btnSelectAll.Name = StringTable.bwk(-1962555831);
        this.btnSelectAll.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSelectAll_ItemClick);
        //
        // btnDeselectAll
        //
        this.btnDeselectAll.Caption = StringTable.bwk(-1962555820);
        this.btnDeselectAll.Id = 11;
        this.btnDeselectAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.bwk(-1962555847))));
        this.btnDeselectAll.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(StringTable.bwk(-1962555665))));
        this.btnDeselectAll.Name = StringTable.bwk(-1962555696);
        this.btnDeselectAll.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnDeselectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeselectAll_ItemClick);
        //
        // btnForceReload
        //
        this.btnForceReload.Caption = StringTable.bwk(-1962555727);
        this.btnForceReload.Id = 12;
        this.btnForceReload.ImageOptions.Image = PelteDex.Properties.Resources.Product_update_tool_32x32_yellow;
        this.btnForceReload.Name = StringTable.bwk(-1962555747);
        this.btnForceReload.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        toolTipTitleForceReload.Text = StringTable.bwk(-1962555727);
        toolTipForceReload.Text = StringTable.bwk(-1962555527);
        superToolTipForceReload.Items.Add(toolTipTitleForceReload);
        superToolTipForceReload.Items.Add(toolTipForceReload);
        this.btnForceReload.SuperTip = superToolTipForceReload;
        this.btnForceReload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnForceReload_ItemClick);
        //
        // designStandardStatusItem
        //
        this.designStandardStatusItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
        this.designStandardStatusItem.Caption = StringTable.bwk(-1962666103);
        this.designStandardStatusItem.Id = 13;
        this.designStandardStatusItem.Name = StringTable.bwk(-1962666103);
        //
        // ribbonPage
        //
        this.ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupGeneral,
            this.ribbonPageGroupLoad,
            this.ribbonPageGroupUpdate,
            this.ribbonPageGroupExport,
            this.ribbonPageGroupSupport});
        this.ribbonPage.Name = StringTable.bwk(-1962551292);
        this.ribbonPage.Text = StringTable.bwk(-1962551292);
        //
        // ribbonPageGroupGeneral
        //
        this.ribbonPageGroupGeneral.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
        this.ribbonPageGroupGeneral.ItemLinks.Add(this.btnClose);
        this.ribbonPageGroupGeneral.ItemLinks.Add(this.btnSelectAll);
        this.ribbonPageGroupGeneral.ItemLinks.Add(this.btnDeselectAll);
        this.ribbonPageGroupGeneral.Name = StringTable.bwk(-1962551062);
        this.ribbonPageGroupGeneral.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
        this.ribbonPageGroupGeneral.Text = StringTable.bwk(-1962666970);
        //
        // ribbonPageGroupLoad
        //
        this.ribbonPageGroupLoad.ItemLinks.Add(this.btnReload);
        this.ribbonPageGroupLoad.ItemLinks.Add(this.btnForceReload);
        this.ribbonPageGroupLoad.Name = StringTable.bwk(-1962555634);
        this.ribbonPageGroupLoad.Text = StringTable.bwk(-1962555625);
        //
        // ribbonPageGroupUpdate
        //
        this.ribbonPageGroupUpdate.ItemLinks.Add(this.btnLoad);
        this.ribbonPageGroupUpdate.ItemLinks.Add(this.btnAccUpdate);
        this.ribbonPageGroupUpdate.Name = StringTable.bwk(-1962555420);
        this.ribbonPageGroupUpdate.Text = StringTable.bwk(-1962550368);
        //
        // ribbonPageGroupExport
        //
        this.ribbonPageGroupExport.ItemLinks.Add(this.btnExportExcel);
        this.ribbonPageGroupExport.Name = StringTable.bwk(-1962555453);
        this.ribbonPageGroupExport.Text = StringTable.bwk(-1962555437);
        //
        // ribbonPageGroupSupport
        //
        this.ribbonPageGroupSupport.AllowTextClipping = false;
        this.ribbonPageGroupSupport.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
        this.ribbonPageGroupSupport.ItemLinks.Add(this.btnReportIssue);
        this.ribbonPageGroupSupport.Name = StringTable.bwk(-1962555474);
        this.ribbonPageGroupSupport.Text = StringTable.bwk(-1962555465);
        //
        // ribbonStatusBar
        //
        this.ribbonStatusBar.ItemLinks.Add(this.designStandardStatusItem);
        this.ribbonStatusBar.Location = new System.Drawing.Point(0, 916);
        this.ribbonStatusBar.Margin = new System.Windows.Forms.Padding(4);
        this.ribbonStatusBar.Name = StringTable.bwk(-1962667779);
        this.ribbonStatusBar.Ribbon = this.ribbonControl;
        this.ribbonStatusBar.Size = new System.Drawing.Size(1136, 24);
        //
        // layoutControl
        //
        this.layoutControl.AllowCustomization = false;
        this.layoutControl.BackColor = System.Drawing.Color.White;
        this.layoutControl.Controls.Add(this.lblInfo);
        this.layoutControl.Controls.Add(this.ProductTreeView);
        this.layoutControl.Controls.Add(this.patternLookUpEdit);
        this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.layoutControl.Location = new System.Drawing.Point(0, 158);
        this.layoutControl.Margin = new System.Windows.Forms.Padding(4);
        this.layoutControl.Name = StringTable.bwk(-1962640766);
        this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(307, 404, 650, 400);
        this.layoutControl.Root = this.layoutControlGroupRoot;
        this.layoutControl.Size = new System.Drawing.Size(1136, 758);
        this.layoutControl.TabIndex = 2;
        this.layoutControl.Text = StringTable.bwk(-1962640766);
        //
        // lblInfo
        //
        this.lblInfo.AllowHtmlString = true;
        this.lblInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        this.lblInfo.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
        this.lblInfo.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblInfo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.bwk(-1962555519))));
        this.lblInfo.Location = new System.Drawing.Point(2, 736);
        this.lblInfo.Margin = new System.Windows.Forms.Padding(4);
        this.lblInfo.Name = StringTable.bwk(-1962646065);
        this.lblInfo.Size = new System.Drawing.Size(1132, 20);
        this.lblInfo.StyleController = this.layoutControl;
        this.lblInfo.TabIndex = 1;
        this.lblInfo.Text = StringTable.bwk(-1962557318);
        //
        // ProductTreeView
        //
        this.ProductTreeView.Location = new System.Drawing.Point(2, 26);
        this.ProductTreeView.Margin = new System.Windows.Forms.Padding(4);
        this.ProductTreeView.MenuManager = this.ribbonControl;
        this.ProductTreeView.MinWidth = 23;
        this.ProductTreeView.Name = StringTable.bwk(-1962557432);
        this.ProductTreeView.OptionsBehavior.AllowIndeterminateCheckState = true;
        this.ProductTreeView.OptionsBehavior.AllowRecursiveNodeChecking = true;
        this.ProductTreeView.OptionsFind.AlwaysVisible = true;
        this.ProductTreeView.OptionsMenu.ShowAutoFilterRowItem = false;
        this.ProductTreeView.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
        this.ProductTreeView.OptionsView.RootCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Check;
        this.ProductTreeView.OptionsView.ShowVertLines = false;
        this.ProductTreeView.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSymbolLookUp,
            this.repositoryItemSelectButton,
            this.repositoryItemReadOnlyText,
            this.repositoryItemReadOnlyCheck});
        this.ProductTreeView.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
        this.ProductTreeView.Size = new System.Drawing.Size(1132, 706);
        this.ProductTreeView.TabIndex = 2;
        this.ProductTreeView.TreeLevelWidth = 21;
        this.ProductTreeView.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.ProductTreeView_CustomNodeCellEdit);
        this.ProductTreeView.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.ProductTreeView_NodeChanged);
        this.ProductTreeView.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.ProductTreeView_CustomDrawNodeCell);
        this.ProductTreeView.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.ProductTreeView_CellValueChanged);
        //
        // repositoryItemSymbolLookUp
        //
        this.repositoryItemSymbolLookUp.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
        this.repositoryItemSymbolLookUp.AutoHeight = false;
        symbolButtonImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
        symbolButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.bwk(-1962557416))));
        toolTipTitleSymbolButton.Text = StringTable.bwk(-1962557198);
        toolTipSymbolButton.Text = StringTable.bwk(-1962557231);
        superToolTipSymbolButton.Items.Add(toolTipTitleSymbolButton);
        superToolTipSymbolButton.Items.Add(toolTipSymbolButton);
        this.repositoryItemSymbolLookUp.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, string.Empty, -1, true, true, true, symbolButtonImageOptions, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), symbolButtonAppearance, symbolButtonAppearanceHovered, symbolButtonAppearancePressed, symbolButtonAppearanceDisabled, string.Empty, null, superToolTipSymbolButton, DevExpress.Utils.ToolTipAnchor.Default)});
        this.repositoryItemSymbolLookUp.ContextImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
        this.repositoryItemSymbolLookUp.Name = StringTable.bwk(-1962557085);
        this.repositoryItemSymbolLookUp.NullText = string.Empty;
        this.repositoryItemSymbolLookUp.SelectionChanged += new System.EventHandler<DevExpress.XtraEditors.Controls.PopupSelectionChangedEventArgs>(this.SymbolLookUp_SelectionChanged);
        this.repositoryItemSymbolLookUp.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemSelectButton_ButtonClick);
        this.repositoryItemSymbolLookUp.EditValueChanged += new System.EventHandler(this.repositoryItemSymbolLookUp_EditValueChanged);
        //
        // repositoryItemSelectButton
        //
        this.repositoryItemSelectButton.Appearance.Options.UseImage = true;
        this.repositoryItemSelectButton.AutoHeight = false;
        selectButtonAppearance.Options.UseImage = true;
        selectButtonAppearanceHovered.Options.UseImage = true;
        selectButtonAppearancePressed.Options.UseImage = true;
        selectButtonAppearanceDisabled.Options.UseImage = true;
        this.repositoryItemSelectButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, StringTable.bwk(-1962669145), -1, true, true, false, selectButtonImageOptions, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), selectButtonAppearance, selectButtonAppearanceHovered, selectButtonAppearancePressed, selectButtonAppearanceDisabled, string.Empty, null, null, DevExpress.Utils.ToolTipAnchor.Default)});
        this.repositoryItemSelectButton.Name = StringTable.bwk(-1962557117);
        this.repositoryItemSelectButton.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
        this.repositoryItemSelectButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemSelectButton_ButtonClick);
        //
        // repositoryItemReadOnlyText
        //
        this.repositoryItemReadOnlyText.AutoHeight = false;
        this.repositoryItemReadOnlyText.Name = StringTable.bwk(-1962557149);
        this.repositoryItemReadOnlyText.ReadOnly = true;
        //
        // repositoryItemReadOnlyCheck
        //
        this.repositoryItemReadOnlyCheck.AutoHeight = false;
        this.repositoryItemReadOnlyCheck.Name = StringTable.bwk(-1962557171);
        this.repositoryItemReadOnlyCheck.ReadOnly = true;
        //
        // patternLookUpEdit
        //
        this.patternLookUpEdit.Location = new System.Drawing.Point(113, 2);
        this.patternLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
        this.patternLookUpEdit.MenuManager = this.ribbonControl;
        this.patternLookUpEdit.Name = StringTable.bwk(-1962556953);
        this.patternLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.patternLookUpEdit.Size = new System.Drawing.Size(1021, 20);
        this.patternLookUpEdit.StyleController = this.layoutControl;
        this.patternLookUpEdit.TabIndex = 0;
        //
        // layoutControlGroupRoot
        //
        this.layoutControlGroupRoot.AppearanceGroup.ForeColor = System.Drawing.Color.White;
        this.layoutControlGroupRoot.AppearanceGroup.Options.UseBorderColor = true;
        this.layoutControlGroupRoot.AppearanceGroup.Options.UseForeColor = true;
        this.layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        this.layoutControlGroupRoot.GroupBordersVisible = false;
        this.layoutControlGroupRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.patternLayoutItem,
            this.treeListLayoutItem,
            this.infoLayoutItem});
        this.layoutControlGroupRoot.Name = StringTable.bwk(-1962640396);
        this.layoutControlGroupRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        this.layoutControlGroupRoot.Size = new System.Drawing.Size(1136, 758);
        this.layoutControlGroupRoot.TextVisible = false;
        //
        // patternLayoutItem
        //
        this.patternLayoutItem.Control = this.patternLookUpEdit;
        this.patternLayoutItem.Location = new System.Drawing.Point(0, 0);
        this.patternLayoutItem.Name = StringTable.bwk(-1962640453);
        this.patternLayoutItem.Size = new System.Drawing.Size(1136, 24);
        this.patternLayoutItem.TextSize = new System.Drawing.Size(99, 13);
        this.patternLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        //
        // treeListLayoutItem
        //
        this.treeListLayoutItem.Control = this.ProductTreeView;
        this.treeListLayoutItem.Location = new System.Drawing.Point(0, 24);
        this.treeListLayoutItem.MinSize = new System.Drawing.Size(104, 24);
        this.treeListLayoutItem.Name = StringTable.bwk(-1962636398);
        this.treeListLayoutItem.Size = new System.Drawing.Size(1136, 710);
        this.treeListLayoutItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.treeListLayoutItem.TextSize = new System.Drawing.Size(0, 0);
        this.treeListLayoutItem.TextVisible = false;
        //
        // infoLayoutItem
        //
        this.infoLayoutItem.Control = this.lblInfo;
        this.infoLayoutItem.Location = new System.Drawing.Point(0, 734);
        this.infoLayoutItem.MaxSize = new System.Drawing.Size(0, 24);
        this.infoLayoutItem.MinSize = new System.Drawing.Size(36, 24);
        this.infoLayoutItem.Name = StringTable.bwk(-1962640420);
        this.infoLayoutItem.Size = new System.Drawing.Size(1136, 24);
        this.infoLayoutItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.infoLayoutItem.TextSize = new System.Drawing.Size(0, 0);
        this.infoLayoutItem.TextVisible = false;
        //
        // splashScreenManager1
        //
        this.splashScreenManager1.ClosingDelay = 500;
        //
        // saveFileDialog
        //
        this.saveFileDialog.Filter = StringTable.bwk(-1962551107);
        this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
        //
        // ZalbeNo
        //
        this.Appearance.BackColor = System.Drawing.SystemColors.Control;
        this.Appearance.Options.UseBackColor = true;
        this.Appearance.Options.UseFont = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1136, 940);
        this.Controls.Add(this.layoutControl);
        this.Controls.Add(this.ribbonStatusBar);
        this.Controls.Add(this.ribbonControl);
        this.Font = new System.Drawing.Font(StringTable.bwk(-1962556939), 7.8F);
        this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.bwk(-1962556986))));
        this.IconOptions.Image = PelteDex.Properties.Resources.Product_update_tool_32x32_yellow;
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MinimumSize = new System.Drawing.Size(558, 473);
        this.Name = StringTable.bwk(-1962557000);
        this.Ribbon = this.ribbonControl;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.StatusBar = this.ribbonStatusBar;
        this.Text = StringTable.bwk(-1962557053);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ZalbeNo_FormClosing);
        this.Load += new System.EventHandler(this.ZalbeNo_Load);
        this.Shown += new System.EventHandler(this.ZalbeNo_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
        this.layoutControl.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ProductTreeView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSymbolLookUp)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSelectButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReadOnlyText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReadOnlyCheck)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.patternLookUpEdit.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.patternLayoutItem)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.treeListLayoutItem)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.infoLayoutItem)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

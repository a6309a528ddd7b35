/*
 * Revit add-in entry point that builds the add-in's ribbon and sets up logging, fonts, telemetry,
 * skinning and a model updater when Revit loads it, and undoes the updater and culture changes
 * when Revit closes. OnStartup runs its work in three separate try blocks, so a failure in font or
 * telemetry setup is only logged, while a failure in ribbon creation or the later steps makes
 * startup return Failed. A static, timer-driven path refreshes a product list held on Global. It
 * uses the cache's IsUpdating flag and LastUpdate time to decide whether a refresh may start.
 */
using ALVOTIX.SyviBex.Ribbon.Panels;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex;
using PelteDex.Ribbons.Tabs.Axis.Panels;
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;
using log4net.Appender;
using log4net.Config;
using ComponentManager = Autodesk.Windows.ComponentManager;
using Document = Autodesk.Revit.DB.Document;
using File = System.IO.File;
using RibbonTab = Autodesk.Windows.RibbonTab;
using Timer = System.Timers.Timer;

namespace PelteDex;

/// <summary>
/// Revit calls OnStartup when the add-in loads and OnShutdown when Revit closes.
/// </summary>
[Autodesk.Revit.Attributes.Regeneration(RegenerationOption.Manual)]
public class Ribbon : IExternalApplication
{
    /// <summary>
    /// Built from the CodeBase URI and unescaped, so an escaped folder name such as "My%20Addins"
    /// becomes "My Addins". Helvetica.ttf and Log4Net.config are looked up in this folder.
    /// </summary>
    public static string AssemblyDirectory
    {
        get
        {
            var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));
        }
    }

    /// <summary>
    /// Read once when the type is initialised. OnStartup may turn it off, and the cache refresh
    /// passes the resulting value to the product loader.
    /// </summary>
    public static bool useCache = (bool)AxisProductBrowser.Settings.UseRedisCache;
    public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
    private string _PathRibbon;
    /// <summary>
    /// Captured when the instance is built, so that OnShutdown can put back both the culture and
    /// the UI culture.
    /// </summary>
    private CultureInfo m_currentCulture = Thread.CurrentThread.CurrentCulture;

    public Result OnStartup(UIControlledApplication application)
    {
        // Redis is tested only when the setting asks for it. Because the field is static, a failed
        // test turns cache use off for the rest of the session.
        if (useCache)
        {
            //Test Redis connection
            useCache = API.IsRedisConnected();
        }

        var fontPath = new FileInfo(Path.Combine(AssemblyDirectory, "Helvetica.ttf"));

        var log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        try
        {
            // Logging is configured first, so the font errors below reach the configured
            // appenders.
            AddLog4Net();

            // Clearing first drops fonts that were already registered. A missing file is reported
            // to telemetry with its path as a property and logged, and startup continues.
            DXFontRepository.Instance.Clear();
            if (fontPath.Exists)
                DXFontRepository.Instance.AddFont(fontPath.FullName);
            else
            {
                var properties = new Dictionary<string, string>();
                properties.Add("FontFile", fontPath.FullName);
                TelemetryReporter.TrackEvent(
                    "Font file not found: " + fontPath.FullName,
                    (MethodBase.GetCurrentMethod())?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name,
                    properties,
                    null);
                log.Error("Font file not found: " + fontPath.FullName);
            }

            DXFontRepository.Instance.GetFonts();
        }
        catch (Exception ex)
        {
            // Any font setup failure is only logged and does not stop startup.
            log.Error("Font file not found: " + fontPath.FullName + "With " + ex.Message);
        }

        var _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        try
        {
            var properties = new Dictionary<string, string>();
            properties.Add("AutodeskVersionNumber", application.ControlledApplication.VersionNumber);
            properties.Add("AutodeskVersionName", application.ControlledApplication.VersionName);
            properties.Add("AxisVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            TelemetryReporter.TrackEvent(
                "Axis Families - Loaded Revit Addin",
                (MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." +
                 MethodBase.GetCurrentMethod()?.Name),
                properties,
                null);
            // Both handlers share this try block with TrackEvent, so if telemetry throws, neither
            // handler is hooked.
            AppDomain.CurrentDomain.UnhandledException += OnAppDomainUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
        }
        catch (Exception e)
        {
            _log.Error(e.Message ?? string.Empty);
        }

        try
        {
            _log.Info("Product Directory path is not set, no custom family paths added");

            // The tab and its fixed panels are made before the optional panel, which adds to the
            // same tab id.
            CreateRibbonTab(application);

            // The key is opened read-only. The extra panel is made only when the value is stored
            // as an int equal to 1. A missing key, a missing value or a string "1" leaves it out.
            var registryPath = Global.registryPath + "";
            var key = Registry.CurrentUser.OpenSubKey(registryPath, false);
            if (key != null)
            {
                var value = key.GetValue("AcousticRibbon");
                if (value != null && value is int v)
                    if (v == 1)
                        CreateAcousticRibbon(application);
            }

            //Set default skin according to Axis settings
            ApplyDefaultSkin();

            //Register updater so camera views update on export
            RegisterUpdaters(application);

            // Runs after ApplyDefaultSkin, so the release-notes form opens with the skin already
            // set.
            if (ReleseNotes.frmReleaseNotes.ReleaseNotesDocumentExists()) ReleseNotes.frmReleaseNotes.DisplayForm();

            UpdateChecker.CheckForUpdates();
        }
        catch (Exception e)
        {
            // Any exception in this block is shown and logged, and the later steps in the block
            // are skipped.
            System.Windows.Forms.MessageBox.Show(e.Message);
            _log.Error(e.Message ?? string.Empty);
            return Result.Failed;
        }

        return Result.Succeeded;
    }

    /// <summary>
    /// These are process-wide DevExpress and WinForms settings, so they affect every form the
    /// add-in opens after startup.
    /// </summary>
    private static void ApplyDefaultSkin()
    {
        DevExpress.UserSkins.BonusSkins.Register();
        DevExpress.Skins.SkinManager.EnableFormSkins();
        System.Windows.Forms.Application.EnableVisualStyles();
        WindowsFormsSettings.SetDPIAware();
        WindowsFormsSettings.AllowRoundedWindowCorners = DevExpress.Utils.DefaultBoolean.True;
        HelperFunctions.SetDefaultAxisSkin(true);
    }

    /// <summary>
    /// Replaces any existing cache. The second Interval assignment wins, so the timer fires every
    /// 60000 ms on a thread-pool thread.
    /// </summary>
    private static void InitializeLocalProductCache()
    {
        Global.LocalCache = new LocalCache();

        //Initialize the timer
        Global.SetLocalCacheTimer(new Timer());
        Global.LocalCacheTimer.Interval = (int)TimeSpan.FromHours(1).TotalMilliseconds;
        Global.LocalCacheTimer.Interval = (int)TimeSpan.FromSeconds(60).TotalMilliseconds;
        Global.LocalCacheTimer.Elapsed += OnLocalCacheTimerElapsed;
        Global.LocalCacheTimer.Start();
    }

    /// <summary>
    /// Refreshes when no update is running, or when the last update is over 2 hours old even if the
    /// flag is still set. For example, with IsUpdating true and LastUpdate 3 hours ago, 3 &gt; 2,
    /// so it refreshes anyway. .Result blocks the timer thread until the refresh ends.
    /// </summary>
    private static void OnLocalCacheTimerElapsed(object sender, System.Timers.ElapsedEventArgs args)
    {
        //Only do this if the cache is not updating
        if (!Global.LocalCache.IsUpdating || (DateTime.Now - Global.LocalCache.LastUpdate).TotalHours > 2)
        {
            var res = Task.Run(async () => await UpdateLocalCacheAsync()).Result;
        }
    }

    /// <summary>
    /// Stores the loaded products and the time only on success. On any exception it returns false
    /// and leaves Products and LastUpdate as they were. The finally block clears IsUpdating on
    /// every path.
    /// </summary>
    private static async Task<bool> UpdateLocalCacheAsync()
    {
        try
        {
            Global.LocalCache.IsUpdating = true;
            var errorMessage = new Dictionary<string, string>();
            var products = ProductCatalog.LoadProductsWithFallback(useCache, ref errorMessage);
            Global.LocalCache.Products = products;
            Global.LocalCache.LastUpdate = DateTime.Now;
            products.GroupBy(x => x.Image);
            Global.LocalCache.IsUpdating = false;

            return true;
        }
        catch (Exception)
        {
            Global.LocalCache.IsUpdating = false;
            return false;
        }
        finally
        {
            Global.LocalCache.IsUpdating = false;
        }
    }

    /// <summary>
    /// Reports unobserved task exceptions to telemetry, naming this handler as the source.
    /// </summary>
    private void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
    {
        TelemetryReporter.TrackException(
            MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name,
            e.Exception);
    }

    private void OnAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        // ExceptionObject may not be an Exception, in which case ex is null when passed to
        // telemetry.
        var ex = e.ExceptionObject as Exception;
        TelemetryReporter.TrackException(
            MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name,
            ex);
    }

    /// <summary>
    /// Restores the culture captured at construction, then unregisters the updater.
    /// </summary>
    public Result OnShutdown(UIControlledApplication application)
    {
        Thread.CurrentThread.CurrentCulture = m_currentCulture;
        Thread.CurrentThread.CurrentUICulture = m_currentCulture;
        TearDownApplication(application);
        return Result.Succeeded;
    }

    #region Updater Functions

    /// <summary>
    /// The updater is registered as optional. It fires for family instances in the security devices
    /// category, and the AND filter requires both conditions, on geometry change, addition and
    /// deletion.
    /// </summary>
    private void RegisterUpdaters(UIControlledApplication a)
    {
        var axisCameraUpdater = new AxisCameraUpdater(a.ActiveAddInId);

        UpdaterRegistry.RegisterUpdater(axisCameraUpdater, true);
        var filter = new ElementClassFilter(typeof(FamilyInstance));
        var categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_SecurityDevices);
        var filter2 = new LogicalAndFilter(filter, categoryFilter);
        UpdaterRegistry.AddTrigger(axisCameraUpdater.GetUpdaterId(), filter2,
            Element.GetChangeTypeGeometry());
        UpdaterRegistry.AddTrigger(axisCameraUpdater.GetUpdaterId(), filter2,
            Element.GetChangeTypeElementAddition());
        UpdaterRegistry.AddTrigger(axisCameraUpdater.GetUpdaterId(), filter2,
            Element.GetChangeTypeElementDeletion());
    }

    /// <summary>
    /// ConfigureAndWatch reloads the config whenever the file changes. The first
    /// RollingFileAppender is used only to log where the log file is. Returns true unless
    /// configuration throws.
    /// </summary>
    private bool AddLog4Net()
    {
        try
        {
            var configFile = new FileInfo(Path.Combine(AssemblyDirectory, "Log4Net.config"));

            XmlConfigurator.ConfigureAndWatch(configFile);

            var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            //gets the location for the log file
            var appender = log.Logger.Repository.GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();
            if (appender != null)
                log.DebugFormat("Logging ready: DEBUG mode logging to {0}", appender.File);
            else
                log.Error("Unable to find log file configuration.");

            log.Info("___________________________________________");
            log.Info("Axis Plugin Loaded");
            log.Info("___________________________________________");

            return true;
        }
        catch (Exception e)
        {
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(e.Message ?? string.Empty);
        }

        return false;
    }

    /// <summary>
    /// Unregisters by the id taken from a new updater built from the same ActiveAddInId used at
    /// registration.
    /// </summary>
    private void TearDownApplication(UIControlledApplication a)
    {
        var axisCameraUpdater = new AxisCameraUpdater(a.ActiveAddInId);
        UpdaterRegistry.UnregisterUpdater(axisCameraUpdater.GetUpdaterId());
    }

    #endregion

    #region Ribbon Functions

    /// <summary>
    /// Creates the tab only if no ribbon tab with that id exists yet, so it still works when
    /// CreateRibbonTab has already made it. On error it shows the stack trace and returns false.
    /// </summary>
    private bool CreateAcousticRibbon(UIControlledApplication a)
    {
        try
        {
            _PathRibbon = GetType().Assembly.Location;
            if (ComponentManager.Ribbon.Tabs.Where(y => y.Id == "AxisRibbonTabName").FirstOrDefault<RibbonTab>()
                    is null)
            {
                a.CreateRibbonTab("AxisRibbonTabName");
                ComponentManager.Ribbon.Tabs.Where<RibbonTab>(ds => ds.Id == "AxisRibbonTabName").FirstOrDefault();
            }

            _PathRibbon = GetType().Assembly.Location;
            InternalFunctionsPanel.CreatePanel(a, "AxisRibbonTabName", "CalviRix", _PathRibbon);
        }
        catch (Exception e)
        {
            System.Windows.Forms.MessageBox.Show(e.StackTrace);
            return false;
        }

        return true;
    }


    /// <summary>
    /// Panels are added in this order, which sets their order on the tab. If one throws, the panels
    /// already made stay, and the method logs, shows the stack trace and returns false.
    /// </summary>
    private bool CreateRibbonTab(UIControlledApplication a)
    {
        try
        {
            _PathRibbon = GetType().Assembly.Location;
            if (ComponentManager.Ribbon.Tabs.Where(y => y.Id == "AxisRibbonTabName").FirstOrDefault<RibbonTab>() is
                null)
            {
                a.CreateRibbonTab("AxisRibbonTabName");
                ComponentManager.Ribbon.Tabs.Where<RibbonTab>(ds => ds.Id == "AxisRibbonTabName").FirstOrDefault();
            }

            HelpPanel.CreatePanel(_PathRibbon, a);
            Ribbons.Tabs.Axis.Panels.General.CreatePanel(_PathRibbon, a);
            CollisionDetectionPanel.CreatePanel(_PathRibbon, a);
            CameraViews3DPanel.CreatePanel(_PathRibbon, a);
            FieldofViewPanel.CreatePanel(_PathRibbon, a);
            Backup.CreatePanel(a);
            ExportDataPanel.CreatePanel(_PathRibbon, a);
        }
        catch (Exception e)
        {
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)
                .Error(e.Message ?? string.Empty);
            System.Windows.Forms.MessageBox.Show(e.StackTrace);
            return false;
        }

        return true;
    }

    #endregion
}

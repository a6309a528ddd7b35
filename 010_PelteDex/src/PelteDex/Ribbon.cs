/*
 * Starts and stops the Revit add-in. On startup it loads a bundled font into the DevExpress font
 * repository, configures log4net from a file beside the assembly, sets up telemetry and exception
 * hooks, and then builds the Axis Tools ribbon tab, DevExpress skins, a camera updater, release
 * notes and an update check. Each of these three stages runs in its own try block, so only a
 * failure in the ribbon stage makes OnStartup return Failed. On shutdown it restores the thread
 * culture captured when the object was built and unregisters the camera updater. A separate timer
 * path, started by StartLocalCache, reloads the product list into Global.LocalCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using log4net;
using TelnoBex;
using System.IO;
using TelnoBex.Classes;
using log4net.Config;
using Autodesk.Windows;
using DevExpress.Drawing;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;
using PelteDex.RenraBex;
using Microsoft.Win32;
using Microsoft.ApplicationInsights.WindowsServer;
using System.Threading.Tasks;
using PelteDex.PridaDor;
using PelteDex.ReleseNotes;
using System.Diagnostics;

namespace PelteDex
{
    /// <summary>
    /// Revit builds this class as the add-in entry point, calling OnStartup when the add-in loads
    /// and OnShutdown when Revit closes.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    public class Ribbon : IExternalApplication
    {
        /// <summary>
        /// Starts from the product browser setting; OnStartup clears it when the Redis check
        /// returns false, and PopulateProductsAsync passes it on to ProductCatalog.LoadProducts.
        /// </summary>
        public static bool useCache = AxisProductBrowser.Settings.UseRedisCache;
        public static String STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
        /// <summary>
        /// Set to this assembly's file location just before the panels are built, and handed to
        /// each panel's CreatePanel.
        /// </summary>
        private string _PathRibbon;

        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a URI, so its path is unescaped before the directory is taken; a
                // folder name holding a space arrives as %20 and is returned with a real space,
                // which the font and log4net config lookups need.
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                string dir = System.IO.Path.GetDirectoryName(path);

                return dir;
            }
        }

        /// <summary>
        /// Captured when Revit constructs the add-in, so OnShutdown can put the thread back on the
        /// culture it had before any command changed it.
        /// </summary>
        private System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        public Result OnStartup(UIControlledApplication application)
        {
            // The cache flag can only be switched off here, never on: a setting of false skips the
            // connection check entirely.
            if (useCache)
            {
                useCache = TelnoBex.API.IsRedisConnected();
            }

            // The font is expected in the same folder as the add-in assembly, found through
            // AssemblyDirectory.
            var numFonts = new FileInfo(Path.Combine(AssemblyDirectory, "NumFont77 BT.ttf"));

            var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                ConfigureLog4Net();
                // The repository is emptied first, so after a reload it holds only this font.
                DXFontRepository.Instance.Clear();

                if (numFonts.Exists)
                {
                    DXFontRepository.Instance.AddFont(numFonts.FullName);
                }
                else
                {
                    // The missing path is sent as a telemetry property as well as in the message,
                    // so it can be filtered on.
                    var properties = new Dictionary<string, string>
                    {
                        { "NumFontPath", numFonts.FullName }
                    };

                    Logger.TrackTrace($"Range Box Font file not found: {numFonts.FullName}",
                        $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}", properties);

                    logger.Error($"Range Box Font file not found: {numFonts.FullName}");
                }

                //consume the static property DXFontRepository.Instance or the font wont be added
                DXFontRepository.Instance.GetFonts();
            }
            catch (Exception ex)
            {
                // Any font or log4net failure is only logged, and startup goes on without the
                // font.
                logger.Error($"Range Box Font file not found: {numFonts.FullName}. Exception: {ex.Message}");
            }

            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                // These static Logger fields tag every later telemetry call with the plug-in name,
                // the Revit version and this assembly's version.
                Logger.PlugInName = "Axis.Tools";
                Logger.RevitVersionNumber = application.ControlledApplication.VersionNumber;
                Logger.RevitVersionName = application.ControlledApplication.VersionName;
                var vers = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Logger.PlugInVersion = vers;

                Logger.TrackTrace($"Telemetry initialized",
                System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name);

                // ExceptionObject is not always an Exception; in that case the cast yields null
                // and null is what gets tracked.
                AppDomain.CurrentDomain.UnhandledException += (a, b) =>
                {
                    var ex = b.ExceptionObject as System.Exception;
                    Logger.TrackException(
                        System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, ex);
                };

                // Exceptions from tasks nobody awaited or observed reach telemetry through this
                // handler instead of being lost.
                TaskScheduler.UnobservedTaskException += UnhandledTaskExceptionEventHandler;
            }
            catch (Exception exception)
            {
                // A telemetry setup failure is only logged, so the ribbon is still built.
                log.Error(exception.Message ?? string.Empty);
            }


            try
            {
                log.Info("Ribbon.cs OnStartup...");
                // CreateAxisRibbonTab handles its own exceptions and returns false, so a failed
                // panel does not stop the rest of this block.
                CreateAxisRibbonTab(application);
                var key = Registry.CurrentUser.OpenSubKey(Global.registryPath ?? string.Empty);
                if (key != null)
                {
                    var value = key.GetValue("UpdateValue");
                    if (value != null)
                    {
                        // The Utilities panel appears only when the key exists and UpdateValue is
                        // a DWORD equal to 1; a string value of "1" comes back as a string and
                        // fails the int test.
                        if (value is int && (int)value == 1)
                        {
                            CreateAxisRibbonUtilitiesTab(application);
                        }
                    }
                }

                ConfigureSkins();
                RegisterActiveCameraUpdaters(application);

                // Release notes are shown only when their document exists, and they are shown
                // before the update check runs.
                bool doShowReleaseNotes = frmReleaseNotes.ReleaseNotesDocumentExists();

                if (doShowReleaseNotes)
                {
                    frmReleaseNotes.DisplayForm();
                }

                UpdateChecker.CheckForUpdates();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                log.Error(e.Message ?? string.Empty);
                // Any exception in the ribbon stage is shown to the user and reported to Revit as
                // a failed start.
                return Result.Failed;
            }

            return Result.Succeeded;
        }
        /// <summary>
        /// Registers the bonus skins and turns on form skinning, visual styles and DPI awareness
        /// before the default skin is applied, so forms opened later pick these settings up.
        /// </summary>
        private static void ConfigureSkins()
        {

            DevExpress.UserSkins.BonusSkins.Register();
            DevExpress.Skins.SkinManager.EnableFormSkins();
            System.Windows.Forms.Application.EnableVisualStyles();
            DevExpress.XtraEditors.WindowsFormsSettings.SetDPIAware();
            DevExpress.XtraEditors.WindowsFormsSettings.AllowRoundedWindowCorners = DevExpress.Utils.DefaultBoolean.True;

            AxisCameras.Functions.HelperFunctions.SetDefaultAxisSkin(true, null);
        }
        private static void StartLocalCache()
        {
            // Replaces the shared cache and its timer in Global, then hooks
            // LocalCacheTimer_Elapsed so each tick may reload the products.
            Global.LocalCache = new LocalCache();
            Global.SetLocalCacheTimer(new System.Timers.Timer());

            // set timer to reset the local cache at an interval
            Global.LocalCacheTimer.Interval = 3600000;
            Global.LocalCacheTimer.Interval = 60000;
            Global.LocalCacheTimer.Elapsed += LocalCacheTimer_Elapsed;

            Global.LocalCacheTimer.Start();
        }
        private static void LocalCacheTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // A reload starts when none is in progress, or when the last one finished more than
            // two hours ago even though the updating flag is still set.
            if (!Global.LocalCache.IsUpdating || ((DateTime.Now - Global.LocalCache.LastUpdate).TotalHours > 2))
            {
                // The timer thread blocks on Result until the reload ends; the returned status is
                // not used.
                var status = Task.Run(async () => await Ribbon.PopulateProductsAsync()).Result;
            }
        }
        private static async Task<bool> PopulateProductsAsync()
        {
            try
            {
                // Marks the cache as busy so that timer ticks arriving during the load skip it,
                // unless the two-hour rule applies.
                Global.LocalCache.IsUpdating = true;

                var cacheResults = new Dictionary<string, string>();

                var results = ProductCatalog.LoadProducts(useCache, ref cacheResults);

                // Products and LastUpdate are written only after LoadProducts returns, so a failed
                // load leaves the previous list and time in place.
                Global.LocalCache.Products = results;
                Global.LocalCache.LastUpdate = DateTime.Now;

                var categories = results.GroupBy(c => c.Image);

                Global.LocalCache.IsUpdating = false;
            }
            catch (Exception)
            {
                Global.LocalCache.IsUpdating = false;
                return false;
            }
            finally
            {
                // The finally block clears the flag on success and on failure alike, so the next
                // tick is never blocked by a failed load.
                Global.LocalCache.IsUpdating = false;
            }

            return true;

        }
        /// <summary>
        /// Subscribed in OnStartup to TaskScheduler.UnobservedTaskException; it forwards the task's
        /// exception to telemetry.
        /// </summary>
        private void UnhandledTaskExceptionEventHandler(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Logger.TrackException(
                System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, e.Exception);
        }
        public Result OnShutdown(UIControlledApplication application)
        {
            // Restores both the formatting and UI culture to the value captured in ci.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            RemoveActiveCameraUpdaters(application);
            return Result.Succeeded;
        }

        private void RegisterActiveCameraUpdaters(UIControlledApplication a)
        {
            // Create Updater instance and register 
            AxisCameraUpdater axisCameraUpdater = new AxisCameraUpdater(a.ActiveAddInId);
            // Passing true registers the updater as optional, so documents changed by it can still
            // be opened where the add-in is not loaded.
            UpdaterRegistry.RegisterUpdater(axisCameraUpdater, true);

            // Create Updater Trigger.  
            ElementClassFilter familyInstanceFilter = new ElementClassFilter(typeof(FamilyInstance));

            // Combined with the class filter, only family instances in the Security Devices
            // category fire the updater.
            ElementCategoryFilter filterCategory = new ElementCategoryFilter(BuiltInCategory.OST_SecurityDevices);
            LogicalAndFilter andFilter = new LogicalAndFilter(familyInstanceFilter, filterCategory);

            //track any time a family instance changes geometry, is added or deleted
            UpdaterRegistry.AddTrigger(axisCameraUpdater.GetUpdaterId(), andFilter, Element.GetChangeTypeGeometry());
            UpdaterRegistry.AddTrigger(axisCameraUpdater.GetUpdaterId(), andFilter, Element.GetChangeTypeElementAddition());
            UpdaterRegistry.AddTrigger(axisCameraUpdater.GetUpdaterId(), andFilter, Element.GetChangeTypeElementDeletion());

        }

        private void RemoveActiveCameraUpdaters(UIControlledApplication a)
        {
            // Create Updater instance and unregister 
            AxisCameraUpdater axisCameraUpdater = new AxisCameraUpdater(a.ActiveAddInId);
            // A new instance is built only to obtain the updater id, which must match the id used
            // when registering in RegisterActiveCameraUpdaters.
            UpdaterRegistry.UnregisterUpdater(axisCameraUpdater.GetUpdaterId());
        }


        private bool ConfigureLog4Net()
        {
            try
            {
                // The log4net settings are read from AxisTools.dll.config in the assembly's
                // folder.
                var log4netPath = System.IO.Path.Combine(AssemblyDirectory, "AxisTools.dll.config");

                var fi = new System.IO.FileInfo(log4netPath ?? string.Empty);

                var fileExists = fi.Exists;

                // ConfigureAndWatch reapplies the settings whenever the file changes while Revit
                // runs.
                log4net.Config.XmlConfigurator.ConfigureAndWatch(fi);

                log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                // The first rolling file appender, if any, supplies the log file path written to
                // the debug log.
                var appender = log.Logger.Repository.GetAppenders().OfType<log4net.Appender.RollingFileAppender>().FirstOrDefault();

                if ((object)appender != null)
                {
                    log.DebugFormat("LogFile filename: {0}", appender.File);
                }
                else
                {
                    log.Error("LogFile filename. Appender not found");
                }

                log.Info("");
                log.Info("Starting AxisTools");
                log.Info("");

                return true;
            }

            catch (Exception ex)
            {
                var log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);

                // Returns false on any exception; OnStartup ignores the result.
                return false;
            }
        }

        private bool CreateAxisRibbonTab(UIControlledApplication a)
        {
            RibbonControl ribbon;
            RibbonTab currTab;

            try
            {
                _PathRibbon = this.GetType().Assembly.Location;

                ribbon = ComponentManager.Ribbon;

                // The tab is looked up by id first because CreateRibbonTab throws when a tab with
                // that name already exists.
                currTab = ribbon.Tabs.Where(t => t.Id == "Axis Tools").FirstOrDefault();
                if (currTab == null)
                {
                    a.CreateRibbonTab("Axis Tools");
                    currTab = ribbon.Tabs.Where(t => t.Id == "Axis Tools").FirstOrDefault();
                }

                // Panels are created in this order and appear on the tab in the same left-to-right
                // order; the Backup panel takes no path argument.
                PelteDex.Ribbons.Tabs.Axis.Panels.HelpPanel.CreatePanel(_PathRibbon, a);
                PelteDex.Ribbons.Tabs.Axis.Panels.General.CreatePanel(_PathRibbon, a);
                PelteDex.Ribbons.Tabs.Axis.Panels.CollisionDetectionPanel.CreatePanel(_PathRibbon, a);
                PelteDex.Ribbons.Tabs.Axis.Panels.CameraViews3DPanel.CreatePanel(_PathRibbon, a);
                PelteDex.Ribbons.Tabs.Axis.Panels.FieldofViewPanel.CreatePanel(_PathRibbon, a);
                PelteDex.Ribbons.Tabs.Axis.Panels.Backup.CreatePanel(a);
                PelteDex.Ribbons.Tabs.Axis.Panels.ReportsPanel.CreatePanel(_PathRibbon, a);
                PelteDex.Ribbons.Tabs.Axis.Panels.AllaZa.CreatePanel(_PathRibbon, a);
            }
            catch (Exception e)
            {
                var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(e.Message ?? string.Empty);
                MessageBox.Show(e.StackTrace);
                return false;
            }

            return true;
        }

        private bool CreateAxisRibbonUtilitiesTab(UIControlledApplication a)
        {
            RibbonControl ribbon;
            RibbonTab currTab;

            try
            {
                _PathRibbon = this.GetType().Assembly.Location;

                ribbon = ComponentManager.Ribbon;

                currTab = ribbon.Tabs.Where(t => t.Id == "Axis Tools").FirstOrDefault();
                if (currTab == null)
                {
                    a.CreateRibbonTab("Axis Tools");
                    currTab = ribbon.Tabs.Where(t => t.Id == "Axis Tools").FirstOrDefault();
                }

                _PathRibbon = this.GetType().Assembly.Location;
                // Adds the Utilities panel to the same Axis Tools tab; OnStartup calls this only
                // after CreateAxisRibbonTab has run.
                ALVOTIX.SyviBex.Ribbon.Panels.InternalFunctionsPanel.CreatePanel(a, "Axis Tools", "Utilities", _PathRibbon);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.StackTrace);
                return false;
            }

            return true;

        }
    }
}

/*
 * Sets up and tears down a Revit add-in. OnStartup runs a fixed series of steps, each timed and
 * named through PerformanceTracker: cache availability check, document event hooks, local product
 * cache, logging, fonts, diagnostics, ribbon tabs, skins, model updaters and release notes. The
 * document and view event handlers call Global.ifm so that Global.CurrentDocument follows the
 * document the user is working in. When the last document closes, certain product forms are
 * closed. The static useCache flag and Global.LocalCache are shared with the cache loader, which
 * can run on a background task. OnShutdown reverses the event subscriptions and the updater
 * registration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using log4net;
using Microsoft.Win32;

namespace PelteDex
{
    /// <summary>
    /// Manual regeneration means Revit expects commands in this add-in to regenerate the model
    /// themselves after they change it.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    public class Ribbon : RevitToolkit.External.ExternalApplication
    {
        /// <summary>
        /// Assembly file path handed to the panel factories so their buttons can point back at this
        /// assembly. Each ribbon builder sets it before use.
        /// </summary>
        private string addinLocation;
        /// <summary>
        /// Thread culture captured when the application object is constructed. OnShutdown restores
        /// it to both the culture and the UI culture.
        /// </summary>
        private CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;

        public Ribbon()
        {
        }

        /// <summary>
        /// Read once from settings when the type is initialised. CheckRedisConnection may turn it
        /// off, and RefreshProductCacheAsync passes it on to the product fetch.
        /// </summary>
        public static bool useCache = PluginSettings.Settings.UseRedisCache;
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        /// <summary>
        /// Converts the assembly's CodeBase URI into a plain directory, with escapes such as %20
        /// turned back into characters. The logging config file and the font file are both resolved
        /// against this directory.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        /// <summary>
        /// The first four steps run outside any try block, so an exception there leaves OnStartup
        /// without a summary. CheckRedisConnection runs first so that useCache is settled before
        /// the cache is built or loaded. LogSummary runs on both the normal path and the failure
        /// path of the last block.
        /// </summary>
        public override void OnStartup()
        {
            PerformanceTracker tracker = new PerformanceTracker(StringTable.zs(-511095895));
            tracker.Measure(StringTable.zs(-511095920), CheckRedisConnection);
            tracker.Measure(StringTable.zs(-511095819), RegisterDocumentEvents);
            tracker.Measure(StringTable.zs(-511095845), InitializeCache);
            tracker.Measure(StringTable.zs(-511096770), LoadProductCacheOnStartup);

            // Despite its name, logFile is the file that LoadFonts registers as a font. The same
            // object is used in the error message below.
            FileInfo logFile = new FileInfo(Path.Combine(AssemblyDirectory, StringTable.zs(-511096805)));
            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            ILog log;
            try
            {
                // ConfigureLogging catches its own exceptions. The catch below therefore mainly
                // covers LoadFonts.
                tracker.Measure(StringTable.zs(-511096725), () => { ConfigureLogging(); });
                tracker.Measure(StringTable.zs(-511096746), () => LoadFonts(logFile, logger));
            }
            catch (Exception ex)
            {
                logger.Error(StringTable.zs(-511095720) + logFile.FullName + StringTable.zs(-510983959) + ex.Message);
            }

            // Fetched again after ConfigureLogging so that it uses the repository as configured.
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                tracker.Measure(StringTable.zs(-511096761), InitializeDiagnostics);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message ?? string.Empty);
            }

            // If ribbon creation or any later step throws, the user sees a message box, the error
            // is logged and the remaining steps are skipped. For example, the release notes are
            // not shown.
            try
            {
                log.Info(StringTable.zs(-511096658));
                // The bool returned by CreateAxisRibbon is ignored. That method reports its own
                // failures.
                tracker.Measure<bool>(StringTable.zs(-511096658), () => CreateAxisRibbon(Application));
                tracker.Measure(StringTable.zs(-511096679), CheckSetupFlag);
                tracker.Measure(StringTable.zs(-511096591), () => { ApplySkins(); });
                tracker.Measure(StringTable.zs(-511096607), () => { RegisterUpdaters(Application); });
                // The release notes form is displayed only when its document is found.
                bool releaseNotesExist = tracker.Measure<bool>(StringTable.zs(-511096632), () => ReleseNotes.frmReleaseNotes.ReleaseNotesDocumentExists());
                if (releaseNotesExist)
                {
                    tracker.Measure(StringTable.zs(-511096535), () => { ReleseNotes.frmReleaseNotes.DisplayForm(); });
                }
                tracker.Measure(StringTable.zs(-511096456), () => { SupportActions.akk(); });
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
                log.Error(ex.Message ?? string.Empty);
                tracker.LogSummary();
                return;
            }
            tracker.LogSummary();
        }

        /// <summary>
        /// If the setting is off, useCache stays false. If it is on, useCache becomes the result of
        /// the connection test, so the flag can only be switched off here.
        /// </summary>
        private static void CheckRedisConnection()
        {
            if (useCache)
            {
                useCache = TelnoBex.API.IsRedisConnected();
            }
        }

        private static void InitializeCache()
        {
            CreateLocalCache();
        }

        /// <summary>
        /// Fire-and-forget: startup does not wait for the product cache. The returned task is not
        /// observed.
        /// </summary>
        private static void LoadProductCacheOnStartup()
        {
            if (PluginSettings.Settings.LoadProductCacheOnStartup)
            {
                Task.Run(async () => await EnsureProductCacheLoadedAsync());
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in OnShutdown.
        /// </summary>
        private void RegisterDocumentEvents()
        {
            Application.ViewActivated += OnViewActivated;
            Application.ControlledApplication.DocumentClosed += OnDocumentClosed;
            Application.ControlledApplication.DocumentCreated += OnDocumentCreated;
            Application.ControlledApplication.DocumentOpened += OnDocumentOpened;
        }

        /// <summary>
        /// The repository is cleared first so that only this one file is registered. A missing file
        /// is reported twice: through LogHelper.cmo, with the path as a property, and through
        /// logger.Error. In that case no font is added.
        /// </summary>
        private void LoadFonts(FileInfo logFile, ILog logger)
        {
            DevExpress.Drawing.DXFontRepository.Instance.Clear();
            if (logFile.Exists)
            {
                DevExpress.Drawing.DXFontRepository.Instance.AddFont(logFile.FullName);
            }
            else
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add(StringTable.zs(-510981527), logFile.FullName);
                LogHelper.cmo(StringTable.zs(-511095693) + logFile.FullName, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.zs(-510977749) + MethodBase.GetCurrentMethod()?.Name, properties, null);
                logger.Error(StringTable.zs(-511095720) + logFile.FullName);
            }
            DevExpress.Drawing.DXFontRepository.Instance.GetFonts();
        }

        /// <summary>
        /// The static LogHelper fields are set before the first cmo call so that entry carries the
        /// Revit version and the assembly version. Both global exception hooks route to
        /// LogHelper.cmq.
        /// </summary>
        private void InitializeDiagnostics()
        {
            LogHelper.clw = StringTable.zs(-511095624);
            LogHelper.clx = Application.ControlledApplication.VersionNumber;
            LogHelper.cly = Application.ControlledApplication.VersionName;
            LogHelper.clz = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            LogHelper.cmo(StringTable.zs(-511095641), string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, StringTable.zs(-510977749), MethodBase.GetCurrentMethod()?.Name), null, null);
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
        }

        /// <summary>
        /// Opens the per-user key read-only. The internal ribbon is built only when the value is
        /// stored as a DWORD equal to 1. A string "1" is not an int, so it does not qualify. A
        /// missing key or value does nothing.
        /// </summary>
        private void CheckSetupFlag()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(Global.registryPath ?? string.Empty, false);
            if (key != null)
            {
                object value = key.GetValue(StringTable.zs(-511095659));
                if (value != null)
                {
                    if (value is int flag && flag == 1)
                    {
                        CreateInternalRibbon(Application);
                    }
                }
            }
        }

        private void OnDocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
            HandleDocumentActivated(e.Document);
        }

        private void OnDocumentOpened(object sender, DocumentOpenedEventArgs e)
        {
            HandleDocumentActivated(e.Document);
        }

        /// <summary>
        /// Shared by the create and open events. A null document is ignored. Exceptions are logged
        /// rather than rethrown, so the Revit event is not disrupted.
        /// </summary>
        private void HandleDocumentActivated(Document document)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                if (document == null)
                {
                    return;
                }
                log.Info(StringTable.zs(-511096487) + document.Title + StringTable.zs(-511096403));
                Global.ifm(document);
            }
            catch (Exception ex)
            {
                ILog errorLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                errorLog.Error(StringTable.zs(-511097332) + ex.Message, ex);
            }
        }

        /// <summary>
        /// Does nothing while any document is still open. After the last one closes, it closes any
        /// open product selector or site designer settings forms. The forms list is copied with
        /// ToList because closing a form removes it from OpenForms during the loop.
        /// </summary>
        private void OnDocumentClosed(object sender, DocumentClosedEventArgs e)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                UIApplication uiApplication = UiApplication;
                if (uiApplication == null)
                {
                    return;
                }
                if (uiApplication.Application.Documents.Cast<Document>().Any())
                {
                    return;
                }
                log.Info(StringTable.zs(-511097241));
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                {
                    if (form is frmProductSelector || form is SiteDesignerSettingsForm)
                    {
                        log.Info(StringTable.zs(-511097186) + form.GetType().Name);
                        form.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ILog errorLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                errorLog.Error(StringTable.zs(-511097105) + ex.Message, ex);
            }
        }

        /// <summary>
        /// Keeps Global.CurrentDocument in step with the active view. When the view's document is
        /// null, the current document is cleared. Otherwise both documents get display names: the
        /// path, else a prefix plus the title, else a fixed fallback.
        /// </summary>
        private void OnViewActivated(object sender, ViewActivatedEventArgs e)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            Document document = e.Document;
            // A fixed placeholder is used when there is no active view.
            string viewName = e.CurrentActiveView?.Name ?? StringTable.zs(-510959716);
            string viewType = e.CurrentActiveView?.ViewType.ToString() ?? StringTable.zs(-510959716);

            if (document == null)
            {
                log.Info(StringTable.zs(-511097149));
                Global.ifm(null);
            }
            else
            {
                string newDocumentName = !string.IsNullOrEmpty(document.PathName) ? document.PathName
                    : !string.IsNullOrEmpty(document.Title) ? string.Concat(StringTable.zs(-511111765), document.Title)
                    : StringTable.zs(-511111869);

                // A stale current document is cleared first, so the next expression takes its
                // first branch.
                if (Global.CurrentDocument != null && !Global.CurrentDocument.IsValidObject)
                {
                    Global.ifm(null);
                }

                string currentDocumentName = Global.CurrentDocument == null || !Global.CurrentDocument.IsValidObject ? StringTable.zs(-511111788)
                    : !string.IsNullOrEmpty(Global.CurrentDocument.PathName) ? Global.CurrentDocument.PathName
                    : !string.IsNullOrEmpty(Global.CurrentDocument.Title) ? string.Concat(StringTable.zs(-511111765), Global.CurrentDocument.Title)
                    : StringTable.zs(-511111869);

                // Documents are compared by GetHashCode. Switching views inside the same document
                // only writes a Debug entry. Activating a view in another document logs the change
                // at Info level and calls Global.ifm with it.
                bool isSameDocument = Global.CurrentDocument != null && Global.CurrentDocument.IsValidObject && document.GetHashCode() == Global.CurrentDocument.GetHashCode();
                if (!isSameDocument)
                {
                    log.Info(string.Concat(new string[] { StringTable.zs(-511096963), currentDocumentName, StringTable.zs(-511097001), newDocumentName, StringTable.zs(-511097020), viewName, StringTable.zs(-510963211), viewType, StringTable.zs(-510975201) }));
                    Global.ifm(document);
                }
                else
                {
                    log.Debug(string.Concat(new string[] { StringTable.zs(-511096906), viewName, StringTable.zs(-510963211), viewType, StringTable.zs(-511096941), newDocumentName, StringTable.zs(-510974373) }));
                }
            }
        }

        /// <summary>
        /// Bonus skins are registered and form skinning is enabled before SetDefaultAxisSkin picks
        /// the default skin.
        /// </summary>
        private static void ApplySkins()
        {
            DevExpress.UserSkins.BonusSkins.Register();
            DevExpress.Skins.SkinManager.EnableFormSkins();
            System.Windows.Forms.Application.EnableVisualStyles();
            DevExpress.XtraEditors.WindowsFormsSettings.SetDPIAware();
            DevExpress.XtraEditors.WindowsFormsSettings.AllowRoundedWindowCorners = DevExpress.Utils.DefaultBoolean.True;
            PelteDex.PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin(true, null);
        }

        /// <summary>
        /// Replaces any existing cache instance along with its products. It is called by
        /// InitializeCache and, when the cache is missing, by EnsureProductCacheLoadedAsync.
        /// </summary>
        private static void CreateLocalCache()
        {
            Global.LocalCache = new LocalCache();
        }

        /// <summary>
        /// Returns early if a refresh is already marked as running. A negative age means no cache
        /// exists. The lifetime is the setting when it is positive, otherwise 168 hours. Example:
        /// age 200 with setting 0 gives a limit of 168, so the cache counts as expired and is
        /// refreshed. Age 10 with setting 24 is kept, and the log shows 14 hours remaining. Age -1
        /// counts as expired.
        /// </summary>
        public static async Task EnsureProductCacheLoadedAsync()
        {
            if (Global.LocalCache == null)
            {
                CreateLocalCache();
            }

            if (Global.LocalCache.IsUpdating)
            {
                DiagnosticLog.LogInfo(StringTable.zs(-511095559));
                return;
            }

            double cacheAgeHours = CommonFunctions.ProductCacheService.GetCacheAgeHours();
            bool hasCache = cacheAgeHours >= 0d;
            int expirationHours = PluginSettings.Settings.CacheExpirationHours > 0 ? PluginSettings.Settings.CacheExpirationHours : 168;
            bool isExpired = !hasCache || cacheAgeHours >= expirationHours;

            if (isExpired)
            {
                DiagnosticLog.LogInfo(string.Format(StringTable.zs(-511095428), hasCache ? string.Format(StringTable.zs(-511095353), cacheAgeHours) : StringTable.zs(-511040671), expirationHours));
                await RefreshProductCacheAsync();
            }
            else
            {
                DiagnosticLog.LogInfo(string.Format(StringTable.zs(-511096267), cacheAgeHours, expirationHours - cacheAgeHours));
            }
        }

        /// <summary>
        /// The body contains no await, so the fetch runs to completion on the calling thread before
        /// the task finishes. From LoadProductCacheOnStartup that is a thread-pool thread. On
        /// failure the error is logged, false is returned and the previous Products stay in place.
        /// The finally block clears IsUpdating whatever the outcome.
        /// </summary>
        private static async Task<bool> RefreshProductCacheAsync()
        {
            try
            {
                Global.LocalCache.IsUpdating = true;
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                DiagnosticLog.LogInfo(StringTable.zs(-511096176));
                Stopwatch stopwatch = Stopwatch.StartNew();
                // If this returns null, products.Count throws. That is caught below and reported
                // as a failed refresh.
                BindingList<TelnoBex.Classes.ProductNew> products = FamilyExistenceChecker.cks(useCache, true, ref parameters, false);
                stopwatch.Stop();
                DiagnosticLog.LogInfo(string.Format(StringTable.zs(-511096089), stopwatch.ElapsedMilliseconds, products.Count));
                Global.LocalCache.Products = products;
                // LastUpdate is stored in local time.
                Global.LocalCache.LastUpdate = DateTime.Now;
                Global.LocalCache.IsUpdating = false;
                return true;
            }
            catch (Exception ex)
            {
                DiagnosticLog.LogError(StringTable.zs(-511095994), ex);
                Global.LocalCache.IsUpdating = false;
                return false;
            }
            finally
            {
                Global.LocalCache.IsUpdating = false;
            }
        }

        /// <summary>
        /// Logs the aggregated task exception, tagged with this handler's type and method name.
        /// </summary>
        private void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            LogHelper.cmq(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.zs(-510977749) + MethodBase.GetCurrentMethod()?.Name, e.Exception);
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception. In that case null is passed to cmq.
            Exception exception = e.ExceptionObject as Exception;
            LogHelper.cmq(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.zs(-510977749) + MethodBase.GetCurrentMethod()?.Name, exception);
        }

        /// <summary>
        /// Restores the culture captured at construction, removes the camera updater and detaches
        /// the handlers added by RegisterDocumentEvents.
        /// </summary>
        public override void OnShutdown()
        {
            Thread.CurrentThread.CurrentCulture = originalCulture;
            Thread.CurrentThread.CurrentUICulture = originalCulture;
            UnregisterUpdaters(Application);
            Application.ViewActivated -= OnViewActivated;
            Application.ControlledApplication.DocumentClosed -= OnDocumentClosed;
            Application.ControlledApplication.DocumentCreated -= OnDocumentCreated;
            Application.ControlledApplication.DocumentOpened -= OnDocumentOpened;
        }

        /// <summary>
        /// Registers the camera updater as optional. The trigger filter requires both conditions: a
        /// FamilyInstance that is also in the security devices category. The updater fires when
        /// such an element's geometry changes, or when one is added or deleted.
        /// </summary>
        private void RegisterUpdaters(UIControlledApplication application)
        {
            PelteDex.PridaDor.Functions.AxisCameraUpdater updater = new PelteDex.PridaDor.Functions.AxisCameraUpdater(application.ActiveAddInId);
            UpdaterRegistry.RegisterUpdater(updater, true);
            ElementClassFilter classFilter = new ElementClassFilter(typeof(FamilyInstance));
            ElementCategoryFilter categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_SecurityDevices);
            LogicalAndFilter filter = new LogicalAndFilter(classFilter, categoryFilter);
            UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), filter, Element.GetChangeTypeGeometry());
            UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), filter, Element.GetChangeTypeElementAddition());
            UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), filter, Element.GetChangeTypeElementDeletion());
        }

        /// <summary>
        /// Loads log4net settings from an XML file in the assembly directory and watches that file
        /// for later edits. It then reports the first rolling file appender's file at Debug level,
        /// or an error if there is none, and writes a banner. It returns false only when an
        /// exception is caught, and its caller ignores the result.
        /// </summary>
        private bool ConfigureLogging()
        {
            try
            {
                FileInfo configFile = new FileInfo(Path.Combine(AssemblyDirectory, StringTable.zs(-511096839)));
                log4net.Config.XmlConfigurator.ConfigureAndWatch(configFile);
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log4net.Appender.FileAppender appender = log.Logger.Repository.GetAppenders().OfType<log4net.Appender.RollingFileAppender>().FirstOrDefault();
                if (appender != null)
                {
                    log.DebugFormat(StringTable.zs(-510996428), appender.File);
                }
                else
                {
                    log.Error(StringTable.zs(-511096858));
                }
                log.Info(StringTable.zs(-511097799));
                log.Info(StringTable.zs(-511097849));
                log.Info(StringTable.zs(-511097799));
                return true;
            }
            catch (Exception ex)
            {
                ILog errorLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                errorLog.Error(ex.Message ?? string.Empty);
                return false;
            }
        }

        /// <summary>
        /// A fresh updater is built only to get its id. Unregistering relies on that id matching
        /// the one registered at startup for the same add-in id.
        /// </summary>
        private void UnregisterUpdaters(UIControlledApplication application)
        {
            PelteDex.PridaDor.Functions.AxisCameraUpdater updater = new PelteDex.PridaDor.Functions.AxisCameraUpdater(application.ActiveAddInId);
            UpdaterRegistry.UnregisterUpdater(updater.GetUpdaterId());
        }

        /// <summary>
        /// Matches on the same fixed tab id that both ribbon builders pass to CreateRibbonTab.
        /// </summary>
        private static bool IsAxisTab(Autodesk.Windows.RibbonTab tab)
        {
            return tab.Id == StringTable.zs(-510938742);
        }

        /// <summary>
        /// Adds the internal functions panel to the shared tab. The tab is created first if it does
        /// not exist yet. On error it shows the stack trace and returns false, which CheckSetupFlag
        /// ignores.
        /// </summary>
        private bool CreateInternalRibbon(UIControlledApplication application)
        {
            try
            {
                addinLocation = GetType().Assembly.Location;
                Autodesk.Windows.RibbonControl ribbon = Autodesk.Windows.ComponentManager.Ribbon;
                Autodesk.Windows.RibbonTab tab = ribbon.Tabs.Where(IsAxisTab).FirstOrDefault();
                // Revit's CreateRibbonTab throws if a tab with that name already exists, so the
                // existing ribbon tabs are checked first.
                if (tab == null)
                {
                    application.CreateRibbonTab(StringTable.zs(-510938742));
                }
                addinLocation = GetType().Assembly.Location;
                ALVOTIX.SyviBex.Ribbon.Panels.InternalFunctionsPanel.CreatePanel(application, StringTable.zs(-510938742), StringTable.zs(-511097779), addinLocation);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the main tab's panels in this order, which is the order they appear on the tab.
        /// Any failure stops the remaining panels, logs the message and shows the stack trace.
        /// Backup is the only panel factory that is not given the assembly path.
        /// </summary>
        private bool CreateAxisRibbon(UIControlledApplication application)
        {
            try
            {
                addinLocation = GetType().Assembly.Location;
                Autodesk.Windows.RibbonControl ribbon = Autodesk.Windows.ComponentManager.Ribbon;
                Autodesk.Windows.RibbonTab tab = ribbon.Tabs.Where(IsAxisTab).FirstOrDefault();
                if (tab == null)
                {
                    application.CreateRibbonTab(StringTable.zs(-510938742));
                }
                PelteDex.Ribbons.Tabs.Axis.Panels.HelpPanel.CreatePanel(addinLocation, application);
                PelteDex.Ribbons.Tabs.Axis.Panels.General.CreatePanel(addinLocation, application);
                PelteDex.Ribbons.Tabs.Axis.Panels.CollisionDetectionPanel.CreatePanel(addinLocation, application);
                PelteDex.Ribbons.Tabs.Axis.Panels.CameraViews3DPanel.CreatePanel(addinLocation, application);
                PelteDex.Ribbons.Tabs.Axis.Panels.FieldofViewPanel.CreatePanel(addinLocation, application);
                PelteDex.Ribbons.Tabs.Axis.Panels.Backup.CreatePanel(application);
                PelteDex.Ribbons.Tabs.Axis.Panels.ReportsPanel.CreatePanel(addinLocation, application);
                PelteDex.Ribbons.Tabs.Axis.Panels.AllaZa.CreatePanel(addinLocation, application);
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
                System.Windows.Forms.MessageBox.Show(ex.StackTrace);
                return false;
            }
            return true;
        }
    }
}

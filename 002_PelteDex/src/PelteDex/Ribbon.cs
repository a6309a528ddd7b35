/*
 * Revit external application that prepares the add-in at startup and tears it down at shutdown.
 * OnStartup runs its steps in order, each timed by a PerformanceTracker: it checks Redis,
 * subscribes to document and view events, creates the local product cache and may refresh it in
 * the background, then sets up log4net, the font, telemetry, ribbon panels, skins, the geometry
 * updater, release notes and the update check. The document and view handlers keep
 * Global.CurrentDocument pointing at the document the user is working in. The static useCache flag
 * and Global.LocalCache, whose IsUpdating flag guards refreshes, are shared by the startup code
 * and the cache methods. OnShutdown undoes the event subscriptions and the updater registration
 * made at startup.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Windows;
using PelteDex.PridaDor.Functions;
using TelnoBex.Classes;
using DevExpress.Drawing;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using log4net.Appender;
using log4net.Config;
using Microsoft.Win32;
using RevitToolkit.External;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Forms;


namespace PelteDex
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
  public class Ribbon : ExternalApplication
    {


        /// <summary>
        /// Set by LoadRibbon and LoadInternalRibbon to the location of the assembly declaring this
        /// type, and handed to the panel builders.
        /// </summary>
        private string assemblyPath;


        /// <summary>
        /// Captures the culture of the thread that constructs the instance; OnShutdown writes it
        /// back to both CurrentCulture and CurrentUICulture, so culture changes made while the
        /// add-in runs are undone.
        /// </summary>
        private System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;


        public Ribbon()
        {
        }

    /// <summary>
    /// Starts from the plugin setting; OnStartup turns it off for the session when the Redis
    /// connection test fails, and RefreshProductCacheAsync passes the resulting value to
    /// ProductDownloader.LoadProducts.
    /// </summary>
    public static bool useCache = PelteDex.PluginSettings.Settings.UseRedisCache;

    public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

    /// <summary>
    /// CodeBase is a file URI, so UriBuilder.Path gives an escaped path; unescaping turns sequences
    /// such as %20 back into spaces, and GetDirectoryName drops the file name. The font and the
    /// log4net config are looked up in this folder.
    /// </summary>
    public static string AssemblyDirectory => Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path));

    public override void OnStartup()
    {PerformanceTracker performanceTracker = new PerformanceTracker("OnStartup");

      // The connection is tested only when the setting enables Redis, and a false result can only
      // switch Redis use off, never on.
      performanceTracker.Measure("Redis check", delegate
      {
        if (useCache)
        {
          useCache = TelnoBex.API.IsRedisConnected();
        }
      });
      performanceTracker.Measure("Attach Event Listeners", delegate
      {
        this.Application.ViewActivated += this.OnViewActivated;
        this.Application.ControlledApplication.DocumentClosed += this.OnDocumentClosed;
        this.Application.ControlledApplication.DocumentCreated += this.OnDocumentCreated;
        this.Application.ControlledApplication.DocumentOpened += this.OnDocumentOpened;
      });
      // Puts an empty LocalCache in Global before any background load can read it.
      performanceTracker.Measure("Create local cache", delegate
      {
        CreateLocalCache();
      });
      performanceTracker.Measure("Load Cache Startup", delegate
      {
        if (PluginSettings.Settings.LoadProductCacheOnStartup)
        {
          // The load runs on a thread-pool thread and is not awaited, so startup carries on while
          // products download.
          Task.Run((Func<Task>) (async () =>
          {
            await Ribbon.EnsureProductCacheLoadedAsync();
          }));
        }
      });
      // Built outside the try below so the catch can still report the expected font path.
      FileInfo fileInfo = new FileInfo(Path.Combine(AssemblyDirectory, "PrimaryFont.ttf"));
      ILog myLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      // One try covers both log4net setup and font loading, so a failure in either is logged with
      // the font message and startup still continues.
      try
      {
        performanceTracker.Measure("Setting up log4net", delegate
        {
          LoadLog4Net();
        });
        performanceTracker.Measure("Load fonts", delegate
        {
          // The repository is emptied first, so after this step it holds at most the one font file
          // found beside the assembly.
          DXFontRepository.Instance.Clear();
          if (fileInfo.Exists)
          {
            DXFontRepository.Instance.AddFont(fileInfo.FullName);
          }
          else
          {
            // When the font is missing, its expected path goes to telemetry as a property and to
            // the log; startup does not stop.
            Dictionary<string, string> additionalData = new Dictionary<string, string>()
            {
              {
                "sourceFont",
                fileInfo.FullName
              }
            };
            MethodBase? currentMethod = MethodBase.GetCurrentMethod();
            Telemetry.TrackEvent("Could not locate PrimaryFont.ttf at " + fileInfo.FullName, (currentMethod != null ? currentMethod.DeclaringType?.FullName : null) + "::" + (System.Reflection.MethodBase.GetCurrentMethod()?.Name), additionalData, null);
            myLogger.Error("Could not locate PrimaryFont.ttf at " + fileInfo.FullName);
          }
          DXFontRepository.Instance.GetFonts();
        });
      }
      catch (Exception e)
      {
        myLogger.Error("Could not locate PrimaryFont.ttf at " + fileInfo.FullName + "\r\n" + e.Message);
      }
      // A separate try keeps a telemetry failure from stopping the ribbon steps that follow.
      ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      try
      {
        performanceTracker.Measure("Setting up telemetry", delegate
        {
          // Tags telemetry with a fixed label, the Revit version number and name, and the add-in
          // assembly version.
          Telemetry.CustomPropertyOne = "login";
          Telemetry.CustomPropertyTwo = this.Application.ControlledApplication.VersionNumber;
          Telemetry.CustomPropertyThree = this.Application.ControlledApplication.VersionName;
          Telemetry.CustomPropertyFour = Assembly.GetExecutingAssembly().GetName().Version.ToString();
          MethodBase? currentMethod = MethodBase.GetCurrentMethod();
          Telemetry.TrackEvent("Revit document has been opened by selected user", (currentMethod != null ? currentMethod.DeclaringType?.FullName : null) + "::" + (System.Reflection.MethodBase.GetCurrentMethod()?.Name), null, null);
          // Routes process-wide unhandled exceptions and unobserved task exceptions to
          // Telemetry.TrackException, tagged with a "type::method" source string.
          AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.OnAppDomainUnhandledException);
          TaskScheduler.UnobservedTaskException += delegate(object a, UnobservedTaskExceptionEventArgs args)
          {
            MethodBase? handlerMethod = MethodBase.GetCurrentMethod();
            Telemetry.TrackException((handlerMethod != null ? handlerMethod.DeclaringType?.FullName : null) + "::" + (System.Reflection.MethodBase.GetCurrentMethod()?.Name), args.Exception);
          };
        });
      }
      catch (Exception ex)
      {
        log.Error(ex.Message ?? string.Empty);
      }
      // Any exception from here on is shown in a message box and logged, the timing summary is
      // still written, and the remaining steps are skipped.
      try
      {
        log.Info("Load Revit Ribbon");
        // LoadRibbon catches and reports its own exceptions, so a failed panel does not reach the
        // catch below.
        performanceTracker.Measure<bool>("Load Revit Ribbon", () => LoadRibbon(this.Application));
        performanceTracker.Measure("Load internal ribbon", delegate
        {
          // The internal panel is added only when the current-user key exists and ValueIsUnlimited
          // is stored as an integer equal to 1; a missing key, a missing value, a string "1" or
          // any other number skips it. The key is opened read-only.
          RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(Global.registryPath ?? string.Empty, false);
          if (registryKey != null)
          {
            object unlimitedValue = registryKey.GetValue("ValueIsUnlimited");
            if (unlimitedValue != null && unlimitedValue is int && (int) unlimitedValue == 1)
              this.LoadInternalRibbon(this.Application);
          }
        });
        performanceTracker.Measure("UI Startup and then the Rest", delegate
        {
          Ribbon.ConfigureSkins();
        });
        performanceTracker.Measure("Load Revit Panels", delegate
        {
          // Must stay paired with uninitiateDynamicViewportUpdater in OnShutdown, which removes
          // the same updater.
          this.initiateDynamicViewportUpdater(this.Application);
        });
        // The release notes form is displayed only when its document is found.
        bool hasReleaseNotes = performanceTracker.Measure<bool>("Release Notes Check", () => ReleseNotes.frmReleaseNotes.ReleaseNotesDocumentExists());
        if (hasReleaseNotes)
        {
          performanceTracker.Measure("Show release notes", delegate
          {
            ReleseNotes.frmReleaseNotes.DisplayForm();
          });
        }
        performanceTracker.Measure("Check for updates", delegate
        {
          UpdateChecker.CheckForUpdates();
        });
      }
      catch (Exception ex)
      {
        XtraMessageBox.Show(ex.Message);
        log.Error(ex.Message ?? string.Empty);
        performanceTracker.LogSummary();
        return;
      }
      performanceTracker.LogSummary();
    }

    /// <summary>
    /// Created and opened documents both go through _SetCurrentDocument, so Global tracks the most
    /// recent one.
    /// </summary>
    private void OnDocumentCreated(object sender, DocumentCreatedEventArgs e)
    {
      this._SetCurrentDocument(e.Document);
    }

    private void OnDocumentOpened(object sender, DocumentOpenedEventArgs e)
    {
      this._SetCurrentDocument(e.Document);
    }

    /// <summary>
    /// A null document leaves Global unchanged, and errors are logged rather than rethrown, so this
    /// event handler does not throw back into Revit.
    /// </summary>
    private void _SetCurrentDocument(Document newDocument)
    {
      ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      try
      {
        if (newDocument == null)
        {
          return;
        }
        log.Info("----> Setting current document to: " + newDocument.Title + "...");
        Global.SetCurrentDocument(newDocument);
      }
      catch (Exception ex)
      {
        ILog errorLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        errorLog.Error("Error setting current document: " + ex.Message, ex);
      }
    }

    /// <summary>
    /// Runs after every close but acts only once no document is left, closing any open product
    /// selector or site designer settings windows.
    /// </summary>
    private void OnDocumentClosed(object sender, DocumentClosedEventArgs e)
    {
      ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      try
      {
        UIApplication uiApplication = this.UiApplication;
        if (uiApplication == null)
        {
          return;
        }
        if (uiApplication.Application.Documents.Cast<Document>().Any<Document>())
        {
          return;
        }
        log.Info("WE CLOSED ALL DOCUMENTS");
        // OpenForms is copied with ToList first because closing a form removes it from that
        // collection, which would break a loop over it directly.
        foreach (Form openForm in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList<Form>())
        {
          if (openForm is frmProductSelector || openForm is SiteDesignerSettingsForm)
          {
            log.Info("CLOSED " + openForm.GetType().Name);
            openForm.Close();
          }
        }
      }
      catch (Exception ex)
      {
        ILog errorLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        errorLog.Error("Error closing open forms: " + ex.Message, ex);
      }
    }

    /// <summary>
    /// Keeps Global.CurrentDocument in step with the document that owns the view just activated; a
    /// view with no document clears it.
    /// </summary>
    private void OnViewActivated(object sender, ViewActivatedEventArgs e)
    {
      ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      Document document = e.Document;
      string currentViewName = e.CurrentActiveView?.Name ?? "null";
      string viewType = e.CurrentActiveView?.ViewType.ToString() ?? "null";
      if (document == null)
      {
        log.Info("View was activated in model, but model is undefined. Setting the current document to null");
        Global.SetCurrentDocument(null);
      }
      else
      {
        // Log label: the file path if saved, otherwise "title: " plus the title, otherwise
        // "Unsaved".
        string cleanName = !string.IsNullOrEmpty(document.PathName) ? document.PathName : (!string.IsNullOrEmpty(document.Title) ? "title: " + document.Title : "Unsaved");
        // A stored document that is no longer valid, for example after it was closed, is cleared
        // first so its properties are not read below.
        if (Global.CurrentDocument != null && !Global.CurrentDocument.IsValidObject)
        {
          Global.SetCurrentDocument(null);
        }
        string currentCleanName = Global.CurrentDocument == null || !Global.CurrentDocument.IsValidObject ? "None" : (!string.IsNullOrEmpty(Global.CurrentDocument.PathName) ? Global.CurrentDocument.PathName : (!string.IsNullOrEmpty(Global.CurrentDocument.Title) ? "title: " + Global.CurrentDocument.Title : "Unsaved"));
        // Switches when there is no valid current document or the hash codes differ; equal hash
        // codes count as the same document and are only logged at Debug level.
        if (Global.CurrentDocument == null || !Global.CurrentDocument.IsValidObject || document.GetHashCode() != Global.CurrentDocument.GetHashCode())
        {
          log.Info($"CurrentDocument is {currentCleanName}, but current document is {cleanName} viewName: {currentViewName} viewType: {viewType}");
          Global.SetCurrentDocument(document);
        }
        else
        {        
          log.Debug($"CurrentDocument and model are the same {currentViewName} viewType: {viewType}, and document {cleanName}");
        }
      }
    }

    /// <summary>
    /// Registers the DevExpress bonus skins, turns on skinned forms, visual styles, DPI awareness
    /// and rounded window corners, then applies the add-in's default skin.
    /// </summary>
    private static void ConfigureSkins()
    {
      BonusSkins.Register();
      SkinManager.EnableFormSkins();
      System.Windows.Forms.Application.EnableVisualStyles();
      WindowsFormsSettings.SetDPIAware();
      WindowsFormsSettings.AllowRoundedWindowCorners = DefaultBoolean.True;
      HelperFunctions.SetDefaultAxisSkin();
    }

    private static void CreateLocalCache()
    {
      Global.LocalCache = new LocalCache();
    }

    /// <summary>
    /// Refreshes only when no refresh is running and the cache is missing or too old. A negative
    /// age means no cache, and a setting of 0 or less falls back to 168 hours. Example: age 200
    /// with setting 0 gives a limit of 168, and 200 &gt;= 168 triggers a refresh; age 10.5 with
    /// setting 24 is fresh and logs 13.50 hours left.
    /// </summary>
    public static async Task EnsureProductCacheLoadedAsync()
    {
      // Covers callers that reach this before OnStartup has created the cache.
      if (Global.LocalCache == null)
        {
          CreateLocalCache();
        }
      if (Global.LocalCache.IsUpdating)
      {
        DiagnosticLog.LogInfo("Cache is already updating from another process, skipping...");
        return;
      }
      double cacheAgeHours = PelteDex.CommonFunctions.ProductCacheService.GetCacheAgeHours();
      bool cacheExists = cacheAgeHours >= 0.0;
      int maxAgeHours = PelteDex.PluginSettings.Settings.CacheExpirationHours <= 0
                  ? 168
                  : PelteDex.PluginSettings.Settings.CacheExpirationHours;
      if (!cacheExists || cacheAgeHours >= (double) maxAgeHours)
      {
        DiagnosticLog.LogInfo($"Product cache {(!cacheExists ? "is missing" : $"is {cacheAgeHours:F2} hours old")}, max age is {maxAgeHours} hours, refreshing now...");
        await RefreshProductCacheAsync();
      }
      else
      {
        DiagnosticLog.LogInfo($"Product cache is fresh ({cacheAgeHours:F2} hours old), skipping refresh for {(double) maxAgeHours - cacheAgeHours:F2} more hours");
      }
    }

    /// <summary>
    /// IsUpdating stays true while products download, so a concurrent EnsureProductCacheLoadedAsync
    /// call skips its refresh; the finally block clears it on every path. The method has no await,
    /// so it runs synchronously on the calling thread and returns true on success or false after
    /// logging a failure.
    /// </summary>
    private static async Task<bool> RefreshProductCacheAsync()
    {
      try
      {
        Global.LocalCache.IsUpdating = true;
        Dictionary<string, string> errors = new Dictionary<string, string>();
        DiagnosticLog.LogInfo("Refreshing product cache...");
        Stopwatch sw = Stopwatch.StartNew();
        // Download errors are gathered into the errors dictionary by reference; this method does
        // not read them.
        BindingList<ProductNew> result =
            ProductDownloader.LoadProducts(useCache, true, ref errors, false);
        sw.Stop();
        DiagnosticLog.LogInfo($"PERF apache cache [GetAllProducts] Total ({sw.ElapsedMilliseconds}ms, result count: {result.Count}");
        // The whole product list is replaced, and LastUpdate is stamped with local time.
        Global.LocalCache.Products = result;
        Global.LocalCache.LastUpdate = DateTime.Now;
        Global.LocalCache.IsUpdating = false;
        return true;
      }
      catch (Exception ex)
      {
        DiagnosticLog.LogError("Failed to update cache", ex);
        Global.LocalCache.IsUpdating = false;
        return false;
      }
      finally
      {
        Global.LocalCache.IsUpdating = false;
      }
    }

    /// <summary>
    /// Reports a faulted task's exception to telemetry with a "type::method" source string.
    /// </summary>
    private void OnUnobservedTaskException(object? sender, UnobservedTaskExceptionEventArgs e)
    {
      MethodBase? currentMethod = MethodBase.GetCurrentMethod();
      Telemetry.TrackException((currentMethod?.DeclaringType?.FullName) + "::" + (System.Reflection.MethodBase.GetCurrentMethod()?.Name), e.Exception);
    }

    private void OnAppDomainUnhandledException(object? sender, UnhandledExceptionEventArgs e)
    {
      // ExceptionObject need not be an Exception. In that case a null is passed to TrackException.
      Exception exception = e.ExceptionObject as Exception;
      MethodBase? currentMethod = MethodBase.GetCurrentMethod();
      Telemetry.TrackException((currentMethod?.DeclaringType?.FullName) + "::" + (System.Reflection.MethodBase.GetCurrentMethod()?.Name), exception);
    }

    /// <summary>
    /// Restores the culture captured at construction, removes the updater, and detaches the four
    /// handlers attached in OnStartup. Each new delegate has the same target and method as the one
    /// added, so it matches it and removal works.
    /// </summary>
    public override void OnShutdown()
    {
      Thread.CurrentThread.CurrentCulture = this.culture;
      Thread.CurrentThread.CurrentUICulture = this.culture;
      uninitiateDynamicViewportUpdater(this.Application);
      this.Application.ViewActivated -= new EventHandler<ViewActivatedEventArgs>(this.OnViewActivated);
      this.Application.ControlledApplication.DocumentClosed -= new EventHandler<DocumentClosedEventArgs>(this.OnDocumentClosed);
      this.Application.ControlledApplication.DocumentCreated -= new EventHandler<DocumentCreatedEventArgs>(this.OnDocumentCreated);
      this.Application.ControlledApplication.DocumentOpened -= new EventHandler<DocumentOpenedEventArgs>(this.OnDocumentOpened);
    }

    /// <summary>
    /// Registers the camera updater as optional and fires it for FamilyInstance elements in the
    /// security devices category whenever such an element's geometry changes or one is added or
    /// deleted.
    /// </summary>
    private void initiateDynamicViewportUpdater(UIControlledApplication application)
    {
      AxisCameraUpdater axisCameraUpdater = new AxisCameraUpdater(application.ActiveAddInId);
      UpdaterRegistry.RegisterUpdater(axisCameraUpdater, true);
      ElementClassFilter elementClassFilter = new ElementClassFilter(typeof (FamilyInstance));
      ElementCategoryFilter elementCategoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_SecurityDevices);
      LogicalAndFilter filter = new LogicalAndFilter(elementClassFilter, elementCategoryFilter);
      UpdaterRegistry.AddTrigger(axisCameraUpdater.GetUpdaterId(), filter, Element.GetChangeTypeGeometry());
      UpdaterRegistry.AddTrigger(axisCameraUpdater.GetUpdaterId(), filter, Element.GetChangeTypeElementAddition());
      UpdaterRegistry.AddTrigger(axisCameraUpdater.GetUpdaterId(), filter, Element.GetChangeTypeElementDeletion());
    }

    /// <summary>
    /// Builds a fresh updater from the same add-in id only to obtain the id passed to
    /// UnregisterUpdater.
    /// </summary>
    private void uninitiateDynamicViewportUpdater(UIControlledApplication application)
    {
      AxisCameraUpdater axisCameraUpdater = new AxisCameraUpdater(application.ActiveAddInId);
      UpdaterRegistry.UnregisterUpdater(axisCameraUpdater.GetUpdaterId());
    }

    /// <summary>
    /// ConfigureAndWatch loads the config beside the assembly and reloads it when the file changes.
    /// Finding no RollingFileAppender is reported as a missing configuration file. Returns false
    /// only when an exception is thrown.
    /// </summary>
    private bool LoadLog4Net()
    {
      try
      {
        FileInfo fileInfo = new FileInfo(Path.Combine(AssemblyDirectory, "Log4Net.config.xml"));
        _ = fileInfo.Exists;
        // load log config file
        XmlConfigurator.ConfigureAndWatch(fileInfo);
        ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        RollingFileAppender rollingFileAppender = ((log.Logger.Repository.GetAppenders()).OfType<RollingFileAppender>().FirstOrDefault<RollingFileAppender>());
        if (rollingFileAppender != null)
        {
          log.DebugFormat("Logging to '{0}'", rollingFileAppender.File);
        }
        else
        {
          log.Error("UNABLE TO LOCATE CONFIGURATION FILE");
        }
        ILog startupLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        startupLog.Info("*****************");
        startupLog.Info("* Starting Axis Ribbon... *");
        startupLog.Info("*****************");
        return true;
      }
      catch (Exception ex)
      {
        ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log.Error(ex.Message ?? string.Empty);
        return false;
      }
    }

    /// <summary>
    /// Ensures the ribbon tab exists, then adds the internal functions panel; any failure shows the
    /// stack trace and returns false.
    /// </summary>
    private bool LoadInternalRibbon(UIControlledApplication application)
    {
      try
      {
        this.assemblyPath = this.GetType().Assembly.Location;
        RibbonControl ribbon = ComponentManager.Ribbon;
        // The tab is created only when no tab with this Id exists, because the Revit API throws
        // when asked to create a tab name that is already in use.
        RibbonTab ribbonTab = ribbon.Tabs.Where<RibbonTab>(t => t.Id == "Axis").FirstOrDefault<RibbonTab>();
        if (ribbonTab == null)
        {
          application.CreateRibbonTab("Axis");
          ribbonTab = ComponentManager.Ribbon.Tabs.Where<RibbonTab>(t => t.Id == "Axis").FirstOrDefault<RibbonTab>();
        }
        ALVOTIX.SyviBex.Ribbon.Panels.InternalFunctionsPanel.CreatePanel(application, "Axis", "Release Notes", this.assemblyPath);
      }
      catch (Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(ex.StackTrace);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Ensures the tab exists, then builds the panels in the order listed; an exception in one
    /// panel skips the rest, shows the stack trace, logs the message and returns false.
    /// </summary>
    private bool LoadRibbon(UIControlledApplication application)
    {
      try
      {
        this.assemblyPath = this.GetType().Assembly.Location;
        RibbonControl ribbon = ComponentManager.Ribbon;
        RibbonTab ribbonTab = ribbon.Tabs.Where<RibbonTab>(t => t.Id == "Axis").FirstOrDefault<RibbonTab>();
        if (ribbonTab == null)
        {
          application.CreateRibbonTab("Axis");
          ribbonTab = ComponentManager.Ribbon.Tabs.Where<RibbonTab>(t => t.Id == "Axis").FirstOrDefault<RibbonTab>();
        }
        Ribbons.Tabs.Axis.Panels.HelpPanel.CreatePanel(this.assemblyPath, application);
        Ribbons.Tabs.Axis.Panels.General.CreatePanel(this.assemblyPath, application);
        Ribbons.Tabs.Axis.Panels.CollisionDetectionPanel.CreatePanel(this.assemblyPath, application);
        Ribbons.Tabs.Axis.Panels.CameraViews3DPanel.CreatePanel(this.assemblyPath, application);
        Ribbons.Tabs.Axis.Panels.FieldofViewPanel.CreatePanel(this.assemblyPath, application);
        Ribbons.Tabs.Axis.Panels.Backup.CreatePanel(application);
        Ribbons.Tabs.Axis.Panels.ReportsPanel.CreatePanel(this.assemblyPath, application);
        Ribbons.Tabs.Axis.Panels.AllaZa.CreatePanel(this.assemblyPath, application);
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

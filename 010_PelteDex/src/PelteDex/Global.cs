using log4net;
using Microsoft.ApplicationInsights.Extensibility;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using TelnoBex.Classes;

namespace PelteDex
{
   /// <summary>
   /// Add-in wide constants and shared state: version strings, registry and folder names, product
   /// API addresses, and the product cache with its refresh timer.
   /// </summary>
   public static class Global
    {
        public const string STR_VERSION = "6.21";
        public const string STR_MAJOR_RELEASE = "3";
        public const string STR_FONT = "Open Sans";
        /// <summary>
        /// Two-digit Revit release. GetReleaseYear adds 2000 to it, so "21" gives "2021". int.Parse
        /// throws if this is not numeric.
        /// </summary>
        public const string STR_REVIT_VERSION = "21";
        public static string registryPath = "SOFTWARE\\NorroVo\\AxisAddon";
        public static string localFolder = "axis.v21.addin";
        /// <summary>
        /// Name of the DWORD under registryPath that, when 1, shows the product list button.
        /// </summary>
        public static string registryAccess = "PluginAccess";

        // Ribbon: the tab (Ribbon looks it up by Id "Axis") and its panels and help buttons.
        public const string TAB_NAME = "Axis";
        public const string TAB_AXIS_GENERAL_NAME = "General";
        public const string TAB_BELVONIA_NAME = "Help";
        public const string TAB_AXIS_REPORT_A_PROBLEM_NAME = "Report An Issue";
        public const string TAB_AXIS_SHOW_HELP_NAME = "Instructions";
        public const string TAB_AXIS_SHOW_WORKFLOW_HELP_NAME = "Website";
        public const string TAB_AXIS_COLLISION_DETECTION_NAME = "Collision Detection";
        public const string TAB_AXIS_3D_COLLISION_DETECTION_NAME = "3D Collision Detection";
        public const string TAB_AXIS_CAMERAVIEWS3D_NAME = "Create 3D Camera Views";
        public const string TAB_AXIS_FIELD_OF_VIEW_NAME = "Field of View";
        public const string TAB_AXIS_BACKUP_NAME = "Backup Data";
        public const string TAB_AXIS_SQL_REPORT_NAME = "Export Data";
        public const string TAB_ALLAZA_NAME = "Site Designer";

        // Site designer settings export (SettingsBuilder): file header, project id prefix, and the
        // name and notes used when the document gives none.
        public const string FileVersion = "1";
        public const string FileType = "SiteDesignerSettings";
        public const string PROJECT_ID_PREFIX = "revit-";
        public const string XmlSettingName = "Site Designer Settings";
        public const string XMLSettingNotes = "";

        /// <summary>
        /// The document the add-in works on: set by Ribbon when a document is opened or activated,
        /// cleared when it closes.
        /// </summary>
        public static Autodesk.Revit.DB.Document CurrentDocument { get; private set; }

        internal static void SetCurrentDocument(Autodesk.Revit.DB.Document document)
        {
            CurrentDocument = document;
        }

        /// <summary>
        /// Whether the developer settings are shown in the settings form for the rest of this
        /// session.
        /// </summary>
        public static bool DeveloperSettingsVisibleThisRevitSession { get; set; }

        /// <summary>
        /// While true, the model updaters skip their work.
        /// </summary>
        public static bool TemporarilyDisableUpdaters { get; set; }
        
        /// <summary>
        /// Static initialisers run once, when Global is first used.
        /// </summary>
        public static string apiProductsURL = GetApiProductsUrl();
        public static string apiConfigURL = GetApiConfigUrl();

        public static LocalCache LocalCache { get; set; }
        /// <summary>
        /// Only SetLocalCacheTimer assigns this, so code outside the assembly can read the timer
        /// but not replace it.
        /// </summary>
        public static Timer LocalCacheTimer { get; private set; }

        internal static void SetLocalCacheTimer(Timer timer)
        {
            LocalCacheTimer = timer;
        }

        internal static string GetApiProductsUrl()
        {
            return PelteDex.Properties.Settings.Default.apiProductsURL;
        }

        internal static string GetApiConfigUrl()
        {
            return PelteDex.Properties.Settings.Default.apiConfigURL;
        }

        internal static string GetReleaseYear()
        {
            System.Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            int intRevitYr = int.Parse(STR_REVIT_VERSION) + 2000;
            return intRevitYr.ToString();
        }
        internal static string GetReleaseNumber()
        {
            System.Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // Returns the release without the century, so "21" stays "21".
            int intRevitYr = int.Parse(STR_REVIT_VERSION);
            return intRevitYr.ToString();
        }
        internal static string GetFullVersion()
        {
            // Returns the assembly version in major.minor.build.revision form.
            System.Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return version.ToString();
        }

        /// <summary>
        /// Raised when a site designer import has stored its settings (AllaZaImportCommand), so an open
        /// site designer form reloads them.
        /// </summary>
        public static event EventHandler SiteDesignerImportCompleted;
        public static void OnSiteDesignerImportCompleted() => SiteDesignerImportCompleted?.Invoke(null, EventArgs.Empty);
    }

    public class MaxVideoResolutionItem
    {
        string text = string.Empty;
        int value = 0;

        public string Text { get => text; set => text = value; }
        public int Value { get => value; set => this.value = value; }
    }

    public class Panoramics
    {
        public string value;
        public override string ToString()
        {
            return value;
        }
    }

    /// <summary>
    /// LastUpdate is DateTime.MinValue until a refresh sets it. Products starts empty, not null.
    /// UpdateTask is null until a refresh task is stored.
    /// </summary>
    public class LocalCache
    {
        private DateTime lastUpdate = DateTime.MinValue;
        private bool isUpdating = false;
        private BindingList<ProductNew> products = new BindingList<ProductNew>();
        private Task updateTask = null;

        public LocalCache()
        {
        }

        public DateTime LastUpdate { get => lastUpdate; set => lastUpdate = value; }
        public bool IsUpdating { get => isUpdating; set => isUpdating = value; }
        public BindingList<ProductNew> Products { get => products; set => products = value; }
        public Task UpdateTask { get => updateTask; set => updateTask = value; }
    }
}

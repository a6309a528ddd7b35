/*
 * Builds the product-catalog window. It loads an online configuration and product list through the
 * TelnoBex API and falls back to JSON files cached in the local folder when the API fails. The
 * loaded products are exposed through the static _Products list and bound to a WinExplorer-style
 * grid when the form loads. The constructor fetches the data and fills the unit, type, resolution
 * and environment pickers. The Load handler wires the grid columns and events, applies the
 * preselected-product mode, then starts UpdateControls on a background task. UpdateSizeRange takes
 * the size slider bounds from the loaded products.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Revit.UI;
using PelteDex.RenraBex;
using PelteDex.CommonFunctions;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.UnitConversion;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using log4net;

namespace PelteDex
{
    public partial class xtraExporerView : RibbonForm
    {
        private static CancellationTokenSource _cancelToken = new CancellationTokenSource();
        private static CancellationToken _token = default;
        /// <summary>
        /// Passed as the logging flag to both GetConfig and GetProducts.
        /// </summary>
        private static bool productLog = true;
        /// <summary>
        /// Sets the initial checked state of bnk when the form loads.
        /// </summary>
        private static bool eTLLog = false;
        /// <summary>
        /// These lists are static, so every instance of the form shares them and they keep their
        /// contents after a form closes.
        /// </summary>
        public static List<Types> typeList = new List<Types>();
        public static List<Types> officialTypeList = new List<Types>();
        public static List<Panoramics> panoramicsList = new List<Panoramics>();
        public static List<Series> seriesList = new List<Series>();
        public static List<Environments> environmentsList = new List<Environments>();
        public static List<GenericItem> analyticsComputeCapabilitiesList = new List<GenericItem>();
        public static List<GenericItem> resolutionsList = new List<GenericItem>();
        /// <summary>
        /// Locally held products. Their LocalFolderBase is set in the constructor, and their
        /// changes raise the same handler as _Products.
        /// </summary>
        public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
        private BindingList<ProductNew> products = new BindingList<ProductNew>();
        private Locker locker = new Locker();
        private BindingList<string> _types = new BindingList<string>();
        private BindingList<string> _panoramics = new BindingList<string>();
        private BindingList<string> _resolutions = new BindingList<string>();
        private BindingList<string> _environments = new BindingList<string>();
        private FilterSettings _myFilterSettings = new FilterSettings();
        /// <summary>
        /// Calls LoadIcon on each product it is invoked with.
        /// </summary>
        private static Action<ProductNew> _addIcon = p => p.LoadIcon();
        private List<string> allowedRoles = new List<string>();
        private string _storedText1 = string.Empty;
        private string _storedText2 = string.Empty;
        private string _storedText3 = string.Empty;
        /// <summary>
        /// When false, UpdateSizeRange converts millimetre sizes to whole inches before setting the
        /// slider bounds.
        /// </summary>
        public static bool metricDisplay = true;
        private static bool _testApi = false;
        private BindingList<ProductNew> AvailableProducts { get { return products; } set { products = value; } }

        /// <summary>
        /// Static, so the product list loaded by the constructor is shared by all instances and is
        /// replaced rather than mutated when LoadProducts runs again.
        /// </summary>
        public static BindingList<ProductNew> _Products { get => blf; set => blf = value; }

        /// <summary>
        /// Read-only here. It can only be changed through SetCommandData, which the constructor
        /// calls first.
        /// </summary>
        public ExternalCommandData CommandData { get => blg; }

        internal void SetCommandData(ExternalCommandData commandData)
        {
            blg = commandData;
        }

        /// <summary>
        /// When preSelectedProduct is given, the form runs in a single-selection mode: multi-select
        /// is turned off below and several ribbon items are hidden in the Load handler.
        /// </summary>
        public xtraExporerView(ExternalCommandData commandData, ProductNew preSelectedProduct = null)
        {
            SetCommandData(commandData);
            PreselectedProduct = preSelectedProduct;

            // These global DevExpress scaling settings are applied before InitializeComponent so
            // that the controls created there are built with them.
            WindowsFormsSettings.AllowDpiScale = true;
            WindowsFormsSettings.AllowAutoScale = DevExpress.Utils.DefaultBoolean.True;
            InitializeComponent();

            this.cjl.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.cjm.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            // Keeps loaded thumbnails cached when the grid's data source is updated, so
            // reassigning the product list does not reload every image.
            blz.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;

            bvb.Text = "v" + Assembly.GetExecutingAssembly().GetName().Version;
            // The token is kept in bll and reused for the configuration request below;
            // LoadProducts requests its own token.
            bll = TelnoBex.API.GetToken("<api-client-id>", "<api-client-secret>", Properties.Settings.Default.apiTokenURL);

            // Both registry values come back as object and are only used after they are confirmed
            // to be a non-empty string that parses as an absolute URI.
            object readFolder = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "localFolder");
            object readHideInactive = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "hideInactive");

            // Settings are loaded before the try block because its paths are built from
            // Settings.LocalFolder.
            AxisProductBrowser.Settings.Load();

            try
            {
                string url = string.Empty;
                Dictionary<string, string> messages = new Dictionary<string, string>();
                // If the hideInactive registry value is a well-formed absolute URI, it is passed
                // as the last argument to GetConfig; otherwise null is passed.
                if (readHideInactive != null && readHideInactive is string && !string.IsNullOrEmpty(readHideInactive.ToString()) && Uri.IsWellFormedUriString(readHideInactive.ToString(), UriKind.Absolute))
                {
                    OnlineConfig = TelnoBex.API.GetConfig(bll, ref url, Global.apiConfigURL, productLog, Assembly.GetExecutingAssembly().GetName().Version.ToString(), ref messages, readHideInactive.ToString());
                }
                else
                {
                    OnlineConfig = TelnoBex.API.GetConfig(bll, ref url, Global.apiConfigURL, productLog, Assembly.GetExecutingAssembly().GetName().Version.ToString(), ref messages, null);
                }
                // Messages collected by GetConfig are logged as one information entry instead of
                // failing the load.
                if (messages.Count > 0)
                {
                    LoggingHelper.WriteInformationLog("Operation completed with messages", System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod()?.Name, messages, null);
                }
                // GetConfig returns a URL through the ref parameter; when one is set, its content
                // is saved as the online-config file so the offline path below can reuse it.
                if (!string.IsNullOrEmpty(url))
                {
                    TelnoBex.API.SaveJsonFile(url, string.Format("{0}\\{1}", AxisProductBrowser.Settings.LocalFolder, Properties.Settings.Default.ConfigOnlineFile));
                }

                // With no online configuration, cwv is made visible and the last cached online
                // config is loaded from disk. If that file cannot be read, OnlineConfig stays null
                // and LoadProducts still runs with it.
                if (OnlineConfig == null)
                {
                    cwv.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    Config test;
                    if (TelnoBex.API.LoadConfigJSON(out test, string.Format("{0}\\{1}", AxisProductBrowser.Settings.LocalFolder, Properties.Settings.Default.ConfigOnlineFile)))
                    {
                        OnlineConfig = test;
                    }
                }

                LoadProducts(OnlineConfig, readFolder);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex.Message ?? string.Empty);
                XtraMessageBox.Show(ex.Message);

                Config config;
                if (TelnoBex.API.LoadConfigJSON(out config, string.Format("{0}\\{1}", AxisProductBrowser.Settings.LocalFolder, Properties.Settings.Default.ConfigOnlineFile)))
                {
                    OnlineConfig = config;
                    LoadProducts(OnlineConfig, readFolder);
                }
                else
                {
                    _Products = new BindingList<ProductNew>();
                }
            }

            _Products.All(a => a == null);

            //clean up bad products
            long t3DBadProduct = 59999;
            long t3DWGBadProduct = 60005;

            // AddIcon is applied to both the fetched list and the local list for each of the two
            // product ids above.
            AddIcon(_Products, t3DBadProduct);
            AddIcon(_Products, t3DWGBadProduct);

            AddIcon(localProducts, t3DBadProduct);
            AddIcon(localProducts, t3DWGBadProduct);

            // All is used here only to run the assignment on every local product; the lambda
            // returns true so the iteration does not stop early.
            localProducts.All(a =>
            {
                a.LocalFolderBase = PelteDex.RenraBex.Settings.LocalFolder;
                return true;
            });

            // Each unit entry uses the same string for its name and value, so EditValue set to
            // Settings.DefaultSystem selects the entry with that name.
            BindingList<DisplayUnits> types = new BindingList<DisplayUnits>();
            types.Add(new DisplayUnits(HelpFunctions.MetricSystem, HelpFunctions.MetricSystem));
            types.Add(new DisplayUnits(HelpFunctions.Inches, HelpFunctions.Inches));
            types.Add(new DisplayUnits(HelpFunctions.FeetAndFraction, HelpFunctions.FeetAndFraction));
            types.Add(new DisplayUnits(HelpFunctions.FeetNotation, HelpFunctions.FeetNotation));

            // The same list instance backs both cjg and bvd, so both pickers offer identical
            // choices and start on the same default.
            cjg.Properties.DataSource = types;
            cjg.Properties.DisplayMember = "name";
            cjg.Properties.ValueMember = "value";
            cjg.EditValue = Settings.DefaultSystem;

            cjg.AsComboBox(nameof(DisplayUnits.name), nameof(DisplayUnits.name));

            bvd.Properties.DataSource = types;
            bvd.Properties.DisplayMember = "name";
            bvd.Properties.ValueMember = "value";
            bvd.EditValue = Settings.DefaultSystem;

            bvd.AsComboBox(nameof(DisplayUnits.name), nameof(DisplayUnits.name));

            // The first entry of each filter list is selected by default, so each picker starts on
            // HelpFunctions.TypeComboBox, "Resolution Comparison" or HelpFunctions.TypeComboBox
            // respectively.
            _types.Add(HelpFunctions.TypeComboBox);
            _types.Add("Architecture");
            _types.Add("Furniture");
            _types.Add("Hospitality");
            _types.Add("Lighting");
            cxd.Properties.DataSource = _types;
            cxd.EditValue = _types.First();

            _resolutions.Add("Resolution Comparison");
            _resolutions.Add("2K");
            _resolutions.Add("4K");
            cwr.Properties.DataSource = _resolutions;
            cwr.EditValue = _resolutions.First();

            _environments.Add(HelpFunctions.TypeComboBox);
            _environments.Add("Environment Comparison");
            _environments.Add("Entourage Enabled");
            _environments.Add("Entourage Optional");
            _environments.Add("Entourage Disabled");
            cxj.Properties.DataSource = _environments;
            cxj.EditValue = _environments.First();

            if (this.PreselectedProduct != null)
            {
                blz.OptionsSelection.MultiSelect = false;
            }
        }

        public ProductNew PreselectedProduct {
            get {
                return blh;
            }
            set {
                blh = value;
            }
        }
        public ProductNew ReplacementProduct {
            get { 
                return bli; 
            }
            set { 
                bli = value; 
            } 
        }
        public string ReplacementSymbol {
            get
            {
                return blj;
            }
            set
            {
                blj = value;
            }
        }

        /// <summary>
        /// Binds and configures the grid, restores the filter and offline settings, loads the
        /// release notes and the FAQ link, then starts the background refresh. The grid must be
        /// bound before the column loop, and LoadData runs last so UpdateControls sees the finished
        /// setup.
        /// </summary>
        private void xtraExporerView_Load(object sender, EventArgs e)
        {
            // In preselected-product mode, cyw is shown and the listed ribbon items and the
            // application button are hidden.
            if (this.PreselectedProduct != null)
            {
                cyw.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                bok.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                bof.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                cwu.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                bon.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                bnj.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                bnk.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

                ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            }

            bnk.Checked = eTLLog;

            // ForceInitialize creates the view's columns right away, so the loop below can find
            // them by name.
            bly.DataSource = _Products;
            bly.ForceInitialize();

            bme.Client = bly;
            // The style picker is filled from the WinExplorerViewStyle enum. It starts at index 0
            // while the columns are mapped and is then switched to index 2.
            bmb.Properties.AddEnum(typeof(WinExplorerViewStyle));
            bmb.SelectedIndex = 0;
            HelpFunctions.UpdateCaption(this, "Product Catalog");

            // Columns are matched by Name. "Category" drives grouping, "Large" supplies the image
            // for every icon size, and "FileName" is the caption, sorted ascending with custom
            // sorting. Columns with any other name are left unmapped.
            foreach (GridColumn item in blz.Columns)
            {
                string name = item.Name;
                switch (name)
                {
                    case "Category":
                        blz.ColumnSet.GroupColumn = item;
                        item.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                        break;
                    case "Large":
                        blz.ColumnSet.LargeImageColumn = item;
                        blz.ColumnSet.ExtraLargeImageColumn = item;
                        blz.ColumnSet.MediumImageColumn = item;
                        blz.ColumnSet.SmallImageColumn = item;
                        break;
                    case "FileName":
                        blz.ColumnSet.TextColumn = item;
                        item.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        item.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                        break;
                    case "CheckBox":
                        blz.ColumnSet.CheckBoxColumn = item;
                        break;
                    case "Description":
                        blz.ColumnSet.DescriptionColumn = item;
                        break;
                    default:
                        break;
                }
            }
            bmb.SelectedIndex = 2;

            _myFilterSettings.Types = new Types();
            // Any exception from loading the filter sets from the local folder is ignored, so the
            // form still opens without them.
            try
            {
                this.updateFilterSettingsSets(PelteDex.RenraBex.Settings.LocalFolder);
            }
            catch
            {

            }

            // Both the shared list and the local list report changes to the same handler.
            _Products.ListChanged += _Products_ListChanged;
            localProducts.ListChanged += _Products_ListChanged;

            boc.Checked = Settings.ResetFilterOnOfflineMode;
            bnt.EditValue = Settings.LocalFolder;
            setResetFilterDataSourceEvent();
            // The two selection handlers are called with null sender and args so the current combo
            // values are applied once at startup.
            lookUpEditResetFilter_CombinedSampleDataSource_ItemIndexChanged(null, null);
            LookUpEditCleanProducts_ItemIndexChanged(null, null);

            try
            {
                // The release notes are read from "_releaseNotes.rtf" in the assembly's folder.
                // The trailing backslash is added so the file name joins the directory path; if
                // the file is missing, the viewer keeps its default content.
                var location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (!location.EndsWith("\\"))
                {
                    location = location + "\\";
                }
                var fi = new FileInfo(string.Format("{0}_releaseNotes.rtf", location));
                if (fi.Exists)
                {
                    this.bvf.LoadDocument(fi.FullName);
                }
            }
            catch
            {
                this.bvf.ResetText();
            }

            this.bvh.Enabled = this.bvf.IsPrintingAvailable;

            if (OnlineConfig != null)
            {
                // The FAQ URL is stored in the Tag of cwj; without an online config the tag stays
                // unset.
                this.cwj.Tag = OnlineConfig.Urls.Faq;
            }

            LoadData();
        }

        private void FilterSettingChanged(object sender, EventArgs e)
        {
            // Any filter-setting change recomputes the reset-filter data source by calling the
            // lowercase handler with null arguments.
            lookUpEditResetFilter_CombinedSampleDataSource_ItemIndexChanged(null, null);
        }

        private void LookUpEditResetFilter_CombinedSampleDataSource_ItemIndexChanged(object sender, EventArgs e)
        {
            // Event-signature wrapper that forwards to the parameterless lowercase method.
            lookUpEditResetFilter_CombinedSampleDataSource_ItemIndexChanged();
        }

        private void LoadData()
        {
            // UpdateControls runs on the thread pool and the returned task is not awaited, so the
            // Load handler returns before it finishes.
            Task<bool> retVal = Task.Run(UpdateControls);
        }

        /// <summary>
        /// Fetches products with a fresh token, optionally using the url argument (the localFolder
        /// registry value) when it is an absolute URI. It saves the config and a JSON copy of the
        /// products, applies FilterProducts, and publishes the result as _Products. On any failure
        /// it loads the cached product JSON, and if that fails too it uses an empty list.
        /// </summary>
        private void LoadProducts(Config config, object url)
        {
            List<ProductNew> products = new List<ProductNew>();
            string updatedProducts = string.Empty;
            bool accessibleRoles = false;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            string test = string.Empty;
            try
            {
                bool productSuccess = false;
                if (url != null && url is string && !string.IsNullOrEmpty(url.ToString()) && Uri.IsWellFormedUriString(url.ToString(), UriKind.Absolute))
                {
                    products = TelnoBex.API.GetProducts(TelnoBex.API.GetToken("<api-client-id>", "<api-client-secret>", Properties.Settings.Default.apiTokenURL), ref updatedProducts, config, Global.apiProductsURL, productLog, Assembly.GetExecutingAssembly().GetName().Version.ToString(), ref dict, ref accessibleRoles, ref productSuccess, url.ToString());
                }
                else
                {
                    products = TelnoBex.API.GetProducts(TelnoBex.API.GetToken("<api-client-id>", "<api-client-secret>", Properties.Settings.Default.apiTokenURL), ref updatedProducts, config, Global.apiProductsURL, productLog, Assembly.GetExecutingAssembly().GetName().Version.ToString(), ref dict, ref accessibleRoles, ref productSuccess, null);
                }

                // The config in use is written to the ConfigFile setting path, separate from the
                // ConfigOnlineFile written by the constructor.
                if (config != null)
                {
                    TelnoBex.API.SaveConfigJson(config, string.Format("{0}\\{1}", AxisProductBrowser.Settings.LocalFolder, Properties.Settings.Default.ConfigFile));
                }

                // Filters are populated only when products came back and productSuccess was left
                // false by GetProducts.
                if (products != null && products.Count > 0 && !productSuccess)
                {
                    PopulateFilters(ref products);
                }

                test = ProductNew.ListToJson(products != null ? products.ToList() : null);
                // ListToJson of a null list can produce the text "null"; that text and an empty
                // string are both skipped so a valid cached product file is not overwritten.
                if (test != @"null" && !string.IsNullOrEmpty(test))
                {
                    TelnoBex.API.SaveJsonFile(test, string.Format("{0}\\{1}", AxisProductBrowser.Settings.LocalFolder, Properties.Settings.Default.ProductsOnlineFile));
                }
                // Filtering happens after the JSON is saved, so the cached file holds the
                // unfiltered list while _Products holds the filtered one.
                FilterProducts(ref products);
                _Products = new BindingList<ProductNew>(products);
                if (dict.Count > 0)
                {
                    LoggingHelper.WriteInformationLog("Operation completed with messages", System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod()?.Name, dict, null);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
                try
                {
                    // The folder is given a trailing backslash before the format string adds
                    // another separator.
                    var location = AxisProductBrowser.Settings.LocalFolder;
                    if (!location.EndsWith("\\"))
                    {
                        location = location + "\\";
                    }
                    _Products = TelnoBex.API.LoadJson(config, string.Format("{0}\\{1}", location, Properties.Settings.Default.ProductsOnlineFile));
                }
                catch (Exception ex2)
                {
                    LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex2.Message ?? string.Empty);
                    _Products = new BindingList<ProductNew>();
                }
            }
        }

        /// <summary>
        /// Merges PIA item data into the products by reference. It then collects the distinct
        /// non-null Panoramics values and appends one Panoramics entry per value to the static list
        /// without clearing it first.
        /// </summary>
        private void PopulateFilters(ref List<ProductNew> products)
        {
            TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(TelnoBex.PIAAPI.PIAAPI.GetItems(), ref products);
            List<string> panoList = products.Select(p => p.Properties).Where(p => p.Panoramics != null).Select(p => p.Panoramics).ToList();
            foreach (var pano in panoList?.Distinct())
            {
                if (pano != null)
                {
                    panoramicsList.Add(new Panoramics() { value = pano });
                }
            }
        }

        /// <summary>
        /// Sets the bounds of the size track bar and both range editors from the smallest
        /// Size.Minimum and largest Size.Maximum among _Products. An empty list gives 0 to 0.
        /// </summary>
        private void UpdateSizeRange()
        {
            int maximum = 0;
            int minimum = 0;
            if (_Products.Count > 0)
            {
                maximum = _Products.Max(p => p.Size.Maximum);
                minimum = _Products.Min(p => p.Size.Minimum);
            }
            if (!metricDisplay)
            {
                // Sizes are in millimetres; imperial display shows them in whole inches.
                minimum = (int)(minimum / 25.4);
                maximum = (int)(maximum / 25.4);
            }
            cww.Properties.Minimum = minimum;
            cww.Properties.Maximum = maximum;
            cwz.Properties.MinValue = minimum;
            cwz.Properties.MaxValue = maximum;
            cwy.Properties.MinValue = minimum;
            cwy.Properties.MaxValue = maximum;
            // The range is reset to span the full bounds, and the checkbox handler is invoked
            // directly so the product filtering reflects the new range.
            cww.Value = new DevExpress.XtraEditors.Repository.TrackBarRange(minimum, maximum);
            checkBoxChangedEventHandler(null, null);
        }
    }
}

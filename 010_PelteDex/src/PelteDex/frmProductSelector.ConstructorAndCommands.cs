/*
 * Sets up the product selector form and handles its ribbon and view events. The constructor loads
 * settings and tests the cache connection. It then builds the controls and loads products in one
 * of two ways: the classic API path (token, online config fetched and saved locally, falling back
 * to the saved copy) or ReloadProducts. Next it strips two ids from the loaded and static local
 * lists, applies local folders, and fills the units, mode, category and type lookups. The handlers
 * toggle product selection on the WinExplorer view, open links, reload the config, sync products
 * into the local folder and save settings on close.
 */
using PelteDex.RenraBex;
using PelteDex.CommonFunctions;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout.Utils;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Public and static, so one client instance is shared by every form instance and any other
        /// caller.
        /// </summary>
        public static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Static delegate bound to RefreshProductImages, shared by all instances of the form.
        /// </summary>
        private static Action<IEnumerable<IGrouping<string, ProductNew>>, WinExplorerView> groupingAction = RefreshProductImages;
        private static bool isReadOnly = false;
        /// <summary>
        /// Static and rewritten by every constructor from the settings and then the connection
        /// test. The last form built decides the value that OnReloadConfigClick uses in every
        /// instance.
        /// </summary>
        private static bool useRedisCache = true;

        #region *fields*

        /// <summary>
        /// The mode options
        /// </summary>
        private BindingList<string> modeOptions = new BindingList<string>();
        /// <summary>
        /// The selected names
        /// </summary>
        private List<string> selectedNames = new List<string>();
        private Boolean isBusy = false;
        private string pendingFolder = String.Empty;
        private LookUpEdit lookUpEdit = null;
        /// <summary>
        /// The locker
        /// </summary>
        private AxisProductBrowser.Locker progressLocker = new AxisProductBrowser.Locker();
        /// <summary>
        /// The support URL
        /// </summary>
        private string supportUrl = string.Empty;
        /// <summary>
        /// The help URL
        /// </summary>
        private string helpUrl = string.Empty;
        private string lastError = string.Empty;
        FilterSettings filterSettings = new FilterSettings();
        /// <summary>
        /// Filled in the constructor and bound as data sources, so entries added later show up in
        /// the lookups.
        /// </summary>
        private BindingList<string> categoryOptions = new BindingList<string>();
        private BindingList<string> typeOptions = new BindingList<string>();

        public bool ApplicationIdleEnabled = false;
        public bool IdleEventRunning = false;

        /// <summary>
        /// Hidden from the debugger's variable windows only; runtime behaviour is unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingList<ProductNew> loadedProducts = new BindingList<ProductNew>();

        private IContainer components = null;

        #endregion
        #region *constructor*

        /// <summary>
        /// Initializes a new instance of the <see cref="frmProductSelector"/> class.
        /// </summary>
        public frmProductSelector(Autodesk.Revit.UI.ExternalCommandData commandData, ProductNew preSelectedProduct = null)
        {
            // Both values are stored before settings load and InitializeComponent, so they are
            // already set when loading and control setup run.
            CommandData = commandData;
            PreselectedProduct = preSelectedProduct;
            // Must run before UseRedisCache is read, or the flag would come from unloaded
            // settings.
            PelteDex.RenraBex.Settings.Load();
            useRedisCache = PelteDex.RenraBex.Settings.UseRedisCache;
            //test Redis connection parameters
            if (useRedisCache) { useRedisCache = API.IsRedisConnected(); }

            // These global DevExpress settings are set before InitializeComponent so the controls
            // it creates pick up DPI and auto scaling.
            WindowsFormsSettings.AllowDpiScale = true;
            WindowsFormsSettings.AllowAutoScale = DevExpress.Utils.DefaultBoolean.True;

            InitializeComponent();

            // Control properties can only be set after InitializeComponent has created the
            // controls.
            overwriteCheck.Checked = AxisProductBrowser.Settings.OverwriteSharedFamilies;
            extraLabelItem.Visibility = LayoutVisibility.Always;
            extraLayoutItem.Visibility = LayoutVisibility.Always;
            // Keeps already loaded thumbnails cached when the view's data source is replaced, as
            // happens whenever DisplayedProducts is reassigned.
            wexSource.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;

            try
            {
                // If reading, normalizing or formatting the version throws, the label falls back
                // to the plain plugin name.
                Version assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                System.Version buildRevitVersion = UpdateChecker.NormalizeVersion(assemblyVersion);
                versionLabel.Text = string.Format(Global.PluginNameBrowserUpdatedWith, buildRevitVersion, assemblyVersion);
            }
            catch
            {
                versionLabel.Text = Global.PluginNameBrowser;
            }

            // Read once and used by both loading branches and by the catch fallback below.
            object viewType = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, Global.registryVIEW_TYPE);
            object onlineConfigPath = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, Global.registryONLINE_CONFIG_FILE_PATH);

            try
            {
                if (AxisProductBrowser.Settings.UseClassicApi)
                {
                    // The token is kept in a field and passed to GetConfig on the next calls.
                    token = TelnoBex.API.GetToken(Global.AppCredLogin, Global.AppCredPassword, Properties.Settings.GetDefaultInstance().apiTokenURL);

                    string OnlineConfigFile = string.Empty;

                    Dictionary<string, string> messages = new Dictionary<string, string>();

                    // The registry value is used only if it is a non-empty string that is a
                    // well-formed absolute URI; otherwise null is passed as the last GetConfig
                    // argument.
                    bool onlinePathOK = (onlineConfigPath != null) && (onlineConfigPath is string) && (!String.IsNullOrEmpty(onlineConfigPath.ToString())) && Uri.IsWellFormedUriString(onlineConfigPath.ToString(), UriKind.Absolute);
                    if (onlinePathOK)
                    {
                        OnlineConfig = TelnoBex.API.GetConfig(token, ref OnlineConfigFile, Global.apiConfigURL, useRedisCache, Global.registryAPI_PROVIDER, ref messages, onlineConfigPath.ToString());
                    }
                    else
                    {
                        OnlineConfig = TelnoBex.API.GetConfig(token, ref OnlineConfigFile, Global.apiConfigURL, useRedisCache, Global.registryAPI_PROVIDER, ref messages, null);
                    }

                    // GetConfig fills messages through ref; only a non-empty set is sent as a
                    // custom event.
                    if (messages.Count > 0)
                    {
                        Logger.SendCustomEvent("CreatonProductsBrowserToApi", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, messages, null);
                    }

                    // The raw config text is written to the local folder so a later failure, here
                    // or in the catch below, can load this saved copy.
                    if (!string.IsNullOrEmpty(OnlineConfigFile))
                    {
                        TelnoBex.API.SaveJsonFile(OnlineConfigFile, AxisProductBrowser.Settings.LocalFolder + @"\" + Properties.Settings.GetDefaultInstance().ConfigOnlineFile);
                    }
                    // With no online config, the reload button is shown so the user can retry with
                    // OnReloadConfigClick, and the saved copy is tried. LoadProducts is called
                    // whether or not either source produced a config.
                    if (OnlineConfig == null)
                    {
                        reloadBarButton.Visibility = BarItemVisibility.Always;
                        if (TelnoBex.API.LoadConfigJSON(out TelnoBex.Classes.Config oC, AxisProductBrowser.Settings.LocalFolder + @"\" + Properties.Settings.GetDefaultInstance().ConfigOnlineFile))
                        {
                            OnlineConfig = oC;
                        }
                    }

                    LoadProducts(OnlineConfig, viewType);
                }
                else
                {
                    // Non-classic path: ReloadProducts does the loading and reports problems
                    // through the same messages dictionary.
                    Dictionary<string, string> messages = new Dictionary<string, string>();
                    ReloadProducts(useRedisCache, ref messages);
                    if (messages.Count > 0)
                    {
                        Logger.SendCustomEvent("CreatonProductsBrowserToApi", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, messages, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // This local log4net logger hides the Logger class used for custom events
                // elsewhere in this method.
                ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                Logger.Error(ex.Message ?? string.Empty);
                XtraMessageBox.Show(ex.Message);

                // Checks if the file to local cache from the API server is saved
                if (TelnoBex.API.LoadConfigJSON(out TelnoBex.Classes.Config oC, AxisProductBrowser.Settings.LocalFolder + @"\" + Properties.Settings.GetDefaultInstance().ConfigOnlineFile))
                {
                    // The saved config is used only if LoadConfigJSON parses it. Otherwise
                    // Products becomes an empty list, so the Products.All call below never runs on
                    // null.
                    OnlineConfig = oC;
                    LoadProducts(OnlineConfig, viewType);
                }
                else
                {
                    Products = new BindingList<ProductNew>();
                }
            }
            // Enumerable.All is used as a loop and stops at the first false. ApplyLocalFolderBase
            // must return true for every item, or the remaining products are skipped.
            Products.All(ApplyLocalFolderBase);

            // Products with these two ids are removed from both the loaded list and the static
            // local list before local folders are applied.
            Int64 excludedId1 = 59999;
            Int64 excludedId2 = 60005;
            RemoveProductsById(Products, excludedId1);
            RemoveProductsById(Products, excludedId2);
            RemoveProductsById(localProducts, excludedId1);
            RemoveProductsById(localProducts, excludedId2);
            // Same All rule: ApplyLocalFolder must return true to keep the loop going.
            localProducts.All(ApplyLocalFolder);

            // Display and value are the same strings, so DefaultSystem selects an entry only when
            // it equals one of these four exactly.
            BindingList<DisplayUnits> displayUnits = new BindingList<DisplayUnits>();
            displayUnits.Add(new DisplayUnits("SI", "SI"));
            displayUnits.Add(new DisplayUnits("IP", "IP"));
            displayUnits.Add(new DisplayUnits("US (Imperial)", "US (Imperial)"));
            displayUnits.Add(new DisplayUnits("UK (Imperial)", "UK (Imperial)"));
            unitsLookUp.Properties.DataSource = displayUnits;
            unitsLookUp.Properties.DisplayMember = "Display";
            unitsLookUp.Properties.ValueMember = "Value";
            unitsLookUp.EditValue = AxisProductBrowser.Settings.DefaultSystem;
            unitsLookUp.AsComboBox("Display", "Display", true, false, false);

            // Both lookups are bound to the same list instance, so a change to displayUnits shows
            // in both.
            systemLookUp.Properties.DataSource = displayUnits;
            systemLookUp.Properties.DisplayMember = "Display";
            systemLookUp.Properties.ValueMember = "Value";
            systemLookUp.EditValue = AxisProductBrowser.Settings.DefaultSystem;
            systemLookUp.AsComboBox("Display", "Display", true, false, false);

            // The first entry of each option list is the default selection, set through First().
            modeOptions.Add("All products");
            modeOptions.Add("Public products");
            modeOptions.Add("Private products");
            modeLookUp.Properties.DataSource = modeOptions;
            modeLookUp.EditValue = modeOptions.First();

            categoryOptions.Add("All products");
            categoryOptions.Add("Revit View preview");
            categoryOptions.Add("Revit Area preview");
            categoryOptions.Add("Revit Perspective view");
            categoryOptions.Add("Revit Panorama");
            categoryLookUp.Properties.DataSource = categoryOptions;
            categoryLookUp.EditValue = categoryOptions.First();

            typeOptions.Add("All products");
            // Four more type entries come from EncodedStrings.qq; "All products" stays first and
            // stays the default.
            typeOptions.Add(EncodedStrings.qq(1896754558));
            typeOptions.Add(EncodedStrings.qq(1896754504));
            typeOptions.Add(EncodedStrings.qq(1896754515));
            typeOptions.Add(EncodedStrings.qq(1896753850));
            typeLookUp.Properties.DataSource = typeOptions;
            typeLookUp.EditValue = typeOptions.First();

            // With a preselected product, multi-select is turned off so only one item can be
            // picked in the view.
            if (PreselectedProduct != null)
            {
                wexSource.OptionsSelection.MultiSelect = false;
            }
        }

        #endregion
        #region *static fields*

        /// <summary>
        /// Static reference lists are shared by every instance of the form and outlive any single
        /// form.
        /// </summary>
        public static List<GenericItem> analyticsComputeCapabilitiesList = new List<GenericItem>();
        public static List<Environments> environmentsList = new List<Environments>();
        /// <summary>
        /// Static, so every constructor strips the two ids and reapplies local folders on the same
        /// list, and SaveLocalProducts writes this list.
        /// </summary>
        public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
        public static bool metricDisplay = true;
        public static List<Types> officialTypeList = new List<Types>();
        public static List<Panoramics> panoramicsList = new List<Panoramics>();
        public static List<GenericItem> resolutionsList = new List<GenericItem>();
        public static List<Series> seriesList = new List<Series>();
        public static List<Types> typeList = new List<Types>();
        public static List<long?> siteDesignerIds = new List<long?>();

        /// <summary>
        /// Initial and maximum count of 1, so only one holder can be inside at a time.
        /// </summary>
        private static readonly SemaphoreSlim downloadLock = new SemaphoreSlim(1, 1);
        private static bool suppressEvents = false;

        #endregion
        #region *event handlers*

        /// <summary>
        /// Handles the ListChanged event of the products list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ListChangedEventArgs"/> instance containing the event data.</param>
        private void OnProductsListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Only products for which IsSelected holds are counted. For example, 3 matching
                // products give the caption "Ao vivo 3 produtos".
                var collection = sender as BindingList<ProductNew>;

                var filtered = collection.Where(IsSelected).ToList();

                int count = filtered.Count;

                countBarItem.Caption = string.Format("Ao vivo {0} produtos", count);
                // Buttons are disabled first and then re-enabled by UpdateButtonStates from the
                // count. Exceptions are discarded, so a failure between the two calls leaves the
                // buttons disabled.
                DisableActionButtons();
                UpdateButtonStates(count);
            }
            catch { }
        }

        /// <summary>
        /// Appends the matching suffix to each known entry.
        /// </summary>
        /// <param name="a">The entries to update.</param>
        private static void ApplySuffixRules(ref List<string> a)
        {
            // Edits the list in place with exact, case-sensitive matches; unknown entries stay as
            // they are. For example, ["Europe", "Africa"] becomes ["Europefg245", "Africa"].
            for (int i = 0; i < a.Count; i++)
            {
                switch (a[i])
                {
                    case "NAmerica": a[i] += "sd232"; break;
                    case "SAmerica": a[i] += "ty789"; break;
                    case "Oceania": a[i] += "ft434"; break;
                    case "Europe": a[i] += "fg245"; break;
                    case "Asia": a[i] += "gh278"; break;
                }
            }
        }

        /// <summary>
        /// Handles the Closing event of the form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void HandleFormClosing(object sender, CancelEventArgs e)
        {
            // Undoes LockFormSize before closing and saves settings, so changes such as a new
            // LocalFolder persist.
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            AxisProductBrowser.Settings.Save();
        }

        /// <summary>
        /// Fixes the size of the form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LockFormSize(object sender, EventArgs e)
        {
            // Counterpart of HandleFormClosing: fixes the border and removes the maximize and
            // minimize boxes.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        private void SaveLocalProducts(object sender, ItemClickEventArgs e)
        {
            // Save the list into the file again.
            bool l = API.SaveJson(localProducts, AxisProductBrowser.Settings.LocalFolder + @"\" + Properties.Settings.GetDefaultInstance().ProductsFile);
            if (l)
            {
                XtraMessageBox.Show("Produtos salvos com sucesso.");
            }
        }

        private void OnCollapseAllClick(object sender, ItemClickEventArgs e)
        {
            this.wexSource.CollapseAllGroups();
        }

        private void OnExpandAllClick(object sender, ItemClickEventArgs e)
        {
            this.wexSource.ExpandAllGroups();
        }

        private void OnEmptyItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void OnHyperlinkClicked(object sender, HyperlinkClickEventArgs e)
        {
            // UseShellExecute lets the OS open the link with its registered handler; without it,
            // Process.Start on .NET Core tries to run the link as an executable.
            Process.Start(new ProcessStartInfo(e.Link) { UseShellExecute = true });
        }

        private void OnReloadConfigClick(object sender, ItemClickEventArgs e)
        {
            // Registry values are read again on every click, so registry changes apply without
            // reopening the form.
            object viewType = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, Global.registryVIEW_TYPE);
            object onlinePath = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, Global.registryONLINE_CONFIG_FILE_PATH);
            string OnlineConfigFile = string.Empty;
            Dictionary<string, string> messages = new Dictionary<string, string>();

            // Unlike the constructor, this passes the raw registry string (or null) without URI
            // checks, does not save the downloaded file and does not fall back to the saved copy.
            OnlineConfig = TelnoBex.API.GetConfig(TelnoBex.API.GetToken(Global.AppCredLogin, Global.AppCredPassword, Properties.Settings.GetDefaultInstance().apiTokenURL), ref OnlineConfigFile, Global.apiConfigURL, useRedisCache, Global.registryAPI_PROVIDER, ref messages, onlinePath?.ToString());

            if (messages.Count > 0)
            {
                Logger.SendCustomEvent("CreatonProductsBrowserToApi", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, messages, null);
            }

            LoadProducts(OnlineConfig, viewType);

            // The reload button stays visible until a reload produces a config, then hides.
            if (OnlineConfig == null)
            {
                reloadBarButton.Visibility = BarItemVisibility.Always;
            }
            else
            {
                reloadBarButton.Visibility = BarItemVisibility.Never;
            }
        }

        private void OnHelpClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(new ProcessStartInfo(helpUrl) { UseShellExecute = true });
        }

        private void OnDeleteLocalClick(object sender, ItemClickEventArgs e)
        {
            // Only No returns early; Yes goes on to sync.
            var result = XtraMessageBox.Show(this, "Este processo pode demorar alguns instantes." + Environment.NewLine + Environment.NewLine + "Lembre-se: certifique-se que esta janela esteja aberta também em outro computador para que todos recebam as atualizações." + Environment.NewLine + Environment.NewLine + "Você deseja atualizar os produtos na biblioteca local?" + Environment.NewLine + AxisProductBrowser.Settings.LocalFolder + EncodedStrings.qq(1896754081), "Atualizar produtos na biblioteca local?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, DefaultBoolean.True);
            if (result == DialogResult.No)
            {
                return;
            }
            else
            {
                int i = 0;
                BindingList<ProductNew> selectedProducts = new BindingList<ProductNew>();

                // Walks row handles from 0 until the first invalid one and collects every
                // ProductNew row in view order, whatever its Selected flag.
                while (wexSource.IsValidRowHandle(i))
                {
                    if ((wexSource.GetRow(i) is ProductNew prod))
                    {
                        selectedProducts.Add(prod);
                    }
                    i++;
                }

                List<string> messages = new List<string>();
                // Syncs into the local folder, re-reads that folder, then reapplies the local
                // mode. OnLocalModeChanged must therefore accept null sender and args.
                SyncProducts(AxisProductBrowser.Settings.LocalFolder, selectedProducts, ref messages);
                LoadProductData(AxisProductBrowser.Settings.LocalFolder);

                OnLocalModeChanged(null, null);
                if (messages.Count > 0)
                {
                    XtraMessageBox.Show(string.Join(Environment.NewLine, messages));
                }
            }
        }

        private void OnSupportClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(new ProcessStartInfo(supportUrl) { UseShellExecute = true });
        }

        private void OnFolderButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Only the ellipsis button acts. If creating a missing folder fails, both the
            // invalid-path message and the not-available message appear, because d stays null.
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                DirectoryInfo d = null;

                if (!Directory.Exists(AxisProductBrowser.Settings.LocalFolder))
                {
                    try
                    {
                        d = Directory.CreateDirectory(AxisProductBrowser.Settings.LocalFolder);
                    }
                    catch
                    {
                        XtraMessageBox.Show("Invalid path: " + AxisProductBrowser.Settings.LocalFolder + @" Check that you have permissions to save libraries there.");
                    }
                }
                else
                {
                    d = new DirectoryInfo(AxisProductBrowser.Settings.LocalFolder);
                }
                if (d != null)
                {
                    // The picker runs on its own STA thread because folder dialogs need a
                    // single-threaded apartment. Join blocks the UI thread until the picker
                    // returns.
                    Thread m = new Thread(PickLocalFolder);
                    m.SetApartmentState(ApartmentState.STA);
                    m.Start();
                    m.Join();
                }
                else
                {
                    XtraMessageBox.Show("Directory defined for Products is not available" + AxisProductBrowser.Settings.LocalFolder + EncodedStrings.qq(1896754122));
                }
            }

        }

        private void OnFolderChanged2(object sender, EventArgs e)
        {
            // Only an existing directory is accepted; any other value leaves LocalFolder unchanged
            // until the form closes and settings are saved.
            if (folderEdit.EditValue != null && Directory.Exists(folderEdit.EditValue.ToString()))
            {
                AxisProductBrowser.Settings.LocalFolder = folderEdit.EditValue.ToString();
            }

        }

        private void OnOpenFolderClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(new ProcessStartInfo(Global.ProductSelectorManualUrl) { UseShellExecute = true });
        }

        private void OnRefreshGridFilter(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate batch the changes so the view redraws once. SelectProduct
            // must return true for All to visit every filtered product.
            List<ProductNew> filteredProducts = GetFilteredProducts();
            wexSource.BeginUpdate();
            filteredProducts.All(SelectProduct);
            wexSource.EndUpdate();
        }

        private void OnSelectAllProducts(object sender, EventArgs e)
        {
            List<ProductNew> gridProducts = GetGridProducts2();
            wexSource.BeginUpdate();
            // The lambda always returns true, so All marks every product on the grid as selected.
            gridProducts.All(a => { a.Selected = true; return true; });
            wexSource.EndUpdate();
        }

        private List<ProductNew> GetAllProducts()
        {
            // ToList copies the list, so callers can change the result without changing Products;
            // the ProductNew objects themselves are shared.
            List<ProductNew> selectedProducts = Products.ToList();
            return selectedProducts;
        }

        private void OnEmptyClick(object sender, ItemClickEventArgs e)
        {
        }

        private void OnShowLogClick(object sender, ItemClickEventArgs e)
        {
            List<string> messages = new List<string>();
            // BindSelectedProducts reports problems through messages, which are shown together,
            // one per line.
            BindSelectedProducts(AxisProductBrowser.Settings.LocalFolder, ref messages);
            if (messages.Count > 0)
            {
                XtraMessageBox.Show(string.Join(Environment.NewLine, messages));
            }
        }

        private void OnLoadClick(object sender, ItemClickEventArgs e)
        {
            this.wexSource.BeginUpdate();
            // The mode is set and selectedNames cleared before FilterGridProducts rebuilds
            // DisplayedProducts, so names from a previous action are not carried over.
            method = Method.Load;
            selectedNames.Clear();
            DisplayedProducts = FilterGridProducts();
            this.wexSource.EndUpdate();
        }

        private void OnViewLogClick(object sender, ItemClickEventArgs e)
        {
            List<string> messages = new List<string>();
            BindSelectedProducts(AxisProductBrowser.Settings.LocalFolder, ref messages);
            if (messages.Count > 0)
            {
                XtraMessageBox.Show(string.Join(Environment.NewLine, messages));
            }
        }

        private void OnPlaceClick(object sender, ItemClickEventArgs e)
        {
            this.wexSource.BeginUpdate();
            // Same sequence as OnLoadClick with the Place mode.
            method = Method.Place;
            selectedNames.Clear();
            DisplayedProducts = FilterGridProducts();
            this.wexSource.EndUpdate();
        }

        private void OnPlaceSelectedClick(object sender, ItemClickEventArgs e)
        {
            this.wexSource.BeginUpdate();
            // Same sequence as OnLoadClick with the PlaceSelected mode.
            method = Method.PlaceSelected;
            selectedNames.Clear();
            DisplayedProducts = FilterGridProducts();
            this.wexSource.EndUpdate();
        }

        private void OnPrintClick(object sender, EventArgs e)
        {
            // The print dialog opens only when the print control reports that printing is
            // available.
            if (printControl.IsPrintingAvailable)
                printControl.ShowPrintDialog();
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            ResetFiltersToDefaults();
        }

        private void OnSelectRowsClick(object sender, ItemClickEventArgs e)
        {
            // Only sets Selected on the grid's highlighted rows and never clears it; RefreshData
            // then redraws the view with the new flags.
            foreach (var item in wexSource.GetSelectedRows())
            {
                if (wexSource.GetRow(item) is ProductNew prod)
                {
                    prod.Selected = true;
                }
            }
            wexSource.RefreshData();
        }

        private void OnFavoriteClick(object sender, ItemClickEventArgs e)
        {
            // Toggles the current product's flag, then adds or removes the favorite to match the
            // new value. A null current product does nothing.
            ProductNew productSelected = currentProduct;
            if (productSelected != null)
            {
                productSelected.IsFavorite = !productSelected.IsFavorite;
                bool isFavorite = productSelected.IsFavorite;
                if (isFavorite) { AddFavorite(productSelected); } else { RemoveFavorite(productSelected); }
                wexSource.RefreshData();
            }
        }

        #endregion
    }
}

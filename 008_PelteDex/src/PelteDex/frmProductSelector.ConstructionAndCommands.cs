/*
 * Builds and runs the product picker window for a Revit external command. The constructor loads
 * settings and decides whether to force a refresh. It then fills Products in one of two ways: the
 * classic path gets a token and an online config, falling back to a saved local copy, and calls
 * LoadProducts; the other path calls FetchProducts. After that it removes two fixed ids from both
 * product lists and binds the grid and lookups. The handlers below switch the grid between
 * Products and the static localProducts, set each row's Selected flag and start Load or Place
 * processing on the filtered products. Static fields such as IsOffline, ForceRefresh,
 * localProducts and the lookup lists are shared by every instance of the form and keep their
 * values between instances.
 */
using PelteDex.RenraBex;
using PelteDex.CommonFunctions;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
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
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// One static HttpClient serves every form instance, so it is never created per request.
        /// </summary>
        public static readonly HttpClient httpClient = new HttpClient();
        private static Action<IEnumerable<IGrouping<string, ProductNew>>, WinExplorerView> groupingAction = DelegateCache.Instance.RefreshGroupImages;
        /// <summary>
        /// Written only by OnLocalModeChanged from the state of CheckItem; it decides which list
        /// the grid shows.
        /// </summary>
        private static bool IsOffline = false;
        /// <summary>
        /// The constructor replaces the initial true with the cache setting ANDed with a live
        /// connection check, so this value never reaches a fetch unchanged.
        /// </summary>
        private static bool ForceRefresh = true;
        /// <summary>
        /// Emptied at the start of each Load or Place command before ProcessSelectedProducts runs.
        /// </summary>
        private List<string> pendingNames = new List<string>();
        private string filterText = string.Empty;
        private Locker productLocker = new Locker();
        private string manualPath = string.Empty;
        private string supportPath = string.Empty;
        private string releaseNotesPath = string.Empty;
        private frmProductSelector.FilterSettings activeFilters = new frmProductSelector.FilterSettings();
        /// <summary>
        /// With an initial and maximum count of 1, at most one caller can hold this at a time,
        /// across all instances, because it is static.
        /// </summary>
        private static readonly SemaphoreSlim loadSemaphore = new SemaphoreSlim(1, 1);
        private static bool isLoading = false;
        public static List<GenericItem> analyticsComputeCapabilitiesList = new List<GenericItem>();
        public static List<Environments> environmentsList = new List<Environments>();
        /// <summary>
        /// Static, so it outlives the form; in offline mode the grid is bound to it instead of
        /// Products.
        /// </summary>
        public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
        public static bool metricDisplay = true;
        public static List<Types> officialTypeList = new List<Types>();
        public static List<Panoramics> panoramicsList = new List<Panoramics>();
        public static List<GenericItem> resolutionsList = new List<GenericItem>();
        public static List<Series> seriesList = new List<Series>();
        public static List<Types> typeList = new List<Types>();
        /// <summary>
        /// These three lists feed the status, category and type lookups. Each one's first entry
        /// comes from the same resource string and is set as that lookup's initial value.
        /// </summary>
        private BindingList<string> statusOptions = new BindingList<string>();
        private BindingList<string> categoryOptions = new BindingList<string>();
        private BindingList<string> typeOptions = new BindingList<string>();
        private BindingList<ProductNew> filteredProducts = new BindingList<ProductNew>();
        public frmProductSelector(Autodesk.Revit.UI.ExternalCommandData commandData, ProductNew preSelectedProduct = null)
        {
            // The command data is stored first, before any settings or API work.
            SetCommandData(commandData);
            this.PreselectedProduct = preSelectedProduct;
            // Settings must be loaded before UseRedisCache is read. ForceRefresh ends up true only
            // when the setting is on and IsRedisConnected returns true; if the setting is on but
            // there is no connection, it is false.
            PelteDex.RenraBex.Settings.Load();
            ForceRefresh = PelteDex.RenraBex.Settings.UseRedisCache;
            if (ForceRefresh)
            {
                ForceRefresh = TelnoBex.API.IsRedisConnected();
            }
            // The DPI and auto-scale switches are set before InitializeComponent so the controls
            // it creates pick them up.
            WindowsFormsSettings.AllowDpiScale = true;
            WindowsFormsSettings.AllowAutoScale = DefaultBoolean.True;
            InitializeComponent();
            SimpleLabel3.Visibility = LayoutVisibility.Always;
            LayoutItem15.Visibility = LayoutVisibility.Always;
            // Loaded images are kept when the data source changes, which happens whenever the grid
            // swaps between Products and localProducts.
            ProductGridView.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;
            // The caption is a format string filled with the version of the executing assembly.
            LabelControl.Text = string.Format(ResourceStrings.GetString(271227978), Assembly.GetExecutingAssembly().GetName().Version);
            // Both registry values are read outside the try so that the catch block can also pass
            // methods to LoadProducts.
            var methods = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, ResourceStrings.GetString(271229742));
            var configUrl = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, ResourceStrings.GetString(271229725));
            try
            {
                if (PelteDex.RenraBex.Settings.UseClassicApi)
                {
                    AuthToken = API.GetToken(ResourceStrings.GetString(271229714), ResourceStrings.GetString(271229805), Properties.Settings.Default.apiTokenURL);
                    var configText = string.Empty;
                    var linkErrorsCH = new Dictionary<string, string>();
                    // The registry URL is used only when it is a non-empty string that forms a
                    // well-formed absolute URI; in every other case null is passed as the last
                    // argument.
                    if (configUrl != null && configUrl is string && string.IsNullOrEmpty(configUrl.ToString()) == false && Uri.IsWellFormedUriString(configUrl.ToString(), UriKind.Absolute))
                    {
                        OnlineConfig = API.GetConfig(AuthToken, ref configText, Global.apiConfigURL, ForceRefresh, ResourceStrings.GetString(271229768), ref linkErrorsCH, configUrl.ToString());
                    }
                    else
                    {
                        OnlineConfig = API.GetConfig(AuthToken, ref configText, Global.apiConfigURL, ForceRefresh, ResourceStrings.GetString(271229768), ref linkErrorsCH, null);
                    }
                    // Errors that GetConfig collects are sent as a single telemetry event tagged
                    // with the declaring type name and the method name, joined by a resource
                    // separator.
                    if (linkErrorsCH.Count > 0)
                    {
                        TelemetryReporter.TrackEvent(ResourceStrings.GetString(271229101), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ResourceStrings.GetString(271249656) + MethodBase.GetCurrentMethod()?.Name, linkErrorsCH, null);
                    }
                    // Any returned config text is written to the local folder, which gives the
                    // fallbacks below and in the catch block a file to read.
                    if (string.IsNullOrEmpty(configText) == false)
                    {
                        TelnoBex.API.SaveJsonFile(configText, PelteDex.RenraBex.Settings.LocalFolder + ResourceStrings.GetString(271245731) + Properties.Settings.Default.ConfigOnlineFile);
                    }
                    // When no online config came back, ButtonItem265 is shown and the saved local
                    // copy is tried instead.
                    if (OnlineConfig == null)
                    {
                        ButtonItem265.Visibility = BarItemVisibility.Always;
                        if (API.LoadConfigJSON(out Config local, PelteDex.RenraBex.Settings.LocalFolder + ResourceStrings.GetString(271245731) + Properties.Settings.Default.ConfigOnlineFile))
                        {
                            OnlineConfig = local;
                        }
                    }
                    // LoadProducts is called even when OnlineConfig is still null because both the
                    // online and local loads failed.
                    LoadProducts(OnlineConfig, methods);
                }
                else
                {
                    var linkErrorsCH = new Dictionary<string, string>();
                    // On this path no config is fetched; FetchProducts fills the products itself
                    // and reports link errors through the ref dictionary.
                    FetchProducts(ForceRefresh, ref linkErrorsCH);
                    if (linkErrorsCH.Count > 0)
                    {
                        TelemetryReporter.TrackEvent(ResourceStrings.GetString(271232318), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ResourceStrings.GetString(271249656) + MethodBase.GetCurrentMethod()?.Name, linkErrorsCH, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure above is logged and shown, then the saved config file is tried. If
                // that also fails, Products is set to an empty list so the code after the catch
                // still has a list to work on.
                ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(ex.Message ?? string.Empty);
                XtraMessageBox.Show(ex.Message);
                if (API.LoadConfigJSON(out Config local, PelteDex.RenraBex.Settings.LocalFolder + ResourceStrings.GetString(271245731) + Properties.Settings.Default.ConfigOnlineFile))
                {
                    OnlineConfig = local;
                    LoadProducts(OnlineConfig, methods);
                }
                else
                {
                    Products = new BindingList<ProductNew>();
                }
            }
            // Enumerable.All stops at the first element for which the delegate returns false, so
            // each product is visited only as long as AssignLocalFolder keeps returning true.
            Products.All(DelegateCache.Instance.AssignLocalFolder);
            // These two ids are removed from both the online and local lists before anything is
            // bound, so they never reach the grid.
            long firstId = 59999L;
            long secondId = 60005L;
            RemoveProduct(Products, firstId);
            RemoveProduct(Products, secondId);
            RemoveProduct(localProducts, firstId);
            RemoveProduct(localProducts, secondId);
            localProducts.All(DelegateCache.Instance.AssignLocalFolderCopy);
            // The grid starts on the online list; OnLocalModeChanged can later switch it to
            // localProducts.
            ProductGrid.DataSource = Products;
            // One list is the data source for both unit lookups. Each entry passes the same
            // resource string as both of its constructor arguments.
            BindingList<DisplayUnits> displayUnits = new BindingList<DisplayUnits>();
            displayUnits.Add(new DisplayUnits(ResourceStrings.GetString(271229518), ResourceStrings.GetString(271229518)));
            displayUnits.Add(new DisplayUnits(ResourceStrings.GetString(271245672), ResourceStrings.GetString(271245672)));
            displayUnits.Add(new DisplayUnits(ResourceStrings.GetString(271228333), ResourceStrings.GetString(271228333)));
            displayUnits.Add(new DisplayUnits(ResourceStrings.GetString(271228316), ResourceStrings.GetString(271228316)));
            LookUp4.Properties.DataSource = displayUnits;
            LookUp4.Properties.DisplayMember = ResourceStrings.GetString(271228311);
            LookUp4.Properties.ValueMember = ResourceStrings.GetString(271228289);
            // Both unit editors start at the saved DefaultSystem value, which must match one of
            // the ValueMember values to show as selected.
            LookUp4.EditValue = PelteDex.RenraBex.Settings.DefaultSystem;
            LookUpEditExtension.AsComboBox(LookUp4, ResourceStrings.GetString(271228311), ResourceStrings.GetString(271228311), true, false, false);
            DefaultSystemEdit.Properties.DataSource = displayUnits;
            DefaultSystemEdit.Properties.DisplayMember = ResourceStrings.GetString(271228311);
            DefaultSystemEdit.Properties.ValueMember = ResourceStrings.GetString(271228289);
            DefaultSystemEdit.EditValue = PelteDex.RenraBex.Settings.DefaultSystem;
            LookUpEditExtension.AsComboBox(DefaultSystemEdit, ResourceStrings.GetString(271228311), ResourceStrings.GetString(271228311), true, false, false);
            statusOptions.Add(ResourceStrings.GetString(271228405));
            statusOptions.Add(ResourceStrings.GetString(271252394));
            statusOptions.Add(ResourceStrings.GetString(271252376));
            LookUp7.Properties.DataSource = statusOptions;
            LookUp7.EditValue = statusOptions.First<string>();
            categoryOptions.Add(ResourceStrings.GetString(271228405));
            categoryOptions.Add(ResourceStrings.GetString(271228385));
            categoryOptions.Add(ResourceStrings.GetString(271228372));
            categoryOptions.Add(ResourceStrings.GetString(271228367));
            categoryOptions.Add(ResourceStrings.GetString(271228355));
            LookUp8.Properties.DataSource = categoryOptions;
            LookUp8.EditValue = categoryOptions.First<string>();
            typeOptions.Add(ResourceStrings.GetString(271228405));
            typeOptions.Add(ResourceStrings.GetString(271228208));
            typeOptions.Add(ResourceStrings.GetString(271228190));
            typeOptions.Add(ResourceStrings.GetString(271228165));
            typeOptions.Add(ResourceStrings.GetString(271228268));
            LookUp9.Properties.DataSource = typeOptions;
            LookUp9.EditValue = typeOptions.First<string>();
            // When the form opens for a product chosen in advance, the grid allows only one
            // selected row.
            if (this.PreselectedProduct != null)
            {
                ProductGridView.OptionsSelection.MultiSelect = false;
            }
        }

        /// <summary>
        /// Counts the products whose Local flag is false, shows that count in the status bar and
        /// updates the buttons through both UpdateButtonStates overloads. Any exception is
        /// swallowed; for example, a sender that is not a BindingList gives a null list and the
        /// update is skipped.
        /// </summary>
        private void OnProductsListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                var products = sender as BindingList<ProductNew>;
                // Local is cast to bool, so each product is expected to carry a bool value there.
                int count = products.Where(product => (bool)product.Local == false).ToList().Count;
                StatusItem.Caption = string.Format(ResourceStrings.GetString(271228255), count);
                UpdateButtonStates();
                UpdateButtonStates(count);
            }
            catch { }
        }

        /// <summary>
        /// Appends a suffix to each name that equals one of five resource strings. The checks run
        /// in order and only the first match applies; names that match none are left unchanged. The
        /// list is changed in place.
        /// </summary>
        private static void AppendNameSuffixes(ref List<string> names)
        {
            for (int i = 0; i < names.Count; i++)
            {
                string name = names[i];
                if (name == ResourceStrings.GetString(271228225))
                {
                    names[i] += ResourceStrings.GetString(271227632);
                }
                else if (name == ResourceStrings.GetString(271227569))
                {
                    names[i] += ResourceStrings.GetString(271227621);
                }
                else if (name == ResourceStrings.GetString(271227553))
                {
                    names[i] += ResourceStrings.GetString(271227607);
                }
                else if (name == ResourceStrings.GetString(271227537))
                {
                    names[i] += ResourceStrings.GetString(271227595);
                }
                else if (name == ResourceStrings.GetString(271227521))
                {
                    names[i] += ResourceStrings.GetString(271227448);
                }
            }
        }

        /// <summary>
        /// The border and the maximize and minimize boxes are reset to sizable before the settings
        /// are written. OnFormShown turns them off while the form is open.
        /// </summary>
        private void OnFormClosing(object sender, CancelEventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            // Settings changed by the handlers below are saved to storage only here, when the form
            // closes.
            PelteDex.RenraBex.Settings.Save();
        }

        /// <summary>
        /// The window is fixed-size without maximize or minimize while shown; OnFormClosing undoes
        /// this.
        /// </summary>
        private void OnFormShown(object sender, EventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        /// <summary>
        /// Writes localProducts to the products file in the local folder. The confirmation appears
        /// only when SaveJson returns true; a failure shows nothing.
        /// </summary>
        private void OnSaveProductsClick(object sender, ItemClickEventArgs e)
        {
            if (TelnoBex.API.SaveJson(localProducts, PelteDex.RenraBex.Settings.LocalFolder + ResourceStrings.GetString(271245731) + Properties.Settings.Default.ProductsFile))
            {
                XtraMessageBox.Show(ResourceStrings.GetString(271227438));
            }
        }

        private void OnPlaceholderClick(object sender, ItemClickEventArgs e)
        {
        }

        private void OnCollapseGroupsClick(object sender, ItemClickEventArgs e)
        {
            ProductGridView.CollapseAllGroups();
        }

        private void OnExpandGroupsClick(object sender, ItemClickEventArgs e)
        {
            ProductGridView.ExpandAllGroups();
        }

        private void OnEmptyItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// The link text is handed to the shell, which opens it with the default handler.
        /// </summary>
        private void OnHyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            Process.Start(e.Link);
        }

        /// <summary>
        /// Fetches the online config again and reloads the products. A new token is requested on
        /// every click. Unlike in the constructor, the registry URL is passed without the
        /// well-formed URI check, and the returned config text is not saved to disk.
        /// </summary>
        private void OnRefreshOnlineConfigClick(object sender, ItemClickEventArgs e)
        {
            var methods = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, ResourceStrings.GetString(271229742));
            var configUrl = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, ResourceStrings.GetString(271229725));
            var configText = string.Empty;
            Dictionary<string, string> linkErrorsCH = new Dictionary<string, string>();
            OnlineConfig = TelnoBex.API.GetConfig(TelnoBex.API.GetToken(ResourceStrings.GetString(271229714), ResourceStrings.GetString(271229805), Properties.Settings.Default.apiTokenURL), ref configText, Global.apiConfigURL, ForceRefresh, ResourceStrings.GetString(271229768), ref linkErrorsCH, configUrl?.ToString());
            if (linkErrorsCH.Count > 0)
            {
                TelemetryReporter.TrackEvent(ResourceStrings.GetString(271229101), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ResourceStrings.GetString(271249656) + MethodBase.GetCurrentMethod()?.Name, linkErrorsCH, null);
            }
            // Products are reloaded before the button visibility is updated; ButtonItem265 stays
            // visible only while OnlineConfig is null.
            LoadProducts(OnlineConfig, methods);
            if (OnlineConfig == null)
            {
                ButtonItem265.Visibility = BarItemVisibility.Always;
            }
            else
            {
                ButtonItem265.Visibility = BarItemVisibility.Never;
            }
        }

        private void OnReleaseNotesClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(releaseNotesPath);
        }

        private void OnSupportClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(supportPath);
        }

        /// <summary>
        /// Asks for a yes/no confirmation. Then it gathers every product row the grid currently
        /// has, passes them to DownloadAllProducts for the local folder, rescans local products and
        /// reapplies the current mode. Collected errors are shown together at the end.
        /// </summary>
        private void OnDeleteLocalClick(object sender, ItemClickEventArgs e)
        {
            if (XtraMessageBox.Show(this, ResourceStrings.GetString(271227418) + Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(271227516) + PelteDex.RenraBex.Settings.LocalFolder + ResourceStrings.GetString(271227511), ResourceStrings.GetString(271227498), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, DefaultBoolean.True) == DialogResult.No)
            {
                return;
            }
            BindingList<ProductNew> products = new BindingList<ProductNew>();
            // Row handles are walked from 0 up to the first invalid handle. Rows that are not
            // ProductNew are skipped.
            for (int i = 0; ProductGridView.IsValidRowHandle(i); i++)
            {
                ProductNew productNew = ProductGridView.GetRow(i) as ProductNew;
                if (productNew == null)
                {
                    continue;
                }
                products.Add(productNew);
            }
            List<string> downloadErrors = new List<string>();
            DownloadAllProducts(PelteDex.RenraBex.Settings.LocalFolder, products, ref downloadErrors);
            RefreshLocalProducts(PelteDex.RenraBex.Settings.LocalFolder);
            // Called with null arguments; OnLocalModeChanged reads the state of CheckItem, not its
            // parameters, so rebinding the grid and refreshing filters works here too.
            OnLocalModeChanged(null, null);
            if (downloadErrors.Count > 0)
            {
                XtraMessageBox.Show(string.Join(Environment.NewLine, downloadErrors));
            }
        }

        private void OnManualClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(manualPath);
        }

        /// <summary>
        /// Responds only to the ellipsis button. The local folder is created if it is missing. If
        /// creating it fails, two messages are shown: the creation error and then the final
        /// message, because folder stays null.
        /// </summary>
        private void OnBrowseFolderClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != ButtonPredefines.Ellipsis)
            {
                return;
            }
            DirectoryInfo folder = null;
            if (Directory.Exists(PelteDex.RenraBex.Settings.LocalFolder))
            {
                folder = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalFolder);
            }
            else
            {
                try
                {
                    folder = Directory.CreateDirectory(PelteDex.RenraBex.Settings.LocalFolder);
                }
                catch
                {
                    XtraMessageBox.Show(ResourceStrings.GetString(271227477) + PelteDex.RenraBex.Settings.LocalFolder + ResourceStrings.GetString(271227833));
                }
            }
            if (folder != null)
            {
                // The dialog runs on its own thread, set to STA below because the shell folder
                // dialog needs a single-threaded apartment. Join blocks the caller until the
                // dialog closes. Cancel leaves the setting unchanged.
                Thread thread = new Thread(() =>
                {
                    this.FolderBrowser = new FolderBrowserDialog();
                    this.FolderBrowser.SelectedPath = PelteDex.RenraBex.Settings.LocalFolder;
                    this.FolderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;
                    this.FolderBrowser.ShowNewFolderButton = true;
                    if (this.FolderBrowser.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    PelteDex.RenraBex.Settings.LocalFolder = this.FolderBrowser.SelectedPath;
                    // On this worker thread InvokeRequired is true, so SetDefaultFolder is queued
                    // to the editor's thread. It runs only after Join returns and the message loop
                    // resumes.
                    if (this.can.InvokeRequired)
                    {
                        MethodInvoker methodInvoker = new MethodInvoker(SetDefaultFolder);
                        this.can.BeginInvoke(methodInvoker);
                        return;
                    }
                    this.can.EditValue = PelteDex.RenraBex.Settings.LocalFolder;
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
                return;
            }
            XtraMessageBox.Show(ResourceStrings.GetString(271227826) + PelteDex.RenraBex.Settings.LocalFolder + ResourceStrings.GetString(271227804));
        }

        /// <summary>
        /// A typed path is stored only if it names an existing directory; any other text is ignored
        /// and the previous setting stays.
        /// </summary>
        private void OnLocalFolderChanged(object sender, EventArgs e)
        {
            object editValue = this.can.EditValue;
            if (editValue != null && Directory.Exists(editValue.ToString()))
            {
                PelteDex.RenraBex.Settings.LocalFolder = editValue.ToString();
            }
        }

        private void OnWebsiteClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(ResourceStrings.GetString(271227791));
        }

        /// <summary>
        /// Clears Selected on every filtered product. The lambda always returns true, so All visits
        /// each item. BeginUpdate and EndUpdate batch the grid redraw.
        /// </summary>
        private void OnDeselectAllProducts(object sender, EventArgs e)
        {
            this.ProductGridView.BeginUpdate();
            var gridProducts = GetFilteredProducts();
            gridProducts.All(product =>
            {
                product.Selected = false;
                return true;
            });
            this.ProductGridView.EndUpdate();
        }

        private void OnBlankItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Exports the selected products to the local folder and shows any collected errors, one
        /// per line.
        /// </summary>
        private void OnValidateLocalClick(object sender, ItemClickEventArgs e)
        {
            var errors = new List<string>();
            ExportSelectedProducts(PelteDex.RenraBex.Settings.LocalFolder, ref errors);
            if (errors.Count > 0)
            {
                XtraMessageBox.Show(string.Join(Environment.NewLine, errors));
            }
        }

        /// <summary>
        /// Sets the static mode to Load and clears pendingNames before handing the filtered
        /// products to ProcessSelectedProducts. The mode stays set in the static field after the
        /// call.
        /// </summary>
        private void OnLoadMethodClick(object sender, ItemClickEventArgs e)
        {
            ProductGridView.BeginUpdate();
            method = Method.Load;
            pendingNames.Clear();
            ProcessSelectedProducts(GetFilteredProducts());
            ProductGridView.EndUpdate();
        }

        /// <summary>
        /// Runs the same export into the local folder as the validate command and shows the names
        /// it collects, one per line.
        /// </summary>
        private void OnCheckLocalFilesClick(object sender, ItemClickEventArgs e)
        {
            var duplicateNames = new List<string>();
            ExportSelectedProducts(PelteDex.RenraBex.Settings.LocalFolder, ref duplicateNames);
            if (duplicateNames.Count > 0)
            {
                XtraMessageBox.Show(string.Join(Environment.NewLine, duplicateNames));
            }
        }

        /// <summary>
        /// Same sequence as the Load command, but with the mode set to Place.
        /// </summary>
        private void OnPlaceMethodClick(object sender, ItemClickEventArgs e)
        {
            this.ProductGridView.BeginUpdate();
            frmProductSelector.method = Method.Place;
            this.pendingNames.Clear();
            ProcessSelectedProducts(GetFilteredProducts());
            this.ProductGridView.EndUpdate();
        }

        /// <summary>
        /// The print dialog opens only when the editor reports that printing is available;
        /// otherwise the click does nothing.
        /// </summary>
        private void OnPrintClick(object sender, EventArgs e)
        {
            if (this.RichTextEditor.IsPrintingAvailable)
            {
                this.RichTextEditor.ShowPrintDialog();
            }
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            UpdateChecker.CheckForUpdates();
        }

        /// <summary>
        /// Copies the grid's highlighted rows into each product's Selected flag, which is separate
        /// from the grid's own row selection. RefreshData redraws the rows with the new values.
        /// </summary>
        private void OnSelectRowsClick(object sender, ItemClickEventArgs e)
        {
            foreach (var rowHandle in this.ProductGridView.GetSelectedRows())
            {
                if (this.ProductGridView.GetRow(rowHandle) is ProductNew product)
                {
                    product.Selected = true;
                }
            }
            this.ProductGridView.RefreshData();
        }

        /// <summary>
        /// Flips the favorite flag of the current product and then adds it to or removes it from
        /// the favorites to match the new value. Nothing happens when no product is current.
        /// </summary>
        private void OnToggleFavoriteClick(object sender, ItemClickEventArgs e)
        {
            var product = this.SelectedProduct;
            if (product == null)
            {
                return;
            }

            product.IsFavorite = !product.IsFavorite;
            if (product.IsFavorite)
            {
                AddFavorite(product);
            }
            else
            {
                RemoveFavorite(product);
            }

            this.ProductGridView.RefreshData();
        }

        /// <summary>
        /// Clears Selected on the highlighted rows only, unlike OnDeselectAllProducts, which clears
        /// it on every filtered product.
        /// </summary>
        private void OnDeselectRowsClick(object sender, ItemClickEventArgs e)
        {
            foreach (var rowHandle in ProductGridView.GetSelectedRows())
            {
                ProductNew product = ProductGridView.GetRow(rowHandle) as ProductNew;
                if (product != null)
                {
                    product.Selected = false;
                }
            }

            ProductGridView.RefreshData();
        }

        /// <summary>
        /// The checkbox value is written to settings at once and saved to disk when the form
        /// closes.
        /// </summary>
        private void OnOverwriteChanged(object sender, EventArgs e)
        {
            PelteDex.RenraBex.Settings.OverwriteSharedFamilies = CheckEdit20.Checked;
        }

        /// <summary>
        /// The filter, category, type, status and search handlers all call ApplyFilters, so any one
        /// change reapplies the full filter set.
        /// </summary>
        private void OnFilterChanged(object sender, EventArgs e)
        {
            ApplyFilters();
        }

        /// <summary>
        /// Stores whether filters should be reset in offline mode; like the other settings, it is
        /// saved when the form closes.
        /// </summary>
        private void OnResetFilterChanged(object sender, EventArgs e)
        {
            PelteDex.RenraBex.Settings.ResetFilterOnOfflineMode = BackstageCheckEdit.Checked;
        }

        private void OnCategoryChanged(object sender, EventArgs e)
        {
            ApplyFilters();
        }

        private void OnTypeSelectionChanged(object sender, EventArgs e)
        {
            ApplyFilters();
        }

        /// <summary>
        /// Reads the offline state from CheckItem and rebinds the grid to localProducts or
        /// Products. ButtonItem and ButtonItem10 are disabled while offline, and the title changes.
        /// Errors from rescanning the local folder are ignored so the filters and view still
        /// refresh. Because IsOffline is static, the new value is seen by every instance.
        /// </summary>
        private void OnLocalModeChanged(object sender, ItemClickEventArgs e)
        {
            frmProductSelector.IsOffline = CheckItem.Checked;
            if (frmProductSelector.IsOffline)
            {
                ProductGrid.DataSource = frmProductSelector.localProducts;
                // ForceInitialize makes the grid set up its views for the new source at once,
                // before the filters are rebuilt.
                ProductGrid.ForceInitialize();
                ButtonItem.Enabled = !frmProductSelector.IsOffline;
                ButtonItem10.Enabled = !frmProductSelector.IsOffline;
                this.Text = ResourceStrings.GetString(271227860);
            }
            else
            {
                ProductGrid.DataSource = Products;
                ProductGrid.ForceInitialize();
                ButtonItem.Enabled = !frmProductSelector.IsOffline;
                ButtonItem10.Enabled = !frmProductSelector.IsOffline;
                this.Text = ResourceStrings.GetString(271227695);
            }
            try
            {
                RefreshLocalProducts(PelteDex.RenraBex.Settings.LocalFolder);
            }
            catch
            {
            }

            UpdateFilters();
            RefreshView();
        }

        /// <summary>
        /// Changing the status filter reapplies all filters.
        /// </summary>
        private void OnStatusChanged(object sender, EventArgs e)
        {
            ApplyFilters();
        }

        /// <summary>
        /// Each change to the search text reapplies all filters at once.
        /// </summary>
        private void OnSearchChanged(object sender, EventArgs e)
        {
            ApplyFilters();
        }
    }
}

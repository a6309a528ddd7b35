using PelteDex.RenraBex;
using PelteDex.CommonFunctions;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

namespace PelteDex
{
    /// <summary>
    /// product selector
    /// </summary>
    /// <seealso cref="DevExpress.XtraBars.Ribbon.RibbonForm" />
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {

        /// <summary>
        /// Whether the local catalogue is shown instead of the online one.
        /// </summary>
        private static bool isManualMode = false;

        /// <summary>
        /// Whether the redis cache is used.
        /// </summary>
        private static bool isUseRedisCache = true;

        /// <summary>
        /// The distinct list
        /// </summary>
        private System.Collections.Generic.List<string> productsInTheModel = new System.Collections.Generic.List<string>();

        /// <summary>
        /// test
        /// </summary>
        private string test = String.Empty;


        /// <summary>
        /// The revit exception locker
        /// </summary>
        private Locker revitExceptionLocker = new Locker();

        /// <summary>
        /// The hyper link query
        /// </summary>
        private string hyperLinkQuery = string.Empty;

        /// <summary>
        /// The hyper link excel catalogue
        /// </summary>
        private string hyperLinkExcelCatalogue = string.Empty;

        /// <summary>
        /// The hyper link new products
        /// </summary>
        private string hyperLinkNewProducts = string.Empty;

        /// <summary>
        /// The original filter
        /// </summary>
        private FilterSettings storedFilter = new FilterSettings();

        /// <summary>
        /// The file search options
        /// </summary>
        private System.ComponentModel.BindingList<string> fileSearchOptions = new System.ComponentModel.BindingList<string>();

        /// <summary>
        /// The place methods
        /// </summary>
        private System.ComponentModel.BindingList<string> displayUnitsPlace = new System.ComponentModel.BindingList<string>();

        /// <summary>
        /// The filtered products
        /// </summary>
        private System.ComponentModel.BindingList<ProductNew> filteredProducts = new System.ComponentModel.BindingList<ProductNew>();

        /// <summary>
        /// The resolution list
        /// </summary>
        public static System.Collections.Generic.List<GenericItem> resolutionsList = new System.Collections.Generic.List<GenericItem>();

        /// <summary>
        /// The analytics computeCapabilities list
        /// </summary>
        public static System.Collections.Generic.List<GenericItem> analyticsComputeCapabilitiesList = new System.Collections.Generic.List<GenericItem>();

        /// <summary>
        /// The environments list
        /// </summary>
        public static System.Collections.Generic.List<Environments> environmentsList = new System.Collections.Generic.List<Environments>();

        /// <summary>
        /// The types list
        /// </summary>
        public static System.Collections.Generic.List<Types> typeList = new System.Collections.Generic.List<Types>();

        /// <summary>
        /// The official type list
        /// </summary>
        public static System.Collections.Generic.List<Types> officialTypeList = new System.Collections.Generic.List<Types>();

        /// <summary>
        /// The series list
        /// </summary>
        public static System.Collections.Generic.List<Series> seriesList = new System.Collections.Generic.List<Series>();

        /// <summary>
        /// The document types
        /// </summary>
        private System.ComponentModel.BindingList<string> displayUnits = new System.ComponentModel.BindingList<string>();

        /// <summary>
        /// The panoramics list
        /// </summary>
        public static System.Collections.Generic.List<Panoramics> panoramicsList = new System.Collections.Generic.List<Panoramics>();

        /// <summary>
        /// The shared http client.
        /// </summary>
        public static readonly System.Net.Http.HttpClient httpClient = new HttpClient();

        /// <summary>
        /// The load semaphore
        /// </summary>
        private static readonly SemaphoreSlim loadSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Whether a load is running
        /// </summary>
        private static bool isLoading = false;

        /// <summary>
        /// The local products
        /// </summary>
        public static System.ComponentModel.BindingList<ProductNew> localProducts = new System.ComponentModel.BindingList<ProductNew>();

        /// <summary>
        /// is visible in metric units?
        /// </summary>
        public static bool metricDisplay = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="frmProductSelector" /> class.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        /// <param name="preSelectedProduct">The pre selected product.</param>
        public frmProductSelector(Autodesk.Revit.UI.ExternalCommandData commandData, ProductNew preSelectedProduct = null)
        {

            //init total variables.
            setData(commandData);

            //if selecting the Formula options
            PreselectedProduct = preSelectedProduct;
            Settings.Load();

            // Settings must be loaded before this flag is read. The flag is then narrowed by the
            // connection check, and every later GetConfig call in this form uses the result.
            isUseRedisCache = Settings.UseRedisCache;

            if (isUseRedisCache)
            {
                //checking that the redis server is working.
                isUseRedisCache = API.IsRedisConnected();
            }

            // These are set before InitializeComponent so the controls it creates pick up DPI
            // scaling.
            DevExpress.XtraEditors.WindowsFormsSettings.AllowDpiScale = true;
            DevExpress.XtraEditors.WindowsFormsSettings.AllowAutoScale = DefaultBoolean.True;

            InitializeComponent();
            lblCurrentFile.Visibility = LayoutVisibility.Always;
            layoutControlItemSelectedFamily.Visibility = LayoutVisibility.Always;

            //this is a bug preventing select/unselect family from working properly
            winExplorerView.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;

            // On the label we put the version of the application
            lblVersion.Text = string.Format(Messages.FrmProductSelectorLblVersionText, Assembly.GetExecutingAssembly().GetName().Version);

            // Both registry values are read once per construction. DocumentTypeShared goes to
            // ConfigVariableDefine; SharedDrive is the alternate configuration source.
            object registryValue = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "DocumentTypeShared");
            var registryValueSP = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "SharedDrive");

            try
            {
                //Token
                if (Settings.UseClassicApi)
                {
                    // A token is requested only on the classic API path. The other path obtains
                    // its configuration through GetFinalConfig.
                    token = TelnoBex.API.GetToken(Global.clientID, Global.clientSecret, Properties.Settings.Default.apiTokenURL); //Get token

                    //Get Online Config Solution.
                    string configValue = string.Empty;
                    Dictionary<string, string> responseHeaders = new Dictionary<string, string>(); //audit log value

                    // The shared-drive value is passed to GetConfig only when it is a non-empty
                    // string holding a well-formed absolute URI; otherwise null is passed.
                    if (registryValueSP != null && registryValueSP is string && !string.IsNullOrEmpty(registryValueSP.ToString()) && Uri.IsWellFormedUriString(registryValueSP.ToString(), UriKind.Absolute))
                    {
                        OnlineConfig = TelnoBex.API.GetConfig(token, ref configValue, Global.apiConfigURL, isUseRedisCache, Global.clientName, ref responseHeaders, registryValueSP.ToString());
                    }
                    else
                    {
                        OnlineConfig = TelnoBex.API.GetConfig(token, ref configValue, Global.apiConfigURL, isUseRedisCache, Global.clientName, ref responseHeaders, null);
                    }
                    //InfoLog api headers
                    if (responseHeaders.Count > 0)
                    {
                        // The audit entry is written only when the service returned headers. It is
                        // tagged with the declaring type and method name joined by Global.point.
                        LogHelper.LogInfoJson(Global.audit, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + Global.point + MethodBase.GetCurrentMethod()?.Name, responseHeaders, null);
                    }

                    //LOCAL: If has online then Save 
                    if (!string.IsNullOrEmpty(configValue))
                    {
                        // The fetched configuration text is written locally only when something
                        // came back. A failed or empty fetch leaves the previous local copy in
                        // place for the fallback below.
                        TelnoBex.API.SaveJsonFile(configValue, Settings.LocalFolder + Global.LSJ + Properties.Settings.Default.ConfigOnlineFile);
                    }

                    //get local configuration when configuration is null.
                    if (OnlineConfig == null)
                    {
                        // The shared label marks that no online configuration was received, even
                        // if a local copy is loaded next.
                        lblDocumentTypeShared.Visibility = BarItemVisibility.Always;

                        Config offlineModeConfiguration;

                        // This reads the same file written above, so offline mode shows the last
                        // configuration that was fetched successfully.
                        if (TelnoBex.API.LoadConfigJSON(out offlineModeConfiguration, Settings.LocalFolder + Global.LSJ + Properties.Settings.Default.ConfigOnlineFile))
                        {
                            OnlineConfig = offlineModeConfiguration;
                        }
                    }

                    // ConfigVariableDefine is called whether or not any configuration was found.
                    // OnlineConfig may still be null here.
                    ConfigVariableDefine(OnlineConfig, registryValue);
                }
                else
                {
                    Dictionary<string, string> responseHeaders = new Dictionary<string, string>(); //audit log value

                    GetFinalConfig(isUseRedisCache, ref responseHeaders);
                    //InfoLog api headers
                    if (responseHeaders.Count > 0)
                    {
                        LogHelper.LogInfoJson(Global.audit, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + Global.point + MethodBase.GetCurrentMethod()?.Name, responseHeaders, null);
                    }
                }



            }
            catch (System.Exception ex)
            {
                // Any failure in either configuration path ends up here. The user sees the
                // message, and the local copy is then tried.
                log4net.ILog Log4Net = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                Log4Net.Error(ex.Message ?? string.Empty);

                XtraMessageBox.Show(ex.Message);

                TelnoBex.Classes.Config offlineModeConfiguration;

                if (TelnoBex.API.LoadConfigJSON(out offlineModeConfiguration, Settings.LocalFolder + Global.LSJ + Properties.Settings.Default.ConfigOnlineFile))
                {
                    OnlineConfig = offlineModeConfiguration;
                    ConfigVariableDefine(OnlineConfig, registryValue);
                }
                else
                {
                    // With no local copy either, Products gets an empty list so the filtering
                    // below has a list to work on.
                    Products = new System.ComponentModel.BindingList<ProductNew>();
                }
            }

            #region Sort Local

            // Both thresholds are applied to the online and the local list, 59999 before 60005.
            long justNewProductsModificationRevitVersion = 59999; //new products are flag as 59999, not as 60000
            long fromModificationRevitVersion = 60005;

            SetFilteringSettings(Products, justNewProductsModificationRevitVersion);
            SetFilteringSettings(Products, fromModificationRevitVersion);
            SetFilteringSettings(localProducts, justNewProductsModificationRevitVersion);
            SetFilteringSettings(localProducts, fromModificationRevitVersion);

            // All is used only for its side effect. The lambda returns true so that All never
            // stops early and every local product gets the folder. Returning false would stop at
            // the first item.
            localProducts.All(a =>
            {
                a.LocalFolderBase = Settings.LocalFolder;
                return true;
            });

            System.ComponentModel.BindingList<string> keys = new System.ComponentModel.BindingList<string>();

            #endregion

            #region Data Source of Lookups

            //List of available display units for the detailed Family Editing Window
            var units = new System.ComponentModel.BindingList<DisplayUnits>();
            // Each unit uses the same text as code and display name. Settings.DefaultSystem must
            // therefore equal one of these texts to be selected.
            units.Add(new DisplayUnits(Messages.FrmProductSelectorToggleMetricFt, Messages.FrmProductSelectorToggleMetricFt));
            units.Add(new DisplayUnits(Messages.FrmProductSelectorToggleMetricInch, Messages.FrmProductSelectorToggleMetricInch));
            units.Add(new DisplayUnits(Messages.FrmProductSelectorToggleMetricMeter, Messages.FrmProductSelectorToggleMetricMeter));
            units.Add(new DisplayUnits(Messages.FrmProductSelectorToggleMetricMillimeter, Messages.FrmProductSelectorToggleMetricMillimeter));
            lkpUnits.Properties.DataSource = units;
            lkpUnits.Properties.DisplayMember = "DisplayName";
            lkpUnits.Properties.ValueMember = "Code";
            lkpUnits.EditValue = Settings.DefaultSystem;
            lkpUnits.AsComboBox("DisplayName", "DisplayName", true);

            //List of available display units for the Filter Window
            lkpUnitsEng.Properties.DataSource = units;
            lkpUnitsEng.Properties.DisplayMember = "DisplayName";
            lkpUnitsEng.Properties.ValueMember = "Code";
            lkpUnitsEng.EditValue = Settings.DefaultSystem;
            lkpUnitsEng.AsComboBox("DisplayName", "DisplayName", true);




            // The first entry of each of these lists is the empty option, and First() makes it the
            // default selection.
            displayUnits.Add(Messages.FrmProductSelectorDocumentTypeEmpty);
            displayUnits.Add(Messages.FrmProductSelectorDocumentTypeIM);
            displayUnits.Add(Messages.FrmProductSelectorDocumentTypeFM);
            lkpDocumentType.Properties.DataSource = displayUnits;
            lkpDocumentType.EditValue = displayUnits.First();

            fileSearchOptions.Add(Messages.FrmProductSelectorDocumentTypeEmpty);
            fileSearchOptions.Add(Messages.FrmProductSelectorFileSearchOption1);
            fileSearchOptions.Add(Messages.FrmProductSelectorFileSearchOption2);
            fileSearchOptions.Add(Messages.FrmProductSelectorFileSearchOption3);
            fileSearchOptions.Add(Messages.FrmProductSelectorFileSearchOption4);
            lookUpEditFileSearch.Properties.DataSource = fileSearchOptions;
            lookUpEditFileSearch.EditValue = fileSearchOptions.First();

            displayUnitsPlace.Add(Messages.FrmProductSelectorDocumentTypeEmpty);
            displayUnitsPlace.Add(Messages.FrmProductSelectorMethodemplaceMethodActiveViewHalf);
            displayUnitsPlace.Add(Messages.FrmProductSelectorMethodemplaceMethodActiveViewMinusHalf);
            displayUnitsPlace.Add(Messages.FrmProductSelectorMethodemplaceMethodActiveViewQuarter);
            displayUnitsPlace.Add(Messages.FrmProductSelectorMethodemplaceMethodActiveViewMinusQuarter);
            lkpFileMethodPlace.Properties.DataSource = displayUnitsPlace;
            lkpFileMethodPlace.EditValue = displayUnitsPlace.First();

            #endregion

            // We prepare the pre-selected product
            if (PreselectedProduct != null)
            {
                // With a preselected product the view allows only a single selection.
                winExplorerView.OptionsSelection.MultiSelect = false;
                //PreselectedProduct is only for formula family.
            }

        }

        /// <summary>
        /// Handles the ListChanged event of the Products control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ListChangedEventArgs"/> instance containing the event data.</param>
        private void Products_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Any exception here is swallowed, including a sender that is not a
            // BindingList<ProductNew>. In that case the caption, panel and button are left as they
            // were.
            int countElements = 0;

            try
            {

                var products = sender as System.ComponentModel.BindingList<ProductNew>;

                // This counts only items whose Selected is exactly true. A list with nothing
                // selected gives 0.
                countElements = products.Where(w => w.Selected == true).ToList().Count;


                barSelected.Caption = string.Format(Messages.ButtonLoadCountText, countElements);
                RefreshSelectionPanel();
                UpdateRepeatedButton(countElements);

            }
            catch
            {
                //skip, some columns appear and disappear from the datagrid
                //causing a false invalid operation

            }
        }


        /// <summary>
        /// Fixes the side codes.
        /// </summary>
        /// <param name="valuesInputs">The values inputs.</param>
        private static void FixSideCodes(ref System.Collections.Generic.List<String> valuesInputs)
        {
            // Entries are changed in place. Only an entry exactly equal to one of the four side
            // symbols gets a suffix; anything else stays as it is.
            for (int i = 0; i < valuesInputs.Count; i++)
            {
                // Switch cases require the Global symbols to be compile-time constants.
                switch (valuesInputs[i])
                {
                    case Global.LWideSymbol:
                        // For example, a list holding LWideSymbol and "A" becomes LWideSymbol +
                        // symbolX and "A".
                        valuesInputs[i] = valuesInputs[i] + Global.symbolX;
                        break;
                    case Global.RWideSymbol:
                        valuesInputs[i] = valuesInputs[i] + Global.symbolW;
                        break;
                    case Global.RINSymbol:
                        valuesInputs[i] = valuesInputs[i] + Global.symbolK;
                        break;
                    case Global.LINSymbol:
                        valuesInputs[i] = valuesInputs[i] + Global.symbolH;
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Handles the Closed event of the frmProductSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void frmProductSelector_FormClosed(object sender, CancelEventArgs e)
        {
            // This undoes what the Shown handler did: the border becomes sizable again and the
            // boxes come back. Settings are then saved.
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            Settings.Save();
        }

        /// <summary>
        /// Handles the Shown event of the frmProductSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void frmProductSelector_Shown(object sender, EventArgs e)
        {

            // Once the form is shown, its size is fixed and it cannot be maximised or minimised.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        /// <summary>
        /// Handles the ItemClick event of the SaveInternalCatalogue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void SaveInternalCatalogue_Click(object sender, ItemClickEventArgs e)
        {
            // The confirmation appears only when the save succeeded. A failed save shows nothing
            // here.
            if (API.SaveJson(localProducts, Settings.LocalFolder + Global.LSJ + Properties.Settings.Default.ProductsFile))
            {
                XtraMessageBox.Show(Messages.FrmProductSelectorInternalCatalogueSaved);
            }
        }

        /// <summary>
        /// Handles the ItemClick event of the barContainerItem1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barContainerItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Handles the ItemClick event of the toggleCollapseAllGroups control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void toggleCollapseAllGroups_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.winExplorerView.CollapseAllGroups();
        }

        /// <summary>
        /// Handles the ItemClick event of the toggleExpandAllGroups control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void toggleExpandAllGroups_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.winExplorerView.ExpandAllGroups();
        }

        /// <summary>
        /// Handles the Click event of the tgsVerbose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void tgsVerbose_Click(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Handles the HyperlinkClick event of the barHyperLink1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="HyperlinkClickEventArgs"/> instance containing the event data.</param>
        private void barHyperLink1_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            System.Diagnostics.Process.Start(e.Link);
        }

        /// <summary>
        /// Handles the ItemClick event of the barReloadOnlineCatalogue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barReloadOnlineCatalogue_ItemClick(object sender, ItemClickEventArgs e)
        {

            //Token
            object registryValue = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "DocumentTypeShared");
            object registryValueSP = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "SharedDrive");


            // A token is fetched on every reload, whichever API mode the constructor used.
            var token = TelnoBex.API.GetToken(Global.clientID, Global.clientSecret, Properties.Settings.Default.apiTokenURL); //Get token

            //Get Online Config Solution.
            string config = string.Empty;

            Dictionary<string, string> responseHeaders = new Dictionary<string, string>(); //audit log value

            // Unlike the constructor, the shared-drive value goes through without the URI check.
            // It is null when the registry value is absent.
            OnlineConfig = TelnoBex.API.GetConfig(token, ref config, Global.apiConfigURL, isUseRedisCache, Global.clientName, ref responseHeaders, registryValueSP?.ToString());

            //InfoLog request-response headers.
            if (responseHeaders.Count > 0)
            {
                LogHelper.LogInfoJson(Global.audit, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + Global.point + MethodBase.GetCurrentMethod()?.Name, responseHeaders, null);
            }

            // ConfigVariableDefine runs before the null check. The label below then reflects
            // whether the reload got a configuration.
            ConfigVariableDefine(OnlineConfig, registryValue);

            // The shared label is shown only while no configuration is loaded. A successful reload
            // hides it again.
            if (OnlineConfig == null)
            {
                lblDocumentTypeShared.Visibility = BarItemVisibility.Always;
            }
            else
            {
                lblDocumentTypeShared.Visibility = BarItemVisibility.Never;
            }


        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonSaveGitHub control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonSaveGitHub_ItemClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(hyperLinkNewProducts);
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonOpenExcelCatalogue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonOpenExcelCatalogue_ItemClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(hyperLinkExcelCatalogue);
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonGenerateCatalogue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonGenerateCatalogue_ItemClick(object sender, ItemClickEventArgs e)
        {
            //Generate an external excel catalogue with all the information

            if (XtraMessageBox.Show(this, Messages.FrmProductSelectorGenerateExcel + System.Environment.NewLine + System.Environment.NewLine + Messages.FrmProductSelectorTargetLocation + Settings.LocalFolder + Global.LSK, Messages.FrmProductSelectorTargetLocationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, DefaultBoolean.True) == DialogResult.No)
            {
                return;
            };

            var rowHandle = 0;

            System.ComponentModel.BindingList<ProductNew> products = new System.ComponentModel.BindingList<ProductNew>();

            // Data row handles start at 0 and run consecutively in view order. The loop stops at
            // the first invalid handle, so it collects the rows the view currently holds.
            while (this.winExplorerView.IsValidRowHandle(rowHandle))
            {
                ProductNew rowProduct = this.winExplorerView.GetRow(rowHandle) as ProductNew;

                // Rows that are not ProductNew are skipped instead of stopping the export.
                if (rowProduct != null)
                {
                    products.Add(rowProduct);
                }

                rowHandle++;

            }

            var errors = new List<string>();

            // The order matters: the catalogue is written first, then merged, then the grid is
            // rebound. Errors are shown only after all three steps have run.
            ExcelCatalogue(Settings.LocalFolder, products, ref errors);
            MergeCatalogues(Settings.LocalFolder);
            // The handler ignores its arguments and reads only the checkbox, so null is acceptable
            // here.
            barCheckitemLabelDocumetTypeSharedChange(null, null); //refresh information
            if (errors.Count > 0)
            {
                XtraMessageBox.Show(string.Join(System.Environment.NewLine, errors));
            }

        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonQuery control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonQuery_ItemClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(hyperLinkQuery);
        }

        /// <summary>
        /// Handles the ButtonPressed event of the buttonEdit1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void buttonEdit1_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

            // Only the Close-kind button opens the folder picker; other buttons do nothing.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
            {
                DirectoryInfo directoryInformation = null;

                //if directory does not exist
                if (!Directory.Exists(Settings.LocalFolder))
                {

                    try
                    {
                        DirectoryInfo di = System.IO.Directory.CreateDirectory(Settings.LocalFolder);
                        directoryInformation = di;
                    }
                    catch
                    {
                        // When the folder cannot be created, directoryInformation stays null.
                        XtraMessageBox.Show(Messages.FrmProductSelectorCatalogueWithouPermissions + Settings.LocalFolder + Global.whiteSpaceAxisCatalog);
                    }

                }
                else
                {
                    directoryInformation = new DirectoryInfo(Settings.LocalFolder);
                }



                // The picker is opened only when the local folder exists or was just created.
                if (directoryInformation != null)
                {
                    // FolderBrowserDialog needs an STA thread, so the dialog runs on its own
                    // thread. Join blocks the UI thread until the dialog closes.
                    System.Threading.Thread task = new Thread(() =>
                    {
                        folder = new FolderBrowserDialog();
                        folder.SelectedPath = Settings.LocalFolder;
                        folder.RootFolder = System.Environment.SpecialFolder.MyComputer;
                        folder.ShowNewFolderButton = true;

                        // Cancelling keeps the current local folder.
                        if (folder.ShowDialog() == DialogResult.Cancel)
                        {
                            return;
                        }
                        Settings.LocalFolder = folder.SelectedPath;

                        //UI in a different thread

                        if (textBuscarcarpetaLocal.InvokeRequired)
                        {
                            // This must stay BeginInvoke. The UI thread is blocked in Join, so
                            // Invoke would wait for it forever. The queued LocalFolderRead runs
                            // only after Join returns.
                            textBuscarcarpetaLocal.BeginInvoke(new MethodInvoker(LocalFolderRead));
                        }
                        else
                        {
                            textBuscarcarpetaLocal.EditValue = Settings.LocalFolder;
                        }




                    });

                    // The apartment state must be set before Start; it cannot be changed once the
                    // thread runs.
                    task.SetApartmentState(ApartmentState.STA);
                    task.Start();
                    task.Join();
                }
                else
                {
                    XtraMessageBox.Show(Messages.FrcProductSelectorFolderDoesNotExists + Settings.LocalFolder + Global.whiteSpaceOrHaventPermissions);
                }


            }

        }


        /// <summary>
        /// Handles the EditValueChanged event of the textBuscarcarpetaLocal control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void textBuscarcarpetaLocal_EditValueChanged(object sender, EventArgs e)
        {
            // A typed path is stored only if the folder exists. Text for a missing folder is
            // ignored and the setting keeps its old value.
            if (textBuscarcarpetaLocal.EditValue != null && Directory.Exists(textBuscarcarpetaLocal.EditValue.ToString()))
            {
                Settings.LocalFolder = textBuscarcarpetaLocal.EditValue.ToString();
            }
        }


        /// <summary>
        /// Handles the ItemClick event of the barButtonLoadTypeInfo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonLoadTypeInfo_ItemClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(Global.aboutLoadFamilies);
        }

        /// <summary>
        /// Handles the EditValueChanged event of the chkShowFamily control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void chkShowFamily_EditValueChanged(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate wrap the loop so the view redraws once, not once per
            // product.
            this.winExplorerView.BeginUpdate();

            System.ComponentModel.BindingList<ProductNew> productsToSelect = FilterBase();

            foreach (ProductNew productToSelect in productsToSelect)
            {
                // Every product in the current filtered set is unselected, not only the visible
                // rows.
                productToSelect.Selected = false;
            }



            this.winExplorerView.EndUpdate();
        }

        /// <summary>
        /// Handles the ItemClick event of the barStaticItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barStaticItemSelectionResume_ItemClick(object sender, ItemClickEventArgs e)
        {
        }


        /// <summary>
        /// Handles the ItemClick event of the barReloadLocalCatalogue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonReloadLocalCatalogue_ItemClick(object sender, ItemClickEventArgs e)
        {
            //Load localfolder
            System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
            LoadLocalCatalogue(Settings.LocalFolder, ref errors);
            if (errors.Count > 0)
            {
                XtraMessageBox.Show(string.Join(System.Environment.NewLine, errors));
            }
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonLoadDefaultView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonLoadDefaultView_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.winExplorerView.BeginUpdate();

            // The method must be set before Load, because it decides whether families are loaded
            // or placed.
            method = Method.Load;

            // The list is cleared so that a new run starts empty.
            this.productsInTheModel.Clear();

            Load(FilterBase());

            this.winExplorerView.EndUpdate();

        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonExcelCatalogue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonExcelCatalogue_ItemClick(object sender, ItemClickEventArgs e)
        {
            var errors = new List<string>();

            LoadLocalCatalogue(Settings.LocalFolder, ref errors);

            if (errors.Count > 0)
            {
                XtraMessageBox.Show(string.Join(System.Environment.NewLine, errors));
            }
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonPlace control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonPlace_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.winExplorerView.BeginUpdate();

            // Same sequence as the default load, but with the place method.
            method = Method.Place;

            this.productsInTheModel.Clear();

            Load(FilterBase());

            this.winExplorerView.EndUpdate();
        }

        /// <summary>
        /// Handles the Load event of the frmProductSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void frmProductSelector_Load(object sender, EventArgs e)
        {
            // The print dialog opens on load only when printing is available for the memo.
            if (memoEdit1.IsPrintingAvailable)
            {
                memoEdit1.ShowPrintDialog();
            };
        }

        /// <summary>
        /// Handles the Paint event of the lblCurrentFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void lblCurrentFile_Paint(object sender, EventArgs e)
        {
            // The label text is recomputed on every paint of the label.
            UpdateCurrentFileLabel();
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonAddSelectedFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonAddSelectedFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            // GetSelectedRows returns row handles. GetRow on a handle that is not a product gives
            // null, which is skipped.
            foreach (var rowIndex in this.winExplorerView.GetSelectedRows())
            {
                ProductNew productSelectedCellValue = this.winExplorerView.GetRow(rowIndex) as ProductNew;

                if (productSelectedCellValue != null)
                {
                    productSelectedCellValue.Selected = true;
                }
            }

            // RefreshData makes the view show the changed Selected values.
            this.winExplorerView.RefreshData();
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonSetAsFavorite control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonSetAsFavorite_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing happens when no product is current.
            ProductNew product = this.product;

            if (product != null)
            {
                // The favourite flag is flipped first, and the library is then synced to the new
                // value.
                product.IsFavorite = !product.IsFavorite;

                if (product.IsFavorite)
                {
                    AddToLibrary(product);
                }
                else
                {
                    RemoveFromLibrary(product);
                }

                this.winExplorerView.RefreshData();
            }

        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonRemoveSelectedFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonRemoveSelectedFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (var rowIndex in this.winExplorerView.GetSelectedRows())
            {
                ProductNew productSelectedCellValue = this.winExplorerView.GetRow(rowIndex) as ProductNew;

                if (productSelectedCellValue != null)
                {
                    productSelectedCellValue.Selected = false;
                }
            }

            this.winExplorerView.RefreshData();
        }

        /// <summary>
        /// Handles the EditValueChanged event of the repositoryItemCheckEditShared control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void repositoryItemCheckEditShared_EditValueChanged(object sender, EventArgs e)
        {
            // The setting follows the checkbox state immediately.
            Settings.OverwriteSharedFamilies = chkSharedParameter.Checked;
        }

        /// <summary>
        /// Handles the event of the barButtonResfresh control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void barButtonResfresh_ItemClick(object sender, EventArgs e)
        {
            FilterFamilies();
        }

        private void chofflineFilterReferenceModel_CheckedChanged(object sender, EventArgs e)
        {
            Settings.ResetFilterOnOfflineMode = chofflineFilterReferenceModel.Checked;
        }

        /// <summary>
        /// Handles the EditValueChanged event of the comboBoxEdit1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void comboBoxEdit1_EditValueChanged(object sender, EventArgs e)
        {
            FilterFamilies();
        }

        /// <summary>
        /// Handles the EditValueChanged event of the chkKeepSeriesVisibility control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void chkKeepSeriesVisibility_EditValueChanged(object sender, EventArgs e)
        {
            FilterFamilies();
        }

        /// <summary>
        /// Barcheckitems the label documet type shared change.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void barCheckitemLabelDocumetTypeSharedChange(object sender, ItemClickEventArgs e)
        {
            // We load / reload the list of families

            isManualMode = lblInexistentFolder.Checked;

            // In manual mode the grid shows the local catalogue and both reload buttons are
            // disabled. Otherwise it shows Products and the buttons are enabled.
            if (isManualMode)
            {
                winExplorerDataGrid.DataSource = localProducts;
                // ForceInitialize is called after each DataSource change, so the grid is built
                // before the filtering below runs.
                winExplorerDataGrid.ForceInitialize();



                this.barButtonReloadLocalCatalogue.Enabled = !isManualMode;
                this.barButtonReloadOnlineCatalogue.Enabled = !isManualMode;

                this.Text = Settings.ProductName + Global.whiteSpaceLocalCatalogue;
            }
            else
            {
                winExplorerDataGrid.DataSource = Products;
                winExplorerDataGrid.ForceInitialize();

                this.barButtonReloadLocalCatalogue.Enabled = !isManualMode;
                this.barButtonReloadOnlineCatalogue.Enabled = !isManualMode;
                this.Text = Settings.ProductName + Global.whiteSpaceOnlineCatalogue;
            }


            try
            {

                // A failed merge is ignored, so the standard-family filter and the selected count
                // are still refreshed.
                MergeCatalogues(Settings.LocalFolder);
            }
            catch
            {

            }

            ApplyIncludeStandardFamilies();
            RefreshSelectedCount();


        }

        /// <summary>
        /// Handles the EditValueChanged event of the lkpDocumentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void lkpDocumentType_EditValueChanged(object sender, EventArgs e)
        {
            FilterFamilies();
        }

        /// <summary>
        /// Handles the event of the exitFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void exitFilter_ItemClick(object sender, EventArgs e)
        {

            FilterFamilies();
        }

    }
}

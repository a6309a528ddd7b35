/*
 * Sets up the product selector form and handles its ribbon buttons, hyperlinks and local-folder
 * editor. The constructor loads saved settings, shows the add-in version, and fills the
 * display-unit, environment, data-source and panoramic pickers. It loads products only when the
 * Products list is null or empty and an internet connection is found. LoadProductsFile reads two
 * machine registry values and decides whether the cache is used. It then either fetches the online
 * configuration with a token, falling back to the cached config file when the fetch gives null or
 * throws, or takes the feg path; afterwards every product is stamped with the local folder.
 * Settings are loaded in the constructor and saved when the form closes.
 */
using PelteDex.RenraBex;
using PelteDex.CommonFunctions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraBars;
using DevExpress.XtraLayout.Utils;
using log4net;
using log4net.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Windows;
using DevExpress.Data.Helpers;
using DevExpress.XtraEditors.Mask;
using System.Net.Http;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Models;
using TelnoBex.Classes;
using TelnoBex;
using static PelteDex.RenraBex.Settings;
using static TelnoBex.API;
using static PelteDex.Log;
using AzureBlobRestAPI;
using static PelteDex.RenraBex.RegisterBase;
using Autodesk.Revit.DB.Structure;
using PelteDex.Views;
using Autodesk.Revit.DB.Mechanical;
using DevExpress.Utils;
using System.Windows.Forms;
using ComboBox = System.Windows.Forms.ComboBox;
using LookUpEdit = DevExpress.XtraEditors.LookUpEdit;
using ListViewItem = System.Windows.Forms.ListViewItem;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.Net.Http.Headers;

namespace PelteDex
{
    public partial class frmProductSelector
    {
        /// <summary>
        /// Being static and readonly, this single client is shared by every instance of the form
        /// for the life of the process.
        /// </summary>
        public static readonly HttpClient httpClient = new HttpClient();

        #region Variables

        /// <summary>
        /// Backs the environment picker eyh; the constructor adds three entries and selects the
        /// first one.
        /// </summary>
        private BindingList<string> Environments_Combo_Items = new BindingList<string>();
        /// <summary>
        /// Emptied by bbiLoad_ItemClick before feh runs.
        /// </summary>
        private List<string> selectedComputeCapabilities = new();
        private bool cloudFirst = false;
        private string revitVersion = string.Empty;
        private LookUpEdit EditedItem = null;

        // Access control locker
        private PelteDex.RenraBex.Locker locker = new PelteDex.RenraBex.Locker();
        /// <summary>
        /// These URLs start empty; bbiSales and bbiKnowledge hand whatever value salesUrl and
        /// knowledgeURL hold at click time to the shell.
        /// </summary>
        private string dashboardUrl = string.Empty;
        private string knowledgeURL = string.Empty;
        private string salesUrl = string.Empty;

        private FilterSettings filterSettings = new FilterSettings();
        /// <summary>
        /// Backs the data-source picker eyt; the first entry is selected at construction.
        /// </summary>
        private BindingList<string> DataSources = new BindingList<string>();
        /// <summary>
        /// Backs the panoramic picker eyz; the first entry is selected at construction.
        /// </summary>
        private BindingList<string> WaterPanoramics = new BindingList<string>();

        #endregion Variables

        public bool ApplicationIdleEnabled = false;
        public bool IdleEventRunning = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static, so the value survives across forms: LoadProductsFile resets it from Settings and
        /// keeps it true only if Redis answers, and bbiReloadConfig reuses the last value.
        /// </summary>
        private static bool useRedisCache = true;
        public static List<GenericItem> analyticsComputeCapabilitiesList = new List<GenericItem>();
        public static List<Environments> environmentsList = new List<Environments>();
        public static BindingList<ProductNew> localProducts = new BindingList<ProductNew>();
        public static bool metricDisplay = true;
        public static List<Types> officialTypeList = new List<Types>();
        public static List<Panoramics> panoramicsList = new List<Panoramics>();
        public static List<GenericItem> resolutionsList = new List<GenericItem>();
        public static List<Series> seriesList = new List<Series>();
        public static List<Types> typeList = new List<Types>();
        public static List<long?> siteDesignerIds = new List<long?>();
        /// <summary>
        /// Initial and maximum count of one, so at most one caller can hold it at a time.
        /// </summary>
        private static readonly SemaphoreSlim productsSemaphore = new SemaphoreSlim(1, 1);
        private static bool productsLoading = false;

        // CommandData for api calls - which are not directly executed by this executed by the frmProductSelector, but from other child windows, 
        public frmProductSelector(ExternalCommandData commandData, ProductNew preSelectedProduct = null)
        {
            CommandData = commandData;
            PreselectedProduct = preSelectedProduct;

            // Must run first, because the lines below read OverwriteSharedFamilies and
            // DefaultSystem, and LoadProductsFile reads LocalFolder, from Settings.
            PelteDex.RenraBex.Settings.Load();

            WindowsFormsSettings.AllowDpiScale = true;
            WindowsFormsSettings.AllowAutoScale = DevExpress.Utils.DefaultBoolean.True;

            // The controls configured below (fam, elb, ela, dno and the pickers) are touched only
            // after fha has run.
            fha();

            #region Other settings

            fam.Checked = PelteDex.RenraBex.Settings.OverwriteSharedFamilies;

            elb.Visibility = LayoutVisibility.Always;
            ela.Visibility = LayoutVisibility.Always;

            // Keeps already loaded images when the view's data source is replaced.
            dno.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;

            #endregion
            BindingList<DisplayUnits> displayUnits;
            try
            {
                var ver = Assembly.GetExecutingAssembly().GetName().Version;
                var convertedVersion = bq.ve(ver);
                var addinXMLVersion = bq.vi();
                dwr.Text = $"v{addinXMLVersion ?? convertedVersion.ToString()}, build {ver}";
            }
            catch
            {
                // Any exception while reading versions is swallowed here so the rest of the
                // constructor still runs.
                dwr.Text = "Addin version: N/A, Library version: N/A (Could not determine!)";
            }

            // A list that already holds products is kept as is; only a null or empty list triggers
            // a reload, and without internet it stays an empty list.
            if (Products == null || Products.Count == 0)
            {
                Products = new BindingList<ProductNew>();

                var internetConnected = TelnoBex.API.IsInternetConnected();

                if (internetConnected)
                {
                    LoadProductsFile();
                }
                else
                {
                    Products = new BindingList<ProductNew>();
                }
            }

            #region Offline oriented

            // One list instance feeds both ekv and dwt; each shows DisplayUnit, stores
            // SystemOfUnits, and starts at Settings.DefaultSystem.
            displayUnits = new BindingList<DisplayUnits>()
            {
                new DisplayUnits("Metric", "Metric")
                ,new DisplayUnits("Imperial", "Imperial")
                ,new DisplayUnits("<display unit 3>", "<display unit 3>")
                ,new DisplayUnits("<display unit 4>", "<display unit 4>")
            };

            ekv.Properties.DataSource = displayUnits;
            ekv.Properties.DisplayMember = "DisplayUnit";
            ekv.Properties.ValueMember = "SystemOfUnits";
            this.ekv.EditValue = PelteDex.RenraBex.Settings.DefaultSystem;
            this.ekv.AsComboBox(ekv.Properties.DisplayMember, ekv.Properties.DisplayMember, true, false, false);

            dwt.Properties.DataSource = displayUnits;
            dwt.Properties.DisplayMember = "DisplayUnit";
            dwt.Properties.ValueMember = "SystemOfUnits";
            this.dwt.EditValue = PelteDex.RenraBex.Settings.DefaultSystem;
            this.dwt.AsComboBox(dwt.Properties.DisplayMember, dwt.Properties.DisplayMember, true, false, false);

            Environments_Combo_Items.Add("<option 1>");
            Environments_Combo_Items.Add("<environment 2>");
            Environments_Combo_Items.Add("<environment 3>");
            eyh.Properties.DataSource = Environments_Combo_Items;
            eyh.EditValue = Environments_Combo_Items.First();

            DataSources.Add("<option 1>");
            DataSources.Add("<data source 2>");
            DataSources.Add("<data source 3>");
            DataSources.Add("<data source 4>");
            DataSources.Add("<data source 5>");
            eyt.Properties.DataSource = DataSources;
            eyt.EditValue = DataSources.First();

            WaterPanoramics.Add("<option 1>");
            WaterPanoramics.Add("<panoramic 2>");
            WaterPanoramics.Add("<panoramic 3>");
            WaterPanoramics.Add("<panoramic 4>");
            WaterPanoramics.Add("<panoramic 5>");
            eyz.Properties.DataSource = WaterPanoramics;
            eyz.EditValue = WaterPanoramics.First();

            #endregion

            // With a preselected product the view is limited to single selection.
            var isPreSelectedProductSpecified = PreselectedProduct != null;
            if (isPreSelectedProductSpecified)
            {
                dno.OptionsSelection.MultiSelect = false;
            }
        }

        private void LoadProductsFile()
        {
            // registryValue is passed straight to fef; configUrlValue is used only after the
            // well-formedness check below.
            object registryValue = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "<registry value A>");
            object configUrlValue = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "<registry value B>");

            // If the setting is off, the cache stays off; if it is on, it stays on only when
            // IsRedisConnected returns true.
            useRedisCache = PelteDex.RenraBex.Settings.UseRedisCache;
            if (useRedisCache)
            {
                useRedisCache = TelnoBex.API.IsRedisConnected();
            }

            try
            {
                // The classic branch runs regardless of connectivity; the feg branch needs offline
                // mode off and a live connection. If neither applies, nothing is fetched, but the
                // folder stamping and fff calls below still run.
                if (PelteDex.RenraBex.Settings.UseClassicApi)
                {
                    // The token is kept in the field dmy for this call and possibly later ones.
                    dmy = TelnoBex.API.GetToken("<api-username>", "<api-password>", Properties.Settings.dkd().apiTokenURL);
                    string configJson = string.Empty;
                    var errors = new Dictionary<string, string>();

                    // The registry value must be a non-empty string that parses as an absolute
                    // URI; for example a relative path such as "configs/main.json" fails and null
                    // is passed to GetConfig instead.
                    var hasConfigUrl = configUrlValue is string
                        && !string.IsNullOrEmpty(configUrlValue.ToString())
                        && Uri.IsWellFormedUriString(configUrlValue.ToString(), UriKind.Absolute);

                    if (hasConfigUrl)
                    {
                        OnlineConfig = TelnoBex.API.GetConfig(dmy, ref configJson, Global.apiConfigURL, useRedisCache, "<config name>", ref errors, configUrlValue.ToString());
                    }
                    else
                    {
                        OnlineConfig = TelnoBex.API.GetConfig(dmy, ref configJson, Global.apiConfigURL, useRedisCache, "<config name>", ref errors, null);
                    }

                    // Errors that GetConfig collected are passed to dr.agb together with the
                    // declaring type's full name and the method name.
                    if (errors.Count > 0)
                    {
                        dr.agb("<config event>", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "<separator>" + MethodBase.GetCurrentMethod()?.Name, errors, null);
                    }

                    // The file is written only when JSON came back, so an empty result leaves the
                    // previously saved copy untouched for the fallback below.
                    if (!string.IsNullOrEmpty(configJson))
                    {
                        TelnoBex.API.SaveJsonFile(configJson, PelteDex.RenraBex.Settings.LocalFolder + @"\" + Properties.Settings.dkd().ConfigOnlineFile);
                    }

                    // When no config came online, eyl is made visible and the last saved config
                    // file is tried instead.
                    if (OnlineConfig == null)
                    {
                        eyl.Visibility = BarItemVisibility.Always;
                        if (TelnoBex.API.LoadConfigJSON(out var cachedConfig, PelteDex.RenraBex.Settings.LocalFolder + @"\" + Properties.Settings.dkd().ConfigOnlineFile))
                        {
                            OnlineConfig = cachedConfig;
                        }
                    }

                    // Called even when both the online fetch and the cached file gave nothing, so
                    // fef can receive a null config.
                    fef(OnlineConfig, registryValue);
                }
                else if (!PelteDex.RenraBex.Settings.OfflineMode && TelnoBex.API.IsInternetConnected())
                {
                    var errors = new Dictionary<string, string>();
                    // feg fills the errors dictionary passed by reference; any entries are
                    // reported the same way as config errors.
                    feg(useRedisCache, ref errors);
                    if (errors.Count > 0)
                    {
                        dr.agb("<products event>", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "<separator>" + MethodBase.GetCurrentMethod()?.Name, errors, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the message is logged and shown, then the saved config file is
                // tried; only if that also fails is Products replaced by an empty list.
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
                XtraMessageBox.Show(ex.Message);

                if (TelnoBex.API.LoadConfigJSON(out var cachedConfig, PelteDex.RenraBex.Settings.LocalFolder + @"\" + Properties.Settings.dkd().ConfigOnlineFile))
                {
                    OnlineConfig = cachedConfig;
                    fef(OnlineConfig, registryValue);
                }
                else
                {
                    Products = new BindingList<ProductNew>();
                }
            }

            // All is used as a loop here: the lambda always returns true, so every product gets
            // LocalFolderBase set.
            Products.All(product =>
            {
                product.LocalFolderBase = PelteDex.RenraBex.Settings.LocalFolder;
                return true;
            });

            // fff runs with the same two ids on both the downloaded Products and the static
            // localProducts.
            fff(Products, 59999L);
            fff(Products, 60005L);
            fff(localProducts, 59999L);
            fff(localProducts, 60005L);

            // All stops at the first item for which fkg returns false, so later local products are
            // visited only while fkg keeps returning true.
            localProducts.All(fkg);
        }

        /// <summary>
        /// Recounts selected products on every list change, updates the ribbon caption, then calls
        /// fdu and fec with the count. Any exception, including a sender that is not a
        /// BindingList&lt;ProductNew&gt;, is swallowed.
        /// </summary>
        private void Products_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                var products = sender as BindingList<ProductNew>;
                var selectedProducts = products.Where(product => product.Selected).ToList();
                var selectedCount = selectedProducts.Count;
                dpb.Caption = string.Format("<selected caption> {0}", selectedCount);
                fdu();
                fec(selectedCount);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends a fixed suffix to each label that exactly equals one of the five cases, changing
        /// the list in place; labels matching no case stay unchanged, and each element gets at most
        /// one suffix per call.
        /// </summary>
        private static void AddLabelSuffixes(ref List<string> labels)
        {
            for (int i = 0; i < labels.Count; i++)
            {
                switch (labels[i])
                {
                    case "<label 1>":
                        labels[i] += "<suffix 1>";
                        break;
                    case "<label 2>":
                        labels[i] += "<suffix 2>";
                        break;
                    case "<label 3>":
                        labels[i] += "<suffix 3>";
                        break;
                    case "<label 4>":
                        labels[i] += "<suffix 4>";
                        break;
                    case "<label 5>":
                        labels[i] += "<suffix 5>";
                        break;
                }
            }
        }

        /// <summary>
        /// Undoes what frmProductSelector_Load set, making the border sizable and enabling maximize
        /// and minimize again, and persists Settings on every close.
        /// </summary>
        private void frmProductSelector_Closing(object sender, CancelEventArgs e)
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            MinimizeBox = true;
            PelteDex.RenraBex.Settings.Save();
        }

        /// <summary>
        /// While the form is open its size is fixed and it cannot be maximized or minimized.
        /// </summary>
        private void frmProductSelector_Load(object sender, EventArgs e)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        private void bbiSaveProducts_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Saves localProducts, not Products, to the products file under the local folder; the
            // confirmation shows only when SaveJson reports success.
            var saved = TelnoBex.API.SaveJson(localProducts, PelteDex.RenraBex.Settings.LocalFolder + @"\" + Properties.Settings.dkd().ProductsFile);
            if (saved)
            {
                XtraMessageBox.Show("<products saved message>");
            }
        }

        private void bbiOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void bbiSync_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void lblLink_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Opens the clicked link through the shell so the default handler for it is used.
            Process.Start(new ProcessStartInfo(e.Link) { UseShellExecute = true });
        }

        /// <summary>
        /// Repeats the classic config fetch on demand with a fresh token, using the useRedisCache
        /// value left by the last LoadProductsFile. The registry URL text is passed whenever it is
        /// not null, without the absolute-URI check, and there is no fallback to the saved file.
        /// eyl is shown exactly when the config is still null.
        /// </summary>
        private void bbiReloadConfig_ItemClick(object sender, ItemClickEventArgs e)
        {
            object registryValue = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "<registry value A>");
            object configUrlValue = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "<registry value B>");
            string configJson = string.Empty;
            var errors = new Dictionary<string, string>();

            OnlineConfig = TelnoBex.API.GetConfig(
                TelnoBex.API.GetToken("<api-username>", "<api-password>", Properties.Settings.dkd().apiTokenURL),
                ref configJson, Global.apiConfigURL, useRedisCache, "<config name>", ref errors, configUrlValue?.ToString());

            if (errors.Count > 0)
            {
                dr.agb("<config event>", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "<separator>" + MethodBase.GetCurrentMethod()?.Name, errors, null);
            }

            fef(OnlineConfig, registryValue);

            if (OnlineConfig == null)
            {
                eyl.Visibility = BarItemVisibility.Always;
            }
            else
            {
                eyl.Visibility = BarItemVisibility.Never;
            }
        }

        private void bbiSales_ItemClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(new ProcessStartInfo(salesUrl) { UseShellExecute = true });
        }

        private void bbiKnowledge_ItemClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(new ProcessStartInfo(knowledgeURL) { UseShellExecute = true });
        }

        /// <summary>
        /// Acts only on the ellipsis button. If the folder cannot be created, both the creation
        /// message and the unavailable-folder message at the end are shown, since localFolder stays
        /// null.
        /// </summary>
        private void LocalFolderEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != ButtonPredefines.Ellipsis)
            {
                return;
            }

            DirectoryInfo localFolder = null;
            if (!Directory.Exists(PelteDex.RenraBex.Settings.LocalFolder))
            {
                try
                {
                    localFolder = Directory.CreateDirectory(PelteDex.RenraBex.Settings.LocalFolder);
                }
                catch
                {
                    XtraMessageBox.Show("<folder create failed> " + PelteDex.RenraBex.Settings.LocalFolder + " <folder create failed end>");
                }
            }
            else
            {
                localFolder = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalFolder);
            }

            if (localFolder != null)
            {
                // The dialog runs on its own STA thread, which the folder dialog needs, while Join
                // blocks the UI thread until the dialog closes.
                var thread = new Thread(() =>
                {
                    dpo = new FolderBrowserDialog();
                    dpo.SelectedPath = PelteDex.RenraBex.Settings.LocalFolder;
                    dpo.RootFolder = Environment.SpecialFolder.MyComputer;
                    dpo.ShowNewFolderButton = true;

                    if (dpo.ShowDialog() == DialogResult.Cancel)
                    {
                        // Cancel leaves Settings.LocalFolder and the editor unchanged.
                        return;
                    }

                    PelteDex.RenraBex.Settings.LocalFolder = dpo.SelectedPath;
                    // BeginInvoke only queues fhc, so on the UI thread it runs after Join returns
                    // and the message loop resumes.
                    if (dpj.InvokeRequired)
                    {
                        dpj.BeginInvoke(new MethodInvoker(fhc));
                    }
                    else
                    {
                        dpj.EditValue = PelteDex.RenraBex.Settings.LocalFolder;
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
            }
            else
            {
                XtraMessageBox.Show("<folder unavailable> " + PelteDex.RenraBex.Settings.LocalFolder + " <folder unavailable end>");
            }
        }

        /// <summary>
        /// A typed path is stored in Settings only if that directory exists; other values stay in
        /// the editor without being saved.
        /// </summary>
        private void LocalFolderEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (dpj.EditValue != null && Directory.Exists(dpj.EditValue.ToString()))
            {
                PelteDex.RenraBex.Settings.LocalFolder = dpj.EditValue.ToString();
            }
        }

        private void bbiHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the help page through the shell.
            Process.Start(new ProcessStartInfo("https://help.example/") { UseShellExecute = true });
        }

        /// <summary>
        /// ffm supplies the filtered list; fkk is applied to each item between BeginUpdate and
        /// EndUpdate, and All stops early if fkk returns false.
        /// </summary>
        private void RefreshFilteredProducts(object sender, EventArgs e)
        {
            List<ProductNew> filteredProducts = ffm();
            dno.BeginUpdate();
            filteredProducts.All(fkk);
            dno.EndUpdate();
        }

        /// <summary>
        /// Returns a new list, so later changes to Products do not appear in it.
        /// </summary>
        private List<ProductNew> GetAllProducts()
        {
            return Products.ToList();
        }

        private void bbiFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Checks the local folder via feb and shows any messages in one box. It then clears
        /// Selected on every product in dnn's data source, if that is a
        /// BindingList&lt;ProductNew&gt;, before calling ffo.
        /// </summary>
        private void bbiLoadSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            var messages = new List<string>();
            feb(PelteDex.RenraBex.Settings.LocalFolder, ref messages);
            if (messages.Count > 0)
            {
                XtraMessageBox.Show(string.Join(Environment.NewLine, messages));
            }

            dno.BeginUpdate();
            var products = dnn.DataSource as BindingList<ProductNew>;
            if (products != null)
            {
                foreach (var product in products)
                {
                    product.Selected = false;
                }
            }
            dno.EndUpdate();

            ffo();
        }

        /// <summary>
        /// Sets the mode to Load and clears the chosen compute capabilities before feh runs, so feh
        /// sees an empty capability list; its result replaces gzh.
        /// </summary>
        private void bbiLoad_ItemClick(object sender, ItemClickEventArgs e)
        {
            dno.BeginUpdate();
            method = Method.Load;
            selectedComputeCapabilities.Clear();
            gzh = feh();
            dno.EndUpdate();
        }

        /// <summary>
        /// Performs the same folder check as bbiLoadSelected_ItemClick but leaves product selection
        /// untouched.
        /// </summary>
        private void bbiCheckLocal_ItemClick(object sender, ItemClickEventArgs e)
        {
            var messages = new List<string>();
            feb(PelteDex.RenraBex.Settings.LocalFolder, ref messages);
            if (messages.Count > 0)
            {
                XtraMessageBox.Show(string.Join(Environment.NewLine, messages));
            }
        }
    }
}

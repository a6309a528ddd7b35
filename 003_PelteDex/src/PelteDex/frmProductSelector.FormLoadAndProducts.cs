/*
 * Backs the product selector form's loading, filtering and product-list work. On load the filter
 * combos get defaults and the product count is refreshed. InitializeProducts fills Products from
 * the online cache, or from local JSON files when that fails, then stamps every product with the
 * common local folder base and drops two fixed ids from both lists. Products is narrowed by the
 * system combo and filter checkbox, and the grid's BindingList is read back for the view and the
 * selection. Closing saves settings and detaches every settings and document handler subscribed
 * elsewhere.
 */
using System.Collections;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using DevExpress.Utils;
using DevExpress.Utils.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using PelteDex.PluginSettings;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.RenraBex;
using log4net;
using Newtonsoft.Json;
using Settings = PelteDex.Properties.Settings;
using DataColumn = System.Data.DataColumn;
using Exception = System.Exception;
using Point = System.Drawing.Point;
using Process = System.Diagnostics.Process;
using PelteDex.PluginSettings.Common;
using DevExpress.XtraLayout;
using Autodesk.Revit.UI.Events;
using TelnoBex;
using PelteDex.PluginSettings.Core.Services;


namespace PelteDex {
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm {

        #region Private Methods

        /// <summary>
        /// Enables toolbar buttons from the selection count. In offline mode sync is disabled in
        /// every branch, and online it is enabled in every branch. downloadButton is set only when
        /// exactly one item is selected or none is. For example, selected = 3 online turns on
        /// import, delete and sync and leaves download as it was.
        /// </summary>
        private void UpdateButtonStates(int selected) {
            if (selected != 0) {
                SearchFilterButton.Enabled = true;
                ClearFilterButton.Enabled = true;

                if (selected > 1) {
                    importButton.Enabled = true;
                    deleteButton.Enabled = true;
                    if (PluginSettings.Settings.OfflineMode) {
                        syncButton.Enabled = false;
                    }
                    else {
                        syncButton.Enabled = true;
                    }
                }
                else {
                    importButton.Enabled = true;
                    downloadButton.Enabled = true;
                    deleteButton.Enabled = true;
                    if (PluginSettings.Settings.OfflineMode) {
                        syncButton.Enabled = false;
                    }
                    else {
                        syncButton.Enabled = true;
                    }
                }
            }
            else {
                importButton.Enabled = false;
                downloadButton.Enabled = false;
                SearchFilterButton.Enabled = false;
                ClearFilterButton.Enabled = false;
                deleteButton.Enabled = false;
                if (PluginSettings.Settings.OfflineMode) {
                    syncButton.Enabled = false;
                }
                else {
                    syncButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Supplies the filter editor's lookup values: "Series" gets seriesList and "Types" gets
        /// typeList. Any other property path keeps its default data source.
        /// </summary>
        private void OnQueryLookupData(object sender, QueryLookupDataEventArgs e) {
            if (e.PropertyPath == "Series") {
                e.Result.DataSource = seriesList;
            }
            if (e.PropertyPath == "Types") {
                e.Result.DataSource = typeList;
            }
        }

        /// <summary>
        /// Applies the unit column filter first, then redraws systemEdit so it shows the new state.
        /// </summary>
        private void OnFilterChanged2(object sender, EventArgs e) {
            ApplyUnitColumnFilter(sender, e);
            systemEdit.Refresh();
        }

        /// <summary>
        /// Saves the current filter and the plugin settings before anything is torn down.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e) {
            this.Filter();

            PluginSettings.Settings.Save();

            // Clear out any animation in progress
            ExplorerView.ClearAsyncImageLoadCache();
            // Set before the handlers are removed, so code that checks isClosing2 can tell the
            // form is going away.
            isClosing2 = true;
            SettingsStorage.RemoveProjectSettingsSavedHandler(OnProjectSettingsSaved);

            // Unsubscribes from the global document and settings events, so they no longer call
            // into a closed form.
            Global.CurrentDocumentChanged -= Global_CurrentDocumentChanged;
            PluginSettings.Settings.ProjectDataSourceSettingsChanged -= OnSettingsLoaded;
            PluginSettings.Settings.DataSourceSettingsChanged -= OnSettingsLoadRequested;
            PluginSettings.Settings.SettingChanged -= OnSettingsChanged2;


            ClearSelection();
        }

        /// <summary>
        /// Picks the source list by mode, localProducts offline and Products online, and always
        /// returns a new list. "All" returns the whole copy. Otherwise the combo value becomes a
        /// unit filter, and filterCheck chooses between MatchesSystem and MatchesSystemAndState.
        /// </summary>
        private List<ProductNew> GetFilteredProducts() {
            List<ProductNew> tmp2 = new List<ProductNew>();
            string s = systemEdit.EditValue as string;
            if (s == "All") {
                if (PluginSettings.Settings.OfflineMode) {
                    tmp2 = localProducts.ToList();
                }
                else
                    tmp2 = Products.ToList();

                return tmp2;
            }

            string systemFilter = string.Empty;
            if (s == "Project") {
                // With no active document, "Project" yields an empty list.
                Autodesk.Revit.DB.Document document = CommandData.Application.ActiveUIDocument?.Document;
                if (document == null)
                    return tmp2;

                // Imperial maps to "feet" and metric to "mm". Any other display unit system leaves
                // systemFilter empty.
                switch (document.DisplayUnitSystem) {
                    case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                        systemFilter = "feet";
                        break;
                    case Autodesk.Revit.DB.DisplayUnit.METRIC:
                        systemFilter = "mm";
                        break;
                }
            }
            else if (s == "mm") {
                systemFilter = "mm";
            }
            else {
                // Any value other than "All", "Project" or "mm", including a null EditValue,
                // filters by "feet".
                systemFilter = "feet";
            }

            if (PluginSettings.Settings.OfflineMode) {
                tmp2 = localProducts.ToList();
            }
            else
                tmp2 = Products.ToList();

            if (filterCheck.Checked) {
                tmp2 = tmp2.Where(a => MatchesSystem(a, systemFilter)).ToList();
            }
            else {
                tmp2 = tmp2.Where(a => MatchesSystemAndState(a, systemFilter)).ToList();
            }

            return tmp2;
        }

        private string GetStyleCaption(WinExplorerViewStyle d) {
            var oldValue = d.ToString();
            var value = NormalizeText(oldValue);

            return value;
        }


        /// <summary>
        /// Adds a trailing backslash when it is missing, then joins folder, system and filename as
        /// folder\system\filename. Before returning that path it asks ProductCatalog to fetch the
        /// product's files from the standard folder. Any exception returns an empty string.
        /// </summary>
        private static string GetProductImagePath(ProductNew d, WinExplorerView view, string localFolder, ref List<string> missingFileList_) {
            try {
                if (!localFolder.EndsWith(@"\"))
                    localFolder = localFolder + @"\";

                var revitFile = $"{localFolder}{d.ProductSystem}\\{d.Files.Filename}";
                var standardFolder = ProductCatalog.GetStandardFolder();
                ProductCatalog.GetProductFiles(standardFolder, d);

                return revitFile;
            }
            catch {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the grid's DataSource as the live BindingList, or null when it is some other
        /// type.
        /// </summary>
        private BindingList<ProductNew> GetGridProducts() {
            BindingList<ProductNew> productNews2 = this.productGrid.DataSource as BindingList<ProductNew>;
            BindingList<ProductNew> productNews3 = productNews2;
            BindingList<ProductNew> productNews4 = productNews3;
            return productNews4;
        }

        /// <summary>
        /// Loads online products only when not offline and connected. Errors collected by the
        /// loader are shown through Telemetry, tagged with this type and method name.
        /// </summary>
        private void InitializeOnlineData(TelnoBex.Classes.Config onlineConfig, object a) {
            Dictionary<string, string> apiErrorDictionary = [];

            try {
                if (!PluginSettings.Settings.OfflineMode && API.IsInternetConnected()) {
                    this.LoadSdProducts(redisEnabled, ref apiErrorDictionary);

                    if (apiErrorDictionary.Count > 0) {
                        Telemetry.Show2("API Error", $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}", apiErrorDictionary, null);
                    }
                }
            }
            catch (Exception e) {
                // On failure the user sees the message, and Products falls back to the online
                // products JSON in LocalFolder. If that also fails, the error is logged and
                // Products becomes an empty list.
                XtraMessageBox.Show(e.Message);

                try {
                    var localItemFile = PluginSettings.Settings.LocalFolder;
                    if (!localItemFile.EndsWith(@"\"))
                        localItemFile += "\\";
                    Products = API.LoadJson(
                        $"{localItemFile}\\{global::PelteDex.Properties.Settings.Default.ProductsOnlineFile}");
                }
                catch (Exception excpt) {
                    var log2 = LogManager.GetLogger(
                MethodBase.GetCurrentMethod().DeclaringType);
                    log2.Error(excpt.Message ?? string.Empty);

                    Products = [];
                }
            }
        }

        /// <summary>
        /// OnlyLoadableFamilies chooses whether SDCache reads families loadable in the active view
        /// or in the whole project. Both paths dereference ActiveUIDocument, so a document must be
        /// open.
        /// </summary>
        private void LoadSdProducts(bool useRedis, ref Dictionary<string, string> apiErrorDictionary) {
            if (PluginSettings.Settings.OnlyLoadableFamilies) {
                // Reads list of families that can be loaded in the current view.
                Products = SDCache.GetProductFamiliesLoadableinCurrentView(CommandData.Application.ActiveUIDocument.Document);
            }
            else {
                Products = SDCache.GetProductFamiliesLoadableinCurrentProject(CommandData.Application.ActiveUIDocument.Document);
            }
        }

        /// <summary>
        /// Builds a new, detached BindingList holding only rows that pass IsSelectedFlag. If the
        /// grid's DataSource is not a BindingList&lt;ProductNew&gt;, dataSource is null and the
        /// Where call throws.
        /// </summary>
        private BindingList<ProductNew> GetFilteredGridProducts() {
            BindingList<ProductNew> dataSource = this.productGrid.DataSource as BindingList<ProductNew>;
            List<ProductNew> selectedProducts = dataSource.Where(a => IsSelectedFlag(a)).ToList();
            return new BindingList<ProductNew>(selectedProducts);
        }

        /// <summary>
        /// Returns a code value read from the product's CSV file. It returns an empty string when
        /// the file is still missing after a fetch, the CSV has no rows, no suitable column exists,
        /// or reading throws.
        /// </summary>
        private string GetProductCsvValue(ProductNew d) {

            string value3 = string.Empty;
            {
                string filename =
                    $"{PluginSettings.Settings.LocalFolder}\\{d.ProductSystem}\\{d.Files.Filename}";
                var csvFilename = new FileInfo(filename);
                // If the file is missing, the product files are fetched from the standard folder
                // and the same path is checked again.
                if (!csvFilename.Exists) {
                    var standardFolder = ProductCatalog.GetStandardFolder();
                    ProductCatalog.GetProductFiles(standardFolder, d);
                    csvFilename = new FileInfo(filename);
                }

                if (csvFilename.Exists) {
                    var table = ConvertCSVtoDataTable(csvFilename.FullName);
                    if (table.Rows.Count > 0) {
                        try {
                            // Get the first DataColumn matching the filename column name, else one containing "code"
                            DataColumn col = table.Columns.Cast<DataColumn>()?.Where(c => c.ColumnName.Contains(PluginSettings.Settings.FilenameColumnName))!.FirstOrDefault();
                            if (col is null) {
                                // The fallback matches "code" case-insensitively. The configured
                                // FilenameColumnName match above is case-sensitive.
                                col = table.Columns.Cast<DataColumn>()?.Where(c => c.ColumnName.ToLower().Contains("code"))!
                                    .FirstOrDefault();
                                if (col is null) {
                                    return string.Empty;
                                }
                            }

                            // Get the cell value in the first row of the DataRow
                            value3 = table.Rows[0][col].ToString();
                        }
                        catch (Exception) {
                            value3 = string.Empty;
                        }
                    }
                }
            }
            return value3;
        }

        /// <summary>
        /// Collects the data rows the view reports through DataRowCount, in the view's row order.
        /// </summary>
        private List<ProductNew> GetViewProducts() {
            List<ProductNew> productNewList = new List<ProductNew>();
            for (int index = 0; index < ExplorerView.DataRowCount; ++index)
                productNewList.Add((ProductNew)ExplorerView.GetRow(index));
            var productNews = productNewList;
            return productNews;
        }

        /// <summary>
        /// The filter lists must be populated first, because First() throws on an empty list. Each
        /// combo that has no value gets the first entry of its list.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e) {
            PopulateFilterLists();

            if (seriesEdit.EditValue == null) {
                seriesEdit.EditValue = seriesList.First();
            }

            if (typeEdit.EditValue == null) {
                typeEdit.EditValue = officialTypeList.First();
            }
            if (panoramicsEdit.EditValue == null) {
                panoramicsEdit.EditValue = panoramicsList.First();
            }

            if (analyticsEdit.EditValue == null) {
                analyticsEdit.EditValue = analyticsComputeCapabilitiesList.First();
            }

            if (resolutionEdit.EditValue == null) {
                resolutionEdit.EditValue = resolutionsList.First();
            }


            // Filters are reset after the defaults are set, and the count is refreshed last so it
            // reflects the final filter state.
            if (PluginSettings.Settings.ResetFilterOnOfflineMode) {
                ResetFilters();
            }

            UpdateProductCount();
        }

        /// <summary>
        /// Ignores any edit value that is not a WinExplorerViewStyle and leaves the current style
        /// unchanged.
        /// </summary>
        private void OnViewStyleChanged(object sender, EventArgs e) {
            var comboBoxEdit = sender as ImageComboBoxEdit;
            WinExplorerViewStyle winExplorerViewStyle;

            if (comboBoxEdit.EditValue is WinExplorerViewStyle eValue) {
                winExplorerViewStyle = eValue;
            }
            else {
                return;
            }

            ExplorerView.OptionsView.Style = winExplorerViewStyle;
        }

        /// <summary>
        /// Each group key is an image file name under SharedImagesFolder. Groups with a null key
        /// are skipped, and the loop stops once the grid control is gone. Every exception is
        /// swallowed, so one failed image never reaches the caller.
        /// </summary>
        private static void DownloadGroupedImages(IEnumerable<IGrouping<string, ProductNew>> group1,
            WinExplorerView LayoutViewFiles) {
            try {
                var products = LayoutViewFiles.GridControl.DataSource as BindingList<ProductNew>;
                if (products == null)
                    return;

                foreach (var test in group1) {
                    if (test?.Key == null)
                        continue;

                    string path = Path.Combine(PluginSettings.Settings.SharedImagesFolder, test.Key);
                    // If the local file was written within the last 24hrs and is not empty, assume it's a valid download.
                    if (File.Exists(path)) {
                        FileInfo ff = new FileInfo(path);
                        var date = File.GetLastWriteTime(path);
                        // For example, a non-empty file written 10 hours ago is skipped, while a
                        // file written 30 hours ago or a zero-length file is downloaded again.
                        if (date >= DateTime.Now.AddHours(-24) && ff.Length > 0)
                            continue;
                    }


                    if (LayoutViewFiles.GridControl == null)
                        break;

                    // download image
                    var fn = Task.Run(() => TelnoBex.API.SaveBackgroundFile(LayoutViewFiles.GridControl, test));
                    // Reading Result blocks until the download task finishes, so bCompleted is
                    // true once this line returns.
                    var isValid = fn.Result;
                    var bCompleted = fn.IsCompleted;

                    if (bCompleted) {
                        if (isValid) {
                            try {
                                imageLoadSemaphore.WaitAsync();

                                // The layout refresh is posted to the grid's UI thread with
                                // BeginInvoke, because this method runs off that thread.
                                if (LayoutViewFiles.GridControl != null)
                                    LayoutViewFiles.GridControl.BeginInvoke(
                                        new Action(LayoutViewFiles.LayoutChangedPublic));
                            }
                            catch (Exception) {
                            }
                            finally {
                                imageLoadSemaphore.Release();
                            }
                        }
                    }
                }
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// The registry InstallPath value is passed on to InitializeOnlineData. Redis is used only
        /// when the setting is on and a connection check succeeds.
        /// </summary>
        private void InitializeProducts() {
            object registryValue = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "InstallPath");

            redisEnabled = PluginSettings.Settings.UseRedisCache;
            if (redisEnabled) {
                redisEnabled = API.IsRedisConnected();
            }

            try {
                if (!PluginSettings.Settings.OfflineMode && API.IsInternetConnected()) {
                    Dictionary<string, string> apiErrorDictionary = [];
                    LoadSdProducts(redisEnabled, ref apiErrorDictionary);

                    if (apiErrorDictionary.Count > 0) {
                        Telemetry.Show2("API Error", $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}", apiErrorDictionary, null);
                    }
                }
            }
            catch (Exception e) {
                // After logging and showing the error, products come from the locally saved online
                // config. Without that config, Products is emptied.
                var log = LogManager.GetLogger(
                    MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(e.Message ?? string.Empty);
                XtraMessageBox.Show(e.Message);

                if (API.LoadConfigJSON(out TelnoBex.Classes.Config config,
                        $"{PluginSettings.Settings.LocalFolder}\\{global::PelteDex.Properties.Settings.Default.ConfigOnlineFile}")) {
                    OnlineConfig = config;
                    InitializeOnlineData(OnlineConfig, registryValue);
                }
                else {
                    Products = [];
                }
            }

            // The lambda returns true, so All visits every element and does not stop early.
            Products.All(a => {
                a.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase;
                return true;
            });

            // Products with these two ids are removed from both the online list and the local
            // list.
            long firstRemovedId = 59999;
            long secondRemovedId = 60005;
            RemoveProductsById(Products, firstRemovedId);
            RemoveProductsById(Products, secondRemovedId);
            RemoveProductsById(localProducts, firstRemovedId);
            RemoveProductsById(localProducts, secondRemovedId);

            localProducts.All(a => {
                a.LocalFolderBase = PluginSettings.Settings.CommonLocalFolderBase;
                return true;
            });
        }

        /// <summary>
        /// An element counts as hidden if it is hidden in the view itself or if any category up its
        /// parent chain is not visible there. For example, a visible subcategory whose parent
        /// category is turned off still yields true.
        /// </summary>
        private static bool IsElementHidden(Autodesk.Revit.DB.Element element, Autodesk.Revit.DB.View view) {
            bool hidden = element.IsHidden(view);
            if (!hidden) {
                Autodesk.Revit.DB.Category category = element.Category;
                while (category != null && !hidden) {
                    hidden = !category.get_Visible(view);
                    category = category.Parent;
                }
            }
            return hidden;
        }

        /// <summary>
        /// Only reacts to the button tagged "feet". It relabels that button, relays out the owning
        /// LayoutControl, switches off metric display and then recomputes the temperature range.
        /// </summary>
        private void OnGroupBoxButtonClick(object sender, DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e) {
            if (!(e.Button is DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton btn))
                return;
            if (btn.Tag.ToString() == "feet") {
                btn.Caption = "Change to Metric";
                if (sender is DevExpress.XtraLayout.LayoutControlGroup
                    groupControl1) {
                    ((DevExpress.XtraLayout.LayoutControl)groupControl1.Owner).LayoutChanged();
                    metricDisplay = false;
                    UpdateTemperatureRange();
                }
            }
        }

        #endregion
    }
}

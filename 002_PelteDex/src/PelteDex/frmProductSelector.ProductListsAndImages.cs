/*
 * Manages the product selector form's product list. It loads the catalogue from a source cache,
 * with a local JSON fallback, and filters it by unit system. It also reads per-product metadata
 * files and refreshes grid thumbnails as images are downloaded. InitializeProducts fills the
 * shared Products and localProducts lists. GetSelectedProducts then picks one of those lists based
 * on offline mode and narrows it by the unit lookup's key, while the grid helpers read back
 * whatever BindingList is bound to productGrid. OnFormClosing unhooks the static settings, project
 * and document event handlers and clears the view's cached images.
 */
#pragma warning disable CS1591

using PelteDex.Annotations;
using PelteDex.PridaDor.Functions.RenraBex;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.RenraBex;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Services;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils.Filtering;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Settings = PelteDex.PluginSettings.Settings;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// Feeds the filter editor's lookup columns: the Series property path gets seriesList and
        /// TypeString gets typeList, while any other path leaves e.Result untouched.
        /// </summary>
        private void OnLookupQueryData(object sender, QueryLookupDataEventArgs e)
        {
            if (e.PropertyPath == "Series")
            { e.Result.DataSource = seriesList; }
	        if (e.PropertyPath == "TypeString") 
            { e.Result.DataSource = typeList; 
            }
        }
        /// <summary>
        /// Reapplies the unit filter first and only then repaints the unit-system lookup, so the
        /// lookup is redrawn after the filter has changed.
        /// </summary>
        private void OnRefreshRequested(object sender, EventArgs e)
        {
            ApplyUnitFilter(sender, e);

            UnitSystemLookUp.Refresh();
        }


        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            MarkClosing();

            Settings.Save();

            productView.ClearAsyncImageLoadCache();
            isBusy = true;

            // Settings and Global expose static events, so without these removals they would keep
            // a reference to this closed form and keep calling its handlers.
            ProjectSettingsStore.RemoveProjectSettingsSaved(new EventHandler<ProjectSettingsSavedEventArgs>(ForwardProjectSettingsSaved));
            Global.CurrentDocumentChanged -= OnDocumentChanged;
            Settings.ProjectDataSourceSettingsChanged   -= ForwardKvfEvent;
            Settings.DataSourceSettingsChanged          -= ForwardKveEvent;
            Settings.SettingChanged                     -= OnSettingsChanged;

            ClearSelection();
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching Products or localProducts.
        /// The Official key copies the whole list. HomeDesign maps the active Revit document's
        /// display unit to Imperial or Metric. Metric maps to Metric, and any other key, including
        /// null, maps to Imperial.
        /// </summary>
        private List<ProductNew> GetSelectedProducts()
        {
            List<ProductNew>? _products = new List<ProductNew>();


            string Key = UnitSystemLookUp.EditValue as string;

            switch (Key)
            {
                // The Official key applies no unit filtering, so the returned list is the full
                // source whether or not FilterCheckEdit is checked.
                case ComboboxEditStandardKeys.Official:
                    if (Settings.OfflineMode)
                        _products = localProducts.ToList<ProductNew>();
                    else
                        _products = Products.ToList<ProductNew>();
                    
                    if(FilterCheckEdit.Checked)
                        _ = _products.Count;
                    else
                        _ = _products.Where(a => a.State == true).Count();
                    break;

                default:
                    DisplayUnitFilter filter = new DisplayUnitFilter();
                    filter.ProductSystemName = String.Empty;

                    if (Key == ComboboxEditStandardKeys.HomeDesign)
                    {
                        // With no active document, the method returns an empty list before any
                        // source is read.
                        Autodesk.Revit.DB.Document? doc = CommandData.Application.ActiveUIDocument?.Document;
                        if (doc == null)
                            return _products;

                        var currentUnitSystem = doc.DisplayUnitSystem;
                        // A display unit other than IMPERIAL or METRIC leaves ProductSystemName as
                        // String.Empty, and the chosen predicate then decides what that matches.
                        switch (currentUnitSystem)
                        {
                            case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                                filter.ProductSystemName = StandardKeys.Imperial;
                                break;
                            case Autodesk.Revit.DB.DisplayUnit.METRIC:
                                filter.ProductSystemName = StandardKeys.Metric;
                                break;
                        }
                    }
                    else
                    {
                        if (Key == StandardKeys.Metric)
                            filter.ProductSystemName = StandardKeys.Metric;
                        else
                            filter.ProductSystemName = StandardKeys.Imperial;
                    }



                    if (Settings.OfflineMode)
                        _products = localProducts.ToList<ProductNew>();
                    else
                        _products = Products.ToList<ProductNew>();

                    // The checkbox chooses the predicate: checked matches on the system code,
                    // unchecked matches on the product system.
                    if (FilterCheckEdit.Checked)
                        _products = _products.Where(filter.MatchesSystemCode).ToList();
                    else
                        _products = _products.Where(filter.MatchesProductSystem).ToList();
                    break;
            }
            return _products;
        }

        private string GetViewStyleName(WinExplorerViewStyle styleValue)
        {
            // Turns the enum member's name into display text, so the caption follows the
            // WinExplorerViewStyle member name.
            string displayValue = NormalizeText(styleValue.ToString());
            return displayValue;
        }
        /// <summary>
        /// Builds the expected thumbnail path as
        /// "&lt;folder&gt;\_Products_&lt;ProductSystem&gt;\&lt;Filename&gt;_.jpg" and downloads the
        /// product's files into the standard folder before returning. For example, folder "cache",
        /// system "Metric" and file "A1" give "cache\_Products_Metric\A1_.jpg". Any exception,
        /// including one from the download, returns an empty string instead of a path.
        /// </summary>
        private static string BuildProductFileName(ProductNew item, WinExplorerView Views, string redisFolder, ref List<string> IDHCS)
        {
            try
            {

                // Without the trailing separator, "cache" would join to "cache_Products_Metric"
                // instead of a subfolder.
                if (!redisFolder.EndsWith("\\"))
                {
                    redisFolder = redisFolder + "\\";
                }

                var Script = $"{redisFolder}_Products_{item.ProductSystem}\\{item.Files.Filename}_.jpg";

                string standardFolder = ProductDownloader.GetStandardFolder();
                ProductDownloader.DownloadProductFiles(standardFolder, item);

                return Script;
            }
            catch
            {
                return string.Empty;
            }
        }
        private BindingList<ProductNew> GetGridProducts()
        {
            // The as-cast gives null when the grid is not bound to a BindingList<ProductNew>, so
            // callers must handle null.
            BindingList<ProductNew> _source = productGrid.DataSource as BindingList<ProductNew>;
            return _source;
        }

        /// <summary>
        /// When online, reloads through LoadProductsFromSource. On any failure it shows the error
        /// and then reads the products JSON from the local folder. If that also fails, it logs the
        /// error and leaves an empty list, so Products is not left unset for later code.
        /// </summary>
        private void LoadProductsFromConfig(Config onlineConfig, Object registryValue)
        {
            List<ProductNew> productList = new List<ProductNew>();
            Dictionary<string, string> hashSetLogs = new Dictionary<string, string>();
            try
            {

                if (!Settings.OfflineMode && API.IsInternetConnected())
                {
                    LoadProductsFromSource(useRedisCache, ref hashSetLogs);
                    
                    // Telemetry is sent only when log entries were collected. The event name joins
                    // the declaring type's full name and the method name.
                    if(hashSetLogs.Count > 0)
                        Telemetry.TrackEvent("API", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " " + System.Reflection.MethodBase.GetCurrentMethod()?.Name, hashSetLogs, null);
                }
            }
            catch (Exception e)
            {
                XtraMessageBox.Show(e.Message);

                string localPath;

                try
                {
                    localPath = Settings.LocalFolder;

                    if (!localPath.EndsWith("\\"))
                        localPath += "\\";

                    Products = API.LoadJson(localPath + "\\" + PelteDex.Properties.Settings.GetInstance().ProductsOnlineFile);
                }
                catch (Exception exception)
                {
                    var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    log.Error(exception.Message ?? string.Empty);

                    Products = new BindingList<ProductNew>();
                }
            }
        }
        /// <summary>
        /// OnlyLoadableFamilies selects the Redis product set, and otherwise the local one; both
        /// are keyed by the active document. A missing active document throws here, and both
        /// callers catch that and take their fallback path.
        /// </summary>
        private void LoadProductsFromSource(bool redisSetting, ref Dictionary<string, string> Logs)
        {
            if (Settings.OnlyLoadableFamilies)
                Products = SDCache.GetRedisProducts(CommandData.Application.ActiveUIDocument.Document);
            else
                Products = SDCache.GetLocalProducts(CommandData.Application.ActiveUIDocument.Document);
        }
        private BindingList<ProductNew> GetFilteredGridProducts()
        {
            // If the grid is not bound to a BindingList<ProductNew>, _source is null and Where
            // throws.
            BindingList<ProductNew> _source = productGrid.DataSource as BindingList<ProductNew>;
            var products = _source.Where(DelegateCache.SharedInstance.IsProductFlagged).ToList();
            // Wrapping the flagged items in a new BindingList leaves the grid's bound list
            // unchanged.
            return new BindingList<ProductNew>(products);
        }

        /// <summary>
        /// Reads "&lt;LocalFolder&gt;\&lt;ProductSystem&gt;\&lt;Filename&gt;.metatags" as CSV and
        /// returns the first row's value from the preferred metadata column. It returns an empty
        /// string when the file is still absent after one download attempt, when the table has no
        /// rows, or when neither column exists. Exceptions from ConvertCSVtoDataTable are not
        /// caught here.
        /// </summary>
        private string GetProductCsvValue(ProductNew item)
        {
            DataTable dataTable;
            DataColumn dataColumn;
            string metadata = string.Empty;
            string localPath = $"{Settings.LocalFolder}\\{item.ProductSystem}\\{item.Files.Filename}.metatags";

            FileInfo fileInfo = new FileInfo(localPath);
            if (!fileInfo.Exists)
            {
                List<string> Logs = new List<string>();

                string standardFolder = ProductDownloader.GetStandardFolder();
                ProductDownloader.DownloadProductFiles(standardFolder, item);

                // FileInfo caches file state on first access, so a fresh instance is needed to see
                // a file the download just created.
                fileInfo = new FileInfo(localPath);
            }

            if (!fileInfo.Exists)
                return metadata;
            else
            {
                dataTable = ConvertCSVtoDataTable(fileInfo.FullName);

                if (dataTable.Rows.Count > 0)
                {
                    try
                    {
                        // The column matched by ColumnNameMatchesA wins, and ColumnNameMatchesB is
                        // tried only when no column matches A.
                        dataColumn = dataTable.Columns.Cast<DataColumn>().Where(DelegateCache.SharedInstance.ColumnNameMatchesA).FirstOrDefault<DataColumn>();

                        if (dataColumn == null)
                        {
                            dataColumn = dataTable.Columns.Cast<DataColumn>().Where(DelegateCache.SharedInstance.ColumnNameMatchesB).FirstOrDefault<DataColumn>();
                            if (dataColumn == null)
                            {
                                return string.Empty;
                            }
                        }

                        dataTable.Rows[0][dataColumn].ToString();

                        metadata = dataTable.Rows[0][dataColumn].ToString();
                    }
                    catch (Exception)
                    {
                        metadata = string.Empty;
                    }

                }
                return metadata;
            }
        }

        /// <summary>
        /// Unlike GetGridProducts, this walks the view's data rows by row index, so it follows the
        /// view's current filtering and order rather than the whole bound list.
        /// </summary>
        private List<ProductNew> GetGridRows()
        {
            List<ProductNew> products = new List<ProductNew>();
            for (int i = 0; (i < productView.DataRowCount); i++)
            {
                products.Add(((ProductNew)productView.GetRow(i)));
            }
            return products;
        }
        private void OnShown(object sender, EventArgs e)
        {
            // Populates the lookup lists first, because each default below takes First() of a
            // list, and First() throws on an empty list.
            PopulateFilterLists();

            if (seriesLookUp.EditValue == null)
                seriesLookUp.EditValue = seriesList.First();
            // The type lookup's default comes from officialTypeList, not from typeList, which
            // serves the filter editor.
            if (typeLookUp.EditValue == null)
                typeLookUp.EditValue = officialTypeList.First();

            if (panoramicsLookUp.EditValue == null)
                panoramicsLookUp.EditValue = panoramicsList.First();
            if (computeLookUp.EditValue == null)
                computeLookUp.EditValue = analyticsComputeCapabilitiesList.First();

            if (resolutionLookUp.EditValue == null)
                resolutionLookUp.EditValue = resolutionsList.First();

            
            // Resetting runs after the defaults are set, so a configured reset overrides those
            // initial selections.
            if(Settings.ResetFilterOnOfflineMode)
                ResetFilterSelections();

            _ = productView.DataRowCount;

            int count = Products.Count;

            UpdateProductCount();
        }
        private void OnViewStyleChanged(object sender, EventArgs e)
        {
            ImageComboBoxEdit Edit = sender as ImageComboBoxEdit;

            WinExplorerViewStyle parsedValue;
            // Values that are not a boxed WinExplorerViewStyle, including null, are ignored and
            // the current style stays.
            if (Edit.EditValue is WinExplorerViewStyle)
            {
                parsedValue = (WinExplorerViewStyle)Edit.EditValue;
                productView.OptionsView.Style = parsedValue;
            }
        }
        /// <summary>
        /// For each group keyed by an image file name under SharedImagesFolder, it skips null keys
        /// and fresh files. A file is fresh when it is non-empty and was written within the last 24
        /// hours: one written 3 hours ago is skipped, while one written 30 hours ago is downloaded
        /// again. Otherwise it downloads the group's first product and asks the grid to redraw that
        /// item. All exceptions are swallowed.
        /// </summary>
        private static void DownloadImagesAsync(IEnumerable<IGrouping<string, ProductNew>> groupedItems, WinExplorerView internalView)
        {
            string Solution;


            try
            {
                BindingList<ProductNew> products = internalView.GridControl.DataSource as BindingList<ProductNew>;
                // Nothing is downloaded when the grid is not bound to a BindingList<ProductNew>.
                if (products == null)
                    return;

                Solution = Settings.SharedImagesFolder;
                foreach (var grouping in groupedItems)
                {

                    string result;

                    if (grouping?.Key != null)
                        result = System.IO.Path.Combine(Solution, grouping?.Key);
                    else
                        continue;

                    var fileInfo = new FileInfo(result);
                    if (System.IO.File.Exists(result))
                    {
                        DateTime lastModifiedDate = System.IO.File.GetLastWriteTime(result);
                        if (lastModifiedDate >= DateTime.Now.AddHours(-24) && fileInfo.Length > 0)
                        {
                            continue;
                        }
                    }

                    // Stops processing the remaining groups once the view no longer has a grid
                    // control.
                    if (internalView.GridControl == null)
                        break;

                    // Reading Result blocks until each download finishes, so groups are fetched
                    // one at a time in the calling thread's order.
                    Task<bool> result2 = Task.Run(async delegate
                    {
                        return await FileDownloadHelper.GetFileFromUrlByProduct(grouping.First(), "Main");
                    });
                    bool isDownload = result2.Result;

                    if (result2.IsCompleted && isDownload)
                    {
                        loadSemaphore.WaitAsync();

                        try
                        {
                            if (internalView.GridControl != null)
                                internalView.GridControl.BeginInvoke((Action)delegate
                                {
                                    if (products == null) return;

                                    products.ResetItem(products.IndexOf(grouping.First()));
                                });
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            loadSemaphore.Release();
                        }
                    }

                }

            } catch (Exception)
            {
            }
        }


        /// <summary>
        /// Loads the catalogue when the form starts. It reads two registry values, decides whether
        /// the Redis cache can be used, and loads products online. On failure it logs and shows the
        /// error, then falls back to the saved config and LoadProductsFromConfig, or to an empty
        /// list. After that it applies local folder paths and removes two product ids from both
        /// lists.
        /// </summary>
        private void InitializeProducts()
        {
            dynamic Version;

            Object registryValue = PelteDex.RenraBex.RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath,GlobalStrings.OnlineLocations);
            Version = RenraBex.RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "Version");

            // The connection is probed only when the setting is on, so useRedisCache stays false
            // without a network check when Redis is disabled.
            useRedisCache = Settings.UseRedisCache;
            if(useRedisCache)
                useRedisCache = API.IsRedisConnected();

            try
            {
                if (!Settings.OfflineMode && API.IsInternetConnected())
                {
                    Dictionary<string, string> hashSetLogs = new Dictionary<string, string>();
                    LoadProductsFromSource(useRedisCache, ref hashSetLogs);

                    if (hashSetLogs.Count > 0) 
                        Telemetry.TrackEvent("API", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " " + System.Reflection.MethodBase.GetCurrentMethod()?.Name, hashSetLogs, null);
                }
            }
            catch (Exception exception1)
            {
                var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(exception1.Message ?? string.Empty);
                XtraMessageBox.Show(exception1.Message);
                if (API.LoadConfigJSON(out var result, Settings.LocalFolder + "\\" + PelteDex.Properties.Settings.GetInstance().ConfigOnlineFile))
                {
                    OnlineConfig = result;
                    LoadProductsFromConfig(OnlineConfig, registryValue);
                }
                else
                    Products = new BindingList<ProductNew>();
            }

            // Enumerable.All is used here as a loop. It stops at the first product for which the
            // delegate returns false, so later products are processed only while the delegate
            // keeps returning true.
            _ = Products.All(DelegateCache.SharedInstance.ApplyCommonLocalFolder);

            long productId = 59999;
            long productId2 = 60005;
            // Both ids are removed from the online and the local lists, so neither source shows
            // those products.
            RemoveProductsById(Products, productId);
            RemoveProductsById(Products, productId2);
            RemoveProductsById(localProducts, productId);
            RemoveProductsById(localProducts, productId2);

            _ = localProducts.All(DelegateCache.SharedInstance.ApplyCommonLocalFolderB);
        }
        
        /// <summary>
        /// An element counts as hidden if it is hidden in the view itself, or if its category or
        /// any ancestor category is not visible there. For example, a visible element whose
        /// category is visible but whose parent category is hidden returns true. The walk stops at
        /// the first hidden level or when Parent is null.
        /// </summary>
        private static bool IsElementHidden(Autodesk.Revit.DB.Element element, Autodesk.Revit.DB.View view)
        {
            bool _isHidden = element.IsHidden(view);
            if (!_isHidden)
            {
                Autodesk.Revit.DB.Category category = element.Category;
                while (category != null && !_isHidden)
                {
                    _isHidden = !category.get_Visible(view);
                    category = category.Parent;
                }
            }

            return _isHidden;
        }
        private void OnMetricDisplayOff(object sender, BaseButtonEventArgs e)
        {
            GroupBoxButton Value = e.Button as GroupBoxButton;

            // Only the button tagged Imperial reacts; any other group button leaves the caption,
            // layout and flag unchanged.
            if (Value.Tag.ToString() == StandardKeys.Imperial)
            {


                Value.Caption = "Metric";

                // Changing the caption can change the button's size, so the owning layout control
                // is asked to recompute its layout.
                LayoutControlGroup layoutControlGroupHomeDesign = sender as LayoutControlGroup;

                ((LayoutControl)layoutControlGroupHomeDesign.Owner).LayoutChanged();

                metricDisplay = false;

                // Runs after metricDisplay changes, so the range is updated after the flag is set.
                UpdateTemperatureRange();
            }
        }


        private void OnMetricDisplayOn(object sender, BaseButtonEventArgs e)
        {
            GroupBoxButton Value = e.Button as GroupBoxButton;

            if (Value.Tag.ToString() == StandardKeys.Imperial)
            {
                // Mirrors OnMetricDisplayOff with the opposite flag and caption; here the flag is
                // set before the caption changes.
                metricDisplay = true;
                Value.Caption = "Imperial";

                LayoutControlGroup layoutControlGroupHomeDesign = sender as LayoutControlGroup;

                ((LayoutControl)layoutControlGroupHomeDesign.Owner).LayoutChanged();

                UpdateTemperatureRange();
            }
        }
        private void OnPlaceholderClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Lets UpdateUnitDisplayText set the editor's text first. Then, when Revit command data is
        /// present and the value is the HomeDesign key, it copies that text into the matching
        /// DisplayUnits entry. This keeps the dropdown item's name the same as the edit box text.
        /// The lookup's data source must be a BindingList&lt;DisplayUnits&gt;.
        /// </summary>
        private void OnDisplayTextCustomizing(object sender, CustomDisplayTextEventArgs e)
        {
            UpdateUnitDisplayText(e);

            if (CommandData != null)
            {
                if ( e.Value != null && e.Value.ToString() == ComboboxEditStandardKeys.HomeDesign)
                {
                    BindingList<DisplayUnits> dataSource = this.UnitSystemLookUp.Properties.DataSource as BindingList<DisplayUnits>;
                    DisplayUnits selectedValue = dataSource.Where(v => v.Value == ComboboxEditStandardKeys.HomeDesign).FirstOrDefault();

                    if (selectedValue != null)
                        selectedValue.DisplayName = e.DisplayText.ToString();
                }
            }
        }
    }
}
#pragma warning restore CS1591

/*
 * Serves the product selector form: exporting and downloading chosen products, loading the product
 * list, finding local product files and reacting to filter, view and unit controls. LoadProducts
 * fills the shared Products list, either from the catalog or from the classic API with a JSON
 * cache on disk, and falls back to that cache when loading throws. ExportSelectedProducts and
 * ReadProductCsvValue read Products, localProducts and the grid selection. Files missing on disk
 * are downloaded through DownloadProductFile when Settings.UseClassicApi is set and through
 * ProductCatalog otherwise, then looked up again. LoadPanoramics adds camera types to
 * panoramicsList, and SetDefaultEditValues takes its default from the first entry of that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using log4net;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using TelnoBex;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors.Controls;
using System.Reflection;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using Settings = PelteDex.RenraBex.Settings;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Collects the selected products and the matching online and local products, then downloads them
        /// </summary>
        private void ExportSelectedProducts(string fullname, ref List<string> problemFiles)
        {
            // Every selected row that is a ProductNew is added here, whether or not a match was
            // found online or locally.
            var clearedItems = new List<ProductNew>();
            foreach (var i in ProductGridView.GetSelectedRows())
            {
                if (ProductGridView.GetRow(i) is ProductNew cleared)
                {
                    // Products are matched on file name only, after any directory part of the
                    // selected row's Filename is removed.
                    var isOnline = Products.Where(x =>
                        x.Files.Filename == Path.GetFileName(cleared.Files.Filename)).FirstOrDefault();

                    var isLocal = localProducts.Where(x =>
                        x.Files.Filename == Path.GetFileName(cleared.Files.Filename)).FirstOrDefault();

                    if (isLocal != null && isOnline != null)
                    {
                        clearedItems.Add(cleared);
                    }
                    else
                    {
                        clearedItems.Add(cleared);
                    }
                }
            }

            // TimeSpan.Days drops the partial day, so with MaxDays 30 a product added 30 days and
            // 20 hours ago counts as 30 days and is still included.
            var recentlyUpdated = Products.Where(x => (DateTime.Now - x.DateAdded).Days <= Settings.MaxDays).ToList();
            // Local products older than MaxDays are added as well, so the export combines the
            // selection, recent online products and older local ones.
            var online = localProducts.Where(x => (DateTime.Now - x.DateAdded).Days > Settings.MaxDays).ToList();
            clearedItems.AddRange(recentlyUpdated);
            clearedItems.AddRange(online);

            // Duplicates are removed by name and product system, keeping the first one found.
            // Selected rows were added first, so they win over the automatic additions. How groups
            // form depends on Pair's equality.
            var distinctItems = clearedItems
                .GroupBy(x => new Pair<string, string>(x.Name, x.ProductSystem))
                .Select(g => g.First())
                .ToList();

            DownloadAllProducts(fullname, new BindingList<ProductNew>(distinctItems), ref problemFiles);
        }

        private void UpdateButtonStates(int selectedCount)
        {
            // Zero selected disables the three selection buttons. One selected enables all three.
            // With more than one, ButtonItem5 keeps whatever state it had before.
            if (selectedCount == 0)
            {
                ButtonItem7.Enabled = false;
                ButtonItem5.Enabled = false;
                ButtonItem271.Enabled = false;
            }
            else if (selectedCount <= 1)
            {
                ButtonItem7.Enabled = true;
                ButtonItem5.Enabled = true;
                ButtonItem271.Enabled = true;
            }
            else
            {
                ButtonItem7.Enabled = true;
                ButtonItem271.Enabled = true;
            }

            // Depends only on the offline flag, whatever the selection count.
            ButtonItem10.Enabled = !IsOffline;
        }

        private void OpenHyperlink(object sender, HyperlinkClickEventArgs e)
        {
            // The URL comes from the label's Tag, so a null Tag throws here before anything opens.
            e.Link = HelpLinkLabel.Tag.ToString();
            Process.Start(e.Link);
        }

        /// <summary>
        ///     Gets the full file path of the product on local, downloading it when missing.
        /// </summary>
        private static string ResolveProductFile(ProductNew selectedRow, WinExplorerView view, string localFolder, ref List<string> problemFiles)
        {
            string result;
            try
            {
                // Adds a trailing backslash so the pieces below join into a valid path.
                if (!localFolder.EndsWith(@"\"))
                {
                    localFolder = localFolder + @"\";
                }

                var fullname = localFolder + ResourceStrings.GetString(271226937) + selectedRow.ProductSystem + @"\" + selectedRow.Files.Filename + ResourceStrings.GetString(271246052);
                // The path is returned even if the download below did not create the file, so
                // callers must check that it exists.
                if (!File.Exists(fullname))
                {
                    if (Settings.UseClassicApi)
                    {
                        // The classic download writes into Settings.LocalFolder, not the
                        // localFolder argument.
                        DownloadProductFile(selectedRow, view, Settings.LocalFolder, ref problemFiles);
                    }
                    else
                    {
                        ProductCatalog.GetProductFiles(ProductCatalog.GetStandardFolder(), selectedRow);
                    }
                }

                result = fullname;
            }
            catch
            {
                // Any failure, including one from the download, returns an empty string instead of
                // throwing.
                result = string.Empty;
            }

            return result;
        }

        private BindingList<ProductNew> GetGridProducts()
        {
            // Returns null if the grid is bound to anything other than a BindingList<ProductNew>.
            return ProductGrid.DataSource as BindingList<ProductNew>;
        }

        private void LoadProducts(Config config, object productsUri)
        {
            var fromCache = false;
            var secondAttempt = false;
            var filteredProducts = new List<ProductNew>();
            var message = string.Empty;
            var errorExport = new Dictionary<string, string>();

            try
            {
                // The catalog path replaces Products and returns early. Config saving, panoramics,
                // the JSON cache and thumbnails below run only for the classic API.
                if (!Settings.UseClassicApi)
                {
                    FetchProducts(ForceRefresh, ref errorExport);
                    if (errorExport.Count > 0)
                        TelemetryReporter.TrackEvent($"prod-newer", $@"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()
                            ?.Name}", errorExport, null);
                    return;
                }

                // The three GetProducts calls differ only in the final argument, the URI override.
                if (productsUri != null)
                {
                    // A non-empty absolute URI passed as productsUri is forwarded to GetProducts; any
                    // other value is treated like null.
                    if (productsUri is string && !string.IsNullOrEmpty(productsUri.ToString()) && Uri.IsWellFormedUriString((string)productsUri, UriKind.Absolute))
                    {
                        filteredProducts = API.GetProducts(API.GetToken(ResourceStrings.GetString(271229714), ResourceStrings.GetString(271229805), Properties.Settings.Default.apiTokenURL), ref message, config, Global.apiProductsURL, ForceRefresh, ResourceStrings.GetString(271229768), ref errorExport, ref secondAttempt, ref fromCache, (string)productsUri);
                    }
                    else
                    {
                        filteredProducts = API.GetProducts(API.GetToken(ResourceStrings.GetString(271229714), ResourceStrings.GetString(271229805), Properties.Settings.Default.apiTokenURL), ref message, config, Global.apiProductsURL, ForceRefresh, ResourceStrings.GetString(271229768), ref errorExport, ref secondAttempt, ref fromCache, null);
                    }
                }
                else
                {
                    filteredProducts = API.GetProducts(API.GetToken(ResourceStrings.GetString(271229714), ResourceStrings.GetString(271229805), Properties.Settings.Default.apiTokenURL), ref message, config, Global.apiProductsURL, ForceRefresh, ResourceStrings.GetString(271229768), ref errorExport, ref secondAttempt, ref fromCache, null);
                }

                // The config is written to the local folder before the product list is processed.
                if (config != null)
                {
                    API.SaveConfigJson(config, Settings.LocalFolder + @"\" + Properties.Settings.Default.ConfigFile);
                }
                // Panoramic data is merged only into a fresh, non-empty download, never into a
                // list served from cache.
                if (filteredProducts != null && filteredProducts.Count > 0 && !fromCache)
                {
                    LoadPanoramics(ref filteredProducts, ref errorExport);
                }

                // create or update the local product cache
                var json = ProductNew.ListToJson(filteredProducts?.ToList());
                // The cache file is overwritten only when serialization produced some text, so an
                // empty result leaves the earlier cache in place.
                if (json != string.Empty && !string.IsNullOrEmpty(json))
                    API.SaveJsonFile(json, Settings.LocalFolder + @"\" + Properties.Settings.Default.ProductsOnlineFile);

                ProductCatalog.GetBlenderThumbs(ref filteredProducts);
                Products = new BindingList<ProductNew>(filteredProducts);
                if (errorExport.Count > 0)
                    TelemetryReporter.TrackEvent($"prod-newer", $@"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()
                        ?.Name}", errorExport, null);
            }
            catch (Exception ex)
            {
                // After the error is shown, the last saved online product list is used instead.
                XtraMessageBox.Show(ex.Message);
                try
                {
                    string cache = Settings.LocalFolder;
                    if (!cache.EndsWith(@"\"))
                        cache += @"\";

                    Products = API.LoadJson(cache + @"\" + Properties.Settings.Default.ProductsOnlineFile);
                }
                catch (Exception exc)
                {
                    // If the cache can't be read either, the failure is logged and the form
                    // continues with an empty list.
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(exc.Message ?? string.Empty);
                    Products = new BindingList<ProductNew>();
                }
            }
        }

        private void FetchProducts(bool forceRefresh, ref Dictionary<string, string> errorExport)
        {
            // Errors from the catalog load are collected in errorExport for the caller to report.
            Products = ProductCatalog.LoadProductsWithFallback(forceRefresh, ref errorExport);
        }

        private BindingList<ProductNew> GetFilteredProducts()
        {
            var products = ProductGrid.DataSource as BindingList<ProductNew>;
            // Copies the grid's current list into a new BindingList, so callers can change the
            // copy without touching the bound list.
            return new BindingList<ProductNew>(products.Where(x => true).ToList());
        }

        private string ReadProductCsvValue(ProductNew selectedRow)
        {
            var result = string.Empty;
            // Detail files sit under LocalFolder\ProductDetail\<system>\<filename>.pub.
            var localPath = Settings.LocalFolder + @"\ProductDetail\" + selectedRow.ProductSystem + @"\" + selectedRow.Files.Filename + ".pub";
            var detailFile = new FileInfo(localPath);
            if (!detailFile.Exists)
            {
                var problemFiles = new List<string>();

                if (Settings.UseClassicApi)
                {
                    DownloadProductFile(selectedRow, ProductGridView, Settings.LocalFolder, ref problemFiles);
                }
                else
                {
                    ProductCatalog.GetProductFiles(ProductCatalog.GetStandardFolder(), selectedRow);
                }
                // FileInfo is created again because the earlier instance still shows the file as
                // missing after the download.
                detailFile = new FileInfo(localPath);
            }
            if (!detailFile.Exists)
                return result;

            var detailTable = ConvertCSVtoDataTable(detailFile.FullName);
            if (detailTable.Rows.Count > 0)
            {
                try
                {
                    // The first column, in table order, named axis_thumb or axis_image or
                    // containing _city_image is used. Otherwise the fallback takes any column
                    // containing _image. With the columns name, front_image and axis_thumb,
                    // axis_thumb is chosen. Matching ignores case.
                    var imageColumn = detailTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName.ToLower() == @"axis_thumb" || c.ColumnName.ToLower() == @"axis_image" || c.ColumnName.ToLower().Contains(@"_city_image")).FirstOrDefault();
                    if (imageColumn == null) imageColumn = detailTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName.ToLower().Contains(@"_image")).FirstOrDefault();
                    if (imageColumn == null) return string.Empty;
                    // Only the first data row is read.
                    return detailTable.Rows[0][imageColumn].ToString();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            return result;
        }

        private void SetDefaultEditValues(object sender, EventArgs e)
        {
            // The lists must be filled before First() is used below, and First() throws if any of
            // them is empty.
            LoadFilterLists();
            // Only editors with no value yet get a default, so earlier user choices are kept.
            if (NavigationLookUp.EditValue == null)
                NavigationLookUp.EditValue = seriesList.First();
            if (LookUp10.EditValue == null)
                LookUp10.EditValue = officialTypeList.First();
            if (LookUp13.EditValue == null)
                LookUp13.EditValue = panoramicsList.First();
            if (AnalyticsEdit.EditValue == null)
                AnalyticsEdit.EditValue = analyticsComputeCapabilitiesList.First();
            if (LookUp11.EditValue == null)
                LookUp11.EditValue = resolutionsList.First();
            if (Settings.ResetFilterOnOfflineMode)
                ResetFilters();
            RefreshStatusBar();
        }

        private void OnViewStyleChanged(object sender, EventArgs e)
        {
            // Expects the sender to be an ImageComboBoxEdit whose item values are
            // WinExplorerViewStyle, otherwise the casts throw.
            var selectedViewStyle = (WinExplorerViewStyle)((sender as ImageComboBoxEdit).SelectedItem as ComboBoxItem).Value;
            ProductGridView.OptionsView.Style = selectedViewStyle;
        }

        private void LoadPanoramics(ref List<ProductNew> filteredProducts, ref Dictionary<string, string> errorExport)
        {
            var ids = filteredProducts.Select(p => p.ProductId).Distinct().ToList();

            // PIA data is merged into the products before camera types are read, so merged values
            // count.
            TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(TelnoBex.PIAAPI.PIAAPI.GetItems(ref errorExport), ref filteredProducts);

            var panCameraTypes = filteredProducts
                .Select(p => p.Properties)
                .Where(p => !string.IsNullOrEmpty(p.PanCameraType))
                .Select(p => p.PanCameraType)
                .ToList();

            // Distinct works only within this call. Entries already in panoramicsList are not
            // compared, because the list is not cleared here.
            foreach (var value in panCameraTypes.Distinct())
            {
                if (value != null)
                {
                    panoramicsList.Add(new Panoramics { value = value });
                }
            }
        }

        private static bool IsElementHidden(Autodesk.Revit.DB.Element element, Autodesk.Revit.DB.View view)
        {
            var hidden = element.IsHidden(view);
            var category = element.Category;
            // The walk goes up the category parents and stops at the first category that is not
            // visible in the view, or when no parent is left.
            while (!hidden && category != null)
            {
                hidden = !category.get_Visible(view);
                category = category.Parent;
            }
            return hidden;
        }

        private void OnImperialButtonClick(object sender, BaseButtonEventArgs e)
        {
            // Acts only when the button's Tag is metric_unchecked. It relabels the button, asks
            // the owning layout to rearrange, then clears metricDisplay before chkMetric_Update is
            // called.
            if (((GroupBoxButton)e.Button).Tag.ToString() == @"metric_unchecked")
            {
                ((GroupBoxButton)e.Button).Caption = @"Imperial Measurement Values";
                ((LayoutControl)((BaseLayoutItem)(sender as LayoutControlGroup)).Owner).LayoutChanged();
                metricDisplay = false;
                chkMetric_Update();
            }
        }

        private void OnMetricButtonClick(object sender, BaseButtonEventArgs e)
        {
            if (((GroupBoxButton)e.Button).Tag.ToString() == @"metric_unchecked")
            {
                // metricDisplay is set before chkMetric_Update is called, as in the imperial
                // handler.
                metricDisplay = true;
                ((GroupBoxButton)e.Button).Caption = @"Metric Measurement Values";
                ((LayoutControl)((BaseLayoutItem)(sender as LayoutControlGroup)).Owner).LayoutChanged();
                chkMetric_Update();
            }
        }

        private void OnNoOp(object sender, EventArgs e)
        {
        }

        private void OnCustomDisplayText2(object sender, CustomDisplayTextEventArgs e)
        {
            // Unit formatting runs first. The code below copies e.DisplayText as it stands after
            // that call.
            SetUnitDisplayText(e);
            if (CommandData != null)
            {
                // For the Convert To Selected UOM entry, the formatted text is stored as that
                // entry's DisplayName in LookUp4's data source.
                if (e.Value?.ToString() == @"Convert To Selected UOM")
                {
                    var displayUnits = LookUp4.Properties.DataSource as BindingList<DisplayUnits>;
                    var selectedUOM = displayUnits.Where(p => p.Value == @"Convert To Selected UOM").FirstOrDefault();
                    if (selectedUOM != null)
                        selectedUOM.DisplayName = e.DisplayText.ToString();

                    return;
                }
            }
        }

        private void OnDefaultSystemChanged(object sender, EventArgs e)
        {
            // A value that isn't a string becomes null and is stored in Settings and LookUp4 like
            // any other value.
            var defaultSystem = DefaultSystemEdit.EditValue as string;
            Settings.DefaultSystem = defaultSystem;
            LookUp4.EditValue = defaultSystem;
        }
    }
}

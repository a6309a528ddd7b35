/*
 * Loads the product catalog for the selector form, resolves and fetches product asset files, and
 * handles several of the form's UI events. CompileProducts fills the shared Products list, either
 * through ProductData or through the classic API with a cached JSON fallback. GetAttachedFiles
 * builds the download set from Products, localProducts and the grid selection, so those lists must
 * be populated first. Asset paths follow the pattern
 * LocalFolder\Assets\<ProductSystem>\<Filename>, with .rvt or .fng appended, and a missing file
 * triggers a download before use. The remaining handlers adjust control enable states, unit
 * display (metricDisplay), view style and filter defaults.
 */
namespace PelteDex
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using PelteDex.RenraBex.ProductReader;
    using PelteDex.Properties;
    using TelnoBex;
    using TelnoBex.Classes;
    using TelnoBex.PIAAPI.API;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking2010;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.ButtonsPanelControl;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.WinExplorer;
    using DevExpress.XtraLayout;
    using DuoVia.FuzzyStrings;
    using log4net;
    using Microsoft.Azure.Storage.Blob;
    using Microsoft.VisualBasic.FileIO;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Settings = PelteDex.RenraBex.Settings;

    public partial class frmProductSelector : RibbonForm
    {
        private void GetAttachedFiles(string path, ref List<string> files)
        {
            List<ProductNew> above = new List<ProductNew>();
            // Selected rows come first, then Pindex products, then selected local products; this
            // order decides which copy survives the grouping below.
            foreach (int num in this.bys.GetSelectedRows())
            {
                if (this.bys.GetRow(num) is ProductNew)
                {
                    ProductNew temp = this.bys.GetRow(num) as ProductNew;
                    ProductNew item = (from t in Products
                                       where t.MAGICODE == temp.MAGICODE
                                       select t).FirstOrDefault<ProductNew>();
                    ProductNew oldUpdatedProduct = (from t in localProducts
                                                    where t.MAGICODE == temp.MAGICODE
                                                    select t).FirstOrDefault<ProductNew>();
                    if (oldUpdatedProduct != null && item != null)
                    {
                        above.Add(temp);
                    }
                    else
                    {
                        above.Add(temp);
                    }
                }
            }
            List<ProductNew> list = (from t in Products
                                     where t.Pindex == true
                                     select t).ToList<ProductNew>();
            above.AddRange(list);
            List<ProductNew> second = (from t in localProducts
                                       where t.Selected == true
                                       select t).ToList<ProductNew>();
            above.AddRange(second);
            // Deduplicates by the (ProductSystem, Magicid) pair, keeping the first occurrence. For
            // example, a product both selected in the grid and flagged Pindex is downloaded once,
            // as the grid row's object.
            List<ProductNew> production = (from x in above
                                           group x by new
                                           {
                                               productSystem = x.ProductSystem,
                                               magicId = x.Magicid
                                           } into g
                                           select g.First<ProductNew>()).ToList<ProductNew>();
            // files is passed by ref so DownloadProductFiles can append to the caller's list.
            this.DownloadProductFiles(path, new BindingList<ProductNew>(production), ref files);
        }

        /// <summary>
        /// count 0 disables cbe, caz and dlr. Any count up to 1 (including negatives) enables all
        /// three. Above 1, caz alone is disabled. cbh is disabled whenever bxp is set and enabled
        /// otherwise, in every branch.
        /// </summary>
        private void ShowHideCategories(int count)
        {
            if (count == 0)
            {
                this.cbe.Enabled = false;
                this.caz.Enabled = false;
                this.dlr.Enabled = false;
                if (bxp)
                {
                    this.cbh.Enabled = false;
                    return;
                }
                this.cbh.Enabled = true;
            }
            else if (count <= 1)
            {
                this.cbe.Enabled = true;
                this.caz.Enabled = true;
                this.dlr.Enabled = true;
                if (bxp)
                {
                    this.cbh.Enabled = false;
                    return;
                }
                this.cbh.Enabled = true;
            }
            else
            {
                this.cbe.Enabled = true;
                this.caz.Enabled = false;
                this.dlr.Enabled = true;
                if (bxp)
                {
                    this.cbh.Enabled = false;
                    return;
                }
                this.cbh.Enabled = true;
            }
        }

        private void bHyperlinkLabelControl1_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // The link text is replaced by dje's Tag before opening, so the label's own link value
            // is ignored; Process.Start hands it to the shell's default handler.
            e.Link = this.dje.Tag.ToString();
            Process.Start(e.Link);
        }

        private static string GetProductRvtLocalPath(ProductNew product, WinExplorerView winExplorerView, string path, ref List<string> files)
        {
            string result;
            try
            {
                string imageFileName;
                // Ensures a trailing separator so the join below yields e.g. "root\Assets\S\F.rvt"
                // for path "root", ProductSystem "S", Filename "F".
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }
                imageFileName = path + "Assets\\" + product.ProductSystem + "\\" + product.Files.Filename + ".rvt";
                // A missing file is downloaded by whichever API is configured. The path is
                // returned whether or not the download produced the file, so callers must check
                // existence themselves.
                if (!File.Exists(imageFileName))
                {
                    if (Settings.UseClassicApi)
                    {
                        GetAttachedFiles(product, winExplorerView, Settings.LocalFolder, ref files);
                    }
                    else
                    {
                        ProductData.DownloadProductRvtFile(product);
                    }
                }
                result = imageFileName;
            }
            catch
            {
                // Any exception, such as a product without Files, yields an empty path rather than
                // propagating.
                result = string.Empty;
            }
            return result;
        }

        private BindingList<ProductNew> GetListGridControlItems()
        {
            // Returns null when byr's data source is not a BindingList<ProductNew>.
            return this.byr.DataSource as BindingList<ProductNew>;
        }

        private void CompleteProductData(bool bOfflineMode, ref Dictionary<string, string> itemStats)
        {
            // Replaces Products outright; itemStats is filled by ProductData for telemetry.
            Products = ProductData.GetProducts(bOfflineMode, ref itemStats);
        }

        private void CompileProducts(Config config, object users)
        {
            List<ProductNew> _products = new List<ProductNew>();
            Dictionary<string, string> itemStats = new Dictionary<string, string>();
            string fileName = string.Empty;
            string apiMessage = string.Empty;

            try
            {
                // The non-classic path delegates everything to ProductData, logs any collected
                // stats and returns without touching the local JSON cache.
                if (!Settings.UseClassicApi)
                {
                    this.CompleteProductData(bxq, ref itemStats);

                    if (itemStats.Count > 0)
                    {
                        Telemetry.LogInAppInsights("DataAccess", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, itemStats, null);
                    }

                    return;
                }

                bool bOfflineMode = false;
                bool noNet = false;
                // users is forwarded as an endpoint only when it is a non-empty string forming a
                // well-formed absolute URI; anything else sends null.
                if (users != null && (users is string && !string.IsNullOrEmpty(users.ToString()) && Uri.IsWellFormedUriString(users.ToString(), UriKind.Absolute)))
                {
                    _products = API.GetProducts(API.GetToken("<api-user>", "<api-password>", PelteDex.Properties.Settings.Default.apiTokenURL), ref apiMessage, config, Global.apiProductsURL, bxq, "<api-user>", ref itemStats, ref bOfflineMode, ref noNet, users.ToString());
                }
                else
                {
                    _products = API.GetProducts(API.GetToken("<api-user>", "<api-password>", PelteDex.Properties.Settings.Default.apiTokenURL), ref apiMessage, config, Global.apiProductsURL, bxq, "<api-user>", ref itemStats, ref bOfflineMode, ref noNet, null);
                }

                if (config != null)
                {
                    API.SaveConfigJson(config, Settings.LocalFolder + "\\" + PelteDex.Properties.Settings.Default.ConfigFile);
                }

                // Panoramic data is merged only when products arrived and the API reported network
                // access.
                if (_products != null && _products.Count > 0 && !noNet)
                {
                    this.PanoramicsLoad(ref _products, ref itemStats);
                }
                string serializeObject = ProductNew.ListToJson((_products != null) ? _products.ToList() : null);
                // Writes the cache only when serialization produced real content, so an empty or
                // "null" result never overwrites a previous cache file.
                if (serializeObject != "null" && !string.IsNullOrEmpty(serializeObject))
                {
                    API.SaveJsonFile(serializeObject, Settings.LocalFolder + "\\" + PelteDex.Properties.Settings.Default.ProductsOnlineFile);
                }
                // Deduplication runs after the cache is saved, so the cache keeps the full list.
                ProductData.GetDistinctList(ref _products);
                Products = new BindingList<ProductNew>(_products);

                if (itemStats.Count > 0)
                {
                    Telemetry.LogInAppInsights("DataAccess", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, itemStats, null);
                }
            }
            catch (Exception ex)
            {
                // On failure the user sees the message, then Products is reloaded from the last
                // saved online cache; if that also fails, an empty list keeps Products non-null.
                XtraMessageBox.Show(ex.Message);
                try
                {
                    fileName = Settings.LocalFolder;
                    if (!fileName.EndsWith("\\"))
                    {
                        fileName += "\\";
                    }
                    Products = API.LoadJson(fileName + "\\" + PelteDex.Properties.Settings.Default.ProductsOnlineFile);
                }
                catch (Exception ex2)
                {
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(ex2.Message ?? string.Empty);
                    Products = new BindingList<ProductNew>();
                }
            }
        }

        private BindingList<ProductNew> GetFilteredList()
        {
            // Requires byr's data source to be a BindingList<ProductNew>. The returned list is a
            // new container, but it holds the same product objects.
            BindingList<ProductNew> listGridControlItems = this.byr.DataSource as BindingList<ProductNew>;
            return new BindingList<ProductNew>((from t in listGridControlItems
                                                select t).ToList<ProductNew>());
        }

        private string GetRepositoryIdPath(ProductNew product)
        {
            // Reads the product's .fng file, a CSV beside the .rvt asset, to obtain its repository
            // id.
            string FInfoName = Settings.LocalFolder + "\\Assets\\" + product.ProductSystem + "\\" + product.Files.Filename + ".fng";
            FileInfo FInfo = new FileInfo(FInfoName);
            if (!FInfo.Exists)
            {
                List<string> list = new List<string>();
                if (Settings.UseClassicApi)
                {
                    GetAttachedFiles(product, this.bys, Settings.LocalFolder, ref list);
                }
                else
                {
                    ProductData.DownloadProductRvtFile(product);
                }
                // Re-creates the FileInfo so the existence check below reflects the download
                // instead of the earlier snapshot.
                FInfo = new FileInfo(FInfoName);
            }
            if (!FInfo.Exists)
            {
                return string.Empty;
            }
            // Only the first data row is used; an empty table yields an empty id.
            DataTable dt = ConvertCSVtoDataTable(FInfo.FullName);
            if (dt.Rows.Count <= 0)
            {
                return string.Empty;
            }
            string repositoryId;
            try
            {
                // Column names are lowercased and matched fuzzily, so near spellings can match.
                // The first matching column wins, and the lowercase target is tried if the
                // mixed-case one finds nothing.
                DataColumn column = (from DataColumn x in dt.Columns
                                     where x.ColumnName.ToLower().FuzzyEquals("repositoryId")
                                     select x).FirstOrDefault<DataColumn>();
                if (column == null)
                {
                    column = (from DataColumn x in dt.Columns
                              where x.ColumnName.ToLower().FuzzyEquals("repositoryid")
                              select x).FirstOrDefault<DataColumn>();
                    if (column == null)
                    {
                        return string.Empty;
                    }
                }
                repositoryId = dt.Rows[0][column].ToString();
            }
            catch (Exception)
            {
                // Any failure reading the cell returns an empty id.
                repositoryId = string.Empty;
            }

            return repositoryId;
        }

        private void HelpButtonClick(object sender, EventArgs e)
        {
            // After reloading, each lookup editor left empty defaults to the first entry of its
            // list, which requires each list to be non-empty.
            this.LoadData();
            if (this.bzk.EditValue == null)
            {
                this.bzk.EditValue = seriesList.First<Series>();
            }
            if (this.dla.EditValue == null)
            {
                this.dla.EditValue = officialTypeList.First<Types>();
            }
            if (this.dlk.EditValue == null)
            {
                this.dlk.EditValue = panoramicsList.First<Panoramics>();
            }
            if (this.dlh.EditValue == null)
            {
                this.dlh.EditValue = analyticsComputeCapabilitiesList.First<GenericItem>();
            }
            if (this.dle.EditValue == null)
            {
                this.dle.EditValue = resolutionsList.First<GenericItem>();
            }
            // Filters are reset only when the setting asks for it; RefreshFilter runs either way.
            if (Settings.ResetFilterOnOfflineMode)
            {
                this.ResetFilters();
            }
            int rowCount = this.bys.DataRowCount;
            int count = Products.Count<ProductNew>();
            this.RefreshFilter();
        }

        private void OnChangeViewStyle(object sender, EventArgs e)
        {
            // The selected combo item's Value must hold a WinExplorerViewStyle, or the cast
            // throws.
            WinExplorerViewStyle style = (WinExplorerViewStyle)((sender as ImageComboBoxEdit).SelectedItem as ComboBoxItem).Value;
            this.bys.OptionsView.Style = style;
        }

        private void PanoramicsLoad(ref List<ProductNew> products, ref Dictionary<string, string> dict)
        {
            List<ProductNew> list = products;
            IEnumerable<long> ids = (from t in list
                                     select t.Id).Distinct<long>().ToList<long>();
            // Merges PIA items into the product list, filling dict with stats from that call.
            HelperFunctions.AddPIADataToProductsList(TelnoBex.PIAAPI.PIAAPI.GetItems(ref dict), ref products);
            List<ProductNew> list2 = products;
            // Collects the non-empty panCameraType values from each product's PropertyComposite.
            List<string> source = (from ea in (from t in list2
                                               select t.PropertyComposite)
                                   where !string.IsNullOrEmpty(ea.panCameraType)
                                   select ea.panCameraType).ToList<string>();
            // Values are distinct within this call only; panoramicsList itself is appended to
            // without checking what it already holds.
            IEnumerable<string> distinct = (source == null) ? null : source.Distinct<string>();
            foreach (string item in distinct)
            {
                if (item != null)
                {
                    panoramicsList.Add(new Panoramics
                    {
                        value = item
                    });
                }
            }
        }

        /// <summary>
        /// An element counts as hidden if it is hidden directly in v or if its category or any
        /// ancestor category is not visible there. For example, a visible subcategory under a
        /// hidden parent category returns true.
        /// </summary>
        private static bool IsHidden(Element e, Autodesk.Revit.DB.View v)
        {
            bool hidden = e.IsHidden(v);
            if (!hidden)
            {
                for (Category category = e.Category; category != null; category = category.Parent)
                {
                    // Stops climbing the category chain once one level is found hidden.
                    if (hidden)
                    {
                        break;
                    }
                    hidden = !category.get_Visible(v);
                }
            }
            return hidden;
        }

        private void OnUnitsButtonClick(object sender, BaseButtonEventArgs e)
        {
            GroupBoxButton button = e.Button as GroupBoxButton;
            // Acts only for the button tagged "0": switches to metric, shows "m" and relayouts the
            // owning layout control so the caption change takes effect.
            if (button.Tag.ToString() == "0")
            {
                metricDisplay = true;
                button.Caption = "m";
                ((sender as LayoutControlGroup).Owner as LayoutControl).LayoutChanged();
                this.RefreshUnitDisplay();
            }
        }

        private void OnUnitsMetricButtonClick(object sender, BaseButtonEventArgs e)
        {
            GroupBoxButton button = e.Button as GroupBoxButton;
            // Mirror of the metric handler: shows "ft", relayouts and returns to imperial display.
            if (button.Tag.ToString() == "0")
            {
                button.Caption = "ft";
                ((sender as LayoutControlGroup).Owner as LayoutControl).LayoutChanged();
                metricDisplay = false;
                this.RefreshUnitDisplay();
            }
        }

        private void cbHelp_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void customDisplayTextRowIndicators(object sender, CustomDisplayTextEventArgs e)
        {
            // Formatting is applied first, so the "More" branch below copies the already formatted
            // text.
            FormatEdit(e);
            if (this.CommandData != null)
            {
                // For the "More" value, the display text is copied onto the MoreDisplayUnit entry
                // in cwb's list, so that entry shows the same text.
                if (e.Value != null && e.Value.ToString() == "More")
                {
                    BindingList<DisplayUnits> list = this.cwb.Properties.DataSource as BindingList<DisplayUnits>;
                    DisplayUnits item = (from t in list
                                         where t.ID == "MoreDisplayUnit"
                                         select t).FirstOrDefault<DisplayUnits>();
                    if (item != null)
                    {
                        item.DisplayName = e.DisplayText.ToString();
                    }
                }
            }
        }

        private void barButtonItem1_ItemClick(object sender, EventArgs e)
        {
            // A non-string edit value becomes null and is stored as the default system.
            string system = this.chx.EditValue as string;
            // Persists the choice as the default system, then mirrors it into cwb.
            Settings.DefaultSystem = system;
            this.cwb.EditValue = system;
        }
    }
}

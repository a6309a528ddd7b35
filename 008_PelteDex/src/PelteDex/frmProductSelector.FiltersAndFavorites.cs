using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using DevExpress.XtraEditors;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.WinExplorer;
using TelnoBex.Classes;

namespace PelteDex
{
    /// <summary>
    /// Members of frmProductSelector: the filters, the idle-time placement, local files, favourites and the
    /// filter settings.
    /// </summary>
    public partial class frmProductSelector : RibbonForm
    {
        private ProductNew PreselectedProduct;

        // Also called by ProductBrowserCommand when an open window is reused for a new command.
        internal void SetCommandData(ExternalCommandData commandData)
        {
            CommandData = commandData;
        }

        private static void RemoveProduct(BindingList<ProductNew> products, long id)
        {
            foreach (var product in products.Where(p => p.Id == id).ToList())
            {
                products.Remove(product);
            }
        }

        // Applies the grid's column filters from the current filter editors, then recounts.
        private void ApplyFilters()
        {
            ApplyNameFilter(null, EventArgs.Empty);
            ApplySeriesFilter(null, EventArgs.Empty);
            ApplyUnitFilter(null, EventArgs.Empty);
            ApplyGroupFilter(null, EventArgs.Empty);
            RefreshStatusBar();
        }

        // Drops every column filter and builds them again from the editors, so a filter whose
        // option was switched off does not linger.
        private void ResetFilters()
        {
            ProductGridView.ClearColumnsFilter();
            ApplyFilters();
        }

        // Called after the grid is bound to the other product list.
        private void UpdateFilters()
        {
            ResetFilters();
        }

        // Fills the lists the filter editors offer from the products shown (series, categories);
        // each list starts with "All", the value the filters read as no filter, so First() is it.
        // The panoramic types are the ones LoadPanoramics added.
        private void LoadFilterLists()
        {
            var products = GetGridProducts() ?? Products ?? new BindingList<ProductNew>();

            seriesList.Clear();
            typeList.Clear();
            officialTypeList.Clear();
            resolutionsList.Clear();
            analyticsComputeCapabilitiesList.Clear();

            seriesList.Add(new Series { value = "All" });
            seriesList.AddRange(products.Select(p => p.Series).Where(s => !string.IsNullOrEmpty(s)).Distinct().OrderBy(s => s).Select(s => new Series { value = s }));
            officialTypeList.Add(new Types { value = "All" });
            officialTypeList.AddRange(products.Select(p => p.Category).Where(c => !string.IsNullOrEmpty(c)).Distinct().OrderBy(c => c).Select(c => new Types { value = c }));
            typeList.AddRange(officialTypeList);
            resolutionsList.Add(new GenericItem { value = "All" });
            analyticsComputeCapabilitiesList.Add(new GenericItem { value = "All" });
            if (!panoramicsList.Any(p => p.value == "All"))
                panoramicsList.Insert(0, new Panoramics { value = "All" });

            NavigationLookUp.Properties.DataSource = seriesList;
            LookUp10.Properties.DataSource = officialTypeList;
            LookUp13.Properties.DataSource = panoramicsList;
            AnalyticsEdit.Properties.DataSource = analyticsComputeCapabilitiesList;
            LookUp11.Properties.DataSource = resolutionsList;
        }

        private void RefreshStatusBar()
        {
            OnProductsListChanged(ProductGrid.DataSource, null);
        }

        // metricDisplay was switched: the shown values are redrawn in the chosen units.
        private void chkMetric_Update()
        {
            ProductGridView.RefreshData();
        }

        // Queues the family files of the checked products; the idle handler loads them (and, for
        // Method.Place, starts placing) once Revit allows changes.
        private void ProcessSelectedProducts(BindingList<ProductNew> products)
        {
            var problemFiles = new List<string>();
            foreach (var product in products.Where(p => p.Selected).ToList())
            {
                var file = ResolveProductFile(product, ProductGridView, PelteDex.RenraBex.Settings.LocalFolder, ref problemFiles);
                if (File.Exists(file))
                    pendingNames.Add(file);
                else
                    problemFiles.Add(product.Name);
            }

            if (problemFiles.Count > 0)
                XtraMessageBox.Show(string.Join(Environment.NewLine, problemFiles));
        }

        // Revit's idle event: the only place the form changes the document.
        public void Application_Idling(object sender, IdlingEventArgs e)
        {
            // Detaches itself once no product browser is open.
            if (ProductBrowserCommand.IsFormAlreadyOpen(typeof(frmProductSelector)) == null)
                CommandData.Application.Idling -= Application_Idling;

            if (IdleEventRunning || pendingNames.Count == 0)
                return;

            var uiDocument = CommandData.Application.ActiveUIDocument;
            if (uiDocument == null)
                return;

            IdleEventRunning = true;
            try
            {
                var files = pendingNames.ToList();
                pendingNames.Clear();
                FamilySymbol symbolToPlace = null;

                using (var transaction = new Transaction(uiDocument.Document, "Load families"))
                {
                    transaction.Start();
                    foreach (var file in files)
                    {
                        if (uiDocument.Document.LoadFamily(file, new OverwriteAllFamiliesLoadOptions(), out Family family) && family != null && symbolToPlace == null)
                            symbolToPlace = uiDocument.Document.GetElement(family.GetFamilySymbolIds().First()) as FamilySymbol;
                    }
                    transaction.Commit();
                }

                // Placement needs no open transaction; cancelling it throws.
                if (method == Method.Place && symbolToPlace != null)
                {
                    try
                    {
                        uiDocument.PromptForFamilyInstancePlacement(symbolToPlace);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger(typeof(frmProductSelector)).Error(ex.Message ?? string.Empty);
            }
            finally
            {
                IdleEventRunning = false;
            }
        }

        internal void RefreshView()
        {
            ProductGrid.RefreshDataSource();
            ProductGridView.RefreshData();
        }

        // Reloads the local list from the products file DownloadAllProducts saves in the folder;
        // the list is refilled in place so the grid bound to it stays bound.
        private void RefreshLocalProducts(string localFolder)
        {
            var productsFile = localFolder + "\\" + Properties.Settings.Default.ProductsFile;
            if (!File.Exists(productsFile))
                return;

            var loaded = TelnoBex.API.LoadJson(productsFile);
            localProducts.Clear();
            foreach (var product in loaded)
            {
                DelegateCache.Instance.AssignLocalFolderCopy(product);
                localProducts.Add(product);
            }
        }

        private static void LoadProductGroups(IEnumerable<IGrouping<string, ProductNew>> groupedProducts, WinExplorerView view)
        {
            groupingAction(groupedProducts, view);
        }

        // The cache file holds the image bytes, which EnsureImageCached compares as base64.
        private static void WriteXmlBase64String(string cacheFile, string imageBase64)
        {
            File.WriteAllBytes(cacheFile, Convert.FromBase64String(imageBase64));
        }

        internal static bool IsFileLocked(FileInfo file)
        {
            // A missing file is reported as not locked.
            if (!file.Exists)
            {
                return false;
            }

            FileStream stream = null;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            return false;
        }

        public static System.Data.DataTable ConvertCSVtoDataTable(string strFilePath)
        {
            System.Data.DataTable dt = new();
            try
            {
                using (StreamReader sr = new(strFilePath))
                {
                    string[] headers = sr.ReadLine().Split(',');
                    foreach (string header in headers)
                    {
                        _ = dt.Columns.Add(header);
                    }
                    while (!sr.EndOfStream)
                    {
                        string[] rows = Regex.Split(sr.ReadLine(), ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
                        System.Data.DataRow dr = dt.NewRow();
                        for (int i = 0; i < headers.Length; i++)
                        {
                            dr[i] = rows[i];
                        }
                        dt.Rows.Add(dr);
                    }
                }
            }
            catch (Exception)
            {
            }
            return dt;
        }

        private void AddFavorite(ProductNew product)
        {
            List<string> favorites = LoadFavoriteNames();
            favorites.Add(product.Name);

            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Global.registryPath))
            {
                key.SetValue("AABR2024Favorites", favorites.ToArray());
            }
        }

        private void RemoveFavorite(ProductNew product)
        {
            var favorites = LoadFavoriteNames();
            favorites.Remove(product.Name);

            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Global.registryPath))
            {
                key.SetValue("AABR2024Favorites", favorites.ToArray());
            }
        }

        private List<string> LoadFavoriteNames()
        {
            var favorites = new List<string>();
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Global.registryPath))
            {
                if (key != null)
                {
                    if (key.GetValue("AABR2024Favorites") is string[] favoritesList)
                        favorites.AddRange(favoritesList);
                }
            }

            return favorites;
        }

        /// <summary>
        /// The delegates the form hands to LINQ and to its loader.
        /// </summary>
        private sealed class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            // Both return true so that List.All visits every product.
            public bool AssignLocalFolder(ProductNew product)
            {
                product.LocalFolderBase = PelteDex.PluginSettings.Settings.CommonLocalFolderBase;
                return true;
            }

            public bool AssignLocalFolderCopy(ProductNew product)
            {
                product.LocalFolderBase = PelteDex.PluginSettings.Settings.CommonLocalFolderBase;
                return true;
            }

            // Products sharing one image key share the picture, read once; the view then redraws
            // on the grid's own thread.
            public void RefreshGroupImages(IEnumerable<IGrouping<string, ProductNew>> groupedProducts, WinExplorerView view)
            {
                foreach (var group in groupedProducts)
                {
                    var image = group.First().ImageInternal;
                    foreach (var product in group.Skip(1).Where(p => p.ImageInternal == null))
                    {
                        product.ImageInternal = image;
                    }
                }

                if (view.GridControl.InvokeRequired)
                    view.GridControl.Invoke(new MethodInvoker(view.RefreshData));
                else
                    view.RefreshData();
            }
        }

        public class FilterSettings
        {
            /// <summary>
            /// The fields start as empty items so the getters never return null before the user picks
            /// anything.
            /// </summary>
            private Environments environments = new Environments();
    
            private Series series = new Series();
    
            private Types types = new Types();
    
            [DefaultValue("")]
            [TypeConverter(typeof(EnvironmentsConverter))]
            public Environments Environments
            {
                get
                {
                    return environments;
                }
                set
                {
                    environments = value;
                }
            }
    
            [DefaultValue("")]
            [TypeConverter(typeof(SeriesConverter))]
            public Series Series
            {
                get
                {
                    return series;
                }
                set
                {
                    series = value;
                }
            }
    
            [DefaultValue("")]
            [TypeConverter(typeof(TypesConverter))]
            public Types Types
            {
                get
                {
                    return types;
                }
                set
                {
                    types = value;
                }
            }
        }

        private sealed class EnvironmentsConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }
    
            public override object ConvertFrom(
                ITypeDescriptorContext context,
                CultureInfo culture,
                object value)
            {
                if (value is string)
                {
                    foreach (Environments environments in frmProductSelector.environmentsList)
                    {
                        if (environments.value == (string)value)
                        {
                            return environments;
                        }
                    }
                }
                // An unknown environment becomes a new Environments carrying the typed text.
                return new Environments
                {
                    value = (string)value
                };
            }
    
            public override StandardValuesCollection GetStandardValues(
                ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(
                    (ICollection)frmProductSelector.environmentsList);
            }
    
            public override bool GetStandardValuesSupported(
                ITypeDescriptorContext context)
            {
                return true;
            }
        }
    }
}

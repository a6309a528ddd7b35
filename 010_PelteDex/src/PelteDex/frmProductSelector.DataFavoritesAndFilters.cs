/*
 * Loads the offline product catalog from a folder, pairs it with the online `Products` list to
 * flag newer versions, and keeps favorites, filter lookups and the result count in step with the
 * grid. `LoadProductData` sets `OfflineConfig` and `localProducts`, gives every product the shared
 * config, builds file and preview paths, then refreshes the count and lookups. Favorites are a
 * string array under the current user's registry key; each read, add or remove reloads the whole
 * array, and add and remove write it back. `PopulateFilterLists` fills the lookup lists that
 * `ResetFiltersToDefaults` later selects from, so it must run first. The remaining handlers copy
 * ribbon editor values into `Settings` or re-run filtering.
 */
using Autodesk.Revit.DB;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraRichEdit.Forms;
using DevExpress.XtraSplashScreen;
using Microsoft.Win32;
using PelteDex.RenraBex;
using PelteDex.Classes;
using TelnoBex;
using TelnoBex.Classes;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Forms;
using Button = DevExpress.XtraEditors.SimpleButton;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;
using DuoVia.FuzzyStrings;
using ToolTip = System.Windows.Forms.ToolTip;
using log4net;

using Color = System.Drawing.Color;
using Application = System.Windows.Forms.Application;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {



        private void LoadProductData(string Path)
        {
            // Makes sure the folder ends in a backslash before file names are appended to it.
            if (!Path.EndsWith(@"\"))
            {
                Path=Path+@"\";
            }

            // Load and Merge Data from JSONs

            if (API.LoadConfigJSON(out Config oConfig, Path + @"\" + Properties.Settings.Default.ConfigFile))
            {
                // The rest of the merge runs only when the config file could be read; the config
                // object is shared by every product in both lists.
                OfflineConfig = oConfig;
                // The root folder is passed along so the loader can resolve files relative to it.
                localProducts = API.LoadJson(OfflineConfig, Path + @"\" + Properties.Settings.Default.ProductsFile, Path);

                foreach (var r in localProducts)
                {
                    r.Config = OfflineConfig;
                    // The family file lives under AXIS\<ProductSystem>\<Filename>.rfa inside the
                    // loaded folder.
                    var FamilyPath = Path + @"\AXIS\" + r.ProductSystem + @"\" + r.Files.Filename + @".rfa";
                    var ImagePath = @"\AXIS\0.1\Previews\";
                    ImagePath = ImagePath.Replace(@"/", @"\");
                    // Preview images all come from one fixed AXIS previews folder, with the
                    // product's own image name appended.
                    ImagePath = Path + ImagePath + @"\" + r.Image;
                    ImagePath = ImagePath.Replace(@"/.", @"\");
                    r.ImageToShow = ImagePath;

                    // Pairs each local entry with an active (State true) online product of the
                    // same name; when there is none, `MarkUpdateAvailable` does nothing.
                    var ms = Products.Where(a => (a.Name == r.Name) && (a.State == true)).FirstOrDefault();
                    MarkUpdateAvailable(ms,FamilyPath,r);
                }

                // Second pass, seen from the online side: each online product is compared with an
                // inactive (State false) local entry of the same name. `Files` may be null here,
                // hence the null-conditional.
                foreach (var r in Products)
                {
                    r.Config = OfflineConfig;
                    var FamilyPath = Path + @"\AXIS\" + r.ProductSystem + @"\" + r.Files?.Filename + @".rfa";
                    var local = localProducts.Where(a => (a.Name == r.Name) && (a.State == false)).FirstOrDefault();
                    MarkUpdateAvailable(r,FamilyPath,local);
                }
            }
            // In read-only mode the grid shows the local catalog directly instead of the online
            // list.
            if (isReadOnly)
            {
                productGrid.DataSource = localProducts;
                productGrid.ForceInitialize();
            }
            // Listen to changes, i.e delete
            localProducts.ListChanged += LocalProducts_ListChanged;

            // The count and lookups are refreshed only after the merge, so update flags are
            // already set when they read the lists.
            UpdateResultCount();

            CreateLookup();
        }

        /// <summary>
        /// Flags both entries only when both exist and the first reports itself newer than the
        /// second. Marking both lets either list show the update. Flags are only ever set here,
        /// never cleared.
        /// </summary>
        private static void MarkUpdateAvailable(ProductNew new_item, string path, ProductNew local_item)
        {
            if ((local_item!=null)&&(new_item is not null))
            {
                if (new_item.IsNewerThan(local_item))
                {
                    new_item.UpdateAvailable = true;
                    local_item.UpdateAvailable = true;
                }
            }
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            // Writes the message to the console and logs it through a log4net logger named after
            // the declaring type.
            Exception e = (Exception)args.ExceptionObject;
            Console.WriteLine("MyHandler caught : " + e.Message);
            ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logger.Error(e.Message??string.Empty);
        }

        /// <summary>
        /// Turning the classic API on disables the web login toggle, and turning it off enables it
        /// again.
        /// </summary>
        private void OnUseClassicApiChanged(object sender, EventArgs e)
        {
            Settings.UseClassicApi = (bool)beiUseClassicApi.EditValue;
            if (Settings.UseClassicApi)
            {
                sbtnToggleWebLogin.Enabled = false;
            }
            else
            {
                sbtnToggleWebLogin.Enabled = true;
            }
        }

        private void OnUseAxisFileBlobChanged(object sender, EventArgs e)
        {
            Settings.UseAxisFileBlob = (bool)UseBlobStore.EditValue;
        }

        private void OnOnlyLoadableFamiliesChanged(object sender, EventArgs e)
        {
            // The event can come from a ribbon editor item or a standalone editor, so whichever of
            // the two the sender is supplies the value.
            Settings.OnlyLoadableFamilies = (bool)((sender as BarEditItem)?.EditValue ?? (sender as BaseEdit)?.EditValue);
        }

        private void OnUseRedisCacheChanged(object sender, EventArgs e)
        {
            Settings.UseRedisCache = (bool)UseRedisCache.EditValue;
        }

        private void SyncTrackBarValues(object sender, EventArgs e)
        {
            // Copies the track bar range into the two spin editors, then filters again with the
            // new range.
            var temprange = tbSlider.Value;
            limitSpin.Value = temprange.Minimum;
            spinTempPlus.Value = temprange.Maximum;
            ApplyFilters();
        }

        /// <summary>
        /// Returns an empty list when the registry key or its "Favorites" value is missing, so
        /// callers never get null.
        /// </summary>
        private List<string> LoadFavoriteNames()
        {
            var favoritesCache = new List<string>();

            using (RegistryKey test_key = Registry.CurrentUser.OpenSubKey(Global.registryPath))
            {
                if (test_key is not null)
                {
                    string[] value = test_key.GetValue("Favorites") as string[];
                    if (value != null)
                    {
                        favoritesCache.AddRange(value);
                    }
                }

            }

            return favoritesCache;
        }

        private void ApplyFavorites(BindingList<ProductNew> products)
        {
            var favoritesCache = LoadFavoriteNames();
            // Only products whose name appears in the stored list are visited, so the loop below
            // only sets flags to true. Products not in the list keep whatever flag they already
            // had.
            var favoriteProducts = products.Where(a=>favoritesCache.Contains(a.Name)).ToList();
            foreach (var product in favoriteProducts)
            {
                product.IsFavorite = favoritesCache.Contains(product.Name);
            }

        }

        private void PopulateFilterLists() // Create the filters (Lookup lists)
        {
            // Lookups are built from the products the grid currently holds, not from the full
            // lists.
            var products=GetGridProducts();
            typeList.Clear();
            seriesList.Clear();
            environmentsList.Clear();
            panoramicsList.Clear();
            analyticsComputeCapabilitiesList.Clear();
            resolutionsList.Clear();
            officialTypeList.Clear();
            // Each list holds distinct values sorted ordinally. Series and type values are added
            // later without an empty check, so a null value becomes an entry of its own.
            var seriesLists = products.Select(a => a.Series).Distinct().ToList(); seriesLists.Sort();
            var typeLists = products.Select(a => a.OldType).Distinct().ToList(); typeLists.Sort();
            var panoramicLists = products.Select(a => a.Panoramics).Distinct().ToList(); panoramicLists.Sort();
            // Categories and compute capabilities are lists per product; products with null lists
            // are skipped, and the rest are flattened into one distinct set.
            var officialTypeLists = products.Where(a => a.OfficialCategories != null).SelectMany(a => a.OfficialCategories)?.Distinct()?.ToList(); officialTypeLists.Sort();
            var analyticsComputeCapabilitiesLists = products.Where(a => a.AnalyticsComputeCapabilities != null).SelectMany(a => a.AnalyticsComputeCapabilities)?.Distinct()?.ToList(); analyticsComputeCapabilitiesLists.Sort();
            // Resolutions are ordered by maximum pixel width, not alphabetically, so the lookup
            // runs from low to high resolution.
            var resolutionsLists = products.OrderBy(a => a.Properties.ResolutionMaxWidth).Select(a => a.Resolution).Distinct().ToList();
            // "-" is inserted first in every list. `ResetFiltersToDefaults` selects the first item
            // of each lookup, so "-" is the default choice. Panoramics also gets "-N/A-" as its
            // second entry.
            seriesLists.Insert(0, "-");
            typeLists.Insert(0, "-");
            officialTypeLists.Insert(0, "-");
            panoramicLists.Insert(0, "-");
            panoramicLists.Insert(1, "-N/A-");
            analyticsComputeCapabilitiesLists.Insert(0, "-");
            resolutionsLists.Insert(0, "-");

            // Official types, panoramics, capabilities and resolutions skip null or empty values;
            // types and series keep them.
            foreach (var item in officialTypeLists)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                officialTypeList.Add(new Types { value = item });
            }
            foreach (var item in typeLists)
            {
                typeList.Add(new Types { value = item });
            }
            foreach (var item in seriesLists)
            {
                seriesList.Add(new Series { value = item });
            }
            foreach (var item in panoramicLists)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                panoramicsList.Add(new Panoramics { value = item });
            }
            foreach (var item in analyticsComputeCapabilitiesLists)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                analyticsComputeCapabilitiesList.Add(new GenericItem { value = item });
            }

            DeleteResolutionDuplicates(ref resolutionsLists);

            foreach (var item in resolutionsLists)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                resolutionsList.Add(new GenericItem { value = item });
            }

            // set up data source
            riType.Properties.DataSource = officialTypeList;
            // Only the official category list is bound to the type editor; the older type list is
            // filled above but not bound here.
            seriesLookUp.Properties.DataSource = seriesList;
            riPanoramics.Properties.DataSource = panoramicsList;
            riAnalyticsComputeCapabilities.Properties.DataSource = analyticsComputeCapabilitiesList;
            riResolution.Properties.DataSource = resolutionsList;
        }

        /// <summary>
        /// Sends a HEAD request and returns true only for status 200. Any exception returns false,
        /// including the WebException thrown for error status codes and for unresolved hosts.
        /// </summary>
        private bool IsUrlReachable(string address)
        {
            try
            {
                var requestUriString = WebRequest.Create(address) as HttpWebRequest;
                requestUriString.Method = "HEAD";
                var response = requestUriString.GetResponse() as HttpWebResponse;
                response.Close();

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch
            {
                return false;
            }
        }

        private void RemoveFavorite(ProductNew product)
        {
            var favoritesCache = LoadFavoriteNames();
            // Removes only the first entry with this name. `CreateSubKey` below opens the key or
            // creates it, and the whole remaining array replaces the stored value.
            favoritesCache.Remove(product.Name); // Remove the favorite item by some id - choosing name here

            using (var key=Registry.CurrentUser.CreateSubKey(Global.registryPath))
            {
                key.SetValue("Favorites", favoritesCache.ToArray());
            }

        }

        private void RemoveProductsById(BindingList<ProductNew> products, long productId)
        {
            // The matches are copied with ToList first, because removing items from a BindingList
            // while enumerating it would throw.
            var filteredProducts = products.Where(a => a.Id == productId).ToList();

            foreach (ProductNew product in filteredProducts)
            {
                products.Remove(product);
            }
        }

        private void ResetFiltersToDefaults()
        {
            // Clears the grid's own filter first; the editor values set below are then pushed
            // through `saveApplyFaceting`.
            gridView1.ClearFilter();
            if (PreselectedProduct != null)
            {
                // With a preselected product, picks the first official type whose original value
                // contains it, and falls back to the "-" entry when none matches.
                var filteroption = officialTypeList.Where(a => a.OriginalValue.Contains(PreselectedProduct)).FirstOrDefault();
                if (filteroption != null)
                {
                    riType.EditValue = filteroption;
                }
                else
                {
                    riType.EditValue = officialTypeList.First();
                }
            }
            else
            {
                riType.EditValue = officialTypeList.First();
            }
            riPanoramics.EditValue = panoramicsList.First();
            riAnalyticsComputeCapabilities.EditValue = analyticsComputeCapabilitiesList.First();
            riResolution.EditValue = resolutionsList.First();

            // Series, part number and search editors fall back to the first entry of their option
            // lists.
            cbSeries.EditValue = seriesOptions.First();
            txtPartNumber.EditValue = partNumberOptions.First();
            txtSearch.EditValue = searchOptions.First();

            chkElectromagneticInformation.Checked = false;
            chkMicrosoftAzure.Checked = false;
            bbtnMotion.Checked = false;
            btnDevFamilies.Checked = false;
            chkAudioInput.Checked = false;
            chkAudioOutput.Checked = false;
            chkPTZ.Checked = false;
            unitsLookUp.EditValue = Settings.DefaultSystem;
            noFilterCheck.Checked = false;
            filterSharedCheck.Checked = false;
            limitCheck.Checked = false;
            btnHideNonNegotationItems.Checked=false;
            btnHighlights.Checked = false;
            btnHideshowSearchOption.Checked = false;
            // The temperature slider spans the coldest minimum to the hottest maximum over all
            // online products. Example: ranges -40..50 and -20..60 give -40..60. With no products
            // it collapses to 0..0.
            int max = 0;
            int min = 0;
            if (Products.Count>0)
            {
                max = Products.Max(a => a.Properties.DisplayTemperatureMax);
                min = Products.Min(a => a.Properties.DisplayTemperatureMin);
            }
            tbSlider.Value = new DevExpress.XtraEditors.Repository.TrackBarRange(min, max);

            saveApplyFaceting();
            
        }

        /// <summary>
        /// Empty handler; an event wired to it does nothing.
        /// </summary>
        private void HandleNoOp(object sender, EventArgs e)
        {
        }

        private void AddFavorite(ProductNew product)
        {
            var favoritesCache = LoadFavoriteNames();
            // The name is appended without checking whether it is already stored. The whole list
            // is then written back as a multi-string value.
            favoritesCache.Add(product.Name); // Add the favorite item by some id - choosing name here

            using (var key = Registry.CurrentUser.CreateSubKey(Global.registryPath))
            {
                key.SetValue("Favorites", favoritesCache.ToArray());
            }

        }

        private void UpdateResultCount()
        {
            // Builds the "shown of total" label. The total comes from the local list in read-only
            // mode and from `Products` otherwise. Unless `noFilterCheck` is checked, only active
            // products (State true) are counted.
            BindingList<ProductNew> productList;
            int totalproducts = 0;
            string _selectedUnit = unitsLookUp.EditValue as string;
            // "All" counts every unit system; any other choice counts only products whose `Unit`
            // equals "US" or "Metric".
            if (_selectedUnit == "All")
            {
                productList = isReadOnly ? localProducts : Products;
                if (noFilterCheck.Checked)
                {
                    totalproducts = productList.Count();
                }
                else
                {
                    totalproducts = productList.Where(a => a.State).Count();
                }
            }
            else
            {
                string unitValue = string.Empty;
                if (_selectedUnit == "Project")
                {
                    // get unit from project
                    Autodesk.Revit.DB.Document doc = CommandData.Application.ActiveUIDocument?.Document;
                    if (doc is null)
                    {
                        return;
                    }
                    DisplayUnit unit = doc.DisplayUnitSystem;
                    switch (unit)
                    {
                        case DisplayUnit.IMPERIAL:
                            unitValue = "US";
                            break;
                        case DisplayUnit.METRIC:
                            unitValue = "Metric";
                            break;
                    }
                }
                else if (_selectedUnit == "Metric")
                {
                    unitValue = "Metric";
                }
                else
                {
                    unitValue = "US";
                }

                productList = isReadOnly ? localProducts : Products;
                if (noFilterCheck.Checked)
                {
                    totalproducts = productList.Where(a => a.Unit == unitValue).Count();
                }
                else
                {
                    totalproducts = productList.Where(a => a.State && a.Unit == unitValue).Count();
                }
            }

            // The shown figure is the grid's row count after its own filtering. Example: 12
            // visible rows out of 40 active metric products gives "Results: 12 of 40 Products".
            int recordsshown = productsGridView.DataRowCount;
            lblCount.Caption = $"Results: {recordsshown} of {totalproducts} Products";
        }

        /// <summary>
        /// Collects the grid's data rows in display order by walking row handles 0 to DataRowCount
        /// - 1, so rows hidden by the grid filter are left out.
        /// </summary>
        private List<ProductNew> GetGridProducts2()
        {
            var products = new List<ProductNew>();
            for (int i = 0; i < productsGridView.DataRowCount; i++)
            {
                products.Add((ProductNew)productsGridView.GetRow(i));
            }
            return products;
        }
    }

}

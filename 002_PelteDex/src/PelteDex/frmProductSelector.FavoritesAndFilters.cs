/*
 * Loads the product catalogue for the selector form, keeps per-user favourites in the registry,
 * builds the filter lookup lists, resets the filter controls and handles the replace-product
 * command. LoadProducts reads the offline config and local product list, pairs each local product
 * with its online counterpart in Products by ProductCode through MarkUpdatesAvailable, and binds
 * the grid only in offline mode. Favourites are one string-array registry value under
 * Global.registryPath; AddFavorite and RemoveFavorite each read the whole array, change it and
 * write it back. PopulateFilterLists fills the lists that ResetFilterSelections later takes first
 * entries from. OnReplaceProductClick takes the first selected product, reads its symbol names
 * from a text file beside the .rfa and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using TelnoBex;
using TelnoBex.Classes;
using PelteDex.Properties;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Internal.InfoCenter;
using System.Resources;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Functions;
using TelnoBex.Modules;
using DevExpress.XtraBars;
using log4net;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void LoadProducts(string pluginFolderPath)
        {
            // The trailing backslash is needed because the product paths below append
            // ProductSystem straight onto the folder.
            if (!pluginFolderPath.EndsWith("\\"))
                pluginFolderPath = pluginFolderPath + "\\";

            Config offlineConfig;


            // The lists are rebuilt and cross-linked only when the config file loads; otherwise
            // localProducts keeps whatever it held before this call.
            if (API.LoadConfigJSON(out offlineConfig, $@"{pluginFolderPath}\{Properties.Settings.Default.ConfigFile}"))
            {
                this.OfflineConfig = offlineConfig;
                localProducts = API.LoadJson(this.OfflineConfig, $@"{pluginFolderPath}\{Properties.Settings.Default.ProductsFile}", pluginFolderPath);

                foreach (ProductNew product in localProducts)
                {
                    // Null when Products is null or has no entry with the same ProductCode, so
                    // MarkUpdatesAvailable can get a null online product here.
                    ProductNew onlineProduct = Products?.Where(s => s.ProductCode == product.ProductCode).FirstOrDefault();
                    product.Config = OfflineConfig;
                    // The family path is folder, then ProductSystem, then Filename with .rfa
                    // appended; for ProductSystem Metric and Filename Cam01 it ends in
                    // Metric\Cam01.rfa.
                    String filename = $@"{pluginFolderPath}{product.ProductSystem}\{product.Files.Filename}.rfa";
                    product.ImageToShow = Path.Combine(PluginSettings.Settings.SharedImagesFolder, product.Image);
                    // Arguments are online product, expected local .rfa path, then local product,
                    // the same order as the second loop uses.
                    MarkUpdatesAvailable(onlineProduct, filename, product);
                }

                // Walks the online list in the opposite direction, so online products with no
                // local copy are also marked, with a null local product.
                foreach (ProductNew nextGenBundle in Products)
                {
                    nextGenBundle.Config = OfflineConfig;
                    String filename = $@"{pluginFolderPath}{nextGenBundle.ProductSystem}\{nextGenBundle.Files?.Filename}.rfa";

                    // An online product without an image keeps its current ImageToShow instead of
                    // getting a path to the bare images folder.
                    if (!string.IsNullOrEmpty(nextGenBundle.Image))
                    {
                        nextGenBundle.ImageToShow = Path.Combine(PluginSettings.Settings.SharedImagesFolder, nextGenBundle.Image);
                    }                   
                    ProductNew localFile = localProducts.Where(s => s.ProductCode == nextGenBundle.ProductCode).FirstOrDefault();
                    MarkUpdatesAvailable(nextGenBundle, filename, localFile);
                }
            }

            // Only offline mode binds the grid to the local list here.
            if (PluginSettings.Settings.OfflineMode)
            {
                productGrid.DataSource = localProducts;
                productGrid.ForceInitialize();
            }

            // Each call adds another subscription, so calling this method twice makes
            // LocalProducts_ListChanged run twice per change.
            localProducts.ListChanged += LocalProducts_ListChanged;

            UpdateProductCount();

            RefreshProductList();
        }

        /// <summary>
        /// Only the message is written, to the console and to a logger named after
        /// frmProductSelector; the stack trace is not logged.
        /// </summary>
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            Console.WriteLine("Unhandled Exception: " + ex.Message);

            ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Error(ex.Message ?? string.Empty);
        }

        private void ForwardKveEvent(object sender, EventArgs e)
        {
            HandleForwardedEvent(sender, e);
        }

        private void ForwardKvfEvent(object sender, EventArgs e)
        {
            HandleSecondForwardedEvent(sender, e);
        }

        private void ForwardProjectSettingsSaved(object sender, ProjectSettingsSavedEventArgs e)
        {
            OnProjectSettingsSaved(sender, e);
        }

        /// <summary>
        /// Any exception is swallowed, including the cast failing when NewValue for
        /// RevitDestinationCatalog is not a bool; other property names are ignored.
        /// </summary>
        private void OnSettingsChanged(object sender, PluginSettings.SettingsChangedEventArgs e)
        {
            try
            {
                string name = e.PropertyName;
                {
                    switch (name)
                    {
                        case "RevitDestinationCatalog":
                            var value = (bool)e.NewValue;
                            SetToolbarVisibility(value);
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the track bar's range into the two spin editors and then reapplies the filter, so
        /// the spins always mirror the track bar after it moves.
        /// </summary>
        private void UpdateSpinEditRange(object sender, EventArgs e)
        {
            MinimumSpin.Value = (decimal)TemperatureRangeTrack.Value.Minimum;
            MaximumSpin.Value = (decimal)TemperatureRangeTrack.Value.Maximum;

            ApplyRangeFilter();
        }


        /// <summary>
        /// Returns an empty list when the key does not exist or the value is missing or not a
        /// string array; the key is opened read-only.
        /// </summary>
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
        /// Only products whose Name is in the favourites list are touched, and they are set to
        /// true; other products keep their current IsFavorite value. A null list leaves everything
        /// unchanged.
        /// </summary>
        private void MarkFavorites(BindingList<ProductNew> products)
        {
            List<string> listOfFavorites = LoadFavoriteNames();
            var productsToClear = products?.Where(s=> listOfFavorites.Contains(s.Name)).ToList();

            if (productsToClear == null)
                return;

            foreach (var item in productsToClear)
                item.IsFavorite = listOfFavorites.Contains(item.Name);
        }

        /// <summary>
        /// When GetAvailableProducts returns null the existing lists and lookups are left as they
        /// are.
        /// </summary>
        private void PopulateFilterLists()
        {
            var productlist = GetAvailableProducts();

            if (productlist == null)
                return;

            typeList.Clear();
            seriesList.Clear();
            environmentsList.Clear();
            panoramicsList.Clear();
            analyticsComputeCapabilitiesList.Clear();
            resolutionsList.Clear();
            officialTypeList.Clear();

            var x = productlist.Select(a => a.Series).ToList().Distinct().ToList();
            
            var y = productlist.Select(a => a.Category).ToList().Distinct().ToList();
            
            // Products with a null OfficialCategories or Environments collection are skipped
            // instead of causing SelectMany to throw.
            var z = productlist.Where(a => a.OfficialCategories != null).SelectMany(a => a.OfficialCategories).Distinct().ToList();

            var m = productlist.Where(a => a.Environments != null).SelectMany(a => a.Environments).Distinct().ToList();
            
            var n = productlist.Select(a => a.Panoramic).ToList().Distinct().ToList();
            
            // Resolutions are ordered here but their final order comes from SortResolutions below.
            var q = productlist.OrderBy(a => a.ResolutionViewer).Select(a => a.ResolutionViewer).Distinct().ToList();

            z.Sort();
            y.Sort();
            x.Sort();
            m.Sort();
            n.Sort();

            // Any is inserted after sorting so it stays at the top of each list and
            // ResetFilterSelections can select it with First.
            z.Insert(0, "Any");
            y.Insert(0, "Any");
            x.Insert(0, "Any");
            m.Insert(0, "Any");
            n.Insert(0, "Any");
            // The empty panoramic entry is dropped again by the loop below, because that loop
            // skips empty strings.
            n.Insert(1, "");
            q.Insert(0, "Any");

            foreach (var item in z)
            {
                // Empty or null values are skipped for official types, panoramics, environments
                // and resolutions, while type and series lists keep them.
                if (string.IsNullOrEmpty(item))
                    continue;

                officialTypeList.Add(new Types { value = item });
            }

            foreach (var item in y)
            {
                typeList.Add(new Types { value = item });
            }

            foreach (var item in x)
            {
                seriesList.Add(new Series { value = item });
            }

            foreach (var item in n)
            {
                if (string.IsNullOrEmpty(item))
                    continue;

                panoramicsList.Add(new Panoramics { value = item });
            }

            foreach (var item in m)
            {
                if (string.IsNullOrEmpty(item))
                    continue;

                analyticsComputeCapabilitiesList.Add(new GenericItem { value = item});
            }

            SortResolutions(ref q);
            
            foreach (var item in q)
            {
                if (string.IsNullOrEmpty(item))
                    continue;

                resolutionsList.Add(new GenericItem { value = item});
            }

            // The type lookup is bound to the official category list, not to typeList.
            typeLookUp.Properties.DataSource = officialTypeList;
            seriesLookUp.Properties.DataSource = seriesList;
            panoramicsLookUp.Properties.DataSource = panoramicsList;
            computeLookUp.Properties.DataSource = analyticsComputeCapabilitiesList;
            resolutionLookUp.Properties.DataSource = resolutionsList;
        }

        /// <summary>
        /// Sends a HEAD request and returns true only for status 200; any exception, such as an
        /// invalid URL, a network failure or an error status thrown as WebException, gives false.
        /// </summary>
        private bool IsUrlAvailable(string URLToTest)
        {
            HttpWebRequest myRequest;
            try
            {
                myRequest = WebRequest.Create(URLToTest) as HttpWebRequest;
                myRequest.Method = "HEAD";
                HttpWebResponse myResponse =  myRequest.GetResponse() as HttpWebResponse;
                myResponse.Close();

                return (myResponse.StatusCode == HttpStatusCode.OK) ? true : false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Remove deletes only the first matching name, so a name added twice by AddFavorite stays
        /// listed once. CreateSubKey opens the key for writing or creates it.
        /// </summary>
        private void RemoveFavorite(ProductNew product)
        {
            var favorites = LoadFavoriteNames();

            favorites.Remove(product.Name);

            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Global.registryPath))
            {
                key.SetValue("AABR2024Favorites", favorites.ToArray());
            }
        }

        private void RemoveProductsById(BindingList<ProductNew> products, long productId)
        {
            // The matches are copied first because removing items from the BindingList while
            // enumerating it would throw.
            var productsToFilterOut = products.Where(a => a.Id == productId).ToList();
            foreach (var item in productsToFilterOut)
            {
                products.Remove(item);
            }
        }

        private void ResetFilterSelections()
        {
            gridView1.ClearFilter();

            if (PreselectedProduct != null)
            {
                // The preselected product's InternalCode is normalised before matching, so AB - 12
                // becomes AB-12 and the first official type containing AB-12 is chosen.
                Types matchingType = officialTypeList.Where(a => a.value.Contains(PreselectedProduct.InternalCode.Replace(" - " , "-"))).FirstOrDefault();

                if (matchingType != null)
                    typeLookUp.EditValue = matchingType;
                else
                {
                    // Falls back to the first entry, which is Any as built by PopulateFilterLists;
                    // First throws if the list is empty.
                    typeLookUp.EditValue = officialTypeList.First();
                }
            }
            else
            {
                typeLookUp.EditValue = officialTypeList.First();
            }

            panoramicsLookUp.EditValue = panoramicsList.First();
            computeLookUp.EditValue = analyticsComputeCapabilitiesList.First();

            resolutionLookUp.EditValue = resolutionsList.First();

            optionLookUp1.EditValue = optionList1.First();
            optionLookUp2.EditValue = optionList2.First();
            optionLookUp3.EditValue = optionList3.First();

            Nxt.Checked = false;
            Txt.Checked = false;
            Otx.Checked = false;
            Sig.Checked = false;
            Atx.Checked = false;
            Gky.Checked = false;
            Tch.Checked = false;

            UnitSystemLookUp.EditValue = PluginSettings.Settings.DefaultSystem;
            FilterCheckEdit.Checked = false;
            filterModeCheck.Checked = false;
            secondaryOptionCheck.Checked = false;
            primaryOptionCheck.Checked = false;
            tertiaryOptionCheck.Checked = false;
            siteDesignerCheck.Checked = false;

            // With no products the temperature range becomes 0 to 0.
            int min = 0;
            int max = 0;
            if (Products.Count > 0)
            {
                // The range spans the lowest display minimum and highest display maximum across
                // all products.
                max = Products.Max(p => p.DisplayTemperatureMax);
                min = Products.Min(p => p.DisplayTemperatureMin);
            }

            TemperatureRangeTrack.Value = new DevExpress.XtraEditors.Repository.TrackBarRange(min, max);
            
            // Runs after the track bar value is replaced so the temperature range follows the new
            // bounds.
            UpdateTemperatureRange();
        }

        private void OnLoadNoOp(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Appends without checking for an existing entry and rewrites the whole array.
        /// </summary>
        private void AddFavorite(ProductNew product)
        {
            List<string> favorites = LoadFavoriteNames();
            favorites.Add(product.Name);

            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Global.registryPath))
            {
                key.SetValue("AABR2024Favorites", favorites.ToArray());
            }
        }

        private void OnShownNoOp(object sender, EventArgs e)
        {
        }


        private void OnReplaceProductClick(object sender, ItemClickEventArgs e)
        {
            // Set before any check, so when nothing is selected the method returns with Replace
            // still set and the form left open.
            method = Method.Replace;
            List<string> nextgenBundleFiles = new List<string>();
            ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            
            log.Info($"frmProductSelector method CloseForm");
            if (!PluginSettings.Settings.OfflineMode)
            {
                log.Info($"frmProductSelector method CloseForm -> CheckForNextgenBundlesFolder");
                // In online mode the selected products' files are collected first, and the list is
                // passed on to GetProductWorksetPath.
                CollectSelectedProducts(PluginSettings.Settings.LocalFolder, ref nextgenBundleFiles);
            }
            
            ReplacementProduct = GetSelectedProducts().FirstOrDefault();

            if (ReplacementProduct == null) 
                return;

                String filename = GetProductWorksetPath(ReplacementProduct, productView, PluginSettings.Settings.LocalFolder, ref nextgenBundleFiles);
                List<string> familyName = new List<string>();
                // The symbol list is a text file beside the family with the same name; the path is
                // lower-cased, which does not affect the existence check on Windows.
                string fpath = filename.ToLower().Replace(".rfa", ".txt");
                bool exists = System.IO.File.Exists(fpath);
                ILoadOptions options = new OverwriteAllFamiliesLoadOptions();
                if (exists == true)
                {
                    // Read as ISO-8859-1, but a byte-order mark in the file overrides that
                    // encoding.
                    System.IO.StreamReader fileRead = new System.IO.StreamReader(fpath, System.Text.Encoding.GetEncoding("iso-8859-1"), true);
                   // The first line only supplies the delimiter, its first character; every later
                   // line contributes the text before its first delimiter, so with a comma
                   // delimiter the line Type A,100 gives Type A.
                   var line = fileRead.ReadLine();
                   while (!fileRead.EndOfStream)
                   {
                       string str = fileRead.ReadLine();
                       string[] val = str.Split(line.ToCharArray()[0]);
                       familyName.Add(val[0]);
                   }
                   fileRead.Close();

                    if (familyName != null && familyName.Count > 0)
                    {
                        // With several symbols the user picks one in a dialog owned by the host
                        // process's main window; on Cancel ReplacementSymbol keeps its previous
                        // value.
                        if (familyName.Count > 1)
                        {
                            var frm = new frmSelectSymbol(familyName, ReplacementProduct.Name);
                            Process currentProcess = Process.GetCurrentProcess();
                            nint mwHandle = currentProcess.MainWindowHandle;
                            JtWindowHandle windowHandle = new JtWindowHandle(mwHandle);
                            if (frm.ShowDialog(windowHandle) == DialogResult.OK)
                            {
                                object selItem = frm.Symbols.SelectedItems.FirstOrDefault();
                                ReplacementSymbol = selItem != null ? selItem.ToString() : null;
                            }
                        }
                        else
                        {
                            // A single symbol is used without asking.
                            ReplacementSymbol = familyName.FirstOrDefault();
                        }
                    }
                }

            // The form closes whether or not a symbol file existed or a symbol was chosen.
            Close();
        }
    }
}

/*
 * Filters the product grid and downloads product files for the product selector form. Many
 * check-box, spin, lookup and text handlers only call ResetFilters, while a few set a column's
 * FilterInfo on ProductGridView directly for manufacturer, group, series and unit size. The unit
 * logic reads the active Revit document's DisplayUnitSystem, both to relabel the "Metric" lookup
 * entry and to choose the unit-size filter value. DownloadAllProducts drives a wait form, fetches
 * each product through either the classic web path or ProductCatalog, swaps entries in
 * localProducts for clones of the online products, and saves local products, online products and
 * config as JSON. EnsureImageCached compares an API base64 string with a cached file and falls
 * back to a background download.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using Point = System.Drawing.Point;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// Runs only when the grid has a Manufacturer column; otherwise nothing changes. A checked
        /// CheckEdit2 gives the column an empty ColumnFilterInfo, which clears its filter, and an
        /// unchecked box gives it a filter built from the string "All".
        /// </summary>
        private void ApplyNameFilter(object sender, EventArgs e)
        {
            if (ProductGridView.Columns["Manufacturer"] != null)
            {
                if (CheckEdit2.Checked)
                    ProductGridView.Columns["Manufacturer"].FilterInfo = new ColumnFilterInfo();
                else
                    ProductGridView.Columns["Manufacturer"].FilterInfo = new ColumnFilterInfo("All");
            }
        }

        /// <summary>
        /// Like the other handlers below that make a single call, it defers all filter rebuilding
        /// to ResetFilters, so it holds no filter state of its own.
        /// </summary>
        private void OnFilterOptionChanged(object sender, EventArgs e)
        {
            ResetFilters();
        }

        /// <summary>
        /// The layout item and spin editor follow the width check box together, so the width value
        /// can only be edited while the option is on. Filters are then rebuilt with the new state.
        /// </summary>
        private void OnWidthCheckChanged(object sender, EventArgs e)
        {
            LayoutItem53.Enabled = CheckEdit17.Checked;
            SpinEdit.Enabled = CheckEdit17.Checked;
            ResetFilters();
        }

        /// <summary>
        /// Mirrors the width handler for height, keeping LayoutItem52 and SpinEdit2 enabled only
        /// while CheckEdit18 is checked before the filters are rebuilt.
        /// </summary>
        private void OnHeightCheckChanged(object sender, EventArgs e)
        {
            LayoutItem52.Enabled = CheckEdit18.Checked;
            SpinEdit2.Enabled = CheckEdit18.Checked;
            ResetFilters();
        }

        private void OnSpinValueChanged(object sender, EventArgs e)
        {
            ResetFilters();
        }

        /// <summary>
        /// The column name is looked up from ResourceStrings on every call. A checked CheckEdit3
        /// filters on the column's displayed text rather than its underlying value, and an
        /// unchecked box clears the filter with an empty ColumnFilterInfo.
        /// </summary>
        private void ApplyGroupFilter(object sender, EventArgs e)
        {
            if (CheckEdit3.Checked)
            {
                ProductGridView.Columns[ResourceStrings.GetString(271227768)].FilterMode = ColumnFilterMode.DisplayText;
                ProductGridView.Columns[ResourceStrings.GetString(271227768)].FilterInfo = new ColumnFilterInfo(ResourceStrings.GetString(271227750));
            }
            else
            {
                ProductGridView.Columns[ResourceStrings.GetString(271227768)].FilterInfo = new ColumnFilterInfo();
            }
        }

        private void OnUnitsChanged(object sender, EventArgs e)
        {
            ResetFilters();
        }

        private void OnFilterChanged2(object sender, EventArgs e)
        {
            ResetFilters();
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            ResetFilters();
        }

        private void OnSortChanged(object sender, EventArgs e)
        {
            ResetFilters();
        }

        private void OnViewChanged(object sender, EventArgs e)
        {
            ResetFilters();
        }

        private void OnRefreshRequested(object sender, EventArgs e)
        {
            ResetFilters();
        }

        /// <summary>
        /// A null selection, an empty value or the value "All" clears the Series filter. Any other
        /// value becomes a criteria string; for a value of X1 the filter is [Series] = 'X1'. The
        /// comparison uses display text.
        /// </summary>
        private void ApplySeriesFilter(object sender, System.EventArgs e)
        {
            Series selectedSeries = NavigationLookUp.EditValue as Series;
            if (selectedSeries == null || string.IsNullOrEmpty(selectedSeries.value) || selectedSeries.value == "All")
            {
                ProductGridView.Columns["Series"].FilterInfo = new ColumnFilterInfo();
            }
            else
            {
                ProductGridView.Columns["Series"].FilterMode = ColumnFilterMode.DisplayText;
                ProductGridView.Columns["Series"].FilterInfo = new ColumnFilterInfo($"[Series] = '{selectedSeries.value}'");
            }
        }

        /// <summary>
        /// SetUnitDisplayText runs first and rewrites the shown text. When the value is "Metric",
        /// that rewritten text is then copied into the DisplayName of the matching item in
        /// LookUp4's data source, so the list entry carries the same label as the edit box.
        /// Swapping the two steps would copy the unmodified text.
        /// </summary>
        private void OnCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            SetUnitDisplayText(e);
            if (CommandData == null) return;

            if (e.Value != null && e.Value.ToString() == "Metric")
            {
                // The data source is read through the as operator, so it must be a BindingList of
                // DisplayUnits for the lookup below to find the item.
                BindingList<DisplayUnits> displayUnits = ((RepositoryItemLookUpEditBase)LookUp4.Properties).DataSource as BindingList<DisplayUnits>;
                // FirstOrDefault leaves metricUnits null when the list has no "Metric" item, and the
                // copy is skipped.
                DisplayUnits metricUnits = displayUnits.Where(p => p.Value == "Metric").FirstOrDefault();
                if (metricUnits != null)
                    metricUnits.DisplayName = e.DisplayText.ToString();
            }
        }

        /// <summary>
        /// A "Metric" selection is mapped through the active document's unit system to one of two
        /// resource strings, and any other selection is used as it stands. With no active document
        /// the method returns early and leaves the previous unit filter in place.
        /// </summary>
        private void ApplyUnitFilter(object sender, System.EventArgs e)
        {
            string selectedUnit = LookUp4.EditValue as string;
            string unitSize = string.Empty;
            if (selectedUnit == "Metric")
            {
                Document doc = CommandData.Application.ActiveUIDocument?.Document;
                if (doc == null) return;

                // Unit systems other than IMPERIAL and METRIC leave unitSize empty, and that empty
                // value reaches the clearing step at the end.
                switch (doc.DisplayUnitSystem)
                {
                    case DisplayUnit.IMPERIAL:
                        unitSize = ResourceStrings.GetString(271245672);
                        break;
                    case DisplayUnit.METRIC:
                        unitSize = ResourceStrings.GetString(271228333);
                        break;
                }
            }
            else
            {
                unitSize = selectedUnit;
            }

            if ((ProductGridView.Columns["UnitSizeString"] != null))
            {
                // The two branches differ only in the string they compare against, and each
                // returns after setting the filter. The clearing line below therefore runs only
                // when unitSize matches neither string, for example when nothing is selected or
                // the selection is some other unit.
                if (selectedUnit != null && !string.IsNullOrEmpty(unitSize) && unitSize == ResourceStrings.GetString(271245672))
                {
                    ProductGridView.Columns["UnitSizeString"].FilterMode = ColumnFilterMode.DisplayText;
                    ProductGridView.Columns["UnitSizeString"].FilterInfo = new ColumnFilterInfo($"[UnitSizeString] = '{ unitSize }'");
                    return;
                }
                if (selectedUnit != null && !string.IsNullOrEmpty(unitSize) && unitSize == ResourceStrings.GetString(271228333))
                {
                    ProductGridView.Columns["UnitSizeString"].FilterMode = ColumnFilterMode.DisplayText;
                    ProductGridView.Columns["UnitSizeString"].FilterInfo = new ColumnFilterInfo($"[UnitSizeString] = '{ unitSize }'");
                    return;
                }
                ProductGridView.Columns["UnitSizeString"].FilterInfo = new ColumnFilterInfo();
            }
        }

        private void OnProductsChanged(object sender, EventArgs e)
        {
            ResetFilters();
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            ResetFilters();
        }

        /// <summary>
        /// When Revit allows it, the document close is cancelled. The Idling handler is detached
        /// before the form closes, so it is no longer called once the form is gone.
        /// </summary>
        private void OnDocumentClosing(object sender, DocumentClosingEventArgs e)
        {
            if (e.Cancellable)
                e.Cancel();
            CommandData.Application.Idling -= Application_Idling;
            Close();
        }

        /// <summary>
        /// Replaces the "Metric" display text with the name that matches the active document's display unit system.
        /// </summary>
        /// <param name="e">Subscribed event args - with the display value of "Metric"</param>
        private void SetUnitDisplayText(CustomDisplayTextEventArgs e)
        {
            // Any exception here is swallowed, which leaves the display text exactly as the grid
            // produced it.
            try
            {
                if (CommandData != null && e.Value != null && e.Value.ToString() == "Metric")
                {
                    Document doc = CommandData.Application.ActiveUIDocument?.Document;
                    if (doc == null) return;

                    // Only IMPERIAL and METRIC change the text; any other unit system keeps the
                    // original "Metric" label.
                    DisplayUnit unitSystem = doc.DisplayUnitSystem;
                    if (unitSystem == DisplayUnit.IMPERIAL)
                        e.DisplayText = ResourceStrings.GetString(271227117);
                    else if (unitSystem == DisplayUnit.METRIC)
                        e.DisplayText = ResourceStrings.GetString(271227094);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The default item is drawn first, and the overlays below are drawn on top of it. For a
        /// product with an update available, the icon's top-left point is the image bounds' left
        /// edge and bottom minus the icon height; with bounds left 10 and bottom 74 and a 16-pixel
        /// icon, it lands at (10, 58). For an inactive product (State false), the whole item is
        /// filled light coral and its image, check box and text are drawn again over the fill. The
        /// text font is replaced, keeping the current size and style.
        /// </summary>
        private void OnCustomDrawItem(WinExplorerViewCustomDrawItemEventArgs e)
        {
            e.Draw();
            ProductNew product = ProductGridView.GetRow(e.RowHandle) as ProductNew;
            if (product != null)
            {
                if (product.UpdateAvailable)
                {
                    System.Drawing.Image img = PelteDex.Properties.Resources.info_16x16;
                    e.DrawItemImage();
                    e.DrawItemCheckBox();
                    e.DrawItemText();
                    System.Drawing.Rectangle bnds = e.ImageBounds;
                    Point imgPos = new Point(bnds.Left, bnds.Bottom - img.Height);
                    e.Cache.DrawImage(img, imgPos);
                }
                if (!product.State)
                {
                    e.Cache.FillRectangle(Brushes.LightCoral, e.Bounds);
                    e.DrawItemImage();
                    e.DrawItemCheckBox();
                    e.DrawItemText();
                }
                e.AppearanceText.Font = new System.Drawing.Font("Microsoft Sans Serif", e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
            }
        }

        private void UpdateButtonStates()
        {
            // All four buttons are set to disabled in one chained assignment, and this method
            // never enables them.
            ButtonItem7.Enabled = ButtonItem5.Enabled = ButtonItem10.Enabled = ButtonItem271.Enabled = false;
        }

        /// <summary>
        /// Does nothing when PreselectedProduct is null. Otherwise it sets IsPreSelected on every
        /// product for which IsPreselectedSeries is true; flags already set on other products are
        /// left as they are.
        /// </summary>
        private void SelectPreselectedProducts(BindingList<TelnoBex.Classes.ProductNew> products)
        {
            if (PreselectedProduct == null) return;

            IEnumerable<ProductNew> selectedProducts =
                from prod in products
                where IsPreselectedSeries(prod)
                select prod;

            // ToList materialises the query before the loop changes the products it enumerates.
            foreach (ProductNew p in selectedProducts.ToList())
            {
                p.IsPreSelected = true;
            }
        }

        /// <summary>
        /// Builds the remote JSON URL from the config's file base URL plus the product's file path.
        /// The local paths are tmpFolder\file\ProductSystem\Filename with a .json or .xml
        /// extension; for tmpFolder C:\tmp, system S and filename F, that gives
        /// C:\tmp\file\S\F.json. Each failed download is logged and added to errors instead of
        /// being thrown, so a JSON failure does not stop the XML attempt.
        /// </summary>
        private static void DownloadProductFile(
            ProductNew product,
            WinExplorerView view,
            string tmpFolder,
            ref List<string> errors)
        {
            try
            {
                // Appending the separator keeps the string concatenations below from joining the
                // folder and "file" into a single path segment.
                if (!tmpFolder.EndsWith("\\")) tmpFolder += "\\";

                using (WebClient wc = new WebClient())
                {
                    wc.Proxy = null;
                    wc.Headers.Add("User-Agent", ResourceStrings.GetString(271233023));
                    wc.Headers.Add("Cache-Control", "no-cache");

                    string from = product.Config.Urls.File + product.Files.File;
                    string fileTo = product.Config.Urls.File + product.Files.File;
                    // The XML URL is the JSON URL with ".json" replaced by ".xml".
                    string xmlFileUrl = fileTo.Replace(".json", ".xml");
                    string localFile = tmpFolder + "file\\" + product.ProductSystem + "\\" + product.Files.Filename + ".json";
                    string localTmpFile = tmpFolder + "file\\" + product.ProductSystem + "\\" + product.Files.Filename + ".xml";

                    // The local copy is matched by RefId. localProducts is used from this static
                    // method, so it must be a static member.
                    ProductNew localProduct = localProducts.Where(p => p.RefId == product.RefId).FirstOrDefault();
                    if (!Directory.Exists(Path.GetDirectoryName(localFile)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(localFile));
                    }
                    bool isolatedFileOverwrite = false;
                    var fileInfo = new FileInfo(localFile);
                    // An existing zero-length file counts as a failed earlier download, and the
                    // download is forced even when the version check would skip it.
                    if (fileInfo.Exists)
                    {
                        if (fileInfo.Length == 0) isolatedFileOverwrite = true;
                    }

                    // Downloads when no local product matches, when the online product is newer,
                    // when the JSON file is missing, or when the file is empty.
                    if ((localProduct == null || (localProduct != null && product.IsNewerThan(localProduct)) ||
                        !File.Exists(localFile)) || isolatedFileOverwrite)
                    {
                        #region Download
                        var stopwatchDownload = new Stopwatch();
                        stopwatchDownload.Start();
                        try
                        {
                            wc.DownloadFile(from, localFile);
                        }
                        catch (Exception ex)
                        {
                            var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            logger.Error(ex.Message ?? string.Empty);

                            errors.Add(ex.Message + "\n From: " + from);
                        }
                        stopwatchDownload.Stop();
                        #endregion Download

                        #region XmlDownload
                        if (!Directory.Exists(Path.GetDirectoryName(localTmpFile)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(localTmpFile));
                        }
                        var stopwatchXmlDownload = new Stopwatch();
                        stopwatchXmlDownload.Start();
                        try
                        {
                            // When IsFileLocked reports the XML file as locked, the XML download
                            // is skipped and no error is recorded.
                            if (!IsFileLocked(new FileInfo(localTmpFile)))
                            {
                                wc.DownloadFile(xmlFileUrl, localTmpFile);
                            }
                        }
                        catch (Exception ex)
                        {
                            var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            logger.Error(ex.Message ?? string.Empty);

                            errors.Add(ex.Message + "\n From: " + xmlFileUrl);
                        }
                        stopwatchXmlDownload.Stop();
                        #endregion XmlDownload
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The wait form gets productLocker so it can signal cancellation, and its maximum is the
        /// product count. Progress shows count before each product and count plus one after it;
        /// with three products the text moves 0 / 3, 1 / 3 and so on up to 3 / 3. A failure on one
        /// product is logged, shown in a message box and sets IsCanceled, which stops the loop
        /// after that product's progress update.
        /// </summary>
        private void DownloadAllProducts(string path, BindingList<TelnoBex.Classes.ProductNew> linksToDownload, ref List<string> errors)
        {
            SplashManager.ShowWaitForm();

            SplashManager.SendCommand(WaitForm1.WaitFormCommand.SendObject, productLocker);
            SplashManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, linksToDownload.Count);
            int count = 0;
            SplashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, count);
            SplashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{count} / {linksToDownload.Count}...");
            foreach (TelnoBex.Classes.ProductNew prod in linksToDownload)
            {
                SplashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, count);
                SplashManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, "Selected: " + prod.Name);
                SplashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{count} / { linksToDownload.Count }...");

                try
                {
                    // Settings.UseClassicApi chooses between the web-client download into the
                    // local folder and ProductCatalog's standard folder.
                    if (PelteDex.RenraBex.Settings.UseClassicApi)
                    {
                        DownloadProductFile(prod, ProductGridView, PelteDex.RenraBex.Settings.LocalFolder, ref errors);
                    }
                    else
                    {
                        ProductCatalog.GetProductFiles(ProductCatalog.GetStandardFolder(), prod);
                    }

                    // Online and local entries are matched by Key. A local entry is removed only
                    // when an online entry with that Key exists, and it is then replaced by a
                    // clone of that online entry. The clone is made after UpdateAvailable is
                    // cleared on the online product, and Selected is set to false on the clone.
                    ProductNew onlineProduct = Products.Where(p => p.Key == prod.Key).FirstOrDefault();
                    ProductNew newLocalProduct = localProducts.Where(p => p.Key == prod.Key).FirstOrDefault();

                    //remove product with old key
                    if (newLocalProduct != null && onlineProduct != null)
                        localProducts.Remove(newLocalProduct);

                    //add product with new key from Online
                    if (onlineProduct != null)
                    {
                        onlineProduct.UpdateAvailable = false;
                        newLocalProduct = onlineProduct.Clone();
                        newLocalProduct.Selected = false;
                        localProducts.Add(newLocalProduct);
                    }
                }
                catch (Exception ex)
                {
                    var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error(ex.Message ?? string.Empty);

                    // Finds the top-level wait form whose parent is this form, and uses
                    // BeginInvoke when called off that form's thread so the message box is shown
                    // on it.
                    WaitForm1 wf = System.Windows.Forms.Application.OpenForms.OfType<WaitForm1>().Where(fm => fm.TopLevel && fm.Properties.ParentForm == this).FirstOrDefault();
                    if (wf.InvokeRequired)
                        wf.BeginInvoke((Action)(() => DevExpress.XtraEditors.XtraMessageBox.Show(wf, ex.Message)));
                    else
                        DevExpress.XtraEditors.XtraMessageBox.Show(wf, ex.Message);
                    productLocker.IsCanceled = true;
                }
                count++;
                SplashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, count);
                SplashManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, "Selected: " + prod.Name);
                SplashManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{count} / { linksToDownload.Count }...");

                if (productLocker.IsCanceled) break;
            }

            // The three JSON files are saved after the loop has run through or been cancelled, so
            // the products already handled are written to disk either way.
            API.SaveJson(localProducts, PelteDex.RenraBex.Settings.LocalFolder + "\\" + Properties.Settings.Default.ProductsFile);
            API.SaveJson(Products, PelteDex.RenraBex.Settings.LocalFolder + "\\" + Properties.Settings.Default.ProductsOnlineFile);
            API.SaveConfigJson(OnlineConfig, PelteDex.RenraBex.Settings.LocalFolder + "\\" + Properties.Settings.Default.ConfigFile);

            SplashManager.CloseWaitForm();
            // Resetting the flag after the wait form closes lets the next download run start
            // uncancelled.
            productLocker.IsCanceled = false;
        }

        /// <summary>
        /// Returns false for an empty imageId. When the API has a base64 string, a missing cache
        /// file is written and false is returned, and a cache file whose base64 differs is
        /// rewritten and true is returned. Matching content returns false. When the API string is
        /// empty, the result comes from the background download instead.
        /// </summary>
        private static bool EnsureImageCached(string imageId, Uri remoteUri, string cacheFile, string downloadFile)
        {
            if (string.IsNullOrEmpty(imageId))
            {
                return false;
            }
            //Check if file and download necessary
            string imageBase64 = API.GetImageBase64String(imageId);
            if (!string.IsNullOrEmpty(imageBase64))
            {
                //check cached file
                string base64StringFile = string.Empty;
                if (!File.Exists(cacheFile))
                {
                    if (!string.IsNullOrEmpty(imageBase64))
                    {
                        WriteXmlBase64String(cacheFile, imageBase64);
                        return false;
                    }
                }

                if (!File.Exists(cacheFile) && string.IsNullOrEmpty(imageBase64))
                {
                    var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Info("File not found: " + imageId);
                }
                else
                {
                    // The cached file's bytes are base64-encoded and compared with the API string,
                    // so true means the cache was stale and has just been rewritten.
                    if (File.Exists(cacheFile))
                    {
                        byte[] bytes = File.ReadAllBytes(cacheFile);
                        base64StringFile = Convert.ToBase64String(bytes, 0, bytes.Length);
                        if (imageBase64 != base64StringFile && !string.IsNullOrEmpty(imageBase64))
                        {
                            WriteXmlBase64String(cacheFile, imageBase64);
                            return true;
                        }
                    }
                }
                return false;
            }

            return DownloadFileInBackground(remoteUri, cacheFile, downloadFile);
        }

        /// <summary>
        /// Starts an asynchronous download to localDownloadedFullFileName and returns true once the
        /// request is started, not once it finishes. False is returned only when starting the
        /// download throws. The completion handler only logs whether the download was cancelled,
        /// failed or succeeded.
        /// </summary>
        private static bool DownloadFileInBackground(Uri remoteUri, string cacheFile, string localDownloadedFullFileName)
        {
            using (var client = new WebClient())
            {
                try
                {
                    client.DownloadFileCompleted += (object sender, System.ComponentModel.AsyncCompletedEventArgs e) => {

                        var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Info("Request: " + localDownloadedFullFileName);
                        if (e.Cancelled)
                        {
                            logger.Info("Cancelled : " + localDownloadedFullFileName);
                        }
                        else if ((e.Error != null))
                        {
                            logger.Error(e.Error.ToString());
                        }
                        else
                        {
                            // Success
                            logger.Info("Result: " + localDownloadedFullFileName);
                        }
                    };

                    client.DownloadFileAsync(remoteUri, localDownloadedFullFileName);
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }
    }
}

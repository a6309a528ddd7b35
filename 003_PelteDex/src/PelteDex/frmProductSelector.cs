/*
 * Drives a product browser form for a Revit add-in, built on a DevExpress WinExplorer grid
 * (ExplorerView). Most change handlers only call myProducts, while the filter handlers set a
 * column's FilterInfo for the Standalone, Series and DisplayUnits columns. A unit value of
 * "inherit" is resolved against the active Revit document's DisplayUnitSystem.
 * CollectSelectedProducts gathers grid-selected and flagged products, removes duplicates and
 * passes them to ImportProductsWithProgress. That method updates localProducts from Products,
 * reports progress through waitFormManager, stops when productLocker.IsCanceled is set, and then
 * writes the JSON files.
 */
using TelnoBex;
using TelnoBex.Classes;
using Autodesk.Revit.UI.Events;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.RenraBex;
using Document = Autodesk.Revit.DB.Document;
using DisplayUnit = Autodesk.Revit.DB.DisplayUnit;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// Every tooltip shown through a controller wired to this handler is laid out
        /// left-to-right, whatever the form's own RightToLeft setting is.
        /// </summary>
        private void SetToolTipLeftToRight(object sender, DevExpress.Utils.ToolTipControllerShowEventArgs e)
        {
            e.RightToLeft = false;
        }

        private void UpdateFilterForChecked(object sender, EventArgs e)
        {
            bool check = filterCheck3.Checked;

            // A checked box keeps only rows whose Standalone display text is 'true', because
            // DisplayText mode compares the shown text rather than the raw value; unchecking sets
            // an empty ColumnFilterInfo, which clears the filter.
            if (check)
            {
                ExplorerView.Columns["Standalone"].FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
                ExplorerView.Columns["Standalone"].FilterInfo = new ColumnFilterInfo("[Standalone] = 'true'");
            }
            else
            {
                ExplorerView.Columns["Standalone"].FilterInfo = new ColumnFilterInfo();
            }
        }

        /// <summary>
        /// This handler and the similar ones below have no logic of their own; each change just
        /// calls myProducts again.
        /// </summary>
        private void OnSortOrderChanged(object sender, EventArgs e)
        {
            myProducts();
        }

        private void OnGroupingChanged(object sender, EventArgs e)
        {
            myProducts();
        }
        private void OnFilterChanged(object sender, EventArgs e)
        {
            myProducts();
        }

        private void OnViewModeChanged(object sender, EventArgs e)
        {
            myProducts();
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            myProducts();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            myProducts();
        }

        private void OnSeriesEditValueChanged(object sender, EventArgs e)
        {
            // The as cast yields null when EditValue is not a Series, and that case is handled
            // like "Show all".
            Series series = seriesEdit.EditValue as Series;

            // Null, an empty value or "Show all" clears the Series filter and returns early, so
            // FilterMode is left untouched.
            if (series == null || string.IsNullOrEmpty(series.value) || series.value == "Show all")
            {
                ExplorerView.Columns["Series"].FilterInfo = new ColumnFilterInfo();
                return;
            }

            ExplorerView.Columns["Series"].FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            // For example, a series value of X10 gives the criteria "[Series] =  'X10'", which is
            // matched against the column's display text.
            ExplorerView.Columns["Series"].FilterInfo = new ColumnFilterInfo(string.Format("[Series] =  '{0}'", series.value));
        }

        private void OnDisplayUnitTextCustomized(object sender, CustomDisplayTextEventArgs e)
        {
            // SetUnitDisplayText first turns "inherit" into the resolved unit label, and the code
            // below reuses that already rewritten e.DisplayText.
            SetUnitDisplayText(e);
            if (CommandData != null)
            {
                if (e.Value != null && e.Value.ToString() == "inherit")
                {
                    // The data source is read back from systemEdit so the entry shown in the
                    // dropdown list can be renamed in place.
                    BindingList<DisplayUnits> dataSource = systemEdit.Properties.DataSource as BindingList<DisplayUnits>;

                    // Only the first entry marked IsDefault is renamed, for example to "Metric
                    // (mm)"; if no entry is marked, nothing changes.
                    DisplayUnits units = dataSource.Where(x => x.IsDefault).FirstOrDefault();
                    if (units != null)
                    {
                        units.DisplayName = e.DisplayText.ToString();
                    }
                }
            }
        }

        private void ApplyUnitColumnFilter(object sender, EventArgs e)
        {
            // The selection is either a unit label or "inherit", and "inherit" is first mapped to
            // a label so both paths build the same filter.
            string selectedDisplayUnit = systemEdit.EditValue as string;

            string value = string.Empty;
            if (selectedDisplayUnit == "inherit")
            {
                Document doc = CommandData.Application.ActiveUIDocument?.Document;
                // Without an active document the method returns at once, and whatever DisplayUnits
                // filter is already in place stays.
                if (doc == null)
                    return;

                DisplayUnit displayUnit = doc.DisplayUnitSystem;

                // A unit system other than METRIC or IMPERIAL leaves value empty, and the else
                // branch below then clears the filter.
                switch (displayUnit)
                {
                    case DisplayUnit.METRIC:
                        value = "Metric (mm)";
                        break;
                    case DisplayUnit.IMPERIAL:
                        value = "Imperial (in)";
                        break;
                }
            }
            else
            {
                value = selectedDisplayUnit;
            }

            // The filter is applied only when the grid actually has a DisplayUnits column.
            if (ExplorerView.Columns["DisplayUnits"] != null)
            {
                // Both label branches build the same criteria, which is set on the DisplayUnits
                // column but compares the SiblingStandard field; "Imperial (in)" gives
                // "[SiblingStandard] =  'Imperial (in)'".
                if (selectedDisplayUnit != null && !string.IsNullOrEmpty(value) && value == "Metric (mm)")
                {
                    ExplorerView.Columns["DisplayUnits"].FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;

                    ExplorerView.Columns["DisplayUnits"].FilterInfo = new ColumnFilterInfo(string.Format("[SiblingStandard] =  '{0}'", value));
                }
                else if (selectedDisplayUnit != null && !string.IsNullOrEmpty(value) && value == "Imperial (in)")
                {
                    ExplorerView.Columns["DisplayUnits"].FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;

                    ExplorerView.Columns["DisplayUnits"].FilterInfo = new ColumnFilterInfo(string.Format("[SiblingStandard] =  '{0}'", value));
                }
                else
                {
                    // A null selection, an empty label or any other text clears the filter.
                    ExplorerView.Columns["DisplayUnits"].FilterInfo = new ColumnFilterInfo();
                }
            }
        }

        private void OnRefreshRequested(object sender, EventArgs e)
        {
            myProducts();
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            myProducts();
        }

        private void OnDocumentClosing(object sender, Autodesk.Revit.DB.Events.DocumentClosingEventArgs e)
        {
            // Revit's close is cancelled only when the event allows it; after that the form shuts
            // down either way.
            if (e.Cancellable)
                e.Cancel();

            // The Idling subscription is removed before Close so Application_Idling stops being
            // called for a form that no longer exists.
            CommandData.Application.Idling -= new EventHandler<IdlingEventArgs>(Application_Idling);
            this.Close();
        }

        private void SetUnitDisplayText(CustomDisplayTextEventArgs e)
        {
            try
            {
                // Only "inherit" values are rewritten, and only when CommandData is present; every
                // other value keeps its normal display text.
                if (CommandData != null && e.Value != null && e.Value.ToString() == "inherit")
                {
                    Document doc = CommandData.Application.ActiveUIDocument?.Document;
                    // When there is no active document, or an exception occurs, the display text
                    // stays as it was, because the catch swallows the error so that drawing the
                    // editor does not throw.
                    if (doc == null)
                        return;

                    DisplayUnit displayUnit = doc.DisplayUnitSystem;

                    switch (displayUnit)
                    {
                        case DisplayUnit.METRIC:
                            e.DisplayText = "Metric (mm)";
                            break;
                        case DisplayUnit.IMPERIAL:
                            e.DisplayText = "Imperial (in)";
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnCustomDrawItem(WinExplorerViewCustomDrawItemEventArgs e)
        {
            // The default item is drawn first, and the overlays below paint over it.
            e.Draw();

            ProductNew row = ExplorerView.GetRow(e.RowHandle) as ProductNew;

            ProductNew product = null;

            product = row;

            if (product != null)
            {
                // An item with an update pending has its image, check box and text redrawn, then
                // gets an info icon at the bottom-left of its image; with ImageBounds.Bottom at
                // 100 and a 16-pixel icon, it is drawn at y 84.
                if (product.UpdateAvailable)
                {
                    Image img = Properties.Resources.info_16x16;

                    e.DrawItemImage();
                    e.DrawItemCheckBox();
                    e.DrawItemText();
                    Point p = new Point(e.ImageBounds.Left, e.ImageBounds.Bottom - img.Height);

                    e.Cache.DrawImage(img, p);
                }

                if (product.State == false)
                {
                    // A product whose State is false gets a LightCoral fill over its whole bounds,
                    // and the image, check box and text are painted again so they sit on top of
                    // that fill.
                    e.Cache.FillRectangle(Brushes.LightCoral, e.Bounds);
                    e.DrawItemImage();
                    e.DrawItemCheckBox();
                    e.DrawItemText();
                }

                // The text font is rebuilt from the GridFont setting while keeping the current
                // size and style.
                e.AppearanceText.Font = FontHelper.CreateAvailableFont(Properties.Settings.Default.GridFont, e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
            }
        }

        private void PopulateViewStyles()
        {
            viewStyleCombo.Properties.Items.Clear();

            foreach (WinExplorerViewStyle item in System.Enum.GetValues(typeof(DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewStyle)))
            {
                // Default is not offered as an item of its own; its caption is added to the Large
                // item's caption instead, followed by a trailing space.
                if (item == WinExplorerViewStyle.Default)
                    continue;

                viewStyleCombo.Properties.Items.Add(new ImageComboBoxItem(item == WinExplorerViewStyle.Large ? GetStyleCaption(item) + " " + GetStyleCaption(WinExplorerViewStyle.Default) + (" ") : GetStyleCaption(item), item));
            }
            // Index 1 is the second item added, that is, the second non-Default style in enum
            // order.
            viewStyleCombo.SelectedIndex = 1;
        }

        private void DisableCommandButtons()
        {
            // All six command buttons are disabled together in one pass.
            new List<BarButtonItem> { importButton, downloadButton, SearchFilterButton, ClearFilterButton, syncButton, deleteButton }
                .ForEach(x => x.Enabled = false);
        }

        private void MarkPreselectedProduct(BindingList<ProductNew> products)
        {
            if (PreselectedProduct != null)
            {
                // Every product with the same Series as PreselectedProduct is flagged, not just
                // one, and nothing is flagged when PreselectedProduct is null.
                foreach (ProductNew product in products.Where(x => x.Series == PreselectedProduct.Series).ToList())
                {
                    product.IsPreSelected = true;
                }
            }
        }

        private void ImportProductsWithProgress(string downloadDir, BindingList<ProductNew> products, ref List<string> downloadedFiles)
        {
            ProductNew matchProduct = null;
            ProductNew localProduct = null;

            // if cancel exit the for loop
            waitFormManager.ShowWaitForm();
            // The wait form gets productLocker so it can set IsCanceled, which the loop checks
            // after each item.
            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SendObject, productLocker);
            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, products.Count);
            int count = 0;
            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, count);
            // For example, with three products the text starts at "0/3" and reads "1/3" after the
            // first item.
            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, "0/" + products.Count);

            foreach (var item in products)
            {
                waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, count);
                waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, "Update papameters for " + item.Name);
                waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, count + "/" + products.Count);

                try
                {
                    string standardFolder = ProductCatalog.GetStandardFolder();
                    ProductCatalog.GetProductFiles(standardFolder, item);

                    // Products and localProducts are matched by Series alone, and the first match
                    // in each list is used.
                    matchProduct = Products.Where(x => x.Series == item.Series).FirstOrDefault();
                    localProduct = localProducts.Where(x => x.Series == item.Series).FirstOrDefault();

                    bool modified = localProduct != null && matchProduct != null;
                    // A local entry is removed only when an online match also exists, so a
                    // local-only product is kept.
                    if (modified)
                    {
                        localProducts.Remove(localProduct);
                    }
                    bool download = matchProduct != null;
                    if (download)
                    {
                        // The online entry loses its update flag, and a clone with Selected
                        // cleared takes the local list's place for that series.
                        matchProduct.UpdateAvailable = false;
                        localProduct = matchProduct.Clone();
                        localProduct.Selected = false;
                        localProducts.Add(localProduct);
                    }
                }
                catch (Exception ex)
                {
                    var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); logger.Error(ex.Message ?? string.Empty);
                    // The error is shown on the open WaitForm1 found through IsParentedBy, using
                    // BeginInvoke when that form belongs to another thread.
                    var splashScreen = Application.OpenForms.OfType<WaitForm1>().Where(IsParentedBy).FirstOrDefault();
                    if (splashScreen != null)
                    {
                        if (splashScreen.InvokeRequired)
                        {
                            splashScreen.BeginInvoke(new Action(() => XtraMessageBox.Show(splashScreen, ex.Message)));
                        }
                        else
                            XtraMessageBox.Show(splashScreen, ex.Message);
                    }
                    // Any failure cancels the run; the loop ends after this item's progress is
                    // updated.
                    productLocker.IsCanceled = true;
                }
                count++;
                waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, count);
                waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, "Update papameters for " + item.Name);

                waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, count + "/" + products.Count);
                if (productLocker.IsCanceled)
                    break;

            }

            // All three files are saved even after a cancel, so items already processed are kept.
            API.SaveJson(localProducts, PluginSettings.Settings.LocalFolder + @"\" + Properties.Settings.Default.ProductsFile);
            API.SaveJson(Products, PluginSettings.Settings.LocalFolder + @"\" + Properties.Settings.Default.ProductsOnlineFile);
            API.SaveConfigJson(OnlineConfig, PluginSettings.Settings.LocalFolder + @"\" + Properties.Settings.Default.ConfigFile);

            waitFormManager.CloseWaitForm();
            // IsCanceled is reset so the next run starts uncancelled.
            productLocker.IsCanceled = false;
        }


        /// <summary>
        /// avoid to download image again if image already exist and not changed
        /// </summary>
        static bool SyncProductImage(string imageUrl, Uri remoteUri, string path, string blobname)
        {
            // An empty URL returns false and touches no file.
            if (string.IsNullOrEmpty(imageUrl))
            {
                return false;
            }

            string base64ImageRepresentation = API.GetImageBase64String(imageUrl);

            if (string.IsNullOrEmpty(base64ImageRepresentation))
            {
                // When no base64 text comes back, DownloadImageAsync is run on a worker task and
                // blocked on through Result, and its result is returned.
                return Task.Run(() => DownloadImageAsync(path, blobname, false)).Result;
            }

            string lastBase64Remote = string.Empty;

            if (!File.Exists(path) && !string.IsNullOrEmpty(base64ImageRepresentation))
            {
                // A missing file is written from the remote base64, but the method still returns
                // false; true is returned only when an existing file is replaced.
                RestoreFile(path, base64ImageRepresentation);
            }
            else if (File.Exists(path))
            {
                var bytes = File.ReadAllBytes(path);
                // The whole local file is encoded to base64 and compared with the remote string,
                // so identical content returns false and nothing is written.
                lastBase64Remote = Convert.ToBase64String(bytes, 0, bytes.Length);

                if (base64ImageRepresentation != lastBase64Remote && !string.IsNullOrEmpty(base64ImageRepresentation))
                {
                    RestoreFile(path, base64ImageRepresentation);
                    return true;
                }
            }
            return false;
        }

        private void CollectSelectedProducts(string downloadDir, ref List<string> downloadedFiles)
        {
            var rows = ExplorerView.GetSelectedRows();

            List<ProductNew> productsLocal = new List<ProductNew>();

            // Each selected row that holds a ProductNew is added, whether or not it has a local
            // copy, because both branches add the item.
            foreach (var row in rows)
            {
                if (ExplorerView.GetRow(row) is ProductNew)
                {
                    ProductNew item = ExplorerView.GetRow(row) as ProductNew;
                    ProductNew matchProduct = Products.Where(x => x.Series == item.Series).FirstOrDefault();
                    ProductNew localProduct = localProducts.Where(x => x.Series == item.Series).FirstOrDefault();

                    bool modified = localProduct != null && matchProduct != null;

                    if (modified)
                    {
                        productsLocal.Add(item);
                    }
                    else
                    {
                        productsLocal.Add(item);
                    }
                }
            }

            List<ProductNew> selectedProducts = Products.Where(x => x.Selected).ToList();
            List<ProductNew> selectedLocalProducts = localProducts.Where(x => x.Selected).ToList();
            // Products flagged Selected in either list are added after the grid rows.
            productsLocal.AddRange(selectedProducts);
            productsLocal.AddRange(selectedLocalProducts);

            // Grouping by Series and Download keeps the first entry of each pair, so a grid row
            // wins over the same product found again through its Selected flag; entries whose
            // Download values differ both stay.
            var productsLocalGroupBy = productsLocal.GroupBy(x => new { x.Series, x.Download }).Select(g => g.First()).ToList();

            ImportProductsWithProgress(downloadDir, new BindingList<ProductNew>(productsLocalGroupBy), ref downloadedFiles);
        }
    }
}

/*
 * Drives the product selector's grid: it filters the product view by series and unit system, sets
 * unit display text from the active Revit document's display unit system, custom-draws product
 * tiles, enables ribbon buttons from the selection count, and syncs chosen products to local
 * storage. CollectSelectedProducts merges highlighted grid rows with checked remote and local
 * products and hands them to SyncLocalProducts. SyncLocalProducts downloads each product's files
 * and then rewrites the remote list Products, the local list localProducts and the online config
 * as JSON. It shows progress on a wait form, and the wait form and the sync loop share the
 * progressLocker cancel flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

using PelteDex.RenraBex;

using TelnoBex;
using TelnoBex.Classes;

using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using log4net;

using Point = System.Drawing.Point;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// Filters the family-name column by series. A series with a value keeps only rows whose
        /// product-system column equals that value, using an expression of the form [&lt;product
        /// system column&gt;] = '&lt;value&gt;'. A null selection, an empty value or the web
        /// resources folder name clears the filter, so all rows show.
        /// </summary>
        private void SeriesSelectionChanged(
            object a 
            ,System.EventArgs b)
        {
            Series selected = seriesLookUp.EditValue as Series;

            if (selected != null 
                && string.IsNullOrEmpty(selected.value) == false 
                && selected.value != API.WEB_RESOURCES_FOLDER_NAME)
            {
                // DisplayText mode makes the filter compare against the text shown in the grid
                // rather than the raw cell value.
                this.productView.Columns[ProductNew.FamilyName].FilterMode = ColumnFilterMode.DisplayText;
                this.productView.Columns[ProductNew.FamilyName].FilterInfo = 
                    new ColumnFilterInfo("[" + ProductNew.ProductSystem + "] = '" + selected.value + "'");
            }
            else
            {
                this.productView.Columns[ProductNew.FamilyName].FilterInfo = new ColumnFilterInfo();
            }
        }
        /// <summary>
        /// Lets UpdateUnitDisplayText rewrite the shown text first. When the value is the imperial
        /// code, it copies that rewritten text onto the lookup item whose Code is the metric value,
        /// so the list entry's name tracks the active document's units.
        /// </summary>
        private void OnUnitDisplayText(
            object a 
            ,CustomDisplayTextEventArgs b)
        {
            UpdateUnitDisplayText(b);

            if (this.CommandData != null)
            {
                if (b.Value != null && b.Value.ToString() ==  API.DISPLAY_UNIT_IMPERIAL_VALUE)
                {
                    BindingList<DisplayUnits> source = this.UnitSystemLookUp.Properties.DataSource
                        as BindingList<DisplayUnits>;
                    DisplayUnits unit = source.Where(p => p.Code == API.DISPLAY_UNIT_METRIC_VALUE).FirstOrDefault();

                    if(unit != null)
                    {
                        unit.DisplayName = b.DisplayText.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Turns the unit lookup's value into a unit string and filters the default-units column by
        /// it. The imperial code is resolved through the active document: an IMPERIAL display
        /// system maps to the feet constant and a METRIC one to the mm constant. Any other value is
        /// used unchanged. With no active document the method returns and keeps whatever filter was
        /// already set.
        /// </summary>
        private void ApplyUnitFilter(
            object a 
            ,System.EventArgs b)
        {
            string editValue = UnitSystemLookUp.EditValue as string;

            string editTemp = string.Empty;

            if (editValue == API.DISPLAY_UNIT_IMPERIAL_VALUE)
            {
                var doc = this.CommandData.Application.ActiveUIDocument?.Document;
                if (doc == null)
                {
                    return;
                }

                DisplayUnit displayUnit = doc.DisplayUnitSystem;
                // Any other DisplayUnit value leaves editTemp empty, which makes the code below
                // clear the filter.
                switch (displayUnit)
                {
                    case DisplayUnit.IMPERIAL:
                        editTemp = API.DISPLAY_UNIT_IMPERIAL_FEET;
                        break;
                    case DisplayUnit.METRIC:
                        editTemp = API.DISPLAY_UNIT_IMPERIAL_MM;
                        break;
                }
            }
            else
            {
                editTemp = editValue;
            }

            // The filter is touched only when the grid has a default-units column.
            if (this.productView.Columns[ProductNew.DefaultUnits] != null)
            {
                // Only the feet or mm constant produces a filter, so a non-imperial lookup value
                // that matches neither, or a null value, clears the column filter.
                if (editValue != null && !(string.IsNullOrEmpty(editTemp)) && editTemp == API.DISPLAY_UNIT_IMPERIAL_FEET)
                {
                    this.productView.Columns[ProductNew.DefaultUnits].FilterMode = ColumnFilterMode.DisplayText;
                    this.productView.Columns[ProductNew.DefaultUnits].FilterInfo =
                        new ColumnFilterInfo("[" + ProductNew.DefaultUnits + "] = '" + editTemp + "'");
                }
                else if (editValue != null && !(string.IsNullOrEmpty(editTemp)) && editTemp == API.DISPLAY_UNIT_IMPERIAL_MM)
                {
                    this.productView.Columns[ProductNew.DefaultUnits].FilterMode = ColumnFilterMode.DisplayText;
                    this.productView.Columns[ProductNew.DefaultUnits].FilterInfo =
                        new ColumnFilterInfo("[" + ProductNew.DefaultUnits + "] = '" + editTemp + "'");
                }
                else
                {
                    this.productView.Columns[ProductNew.DefaultUnits].FilterInfo = new ColumnFilterInfo();
                }
            }
        }
        /// <summary>
        /// Layout changes, such as sorting, grouping or filtering, and data changes both route to
        /// IndexChanged.
        /// </summary>
        private void OnLayoutChanged(
            object a 
            ,System.EventArgs b)
        {
            IndexChanged();
        }
        private void OnDataChanged(
            object a 
            ,System.EventArgs b)
        {
            IndexChanged();
        }

        /// <summary>
        /// Keeps a local image file in step with its remote source and returns true only when it
        /// wrote the file over a differing copy, or when the binary download reports success. An
        /// empty imageString returns false at once. When a base64 string is available, a missing
        /// file is written from it but the method still returns false. An existing file is
        /// re-encoded to base64 and compared, and it is rewritten, returning true, only if the
        /// strings differ. With no base64 string, the file is fetched from uri instead.
        /// </summary>
        private static bool SyncImageFile(
            string imageString 
            ,Uri uri 
            ,string filename 
            ,string token)
        {
            string open64baseString;

            if (string.IsNullOrEmpty(imageString))
                return false;

            open64baseString = API.GetImageBase64String(imageString);

            if (string.IsNullOrEmpty(open64baseString) == false)
            {
                string open64baseLocalString = string.Empty;

                if (File.Exists(filename) == false &&
                    string.IsNullOrEmpty(open64baseString) == false)
                {
                    DownloadBase64String(
                        filename 
                        ,open64baseString);
                }
                else if (File.Exists(filename) == false &&
                    string.IsNullOrEmpty(open64baseString) == true)
                {
                    var message = "Expected base64string is Empty. " + imageString;
                    var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Info(message);
                }
                else if (File.Exists(filename))
                {
                    // The whole local file is read and encoded so it can be compared as a string
                    // with the remote base64 text.
                    var localBytes = File.ReadAllBytes(filename);
                    open64baseLocalString = Convert.ToBase64String(
                        localBytes
                        ,0
                        ,localBytes.Length);

                    if (open64baseString != open64baseLocalString &&
                        string.IsNullOrEmpty(open64baseString) == false)
                    {
                        DownloadBase64String(
                            filename 
                            ,open64baseString);

                        return true;
                    }
                }

                return false;
            }
            else
            {
                // Task.Run starts the async download on a thread-pool thread, and .Result blocks
                // the caller until it completes. This makes a synchronous call out of an async API
                // without resuming on the blocked caller's context.
                return Task.Run(async () => await API.DownloadBinaryFileAsync(uri, filename)).Result;
            }
        }
        /// <summary>
        /// Cancels the document close when Revit allows it, unhooks the Idling handler so it stops
        /// firing for this form, and closes the form.
        /// </summary>
        private void OnDocumentClosing(
            object a 
            ,DocumentClosingEventArgs b)
        {
            if (b.Cancellable)
            {
                b.Cancel();
            }

            CommandData.Application.Idling -= Application_Idling;
            Close();
        }
        /// <summary>
        /// For the imperial code only, replaces the shown text with the default feet or mm label
        /// chosen by the active document's display unit system. With no command data, no document
        /// or another unit system, the text stays as it was. Any exception is caught and dropped,
        /// so formatting never throws out of the display-text event.
        /// </summary>
        private void UpdateUnitDisplayText(CustomDisplayTextEventArgs b)
        {
            try
            {
                if (this.CommandData != null &&
                    b.Value != null &&
                    b.Value.ToString() == API.DISPLAY_UNIT_IMPERIAL_VALUE)
                {
                    var doc = this.CommandData.Application.ActiveUIDocument?.Document;

                    if (doc == null)
                    {
                        return;
                    }

                    DisplayUnit displayUnit = doc.DisplayUnitSystem;

                    switch (displayUnit)
                    {
                        case DisplayUnit.IMPERIAL:
                            b.DisplayText = API.DISPLAY_UNIT_IMPERIAL_DEFAULT_FEET;
                            break;
                        case DisplayUnit.METRIC:
                            b.DisplayText = API.DISPLAY_UNIT_IMPERIAL_DEFAULT_MM;
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Paints a product tile in the explorer view. The default painting runs before the row is
        /// looked up, so rows that are not ProductNew still draw normally.
        /// </summary>
        private void DrawProductItem(
            WinExplorerViewCustomDrawItemEventArgs a)
        {
            ProductNew product = null;
            a.Draw();
            product = this.productView.GetRow(a.RowHandle) as ProductNew;

            if (product == null)
            {
                return;
            }

            // For products with an update, the image, checkbox and text are drawn again and an
            // info icon is drawn over the image's bottom-left corner. For example, an image bottom
            // of 100 and an icon 16 high put the icon's top at 84.
            if (product.UpdateAvailable)
            {
                System.Drawing.Image img = Properties.Resources.info_16x16;
                a.DrawItemImage();
                a.DrawItemCheckBox();
                a.DrawItemText();
                Point point = new Point(
                    a.ImageBounds.Left,
                    a.ImageBounds.Bottom - img.Height);
                a.Cache.DrawImage(img, point);
            }

            // Inactive products get a light-coral fill over the whole tile. The fill covers the
            // default painting, so the image, checkbox and text are drawn again on top of it.
            if (!product.State)
            {
                a.Cache.FillRectangle(System.Drawing.Brushes.LightCoral, a.Bounds);
                a.DrawItemImage();
                a.DrawItemCheckBox();
                a.DrawItemText();
            }

            // Rebuilds the text font through FontHelper from its own name, size and style.
            a.AppearanceText.Font = FontHelper.CreateFont(
                a.AppearanceText.Font.Name,
                a.AppearanceText.Font.Size,
                a.AppearanceText.Font.Style);
        }
        /// <summary>
        /// Fills the view-style combo with every WinExplorerViewStyle except Default. Because
        /// Default is left out, the Large entry is labelled with both its own description and
        /// Default's, joined by a slash. The combo then selects the second listed item in enum
        /// order.
        /// </summary>
        private void LoadViewStyles()
        {
            IEnumerable<WinExplorerViewStyle> styles = (WinExplorerViewStyle[]) Enum
                .GetValues(typeof(WinExplorerViewStyle));
            this.viewStyleCombo.Properties.Items.Clear();
            foreach (WinExplorerViewStyle style in styles)
            {
                if (style == WinExplorerViewStyle.Default)
                {
                    continue;
                }

                string description = (style == WinExplorerViewStyle.Large) ?
                    StyleDescription(style) + "/" + StyleDescription(WinExplorerViewStyle.Default)
                    : StyleDescription(style);

                this.viewStyleCombo.Properties.Items.Add(new ImageComboBoxItem(description, style));
            }

            this.viewStyleCombo.SelectedIndex = 1;
        }
        private void DisableProductButtons()
        {
            this.syncButton.Enabled = false;
            this.removeButton.Enabled = false;
            this.ListViewButtonItem.Enabled = false;
            this.GridViewButtonItem.Enabled = false;
            this.onlineButton2.Enabled = false;
            this.refreshButton.Enabled = false;
        }
        /// <summary>
        /// Sets IsPreSelected on every product whose Name equals the preselected product's name.
        /// Matching is by name only, so duplicates are all flagged. Nothing happens when no product
        /// is preselected, and flags already set are never cleared here.
        /// </summary>
        private void MarkPreselectedProduct(
            BindingList<ProductNew> products)
        {
            ProductNew settingsProduct;

            if (PreselectedProduct == null)
            {
                return;
            }

            // ToList takes a snapshot of the matches before the loop sets the flags.
            foreach (ProductNew product in products.Where(prod => (prod.Name == PreselectedProduct.Name)).ToList())
            {
                settingsProduct = product;
                settingsProduct.IsPreSelected = true;
            }
        }
        /// <summary>
        /// Runs the sync behind a wait form. The form is handed progressLocker so both sides share
        /// one cancel flag, and its maximum is set to the product count. For three products the
        /// text reads 0/3 at the start and then 1/3, 2/3 and 3/3 as each finishes. Each product's
        /// files go to the standard folder, and a product also found in Products replaces its local
        /// entry by UniqueID. When the loop ends, both product lists and the config are saved and
        /// the cancel flag is reset.
        /// </summary>
        private void SyncLocalProducts(
            string selectedRootFolder,
            BindingList<ProductNew> products,
            ref List<string> files)
        {
            this.waitFormManager.ShowWaitForm();
            this.waitFormManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SendObject, this.progressLocker);
            this.waitFormManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetMaxValue, products.Count);

            int progress = 0;
            this.waitFormManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgress, progress);
            this.waitFormManager.SendCommand(
                PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgressText,
                progress + "/" + products.Count);

            foreach (ProductNew productItem in products)
            {
                this.waitFormManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgress, progress);
                this.waitFormManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetDisplayText, "Product: " + productItem.Name);
                this.waitFormManager.SendCommand(
                    PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgressText,
                    progress + "/" + products.Count);

                try
                {
                    // The files of every product download before any list lookup. A product
                    // missing from Products still gets its files, but its local entry is left as
                    // it is.
                    string standardFolder = ProductDownloader.GetStandardFolder();
                    ProductDownloader.DownloadProductFiles(standardFolder, productItem);

                    ProductNew existingRemoteProduct =
                        Products.Where(prod => prod.UniqueID == productItem.UniqueID).FirstOrDefault();
                    ProductNew existingLocalProduct =
                        localProducts.Where(prod => prod.UniqueID == productItem.UniqueID).FirstOrDefault();

                    // Removing before adding keeps a single local entry per UniqueID.
                    if (existingLocalProduct != null && existingRemoteProduct != null)
                    {
                        localProducts.Remove(existingLocalProduct);
                    }

                    // The remote entry's update flag is cleared, and the local list gets the
                    // object returned by Clone with Selected off, so the new local entry starts
                    // unchecked.
                    if (existingRemoteProduct != null)
                    {
                        existingRemoteProduct.UpdateAvailable = false;
                        existingLocalProduct = existingRemoteProduct.Clone();
                        existingLocalProduct.Selected = false;
                        localProducts.Add(existingLocalProduct);
                    }
                }
                catch (Exception ex)
                {
                    var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error(ex.Message ?? string.Empty);

                    // Looks up the open wait form by type and name so the error box is owned by
                    // it. BeginInvoke is used when this code is not on the form's thread.
                    var form = System.Windows.Forms.Application.OpenForms
                        .OfType<WaitForm1>()
                        .Where(f => f.Name == nameof(WaitForm1))
                        .FirstOrDefault();

                    if (form.InvokeRequired)
                    {
                        form.BeginInvoke(new Action(() => DevExpress.XtraEditors.XtraMessageBox.Show(
                                                    form, ex.Message)));
                    }
                    else
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(form, ex.Message);
                    }

                    // An error sets the cancel flag, so the loop stops after this product's
                    // progress is reported.
                    this.progressLocker.IsCanceled = true;
                }

                progress++;

                this.waitFormManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgress, progress);
                this.waitFormManager.SendCommand(PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetDisplayText, "Product: " + productItem.Name);
                this.waitFormManager.SendCommand(
                    PelteDex.RenraBex.WaitForm1.WaitFormCommand.SetProgressText,
                    progress
                    + "/"
                    + products.Count);

                // The cancel flag is read only between products, so a cancel never interrupts a
                // download in progress.
                if(((ILocked)this.progressLocker).IsCanceled)
                {
                    break;
                }
            }

            // Saving runs even after a cancel or error, so the products synced before the stop are
            // still written.
            API.SaveJson(localProducts, PluginSettings.Settings.LocalFolder
                + "/" + Properties.Settings.Default.ProductsFile);
            API.SaveJson(Products, PluginSettings.Settings.LocalFolder
                + "/" + Properties.Settings.Default.ProductsOnlineFile);
            API.SaveConfigJson(OnlineConfig, PluginSettings.Settings.LocalFolder
                + "/" + Properties.Settings.Default.ConfigFile);

            this.waitFormManager.CloseWaitForm();
            // The flag is reset so the next sync does not stop at once.
            this.progressLocker.IsCanceled = false;
        }
        /// <summary>
        /// Builds the sync list from three sources in order: the highlighted grid rows, then the
        /// checked products in Products, then the checked ones in localProducts. It then keeps the
        /// first item per Name and ProductSystem pair. Because grid rows come first, a product that
        /// is both highlighted and checked in Products is synced as its grid row object.
        /// </summary>
        private void CollectSelectedProducts(string selectedRootFolder, ref List<string> files)
        {
            List<ProductNew> allProducts = new List<ProductNew>();

            foreach (int rowIndex in this.productView.GetSelectedRows())
            {
                if (this.productView.GetRow(rowIndex) is ProductNew)
                {
                    ProductNew product = this.productView.GetRow(rowIndex) as ProductNew;
                    ProductNew remoteProduct =
                        Products.Where(prod => prod.UniqueID == product.UniqueID).FirstOrDefault();
                    ProductNew localProduct =
                        localProducts.Where(prod => prod.UniqueID == product.UniqueID).FirstOrDefault();

                    // Both branches add the row, so each highlighted ProductNew row is included
                    // whether or not it exists remotely or locally.
                    if (localProduct != null && remoteProduct != null)
                    {
                        allProducts.Add(product);
                    }
                    else
                    {
                        allProducts.Add(product);
                    }
                }
            }

            List<ProductNew> checkedRemoteProducts = Products.Where(prod => prod.Selected).ToList();
            List<ProductNew> checkedLocalProducts = localProducts.Where(prod => prod.Selected).ToList();
            allProducts.AddRange(checkedRemoteProducts);
            allProducts.AddRange(checkedLocalProducts);

            List<ProductNew> filteredProducts = allProducts
                .GroupBy(cc => new { cc.Name, cc.ProductSystem })
                .Select(fi => fi.First())
                .ToList();

            SyncLocalProducts(selectedRootFolder, new BindingList<ProductNew>(filteredProducts), ref files);
        }
        /// <summary>
        /// Sets the ribbon buttons from the number of selected items. With zero selected, all of
        /// the buttons except the online button are disabled. With one, list, grid, sync, remove
        /// and refresh are enabled. With more than one, sync and refresh are enabled and remove is
        /// left as it was. In every case the online button is enabled only when offline mode is
        /// off, and a negative count is handled like a single selection.
        /// </summary>
        private void UpdateButtonStates(int isAnySelected)
        {
            if (isAnySelected != 0)
            {
                ListViewButtonItem.Enabled = true;
                GridViewButtonItem.Enabled = true;
                if (isAnySelected > 1)
                {
                    this.syncButton.Enabled =
                        this.refreshButton.Enabled = true;

                    if (PluginSettings.Settings.OfflineMode)
                    {
                        this.onlineButton2.Enabled = false;
                    }
                    else
                    {
                        this.onlineButton2.Enabled = true;
                    }
                }
                else
                {
                    this.syncButton.Enabled =
                        this.removeButton.Enabled =
                        this.refreshButton.Enabled = true;

                    if (PluginSettings.Settings.OfflineMode)
                    {
                        this.onlineButton2.Enabled = false;
                    }
                    else
                    {
                        this.onlineButton2.Enabled = true;
                    }
                }
            }
            else
            {
                this.syncButton.Enabled =
                    this.removeButton.Enabled =
                    this.ListViewButtonItem.Enabled =
                    GridViewButtonItem.Enabled =
                    this.refreshButton.Enabled = false;

                if (PluginSettings.Settings.OfflineMode)
                {
                    this.onlineButton2.Enabled = false;
                }
                else
                {
                    this.onlineButton2.Enabled = true;
                }
            }
        }
    }
}

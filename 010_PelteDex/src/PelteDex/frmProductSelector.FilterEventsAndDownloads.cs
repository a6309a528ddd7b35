/*
 * Event handlers for the product-selector form: they turn filter, sort, search and option controls
 * into either a call to RefreshSelectedProductsList or a DevExpress column filter set directly on
 * the ctx view, and they write option checkboxes straight into Settings. Local mode swaps the grid
 * between the localProducts list and the online Products list. SyncProducts drives a download: it
 * walks the chosen products, fetches each one's files through DownloadProductFiles or
 * ProductCatalog, replaces the matching localProducts entry with a clone of the online product,
 * and saves both lists and the config as JSON. The shared state is the ctx view, the two product
 * lists, progressLocker and Settings. A custom draw handler marks products with updates and
 * products whose State is false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraSplashScreen;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Microsoft.ApplicationInsights;
using Microsoft.VisualBasic;
using DevExpress.XtraBars;
using DevExpress.XtraLayout.Utils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Application = System.Windows.Forms.Application;
using Point = System.Drawing.Point;
using Settings = PelteDex.RenraBex.Settings;
using DevExpress.XtraBars.Ribbon;
using NotSupportedException = Autodesk.Revit.Exceptions.NotSupportedException;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        /// <summary>
        /// Clears the Selected flag on every row selected in the ctx view, skipping any row that is
        /// not a ProductNew, then refreshes the view so the cleared flags show.
        /// </summary>
        private void DeselectSelectedRows(object sender, ItemClickEventArgs e)
        {
            foreach (int handle in ctx.GetSelectedRows())
            {
                if (ctx.GetRow(handle) is ProductNew product) product.Selected = false;
            }

            ctx.RefreshData();
        }

        /// <summary>
        /// Writes the checkbox state to Settings as soon as it changes and does not refresh the
        /// grid.
        /// </summary>
        private void OnOverwriteSharedChanged(object sender, EventArgs e)
        {
            Settings.OverwriteSharedFamilies = overwriteCheck.Checked;
        }

        private void OnResetFilterChanged(object sender, EventArgs e)
        {

            Settings.ResetFilterOnOfflineMode = resetFilterCheck.Checked;
        }

        /// <summary>
        /// Like the other handlers that only call RefreshSelectedProductsList, this rebuilds the
        /// list from the current control state instead of editing a column filter.
        /// </summary>
        private void OnRefreshRequested(object sender, EventArgs e)
        {
            RefreshSelectedProductsList();
        }

        private void OnSourceChanged(object sender, EventArgs e)
        {
            RefreshSelectedProductsList();
        }

        /// <summary>
        /// Checking local mode makes the form read-only and shows localProducts; unchecking shows
        /// the online Products list. Download and import are enabled only outside read-only mode.
        /// </summary>
        private void OnLocalModeChanged(object sender, ItemClickEventArgs e)
        {
            isReadOnly = localModeItem.Checked;

            if (isReadOnly)
            {
                productGrid.DataSource = localProducts;
                // ForceInitialize makes the grid build its view for the new data source before the
                // count and UI refresh below run.
                productGrid.ForceInitialize();
                downloadButton.Enabled = !isReadOnly;
                importItem.Enabled = !isReadOnly;

                // The window title switches to the localized caption for the chosen mode.
                Text = Strings.Strings.frmProductSelector_cmdLocalOnline_ItemClick_Stiahnuté_rodiny;
            }
            else
            {
                productGrid.DataSource = Products;
                productGrid.ForceInitialize();
                downloadButton.Enabled = !isReadOnly;
                importItem.Enabled = !isReadOnly;
                Text = Strings.Strings.frmProductSelector_cmdLocalOnline_ItemClick_Katalóg_rodín;
            }

            try
            {
                // Product data is reloaded from Settings.LocalFolder in both modes. Any exception
                // is swallowed, so the mode switch still finishes and the count and UI refresh
                // still run.
                LoadProductData(Settings.LocalFolder);
            }
            catch
            {
            }

            UpdateResultCount();
            RefreshUI();
        }


        private void OnFolderChanged(object sender, EventArgs e)
        {
            RefreshSelectedProductsList();
        }

        /// <summary>
        /// Does nothing if the view has no State column. When checked, the State filter is cleared
        /// and every row shows; when unchecked, only rows whose State is 'True' stay visible.
        /// </summary>
        private void OnNoFilterChanged(object sender, EventArgs e)
        {
            var value = unitsLookUp.EditValue;
            if (ctx.Columns["State"] != null)
            {
                if (noFilterCheck.Checked)
                {
                    ctx.Columns["State"].FilterInfo = new ColumnFilterInfo();
                }
                else
                {
                    ctx.Columns["State"].FilterInfo = new ColumnFilterInfo("[State] = 'True'");
                }
            }
        }

        private void OnSortChanged(object sender, EventArgs e)
        {
            RefreshSelectedProductsList();
        }

        private void OnLimitCheckChanged(object sender, EventArgs e)
        {
            // The limit spinner and its layout item are enabled only while the limit checkbox is
            // on. The list is then rebuilt so it picks up the new state.
            limitSpin.Enabled = limitCheck.Checked;
            limitLayoutItem.Enabled = limitCheck.Checked;
            RefreshSelectedProductsList();
        }

        private void OnGroupChanged(object sender, EventArgs e)
        {
            RefreshSelectedProductsList();
        }

        /// <summary>
        /// When checked, the NameCurrent column is switched to display-text filtering and given the
        /// criteria [Country] = 'EU'. Unchecking clears the filter but leaves the filter mode set
        /// to DisplayText.
        /// </summary>
        private void OnFilterSharedChanged(object sender, EventArgs e)
        {
            if (filterSharedCheck.Checked)
                ctx.Columns[nameof(ProductNew.NameCurrent)].FilterMode = ColumnFilterMode.DisplayText;
            ctx.Columns[nameof(ProductNew.NameCurrent)].FilterInfo = filterSharedCheck.Checked == true ? new ColumnFilterInfo("[Country] = 'EU'") : new ColumnFilterInfo();

        }

        private void OnViewModeChanged(object sender, EventArgs e)
        {
            RefreshSelectedProductsList();
        }

        private void OnSearchChanged(object sender, EventArgs e)
        {
            RefreshSelectedProductsList();
        }

        private void OnStatusChanged(object sender, EventArgs e)
        {
            RefreshSelectedProductsList();
        }

        /// <summary>
        /// No selection, an empty value, or the localized "all" entry clears the Category filter.
        /// Any other value filters Category by display text; for example a series value of X
        /// produces [Category] = 'X'.
        /// </summary>
        private void OnSeriesChanged(object sender, EventArgs e)
        {
            var idObjectType = seriesLookUp.EditValue as Series;
            if (idObjectType == null || string.IsNullOrEmpty(idObjectType.value) || idObjectType.value == Strings.Strings.frmProductSelector_PowerBiButton_Click_Všetko)
            {
                ctx.Columns[nameof(ProductNew.Category)].FilterInfo = new ColumnFilterInfo();
            }
            else
            {
                ctx.Columns[nameof(ProductNew.Category)].FilterMode = ColumnFilterMode.DisplayText;
                ctx.Columns[nameof(ProductNew.Category)].FilterInfo = new ColumnFilterInfo("[Category] = '" + idObjectType.value + "'");
            }
        }

        private void OnCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // ApplyUnitDisplayText runs first, so for the project entry e.DisplayText already
            // holds the metric or imperial label when it is copied below.
            ApplyUnitDisplayText(e);
            if (CommandData == null)
                return;

            if (e.Value?.ToString() == Strings.Strings.Strings_UnitAPI_Project)
            {
                // The lookup's data source is cast to BindingList<DisplayUnits>. The first item
                // named like the project entry gets the same display text as its DisplayName, so
                // the list and the edit box show matching labels.
                var units = ((BindingList<DisplayUnits>)unitsLookUp.Properties.DataSource).Where(w =>
                    w.Name == Strings.Strings.Strings_UnitAPI_Project).FirstOrDefault();
                if (units != null)
                {
                    units.DisplayName = e.DisplayText.ToString();
                }
            }
        }

        /// <summary>
        /// Turns the chosen unit into a Unit column filter. The project entry is resolved through
        /// the active document's display unit system; any other value is used as it is.
        /// </summary>
        private void OnUnitsChanged(object sender, EventArgs e)
        {
            var unitAPI = unitsLookUp.EditValue as string;
            var unit = string.Empty;

            if (unitAPI == Strings.Strings.Strings_UnitAPI_Project)
            {
                var doc = CommandData.Application.ActiveUIDocument?.Document;
                if (doc == null)
                {
                    // With no active document the handler returns and leaves the current Unit
                    // filter unchanged.
                    return;
                }

                switch (doc.DisplayUnitSystem)
                {
                    case DisplayUnit.METRIC:
                        unit = Strings.Strings.Strings_UnitAPI_MM;
                        break;
                    case DisplayUnit.IMPERIAL:
                        unit = Strings.Strings.Strings_UnitAPI_Feet;
                        break;
                    // Any display system other than metric or imperial leaves unit empty, which
                    // makes the code below clear the filter.
                    default:
                        break;
                }
            }
            else
                unit = unitAPI;

            if (ctx.Columns["Unit"] != null)
            {
                // The millimetre and feet branches build the same filter, for example Unit = '<mm
                // string>' for a metric project. Every other unit, null or empty value clears the
                // filter.
                if (unitAPI != null && !string.IsNullOrEmpty(unit) && unit == Strings.Strings.Strings_UnitAPI_MM)
                {
                    ctx.Columns["Unit"].FilterMode = ColumnFilterMode.DisplayText;
                    ctx.Columns["Unit"].FilterInfo = new ColumnFilterInfo("Unit = '" + unit + "'");
                }
                else if (unitAPI != null && !string.IsNullOrEmpty(unit) && unit == Strings.Strings.Strings_UnitAPI_Feet)
                {
                    ctx.Columns["Unit"].FilterMode = ColumnFilterMode.DisplayText;
                    ctx.Columns["Unit"].FilterInfo = new ColumnFilterInfo("Unit = '" + unit + "'");
                }
                else
                {
                    ctx.Columns["Unit"].FilterInfo = new ColumnFilterInfo();
                }
            }
        }

        /// <summary>
        /// Refreshes product groups, where each group's key is a file name under LocalFolder's
        /// files folder. It returns at once if the grid's data source is not a
        /// BindingList&lt;ProductNew&gt;.
        /// </summary>
        private static void DownloadProductGroups(IEnumerable<IGrouping<string, ProductNew>> groups, WinExplorerView view)
        {
            try
            {
                if (!(view.GridControl.DataSource is BindingList<ProductNew> data))
                {
                    return;
                }

                foreach (var group in groups)
                {
                    string blobFile = Path.Combine(Settings.LocalFolder, Strings.Strings.Strings_FolderName_Files, group.Key);
                    if (File.Exists(blobFile))
                    {
                        var fInf = new FileInfo(blobFile);
                        var fDate = File.GetLastWriteTime(blobFile);

                        // A group is skipped only if its file exists, is non-empty and was written
                        // within the last 24 hours. A 10-byte file written 23 hours ago is
                        // skipped; a file written 25 hours ago or one of 0 bytes is loaded again.
                        if (fDate >= DateTime.Now.AddHours(-24) && fInf.Length > 0)
                        {
                            continue;
                        }
                    }

                    // The loop stops if the view loses its grid control partway through.
                    if (view.GridControl == null)
                    {
                        break;
                    }

                    var task = Task.Run(() => LoadGroupAsync(group, data));
                    // Reading Result waits for LoadGroupAsync to finish, so groups load one after
                    // another.
                    var success = task.Result;
                    if (task.IsCompleted && success)
                    {
                        downloadLock.WaitAsync();
                        try
                        {
                            if (view.GridControl != null)
                            {
                                // After a successful load, ClearImageCaches is queued with
                                // BeginInvoke on the grid control's thread so the view drops its
                                // cached images.
                                view.GridControl.BeginInvoke(new Action(() => ClearImageCaches(view)));
                            }
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            downloadLock.Release();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // hromadná synchronizácia zlyhala
            }
        }

        /// <summary>
        /// When Revit lets the closing be cancelled, it is cancelled. The Idling handler is then
        /// removed so it is no longer called for this form, and the form closes.
        /// </summary>
        private void OnDocumentClosing(object sender, DocumentClosingEventArgs e)
        {
            if (e.Cancellable)
            {
                e.Cancel();
            }

            CommandData.Application.Idling -= Application_Idling;
            Close();
        }

        /// <summary>
        /// Only the project entry's text is changed: it becomes the imperial or the metric project
        /// label, depending on the active document's display unit system. Other systems, a missing
        /// document or a null CommandData leave the text unchanged. Exceptions are swallowed so the
        /// display-text event never throws.
        /// </summary>
        private void ApplyUnitDisplayText(CustomDisplayTextEventArgs e)
        {
            try
            {
                if (CommandData == null)
                    return;

                if (e.Value?.ToString() != Strings.Strings.Strings_UnitAPI_Project)
                    return;

                var doc = CommandData.Application.ActiveUIDocument?.Document;
                if (doc == null)
                {
                    return;
                }

                switch (doc.DisplayUnitSystem)
                {
                    case DisplayUnit.IMPERIAL:
                        e.DisplayText = Strings.Strings.Strings_UnitAPI_ProjectImperial;
                        break;
                    case DisplayUnit.METRIC:
                        e.DisplayText = Strings.Strings.Strings_UnitAPI_ProjectMetric;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The default drawing runs first, and any extra marks are painted over it. Rows that are
        /// not ProductNew keep only the default drawing.
        /// </summary>
        private void OnCustomDrawItem(WinExplorerViewCustomDrawItemEventArgs e)
        {
            e.Draw();
            var product = ctx.GetRow(e.RowHandle) as ProductNew;
            if (product == null)
            {
                return;
            }

            // For products with an update, the image, checkbox and text are drawn again and the
            // info icon is placed at the bottom-left of the image bounds. With Left 10, Bottom 74
            // and a 16-pixel icon, the icon is drawn at (10, 58).
            if (product.UpdateAvailable)
            {
                var image = Properties.Resources.info_16x16;
                e.DrawItemImage();
                e.DrawItemCheckBox();
                e.DrawItemText();
                var location = new Point(e.ImageBounds.Left, e.ImageBounds.Bottom - image.Height);
                e.Cache.DrawImage(image, location);
            }

            if (!product.State)
            {
                // An inactive product gets a light coral fill over its whole bounds. The image,
                // checkbox and text are then drawn again so they stay visible on top of the fill.
                e.Cache.FillRectangle(Brushes.LightCoral, e.Bounds);
                e.DrawItemImage();
                e.DrawItemCheckBox();
                e.DrawItemText();
            }

            // Only the font family changes; the current size and style are kept.
            e.AppearanceText.Font = new System.Drawing.Font(Strings.Strings.Strings_Font_Family, e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
        }

        /// <summary>
        /// Disables all five action controls. Nothing in this method enables them again.
        /// </summary>
        private void DisableActionButtons()
        {
            openButton.Enabled = false;
            browseButton.Enabled = false;
            downloadItem.Enabled = false;
            importItem.Enabled = false;
            exportButton.Enabled = false;
        }

        /// <summary>
        /// Does nothing unless PreselectedProduct is set. Matching products get IsPreSelected set
        /// to true, and flags on products that do not match are never cleared here.
        /// </summary>
        private void SelectPreselectedProducts(BindingList<ProductNew> products)
        {
            if (PreselectedProduct == null)
            {
                return;
            }

            foreach (var product in products.Where(MatchesPreselectedSeries).ToList())
            {
                product.IsPreSelected = true;
            }
        }

        private static void DownloadProductFiles(ProductNew product, WinExplorerView view, string folder, ref List<string> errors)
        {
            // The folder is given a trailing separator so the string concatenations below form
            // valid paths.
            if (!folder.EndsWith(Strings.Strings.Strings_Slash))
            {
                folder = folder + Strings.Strings.Strings_Slash;
            }

            using (var client = new WebClient())
            {
                // Setting Proxy to null makes the WebClient connect directly without any proxy.
                client.Proxy = null;
                client.Headers.Add(Strings.Strings.Strings_Request_Header1Name, Strings.Strings.Strings_Request_Header1Value);
                client.Headers.Add(Strings.Strings.Strings_Request_Header2Name, Strings.Strings.Strings_Request_Header2Value);

                // The image URL is the family URL with every occurrence of the family extension
                // replaced by the image extension. Both local files go under folder, the families
                // folder, the ProductSystem and the Filename.
                string familyUrl = product.Config.Urls.File + product.Files.File;
                string imageUrl = (product.Config.Urls.File + product.Files.File)
                    .Replace(Strings.Strings.Strings_Extension_Family, Strings.Strings.Strings_Extension_Image);
                string familyPath = folder + Strings.Strings.Strings_FolderName_Families + product.ProductSystem +
                                    Strings.Strings.Strings_Slash + product.Files.Filename + Strings.Strings.Strings_Extension_Family;
                string imagePath = folder + Strings.Strings.Strings_FolderName_Families + product.ProductSystem +
                                   Strings.Strings.Strings_Slash + product.Files.Filename + Strings.Strings.Strings_Extension_Image;

                // If either path resolves outside folder, the error is logged and added to errors,
                // and nothing is downloaded for this product.
                if (!IsInsideFolder(familyPath, folder) || !IsInsideFolder(imagePath, folder))
                {
                    var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Error("Invalid file path " + familyPath);
                    errors.Add("Invalid file path " + familyPath);
                    return;
                }

                var localProduct = localProducts.Where(f => f.Id == product.Id).FirstOrDefault();

                if (!Directory.Exists(Path.GetDirectoryName(familyPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(familyPath));
                }

                var isEmpty = false;
                var familyInfo = new FileInfo(familyPath);
                // A family file that exists but has zero length counts as missing, so it is
                // downloaded again.
                if (familyInfo.Exists && familyInfo.Length == 0)
                {
                    isEmpty = true;
                }

                // Files are downloaded only when no local product has this Id, the online product
                // is newer, the family file is missing, or it is empty. Otherwise both existing
                // files are kept.
                if (localProduct == null || product.IsNewerThan(localProduct) || !File.Exists(familyPath) || isEmpty)
                {
                    try
                    {
                        client.DownloadFile(familyUrl, familyPath);
                    }
                    catch (Exception ex)
                    {
                        var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(ex.Message ?? string.Empty);
                        errors.Add(ex.Message + " " + familyUrl);
                    }

                    if (!Directory.Exists(Path.GetDirectoryName(imagePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(imagePath));
                    }

                    try
                    {
                        // The image is skipped without an error if its file is locked.
                        if (!IsFileLocked(new FileInfo(imagePath)))
                        {
                            client.DownloadFile(imageUrl, imagePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(ex.Message ?? string.Empty);
                        errors.Add(ex.Message + " " + imageUrl);
                    }
                }
            }
        }

        /// <summary>
        /// Both paths are resolved to full form, so segments such as .. are resolved before the
        /// check. The trailing separator stops a sibling folder from matching: without it, root
        /// C:\Lib would be a prefix of C:\Library\x. The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            var root = Path.GetFullPath(folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }

            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Shows the wait form and sends it progressLocker along with the count of products as the
        /// maximum. The loop stops after any item once progressLocker.IsCanceled is set.
        /// </summary>
        private void SyncProducts(string appData, BindingList<ProductNew> resolvedProducts, ref List<string> errors)
        {
            waitFormManager.ShowWaitForm();
            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SendObject, progressLocker);
            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, resolvedProducts.Count);
            var progress = 0;
            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
            waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                string.Format(Strings.Strings.TextEditProgress, progress, resolvedProducts.Count));
            foreach (var item in resolvedProducts)
            {
                {
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText,
                        Strings.Strings.Strings_Search_For + item.Name);
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                        string.Format(Strings.Strings.TextEditProgress, progress, resolvedProducts.Count));
                }

                try
                {
                    // Settings.UseClassicApi picks the download path. Only DownloadProductFiles
                    // adds failures to errors; an exception from ProductCatalog goes to the catch
                    // below.
                    if (Settings.UseClassicApi)
                    {
                        DownloadProductFiles(item, ctx, Settings.LocalFolder, ref errors);
                    }
                    else
                    {
                        ProductCatalog.GetProductFiles(item);
                    }

                    var onlineProduct = Products.Where(f => f.Id == item.Id).FirstOrDefault();
                    var localProduct = localProducts.Where(f => f.Id == item.Id).FirstOrDefault();
                    // The old local entry is removed only when an online product with the same Id
                    // exists. If none exists, the local entry stays and nothing is added.
                    if (localProduct != null && onlineProduct != null)
                    {
                        localProducts.Remove(localProduct);
                    }

                    if (onlineProduct != null)
                    {
                        // UpdateAvailable is cleared on the online product before Clone is called.
                        // The clone added to localProducts has Selected set to false.
                        onlineProduct.UpdateAvailable = false;
                        var copyResolvedProduct = onlineProduct.Clone();
                        copyResolvedProduct.Selected = false;
                        localProducts.Add(copyResolvedProduct);
                    }
                }
                catch (Exception e)
                {
                    var clSB = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    clSB.Error(e.Message ?? string.Empty);

                    // The error message is shown over this form's wait form, through BeginInvoke
                    // when the call comes from another thread. IsCanceled is then set, so the loop
                    // ends after this item's progress update.
                    var waitForm = Application.OpenForms.OfType<WaitForm1>().Where(IsOwnedByThisForm).FirstOrDefault();
                    if (waitForm.InvokeRequired)
                    {
                        waitForm.BeginInvoke(new Action(() => XtraMessageBox.Show(waitForm, e.Message)));
                    }
                    else
                    {
                        XtraMessageBox.Show(waitForm, e.Message);
                    }

                    progressLocker.IsCanceled = true;
                }

                // Progress counts items whether they succeeded or failed. With three items and an
                // exception on the second, progress reaches 2 and the third item is never
                // processed.
                progress++;
                {
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText,
                        Strings.Strings.Strings_Search_For + item.Name);
                    waitFormManager.SendCommand(WaitForm1.WaitFormCommand.SetProgressText,
                        string.Format(Strings.Strings.TextEditProgress, progress, resolvedProducts.Count));
                }

                if (progressLocker.IsCanceled) break;
            }

            // Both product lists and the online config are saved under LocalFolder even if the run
            // was cancelled.
            API.SaveJson(localProducts, Settings.LocalFolder + Strings.Strings.Strings_Slash + Properties.Settings.Default.ProductsFile);
            API.SaveJson(Products, Settings.LocalFolder + Strings.Strings.Strings_Slash + Properties.Settings.Default.ProductsOnlineFile);
            API.SaveConfigJson(OnlineConfig, Settings.LocalFolder + Strings.Strings.Strings_Slash + Properties.Settings.Default.ConfigFile);

            waitFormManager.CloseWaitForm();
            // IsCanceled is reset after the wait form closes, so the next sync starts without a
            // cancel.
            progressLocker.IsCanceled = false;
        }
    }
}

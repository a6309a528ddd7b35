/*
 * Event handlers for a ribbon form hosted in Revit that lists products in a WinExplorer grid view
 * (blz). They cover choosing the local folder, loading and custom-drawing products, filtering grid
 * columns, registering against an online API, and downloading selected products. Downloads run
 * from Download_s_ItemClick through downloadSelected, which builds the work list, and then
 * download, which calls downloadProduct for each item. download shows progress in a wait form and
 * afterwards writes the local list (localProducts), the online list (_Products) and OnlineConfig
 * as JSON files. Many filter and option handlers simply call ReloadProducts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using WaitForm1 = PelteDex.RenraBex.WaitForm1;

namespace PelteDex
{
    public partial class xtraExporerView : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void buttonEditPath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the ellipsis button acts. The folder is checked first and created if missing;
            // if creation throws, directoryInfo stays null and no dialog is shown.
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                DirectoryInfo directoryInfo = null;

                if (!Directory.Exists(AxisProductBrowser.Settings.LocalFolder))
                {
                    try
                    {
                        directoryInfo = Directory.CreateDirectory(AxisProductBrowser.Settings.LocalFolder);

                    }
                    catch
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show($"Folder: {AxisProductBrowser.Settings.LocalFolder} don't exists and can not be created!");
                    }
                }
                else
                {
                    directoryInfo = new DirectoryInfo(AxisProductBrowser.Settings.LocalFolder);
                }

                if (directoryInfo != null)
                {
                    // The folder dialog runs on its own thread. Join then blocks the UI thread
                    // until that thread ends, so the handler returns only after the dialog is
                    // closed.
                    Thread loadthread = new Thread(new ThreadStart(delegate
                   {
                       bny = new FolderBrowserDialog();

                       bny.SelectedPath = AxisProductBrowser.Settings.LocalFolder;
                       bny.RootFolder = Environment.SpecialFolder.MyComputer;
                       bny.ShowNewFolderButton = true;
                       // Cancelling leaves Settings.LocalFolder and the editor unchanged.
                       if (bny.ShowDialog() == DialogResult.Cancel)
                       {
                           return;
                       }

                       AxisProductBrowser.Settings.LocalFolder = bny.SelectedPath;

                       // bnt belongs to the UI thread, so from this worker thread InvokeRequired
                       // is normally true. The update is then posted to choseLs, which runs once
                       // the UI thread is free again after Join returns.
                       if (bnt.InvokeRequired)
                       {
                           bnt.BeginInvoke((MethodInvoker)choseLs);
                           return;
                       }

                       bnt.EditValue = AxisProductBrowser.Settings.LocalFolder;
                   }));

                    // FolderBrowserDialog needs a single-threaded apartment thread for its shell
                    // COM calls, so the state is set before Start.
                    loadthread.SetApartmentState(ApartmentState.STA);
                    loadthread.Start();
                    loadthread.Join();
                }
                else
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show($"Folder: {AxisProductBrowser.Settings.LocalFolder} don't exists and can not be created!");
                }


            }
        }

        private void xtraExporerView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the AxisProductBrowser settings, including any folder chosen above, and clears
            // blz's async image cache before the form goes away.
            AxisProductBrowser.Settings.Save();
            blz.ClearAsyncImageLoadCache();
            blt = true;
        }

        #region controle events
        private void loadOnline_ItemClick(object sender, ItemClickEventArgs e)
        {
            // BeginUpdate and EndUpdate wrap the reload so blz redraws once, not for each change
            // to its data.
            blz.BeginUpdate();

            // The mode is set to Method.Load and blk is emptied before the fetched products are
            // handed to RevitDataContextUpdate.
            method = Method.Load;
            blk.Clear();

            var l = getProducts();

            RevitDataContextUpdate(l);


            blz.EndUpdate();
        }

        private void boxRevit_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void xtraExporerView_Shown(object sender, EventArgs e)
        {


            // On first display the products are fetched inside a BeginUpdate/EndUpdate pair on
            // blz.
            blz.BeginUpdate();

            var prods = getProducts();


            blz.EndUpdate();
        }

        private void container_CurrentChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Returns true when the element is hidden in the view, or when its category or any parent
        /// category is not visible there. It returns false only when all of these are visible.
        /// Example: the element is not hidden and its category is visible, but the parent category
        /// is off, so the second loop pass sets the result to true.
        /// </summary>
        private static bool visible(Element element, Autodesk.Revit.DB.View view)
        {

            bool result = element.IsHidden(view);
            if (result == false)
            {
                Category cat = element.Category;
                // The walk climbs Category.Parent and stops at the first invisible category or at
                // the root, where Parent is null.
                while ((cat != null) && (result == false))
                {
                    result |= !cat.get_Visible(view);
                    cat = cat.Parent;
                }
            }


            return result;
        }

        #endregion

        private static void AppDomain_CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Logs the exception message to the console and to the log4net logger of the declaring
            // type; the stack trace is not recorded.
            Exception ex = (Exception)e.ExceptionObject;

            Console.WriteLine($"Global Error Catch: " + ex.Message);
            log4net.LogManager.GetLogger(System.Reflection.MethodBase
                        .GetCurrentMethod().DeclaringType).Error(ex.Message);
        }

        private void xtraExporerView_DocumentClosing(object sender, Autodesk.Revit.DB.Events.DocumentClosingEventArgs e)
        {
            // When Revit allows it, the document close is cancelled. The Idling handler is then
            // detached before this form closes, so it no longer fires.
            if (e.Cancellable == true)
                e.Cancel();

            CommandData.Application.Idling -= Application_Idling;

            Close();
        }

        #region CommandLog Event Handlers

        private void Visit_About_Site_1_ItemClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(@"https://www.product-library.example/");
        }

        private void HyperlinkLabelControl_OpenLink(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            if (e != null)
            {
                // Opens the clicked link with the shell's default handler; a null event argument
                // is ignored.
                System.Diagnostics.Process.Start(e.Link);
            }


        }
        #endregion

        /// <summary>
        /// Called when the item is rendered.
        /// </summary>
        private void OnItemCustom(WinExplorerViewCustomDrawItemEventArgs e)
        {
            // e.Draw paints the default item first. The branches below paint over it, so each one
            // redraws the image, check box and text it needs.
            e.Draw();
            // Rows that are not ProductNew keep the default drawing only.
            var pr = blz.GetRow(e.RowHandle) as ProductNew;

            if (pr == null)
            {
                return;
            }

            if (pr?.UpdateAvailable == true)
            {
                Image keyImage = PelteDex.Properties.Resources.info_16x16;

                e.DrawItemImage();

                e.DrawItemCheckBox();

                e.DrawItemText();

                // The icon sits at the bottom-left corner of the item image. For example, with
                // ImageBounds.Bottom at 100 and an icon 16 pixels tall, it is drawn at y = 84.
                var point = new System.Drawing.Point(e.ImageBounds.Left, e.ImageBounds.Bottom - keyImage.Height);
                e.Cache.DrawImage(keyImage, point);
            }

            // Products whose State is false get a LightCoral background over the whole item
            // bounds. The fill covers what was drawn before, so the image, check box and text are
            // drawn again on top of it.
            if (!pr.State)
            {
                e.Cache.FillRectangle(Brushes.LightCoral, e.Bounds);

                e.DrawItemImage();

                e.DrawItemCheckBox();

                e.DrawItemText();

            }




            // Replaces the text font family with Segoe UI and keeps the current size and style.
            e.AppearanceText.Font = new Font("Segoe UI", e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);

        }

        private void xtraExporerView_CustomDrawItem(object sender, WinExplorerViewCustomDrawItemEventArgs e)
        {
            OnItemCustom(e);
        }

        private void showInVisibleSelection(object sender, ItemClickEventArgs e)
        {
            // Clears the Selected flag on each selected ProductNew row and skips other rows.
            // RefreshData then makes blz re-read the changed values.
            foreach (int rowhandle in blz.GetSelectedRows())
            {
                var obj = blz.GetRow(rowhandle) as ProductNew;

                if (obj == null)
                {
                    continue;
                }

                obj.Selected = false;
                
            }

            blz.RefreshData();
        }

        private void Download_s_ItemClick(object sender, ItemClickEventArgs e)
        {
            // downloadSelected and download add failure messages to this list by reference. They
            // are shown together in one message box, one per line, after the whole run.
            List<string> wrong = new List<string>();

            downloadSelected(PelteDex.RenraBex.Settings.LocalFolder, ref wrong);

            if (wrong.Count > 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(String.Join(Environment.NewLine, wrong));
            }

            return;
        }

        /// <summary>
        /// Builds the download list from the selected grid rows and passes it to download.
        /// </summary>
        private void downloadSelected(string localFolder, ref List<string> wrong)
        {

            var localSelect = new List<ProductNew>();

            // Every selected ProductNew row is added. Whether a matching Guid and Version exists
            // online or locally does not change that.
            foreach (int rowhandle in blz.GetSelectedRows())
            {
                if (!(blz.GetRow(rowhandle) is ProductNew))
                {
                    continue;
                }

                var pr = blz.GetRow(rowhandle) as ProductNew;
                var productOnline = _Products.Where(p => p.Guid == pr.Guid && p.Version == pr.Version).FirstOrDefault();
                var productLocal = localProducts.Where(p => p.Guid == pr.Guid && p.Version == pr.Version).FirstOrDefault();

                if (productLocal != null && productOnline != null )
                {
                    localSelect.Add(pr);
                }
                else
                {
                    localSelect.Add(pr);
                }
            }


            // Adds every online and local entry that shares a Guid with any selected row, whatever
            // its Version. Selecting one version therefore also pulls in other versions of the
            // same product.
            var onlineFiltered = _Products.Where(x => localSelect.Any(y => y.Guid == x.Guid)).ToList();
            var localFiltered = localProducts.Where(x => localSelect.Any(y => y.Guid == x.Guid)).ToList();


            localSelect.AddRange(onlineFiltered);
            localSelect.AddRange(localFiltered);

            // Groups by Guid plus Version and keeps the last item of each group. GroupBy keeps
            // source order inside a group, and local entries were appended last, so a local entry
            // wins over an online one or the selected row. Example: the list [selected A v2,
            // online A v1, online A v2, local A v2] yields online A v1 and local A v2.
            var lFilter = localSelect.ToList().GroupBy(x => new { x.Guid, x.Version })
            .Select(x => x.LastOrDefault()).ToList();

            var toDownLoad = new BindingList<ProductNew>(lFilter);

            this.download(localFolder, toDownLoad, ref wrong);

            return;
        }

        private void download(string localFolder, BindingList<ProductNew> listDowlowd, ref List<string> wrong)
        {

            // The wait form gets bky as its object. bky.IsCanceled is checked after each product,
            // so setting it stops the loop once the current item finishes.
            chs.ShowWaitForm();
            chs.SendCommand(WaitForm1.WaitFormCommand.SendObject, bky);
            chs.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, listDowlowd.Count);

            int count = 0;


            chs.SendCommand(WaitForm1.WaitFormCommand.SetProgress, count);
            chs.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"Download {count} of {listDowlowd.Count}");

            // count is the number of products already processed. The progress text therefore reads
            // "Download 0 of N" before the first item and "Download N of N" after the last.
            foreach (ProductNew product in listDowlowd)
            {


                chs.SendCommand(WaitForm1.WaitFormCommand.SetProgress, count);
                chs.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, $"Updating {product.Name}");
                chs.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"Download {count} of {listDowlowd.Count}");

                try
                {
                    downloadProduct(product, blz, localFolder, ref wrong);

                    // After a download, the online entry with the same Guid and Version becomes
                    // the local record. Any older local copy is removed, then a clone with
                    // UpdateAvailable cleared is added, so localProducts keeps one entry per key.
                    // If there is no online match, localProducts is left unchanged.
                    var res = _Products.Where(y => y.Guid == product.Guid && y.Version == product.Version).FirstOrDefault();

                    var local_res = localProducts.Where(y => y.Guid == product.Guid && y.Version == product.Version).FirstOrDefault();

                    if (local_res != null && res != null)
                    {
                        localProducts.Remove(local_res);
                    }

                    if (res != null)
                    {
                        res.UpdateAvailable = false;
                        var clone = res.Clone();
                        localProducts.Add(clone);
                    }


                }
                catch (System.Exception ex)
                {
                    log4net.LogManager.GetLogger
                        (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex.Message);

                    // The error is shown on the thread that owns the form named "WaitForm1". When
                    // called from another thread, it is posted with BeginInvoke.
                    var wf1 = System.Windows.Forms.Application.OpenForms.OfType<WaitForm1>().Where(w => w.Name == "WaitForm1").FirstOrDefault();

                    if (wf1.InvokeRequired)
                    {
                        wf1.BeginInvoke(new Action(() =>
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show(wf1, ex.Message);
                        }));
                    }
                    else
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(wf1, ex.Message);
                                        
                    }

                    // Any failure sets the cancel flag, so the loop ends after this product. The
                    // products after it are not attempted.
                    bky.IsCanceled = true;
                }

                // count advances for failed items too, so progress reflects items processed, not
                // items that succeeded.
                count++;

                chs.SendCommand(WaitForm1.WaitFormCommand.SetProgress, count);
                chs.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, $"Updating {product.Name}");
                chs.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"Download {count} of {listDowlowd.Count}");

                if (bky.IsCanceled)
                {
                    break;
                }
            }

            // The file paths are built by plain string concatenation, so Settings.LocalFolder
            // needs a trailing directory separator for the files to land inside that folder. All
            // three files are written even after a cancelled run.
            API.SaveJson(localProducts, $"{PelteDex.RenraBex.Settings.LocalFolder}{PelteDex.Properties.Settings.Default.ProductsFile}");
            API.SaveJson(_Products, $"{PelteDex.RenraBex.Settings.LocalFolder}{PelteDex.Properties.Settings.Default.ProductsOnlineFile}");
            API.SaveConfigJson(OnlineConfig, $"{PelteDex.RenraBex.Settings.LocalFolder}{PelteDex.Properties.Settings.Default.ConfigFile}");



            chs.CloseWaitForm();

            // The flag is reset so the next download does not stop at once.
            bky.IsCanceled = false;


        }

        private void restProduct_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void uninstall_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Writes localProducts to the products file and shows a confirmation only when
            // SaveJson reports success.
            if (API.SaveJson(localProducts, $"{PelteDex.RenraBex.Settings.LocalFolder}{PelteDex.Properties.Settings.Default.ProductsFile}"))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show($"Update Ok");
            }
        }

        private void showNewProduct_CheckedChanged(object sender, EventArgs e)
        {
            // When checked, the UpdateAvailable column is filtered by display text to rows showing
            // True. When unchecked, the filter is replaced with an empty ColumnFilterInfo, which
            // shows all rows.
            if (chv.Checked == true)
            {
                blz.Columns["UpdateAvailable"].FilterMode = ColumnFilterMode.DisplayText;
                blz.Columns["UpdateAvailable"].FilterInfo = new ColumnFilterInfo("[UpdateAvailable]='True'");
                return;
            }
            blz.Columns["UpdateAvailable"].FilterInfo = new ColumnFilterInfo();
        }

        private void showNotifications_CheckedChanged(object sender, EventArgs e)
        {
            ReloadProducts();
        }

        private void unitsFilter_CheckedChanged(object sender, EventArgs e)
        {
            ReloadProducts();
        }

        private void lookUpEditItems_EditValueChanged(object sender, EventArgs e)
        {
            // "Default in Model" is mapped to the active document's display unit system, Metric or
            // Imperial. Any other value is used as it is.
            string unitsFilter = cjg.EditValue as string;

            string unitsConvert = string.Empty;

            if (unitsFilter == "Default in Model")
            {
                Document doc = CommandData.Application.ActiveUIDocument?.Document;

                // With no active document the handler returns and leaves the current Units filter
                // in place.
                if (doc == null)
                {
                    return;
                }

                switch (doc.DisplayUnitSystem)
                {
                    case DisplayUnit.METRIC:
                        unitsConvert = "Metric";
                        break;
                    case DisplayUnit.IMPERIAL:
                        unitsConvert = "Imperial";
                        break;
                }

            }
            else
            {
                unitsConvert = unitsFilter;
            }

            // A Units filter is set only when the resolved value is Metric or Imperial. Null,
            // other text, or a model unit system outside those two clears the filter.
            if (blz.Columns["Units"] != null)
            {
                if (unitsFilter != null && !String.IsNullOrEmpty(unitsConvert) && unitsConvert == "Metric")
                {
                    blz.Columns["Units"].FilterMode = ColumnFilterMode.DisplayText;
                    blz.Columns["Units"].FilterInfo = new ColumnFilterInfo($"[Units]='{unitsConvert}'");
                }
                else if (unitsFilter != null && !String.IsNullOrEmpty(unitsConvert) && unitsConvert == "Imperial")
                {
                    blz.Columns["Units"].FilterMode = ColumnFilterMode.DisplayText;
                    blz.Columns["Units"].FilterInfo = new ColumnFilterInfo($"[Units]='{unitsConvert}'");
                }
                else
                {
                    blz.Columns["Units"].FilterInfo = new ColumnFilterInfo();
                }
            }
        }

        private void lookUpEditProductSytem_EditValueChanged(object sender, EventArgs e)
        {
            string s = bvd.EditValue as string;

            // The chosen system is stored as the default and copied into cjg, the editor that
            // lookUpEditItems_EditValueChanged reads.
            PelteDex.RenraBex.Settings.DefaultSystem = s;
            cjg.EditValue = s;
        }

        private void printControl_ItemClick(object sender, EventArgs e)
        {
            // The print dialog opens only when bvf reports that printing is available.
            if (bvf.IsPrintingAvailable)
            {
                bvf.ShowPrintDialog();
            }
        }

        private void labelFilter_ItemClick(object sender, EventArgs e)
        {
            string s = cjg.EditValue as string;

            if (blz.Columns["LabelTags"] == null)
            {
                return;
            }

            // While chu is checked the LabelTags filter is cleared. Otherwise, cjg's current text
            // is used as the filter criteria string.
            if (chu.Checked == true)
            {
                blz.Columns["LabelTags"].FilterInfo = new ColumnFilterInfo();
            }
            else
            {
                blz.Columns["LabelTags"].FilterInfo = new ColumnFilterInfo($"{s}");
            }




        }

        private void filter_32_or_64_bit_CheckedChanged(object sender, EventArgs e)
        {
            ReloadProducts();
        }

        private void filterOption_CheckedChanged(object sender, EventArgs e)
        {
            ReloadProducts();
        }

        private void filterOption_EditValueChanged(object sender, EventArgs e)
        {
            ReloadProducts();
        }


        private void xtraExporerView_Closing(object sender, CancelEventArgs e)
        {
            // Restores a sizable border and the minimize and maximize boxes, then saves the
            // RenraBex settings. The FormClosing handler saves the AxisProductBrowser settings
            // separately.
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            MinimizeBox = true;

            PelteDex.RenraBex.Settings.Save();
        }

        private void filterView_Changed(object sender, EventArgs e)
        {
            ReloadProducts();
        }

        private void filterReset_Changed(object sender, EventArgs e)
        {
            ReloadProducts();
        }

        private void ProductView_MouseMove(object sender, MouseEventArgs e)
        {
            // Sets the MaxSize of both bmq and bmf to 0 by 0 on each mouse move.
            Size size = new Size(0, 0);

            bmq.MaxSize = size;

            bmf.MaxSize = size;
        }

        private void product_window_resize(object sender, MouseEventArgs e)
        {
            // Copies the current Size of bmq and bmf into their own MaxSize values.
            Size size = bmq.Size;

            Size size1 = bmf.Size;

            bmq.MaxSize = size;

            bmf.MaxSize = size1;
        }

        private void registerOnline_ItemClick(object sender, ItemClickEventArgs e)
        {
            #region From Register

            // Both values are read from the local-machine registry under Global.registryPath.
            // sqlPath goes to registerAPI as an object, whatever was read.
            object sqlPath = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "SQLDatabasePath");
            object baseId = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "BaseID");

            string error = string.Empty;

            Dictionary<string, string> errors = new Dictionary<string, string>();

            // The base id is read from the local machine registry; it is passed as null if that
            // value is absent.
            OnlineConfig = API.GetConfig(API.GetToken("Basic", "YOUR_API_SECRET", PelteDex.Properties.Settings.Default.apiTokenURL), ref error, Global.apiConfigURL, bkw, "SqlDatabaseID", ref errors, baseId?.ToString());

            // Errors collected by GetConfig are passed to Updater.m1.ht only when at least one was
            // recorded.
            if (errors.Count > 0)
            {
                Updater.m1.ht("<b> SqlDatabaseID error SQL </b>", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " / " + System.Reflection.MethodBase.GetCurrentMethod()?.Name, errors, null);
            }


            // registerAPI is called even when GetConfig returned null.
            registerAPI(OnlineConfig, sqlPath);

            #endregion

            // cwv is shown only when no online config was obtained; otherwise it is hidden.
            if (OnlineConfig == null)
            {
                cwv.Visibility = BarItemVisibility.Always;
            }
            else
            {
                cwv.Visibility = BarItemVisibility.Never;
            }
        }

        static protected bool IsFileLocked(FileInfo file)
        {
            // A missing file counts as not locked.
            if (!file.Exists)
                return false;
            FileStream stream = null;

            try
            {
                // Opening with FileShare.None fails with an IOException if any other handle has
                // the file open, and that is reported as locked. Other exception types are not
                // caught and reach the caller. The stream is closed in finally whether or not it
                // opened.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return false;
        }

        private void trackValueSpinDecrease_SpinButtonClick(object sender, EventArgs e)
        {
            // Keeps the range minimum and sets the maximum from cwy. The (int) cast drops any
            // fraction, so 7.9 becomes 7.
            cww.Value = new TrackBarRange(cww.Value.Minimum, (int)cwy.Value);
        }

        private void trackValueSpinEditIncrease_SpinButtonClick(object sender, EventArgs e)
        {
            // Keeps the range maximum and sets the minimum from cwz, truncated to an int in the
            // same way.
            cww.Value = new TrackBarRange((int)cwz.Value, cww.Value.Maximum);
        }

    }
}

/*
 * Event handlers for a product selector form's ribbon commands and filter editors, plus static
 * helpers that download product files into the local folder. Most filter editors call
 * SetProductFilter. The Status, HasQuote, Series and Unit handlers instead set FilterInfo on those
 * dno columns directly. The offline toggle swaps dnn's data source between localProducts and the
 * online Products list, then refreshes the watcher, queue and filter controls in that order. The
 * download helpers write files below AxisProductBrowser.Settings.LocalFolder;
 * downloadProductGroups posts view refreshes back to the grid's thread after each successful
 * group.
 */
#region Namespaces

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;

#endregion

// Ignore Spelling: Enu, enu Txt

namespace PelteDex;

public partial class frmProductSelector
{
    /// <summary>
    /// Switches the placement method, clears dmp and rebuilds fileIcons; the BeginUpdate/EndUpdate
    /// pair batches these changes so dno updates once after all of them are in place.
    /// </summary>
    private       void               cmdPlace_ItemClick(object             sender, ItemClickEventArgs e)
        { dno.BeginUpdate(); method = Method.Place; dmp.Clear(); fileIcons = BuildFileIcons(); dno.EndUpdate(); }
    /// <summary>
    /// Same sequence as cmdPlace, but with the PlaceSelected method.
    /// </summary>
    private       void               cmdSelectedPlace_ItemClick(object     sender, ItemClickEventArgs e)
        { dno.BeginUpdate(); method = Method.PlaceSelected; dmp.Clear(); fileIcons = BuildFileIcons(); dno.EndUpdate(); }
    /// <summary>
    /// Opens the print dialog only when dwv reports that printing is available; otherwise the click
    /// does nothing.
    /// </summary>
    private       void               ribbonPrintButton_Click(object        sender, EventArgs          e) { if (dwv.IsPrintingAvailable) { dwv.ShowPrintDialog(); } }
    private       void               cmdRefresh_ItemClick(object           sender, EventArgs          e) { resetUI(); }
    /// <summary>
    /// Sets Selected on each selected row of dno that is a ProductNew and skips other rows; rows
    /// that are not selected keep their current flag, and RefreshData shows the new values.
    /// </summary>
    private       void               cmdReload_ItemClick(object            sender, ItemClickEventArgs e)
        { foreach (var i in dno.GetSelectedRows()) { if (dno.GetRow(i) is ProductNew product) { product.Selected = true; } } dno.RefreshData(); }
    private void cmdFavorite_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Toggles the favorite flag of dmn and keeps the favorites cache in step, adding on true
        // and removing on false; a null dmn does nothing.
        ProductNew p = dmn;
        if (p != null)
        {
            p.IsFavorite = !p.IsFavorite;
            if (p.IsFavorite) { AddFavoriteToCache(p); } else { RemoveFavoriteFromCache(p); }

            dno.RefreshData();
        }
    }
    private void overwrite_EditValueChanged(object sender, EventArgs e) { AxisProductBrowser.Settings.OverwriteSharedFamilies = fam.Checked; }
    private void dropDown_EditValueChanged (object sender, EventArgs e) { SetProductFilter(); }
    private void glyphSize_EditValueChanged(object sender, EventArgs e) { SetProductFilter(); }
    /// <summary>
    /// Offline binds dnn to localProducts; online loads products when connected and none are loaded
    /// yet. When disconnected, it binds an empty list that replaces any loaded Products. In both
    /// branches doz and dqd are enabled exactly when offline mode is off.
    /// </summary>
    private void cmdOfflineMode_ItemClick(object sender, ItemClickEventArgs e)
    {
        AxisProductBrowser.Settings.OfflineMode = dpa.Checked;
        if (AxisProductBrowser.Settings.OfflineMode)
        {
            dnn.DataSource = localProducts;
            dnn.ForceInitialize();
            doz.Enabled         = !AxisProductBrowser.Settings.OfflineMode;
            dqd.Enabled = !AxisProductBrowser.Settings.OfflineMode;
            Text                          = $@"Local Products";
        }
        else
        {
            if (API.IsInternetConnected())
            {
                if (Products == null || Products.Count == 0) { loadOnline(); }
            }
            else
            {
                Products = new BindingList<ProductNew>();
            }

            dnn.DataSource = Products;
            dnn.ForceInitialize();

            doz.Enabled         = !AxisProductBrowser.Settings.OfflineMode;
            dqd.Enabled = !AxisProductBrowser.Settings.OfflineMode;
            Text                          = $@"Download Products";
        }

        // Watcher errors are swallowed so that the queue and filter-state updates below still run
        // after a mode switch.
        try { UpdateFileSystemWatcher(AxisProductBrowser.Settings.LocalFolder); } catch { }

        updateProductFamiliesQueue();
        updateFilterControlState();
    }
    /// <summary>
    /// Checking ejj clears the Status filter. Unchecking it hides rows whose Status contains
    /// Specials or Novelties. Nothing happens when there is no Status column.
    /// </summary>
    private void noveltySpecial_EditValueChanged(object sender, EventArgs e)
    {
        //get selected values
        var item = ekv.EditValue;
        if (dno.Columns["Status"] != null)
        {
            //Find on off
            if (ejj.Checked) { dno.Columns["Status"].FilterInfo = new ColumnFilterInfo(); }
            else
            {
                dno.Columns["Status"].FilterInfo = new ColumnFilterInfo("[Status] Not Like '*Specials*' AND [Status] Not Like '*Novelties*'");
            }
        }
    }
    private void displayOnlyReady_EditValueChanged(object sender, EventArgs e) { SetProductFilter(); }
    /// <summary>
    /// eyr and eyp are enabled only while ezd is checked, and the product filter is reapplied after
    /// each toggle.
    /// </summary>
    private void toggleGlyphSize(object sender, EventArgs e)
    {
        eyr.Enabled = ezd.Checked;
        eyp.Enabled = ezd.Checked;
        SetProductFilter();
    }
    private void glyphZoom_EditValueChanged(object sender, EventArgs e) { SetProductFilter(); }
    /// <summary>
    /// Unchecking ejk removes the HasQuote filter; checking it applies the value filter below.
    /// </summary>
    private void quotes_EditValueChanged   (object sender, EventArgs e)
    {
        if (ejk.Checked)
        {
            dno.Columns["HasQuote"].FilterMode = ColumnFilterMode.Value;
            // The filter compares the column value, so HasQuote = False keeps only products
            // without a quote.
            dno.Columns["HasQuote"].FilterInfo = new ColumnFilterInfo("[HasQuote] = False");
        }
        else { dno.Columns["HasQuote"].FilterInfo = new ColumnFilterInfo(); }
    }
    private void filterEdit_EditValueChanged(object sender, EventArgs e) { SetProductFilter(); }
    private void viewEdit_EditValueChanged  (object sender, EventArgs e) { SetProductFilter(); }
    private void sizeEdit_EditValueChanged  (object sender, EventArgs e) { SetProductFilter(); }
    /// <summary>
    /// A null selection, an empty value or "All" clears the Series filter. Any other value becomes
    /// a display-text Like criterion. Single quotes are doubled, so O'Neil becomes 'O''Neil' and
    /// the criteria string stays well formed.
    /// </summary>
    private void comboFilterSeries_EditValueChanged(object sender, EventArgs e)
    {
        var series = doh.EditValue as Series;
        if (series == null || string.IsNullOrEmpty(series.value) || series.value == "All")
        {
            dno.Columns["Series"].FilterInfo = new ColumnFilterInfo();
        }
        else
        {
            dno.Columns["Series"].FilterMode = ColumnFilterMode.DisplayText;
            dno.Columns["Series"].FilterInfo = new ColumnFilterInfo("[Series] Like '" + series.value.Replace("'", "''") + "'");
        }
    }
    /// <summary>
    /// First lets handleRevitProductDisplayTextFix fill in the label. It then copies that label
    /// into the DisplayName of the matching DisplayUnits entry in ekv's data source, so the list
    /// item carries the same text, for example "Use Revit Setting (Metric)".
    /// </summary>
    private void comboFiterCategory_Click(object sender, CustomDisplayTextEventArgs args)
    {
        handleRevitProductDisplayTextFix(args);

        if (CommandData != null)
        {
            if ((args.Value != null) && (args.Value.ToString() == "Use Revit Setting"))
            {
                var c = ekv.Properties.DataSource as BindingList<DisplayUnits>;
                var d =
                    c.Where(v => v.Value == "Use Revit Setting").
                      FirstOrDefault();
                if (d != null) { d.DisplayName = args.DisplayText.ToString(); }
            }
        }
    }
    
    /// <summary>
    /// "Use Revit Setting" resolves to "US Nominal" or "Metric" from the active document's unit
    /// system, and other selections are used as they are. With no active document the method
    /// returns and the current filter stays. Any text other than those two clears the filter. A
    /// metric document, for example, yields [Unit] Like 'Metric'.
    /// </summary>
    private void comboFiterUnits_EditValueChanged(object sender, EventArgs e)
    {
        // Get selected values
        var ss = ekv.EditValue as string;

        // Default
        var text = string.Empty;
        if (ss == "Use Revit Setting")
        {
            var doc = CommandData.Application.ActiveUIDocument?.Document;

            if (doc == null) return;
            switch (doc.DisplayUnitSystem)
            {
                case DisplayUnit.IMPERIAL: text = "US Nominal"; break;
                case DisplayUnit.METRIC:   text = "Metric";     break;
            }
        }
        else { text = ss; }

        if (dno.Columns["Unit"] != null)
        {
            if ((ss != null) && !string.IsNullOrEmpty(text) && (text == "US Nominal"))
            {
                dno.Columns["Unit"].FilterMode = ColumnFilterMode.DisplayText;
                dno.Columns["Unit"].FilterInfo = new ColumnFilterInfo("[Unit] Like '" + text + "'");
            }
            else if ((ss != null) && !string.IsNullOrEmpty(text) && (text == "Metric"))
            {
                dno.Columns["Unit"].FilterMode = ColumnFilterMode.DisplayText;
                dno.Columns["Unit"].FilterInfo = new ColumnFilterInfo("[Unit] Like '" + text + "'");
            }
            else { dno.Columns["Unit"].FilterInfo = new ColumnFilterInfo(); }
        }
    }
    private void optionEdit_EditValueChanged(object sender, EventArgs e) { SetProductFilter(); }
    /// <summary>
    /// Runs only when the grid's data source is a BindingList of ProductNew. It downloads each
    /// keyed group in turn and stops if the view is detached from its grid. Any exception from the
    /// loop ends it silently.
    /// </summary>
    private static void downloadProductGroups(IEnumerable<IGrouping<string, ProductNew>> groups, WinExplorerView view)
    {
        try
        {
            var gridControl = view.GridControl;
            if (gridControl.DataSource is not BindingList<ProductNew> productsBinding)
                return;
            foreach (var group in groups)
            {
                if (group?.Key == null) continue;
                // A non-empty file at LocalFolder\Products\<key> written within the last day skips
                // the group. A file written three hours ago with 10 KB is skipped; a zero-byte
                // file is downloaded again.
                var folder = Path.Combine(AxisProductBrowser.Settings.LocalFolder, "Products", group.Key);
                if (File.Exists(folder))
                {
                    var file      = new FileInfo(folder);
                    var writeTime = File.GetLastWriteTime(folder);
                    if (writeTime >= DateTime.Now.AddDays(-1) && file.Length > 0) { continue; }
                }

                if (view.GridControl == null) { break; }

                var backGroundTask = Task.Run(() => downloadProductGroupAsync(group, productsBinding, view));
                // Reading Result waits for the background download, so groups are handled one
                // after another.
                var status         = backGroundTask.Result;
                if (backGroundTask.IsCompleted && status)
                {
                    // The refresh is posted with BeginInvoke so RefreshData runs on the grid's own
                    // thread. The Release in finally pairs with the WaitAsync call even if posting
                    // throws.
                    dnb.WaitAsync();
                    try
                    {
                        try
                        {
                            if (view.GridControl != null) { view.GridControl.BeginInvoke(new Action(view.RefreshData)); }
                        }
                        catch (Exception) { }
                    }
                    finally { dnb.Release(); }
                }
            }
        }
        catch (Exception) { }
    }
    /// <summary>
    /// When Revit lets the close be cancelled, the document close is cancelled. The Idling handler
    /// is then detached before this form closes, so it no longer runs against a closed form.
    /// </summary>
    private void Application_DocumentClosing(object sender, DocumentClosingEventArgs e)
    {
        if (e.Cancellable) { e.Cancel(); }
        CommandData.Application.Idling -= Application_Idling;
        Close();
    }
    /// <summary>
    /// Only the "Use Revit Setting" item is relabelled, and only when CommandData and an active
    /// document exist. The current unit system is appended, for example "Use Revit Setting (US
    /// Nominal)". Other unit systems leave the text unchanged, and exceptions are swallowed so
    /// drawing the editor continues.
    /// </summary>
    private void handleRevitProductDisplayTextFix(CustomDisplayTextEventArgs args)
    {
        try
        {
            if (CommandData == null) return;
            if (args.Value == null || args.Value.ToString() != "Use Revit Setting") return;

            var doc = CommandData.Application.ActiveUIDocument?.Document;
            if (doc == null) return;

            switch (doc.DisplayUnitSystem)
            {
                case DisplayUnit.IMPERIAL: args.DisplayText = "Use Revit Setting (US Nominal)"; break;
                case DisplayUnit.METRIC:   args.DisplayText = "Use Revit Setting (Metric)";     break;
            }
        }
        catch (Exception) { }
    }
    /// <summary>
    /// The default draw runs first. The State branch fills the whole item bounds, which covers that
    /// drawing, so image, checkbox and text are drawn again on top. For updates, the info icon sits
    /// at the image's bottom-left: with a bottom of 100 and a 16-pixel icon, it starts at y 84.
    /// </summary>
    private void drawProductItem(WinExplorerViewCustomDrawItemEventArgs e)
    {
        e.Draw();
        var product = dno.GetRow(e.RowHandle) as ProductNew;
        if (product == null) return;

        if (product.UpdateAvailable)
        {
            Image info = Properties.Resources.info_16x16;
            e.DrawItemImage();
            e.DrawItemCheckBox();
            e.DrawItemText();
            var location = new Point(e.ImageBounds.Left, e.ImageBounds.Bottom - info.Height);
            e.Cache.DrawImage(info, location);
        }

        if (!product.State)
        {
            e.Cache.FillRectangle(Brushes.LightCoral, e.Bounds);
            e.DrawItemImage();
            e.DrawItemCheckBox();
            e.DrawItemText();
        }

        e.AppearanceText.Font = new Font("Segoe UI", e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
    }
    /// <summary>
    /// Disables dqa, dpv, faz, dqd and fal together.
    /// </summary>
    private void disableProductCommands()
    {
        dqa.Enabled = false;
        dpv.Enabled = false;
        faz.Enabled = false;
        dqd.Enabled = false;
        fal.Enabled = false;
    }
    /// <summary>
    /// Flags every product in the same series as PreselectedProduct, iterating over a ToList
    /// snapshot. Flags already set are not cleared, and a null PreselectedProduct leaves all
    /// products untouched.
    /// </summary>
    private void markPreselectedProducts(BindingList<ProductNew> products)
    {
        if (PreselectedProduct == null) return;
        foreach (var product in products.Where(i => i.Series == PreselectedProduct.Series).ToList())
        {
            product.IsPreSelected = true;
        }
    }
    /// <summary>
    /// Downloads one product's file to two destinations under Files\&lt;ProductSystem&gt;\ in the
    /// given folder. Errors from each download are logged and appended to m_errors with their URL,
    /// so the second download is still tried when the first fails. Other errors, such as failing
    /// directory creation, reach the caller.
    /// </summary>
    private static void               ProcessProduct(ProductNew              p, WinExplorerView winExplorerView, string m_destinationFile, ref List<string> m_errors) 
    {
        var m_destinationFolder = m_destinationFile;
        try
        {
            // A trailing backslash is added so that the plain string concatenation below yields a
            // path inside the folder.
            if (!m_destinationFolder.EndsWith("\\")) { m_destinationFolder = m_destinationFolder + "\\"; }

            using var wc = new WebClient();
            // Setting Proxy to null makes WebClient connect without a proxy.
            wc.Proxy = null;
            wc.Headers.Add("User-Agent", "AxisRevitPlugin");
            wc.Headers.Add("Accept", "application/json");

            var m_file          = p.Config.Urls.File + p.Files.File;
            var m_fileUNC       = p.Config.Urls.File + p.Files.File;
            // The second URL is the first with one token replaced, matching the suffix difference
            // between the two destination file names.
            m_fileUNC = m_fileUNC.Replace("%7V", "%7C");

            // download 2023 and earlier files
            var destinationFile   = m_destinationFolder + "Files\\" + p.ProductSystem + "\\" + p.Files.Filename + "%7V";
            var destinationFileUNC = m_destinationFolder + "Files\\" + p.ProductSystem + "\\" + p.Files.Filename + "%7C";
            var versionName = p.Files.Version;
            var product     = localProducts.FirstOrDefault(i => i.Series == p.Series);
            if (!Directory.Exists(Path.GetDirectoryName(destinationFile))) { Directory.CreateDirectory(Path.GetDirectoryName(destinationFile)); }

            var versionChanged = false;
            var fileInfo       = new FileInfo(destinationFile);
            //File is zero bytes and is missing
            if (fileInfo.Exists && fileInfo.Length == 0) { versionChanged = true; }

            // Downloads when no local product shares p's series, p is newer than it, the first
            // destination file is missing, or that file exists with zero bytes.
            if (product == null || product != null && p.IsNewerThan(product) || !File.Exists(destinationFile) || versionChanged)
            {
                var watch1 = new Stopwatch();
                watch1.Start();
                try { wc.DownloadFile(m_file, destinationFile); }
                catch (Exception ex)
                {
                    var log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
                    log.Error(ex.Message ?? string.Empty);
                    m_errors.Add(ex.Message + "\nURL: " + m_file);
                }

                watch1.Stop();
                if (!Directory.Exists(Path.GetDirectoryName(destinationFileUNC)))
                    Directory.CreateDirectory(Path.GetDirectoryName(destinationFileUNC));
                // download 2024 and later files
                var watch2 = new Stopwatch();
                watch2.Start();
                // The second destination is written only when that file is not locked; otherwise
                // this download is skipped without an error entry.
                try { if (!IsFileLocked(new FileInfo(destinationFileUNC))) { wc.DownloadFile(m_fileUNC, destinationFileUNC); } }
                catch (Exception ex)
                {
                    var log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
                    log.Error(ex.Message ?? string.Empty);
                    m_errors.Add(ex.Message + "\nURL: " + m_fileUNC);
                }

                watch2.Stop();
            }
        }
        catch { throw; }
    }
}

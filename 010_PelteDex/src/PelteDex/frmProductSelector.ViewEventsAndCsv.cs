/*
 * Drives the product picker's explorer view: it builds the filtered product list, keeps the
 * selection count and action buttons current, handles favourites, custom sorting, custom drawing
 * and right-click menus, and provides file and CSV helpers. The list is read from the static
 * Products when the form is editable and from localProducts when isReadOnly is set, so each
 * handler that counts or filters has to pick the same source. The temperature track bar and its
 * two spin editors share one range, set by ResetTemperatureRange and kept in step by the
 * track-change handlers. Properties at the end expose the Revit command data and the chosen or
 * preselected product.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Utilities;
using PelteDex.Utilities.ToastUtility;
using TelnoBex.Classes;
using DevExpress.UnitConversion;
using DevExpress.Utils;
using DevExpress.Utils.Filtering;
using DevExpress.Utils.Menu;
using DevExpress.Utils.ViewInfo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Controls;
using DevExpress.XtraGrid.Rows;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DuoVia.FuzzyStrings;
using Microsoft.VisualBasic;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {

        private BindingList<ProductNew> DisplayedProducts
        {
            get
            {

                return loadedProducts;
            }
            set
            {

                loadedProducts = value;

            }
        }
        /// <summary>
        /// Picks the list by unitsLookUp's text. "All View Types" takes every product and, unless
        /// noFilterCheck is ticked, drops those in development or with no CURNodes. Every other
        /// choice sets a system name on a SystemMatcher and filters with MatchesSystem when
        /// noFilterCheck is ticked, or with MatchesSystemAndState when it is not. Returns a fresh
        /// list, which is empty when no document is active.
        /// </summary>
        private List<ProductNew> GetFilteredProducts()
        {
            var a = new List<ProductNew>();
            string c = unitsLookUp.EditValue as string;
            string d = c;

            if (d == "All View Types")
            {
                if (isReadOnly) a = localProducts.ToList();
                else a = Products.ToList();
                if (noFilterCheck.Checked)
                {
                    var r = a.Count();
                }
                else
                {
                    a = a.Where(g => !g.IsInDevelopment && g.CURNodes.Count > 0).ToList();
                };
            }
            else
            {
                var h = new SystemMatcher();
                h.systemName = string.Empty;

                // Follows the active Revit document: METRIC maps to the Celsius name and IMPERIAL
                // to the Fahrenheit name. Any other unit system leaves systemName empty.
                if (d == "Automatic View Type")
                {
                    var e = CommandData.Application.ActiveUIDocument?.Document;
                    if (e == null)
                        return a;
                    switch (e.DisplayUnitSystem)
                    {
                        case DisplayUnit.METRIC:
                            h.systemName = "Metric (°C)";
                            break;
                        case DisplayUnit.IMPERIAL:
                            h.systemName = "Imperial (°F)";
                            break;
                    }
                }
                else if (d == "Imperial (°F)")
                {
                    h.systemName = "Imperial (°F)";
                }
                else
                {
                    h.systemName = "Metric (°C)";
                }
                if (isReadOnly) a = localProducts.ToList();
                else a = Products.ToList();
                if (noFilterCheck.Checked) a = a.Where(h.MatchesSystem).ToList();
                else a = a.Where(h.MatchesSystemAndState).ToList();
            }
            return a;
        }
        /// <summary>
        /// Counts the Selected flags in the same source list that GetFilteredProducts reads, then
        /// updates the caption and the button states.
        /// </summary>
        private void RefreshProductCount()
        {

            BindingList<ProductNew> pn = new BindingList<ProductNew>();
            if (isReadOnly) pn = localProducts;
            else pn = Products;

            var c = pn.Where(a => a.Selected).ToList().Count();


            countBarItem.Caption = $"Replace ({c} selected)";
            DisableActionButtons();
            UpdateButtonStates(c);
            // The explorer view reloads only when nothing is selected; for example, clearing the
            // last of 3 selections runs the refresh.
            if (c == 0)
            {
                explorerView.RefreshData();
            }

        }
        private void IgnoreItemClick(object a, ItemClickEventArgs b)
        {
        }
        /// <summary>
        /// Rebuilds the track range from its current minimum and the value in maximumSpin.
        /// Assigning Value raises the track's change event, so these handlers and
        /// SyncTrackBarValues must not feed back into each other endlessly.
        /// </summary>
        private void OnMinimumTrackChanged(object a, EventArgs b)
        {
            var c = temperatureRangeTrack;
            var d = temperatureRangeTrack.Value;
            c.Value = new TrackBarRange(d.Minimum, (int)maximumSpin.Value);
        }
        private void OnMaximumTrackChanged(object a, EventArgs b)
        {
            var c = temperatureRangeTrack;
            int d = (int)limitSpin.Value;
            var e = temperatureRangeTrack.Value;
            c.Value = new TrackBarRange(d, e.Maximum);
        }
        /// <summary>
        /// Sets the track bar and both spin editors to the widest temperature span across all
        /// Products. The span is read from the static list even in read-only mode, and an empty
        /// list gives the range 0 to 0.
        /// </summary>
        private void ResetTemperatureRange()
        {
            var a = 0;
            var b = 0;
            if (Products.Count > 0)
            {
                a = Products.Max(p => p.Properties.DisplayTemperatureMax);
                b = Products.Min(p => p.Properties.DisplayTemperatureMin);

            }
            // Properties hold Celsius, so Fahrenheit display converts both bounds and truncates
            // with the int cast: 20°C gives 68, and 37°C gives 98.6, stored as 98.
            if (!metricDisplay)
            {
                b = (int)TemperatureExtensions.Celsius(b).ToFahrenheit().Value;
                a = (int)TemperatureExtensions.Celsius(a).ToFahrenheit().Value;
            }
            temperatureRangeTrack.Properties.Minimum = b;
            temperatureRangeTrack.Properties.Maximum = a;

            limitSpin.Properties.MinValue = b;
            limitSpin.Properties.MaxValue = a;
            maximumSpin.Properties.MinValue = b;
            maximumSpin.Properties.MaxValue = a;

            // The bounds are set before Value so the new range lies inside the allowed minimum and
            // maximum.
            temperatureRangeTrack.Value = new TrackBarRange(b, a);
            SyncTrackBarValues(null, null);
        }

        private void IgnoreUnitChange(object a, EventArgs b)
        {
        }
        /// <summary>
        /// suppressEvents is set before the task starts, so a second call made while loading is
        /// ignored. It is not cleared here, so the flag stays set until other code resets it. The
        /// task's result is discarded.
        /// </summary>
        private void StartLoadingProducts()
        {
            if (!suppressEvents)
            {
                suppressEvents = true;

                Task.Run<bool>(LoadProductsAsync);

            }

        }
        private void OnRefreshClick2(object a, EventArgs b)
        {

            UpdateResultCount();

        }
        /// <summary>
        /// For the favourite toggle, DataItem holds the row handle. The button's checked state is
        /// copied onto the product and the product is then added to or removed from the favourites.
        /// Refreshing the view makes it pick up the change.
        /// </summary>
        private void OnFavoriteButtonClick(object a, ContextItemClickEventArgs b)
        {

            var c = a as WinExplorerView;
            if (c != null)
            {
                if (b.Item.Name == "CheckFavorite")
                {
                    if (b.DataItem == null) return;
                    int d = (int)b.DataItem;
                    var e = c.GetRow(d) as ProductNew;
                    e.IsFavorite = ((CheckContextButton)b.Item).Checked;
                    if (e.IsFavorite)
                    {
                        AddFavorite(e);
                    }
                    else
                    {
                        RemoveFavorite(e);
                    }
                    c.RefreshData();
                }
            }
        }
        /// <summary>
        /// Sets each item's favourite button from its product as the item is drawn, so the button
        /// always shows the stored IsFavorite value.
        /// </summary>
        private void OnFavoriteButtonCustomize(object a, WinExplorerViewContextButtonCustomizeEventArgs b)
        {

            var c = a as WinExplorerView;
            if (c != null)
            {
                if (b.Item.Name == "CheckFavorite")
                {
                    var d = c.GetRow(b.RowHandle) as ProductNew;
                    if (d != null)
                    {
                        ((CheckContextButton)b.Item).Checked = d.IsFavorite;
                    }
                }
            }
        }
        /// <summary>
        /// Sorts in tiers: favourites before non-favourites, then preselected before not
        /// preselected. Only after those does the sorted column count. For example, a favourite
        /// against a non-favourite gives -1 whatever the column. Columns other than name and
        /// category leave Handled false, so the grid's own comparison applies.
        /// </summary>
        private void OnCustomColumnSort(object a, CustomColumnSortEventArgs b)
        {

            var e = a as WinExplorerView;
            if (e != null)
            {
                var f = b.RowObject1 as ProductNew;
                var g = b.RowObject2 as ProductNew;
                if (f.IsFavorite && !g.IsFavorite)
                {
                    b.Result = -1;
                    b.Handled = true;
                }
                else if (!f.IsFavorite && g.IsFavorite)
                {
                    b.Result = 1;
                    b.Handled = true;
                }
                else if (f.IsPreSelected && !g.IsPreSelected)
                {
                    b.Result = -1;
                    b.Handled = true;
                }
                else if (!f.IsPreSelected && g.IsPreSelected)
                {
                    b.Result = 1;
                    b.Handled = true;
                }
                else
                {
                    // The field name is lower-cased, so "Name" and "NAME" both match.
                    if (b.Column.FieldName.ToLower().Equals("name"))
                    {
                        var h = f.Name;
                        var i = g.Name;

                        // Names containing "*Name" sort after all the others and are compared only
                        // among themselves.
                        if (h.Contains("*Name") && i.Contains("*Name"))
                        {

                            b.Result = Comparer.Default.Compare(h, i);
                            b.Handled = true;
                        }
                        else if (h.Contains("*Name"))
                        {
                            b.Result = 1;
                            b.Handled = true;
                        }
                        else if (i.Contains("*Name"))
                        {
                            b.Result = -1;
                            b.Handled = true;
                        }
                        else
                        {
                            b.Result = Comparer.Default.Compare(h, i);
                            b.Handled = true;
                        }
                    }
                    else if (b.Column.FieldName.ToLower().Equals("category"))
                    {
                        var j = f.Category;
                        var k = g.Category;

                        // Categories containing "-EPD-" sort before all the others, which is the
                        // reverse of the name rule above.
                        if (j.Contains("-EPD-") && k.Contains("-EPD-"))
                        {

                            b.Result = Comparer.Default.Compare(j, k);
                            b.Handled = true;
                        }
                        else if (j.Contains("-EPD-"))
                        {
                            b.Result = -1;
                            b.Handled = true;
                        }
                        else if (k.Contains("-EPD-"))
                        {
                            b.Result = 1;
                            b.Handled = true;
                        }
                        else
                        {
                            b.Result = Comparer.Default.Compare(j, k);
                            b.Handled = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Paints each group header itself with black caption text. Setting Handled stops the view
        /// from drawing the header a second time.
        /// </summary>
        private void OnCustomDrawGroupItem(object a, WinExplorerViewCustomDrawGroupItemEventArgs b)
        {
            var c = b;
            c.AppearanceText.ForeColor = System.Drawing.Color.FromKnownColor(KnownColor.Black);
            b.DrawGroupBackground();
            b.DrawGroupCaption();

            b.DrawGroupCaptionButton();
            b.DrawGroupCaptionLine();

            b.AppearanceText.Font = new Font("Tahoma", b.AppearanceText.Font.Size, b.AppearanceText.Font.Style);

            b.Handled = true;

        }
        /// <summary>
        /// Runs the drawing overload on the grid's UI thread, posting it with BeginInvoke when
        /// called from another thread. Any exception is swallowed, and Handled is always set, so
        /// the default drawing never runs, even when the custom drawing failed.
        /// </summary>
        private void OnCustomDrawItem(object a, WinExplorerViewCustomDrawItemEventArgs b)
        {
            try
            {
                if (productGrid.InvokeRequired)
                {
                    productGrid.BeginInvoke(new Action(() =>
                    {
                        OnCustomDrawItem(b);
                    }));
                }
                else
                {
                    OnCustomDrawItem(b);
                }
            }
            catch (Exception)
            {
            }

            b.Handled = true;
        }
        private void OnItemMouseDown(object a, System.Windows.Forms.MouseEventArgs b)
        {
            // Only right clicks are handled. A right click on an item's image stores that product
            // and builds three links from its ProductPageId and Id, then opens the context menu at
            // the cursor.
            if (b.Button == MouseButtons.Right)
            {
                // HitTest for the cursor's position.
                WinExplorerViewHitInfo ctxhitinfo = explorerView.CalcHitInfo(b.Location);


                // See whether the cursor is over the item's image.
                if (ctxhitinfo.InItem
                    && ctxhitinfo.ItemInfo.ImageBounds.Contains(ctxhitinfo.HitPoint))
                {
                    System.Drawing.Point popupPoint = productGrid.PointToScreen(b.Location);

                    ProductNew rowObj = ctxhitinfo.ItemInfo.Row.RowKey as ProductNew;

                    currentProduct = rowObj;

                    supportUrl = $"https://www.axissteel.com/Product/Detail/{rowObj.ProductPageId}/";
                    helpUrl = $"https://www.axis-reporter.com/RevitReports/ProductReports?pprid={rowObj.ProductPageId}";
                    lastError = $"https://axiscurtainwall.blob.core.windows.net/catalogs/{rowObj.Id}.json";
                    // When a "*Name" product's support link cannot be reached, the link is
                    // replaced by a value taken from the product's CSV data.
                    if (rowObj.Name.Contains("*Name") && !IsUrlReachable(supportUrl))
                    {
                        if (!string.IsNullOrEmpty(supportUrl))
                        {
                            supportUrl = GetProductCsvValue(rowObj);
                        }
                    }

                    productPopupMenu.ShowPopup(productGrid.PointToScreen(b.Location));
                }

                var d = a as WinExplorerView;


                var ctxInfo = d.CalcHitInfo(b.Location);
                // A right click on the check button toggles the checkbox value and the row's
                // selection together. Marking the mouse event handled keeps the view from acting
                // on the same click again.
                if (ctxInfo.HitTest == WinExplorerViewHitTest.CheckButton)
                {
                    bool n = Convert.ToBoolean(d.GetRowCellValue(ctxInfo.RowHandle, d.ColumnSet.CheckBoxColumn));
                    d.SetRowCellValue(ctxInfo.RowHandle, d.ColumnSet.CheckBoxColumn, !n);
                    if (n)
                    {
                        d.UnselectRow(ctxInfo.RowHandle);
                    }
                    else
                    {
                        d.SelectRow(ctxInfo.RowHandle);
                    }
                    DXMouseEventArgs.GetMouseArgs(b).Handled = true;
                }
            }
        }

        /// <summary>
        /// Counts Selected flags on the grid's bound list, which is assumed to be a
        /// BindingList&lt;ProductNew&gt;. RefreshProductCount reads the source list instead.
        /// </summary>
        private void OnSelectionChanged(object a, DevExpress.Data.SelectionChangedEventArgs b)
        {

            var c = productGrid.DataSource as BindingList<ProductNew>;
            var d = c.Where(p => p.Selected).ToList();
            var e = d.Count;

            countBarItem.Caption = $"Replace ({e} selected)";
            DisableActionButtons();
            UpdateButtonStates(e);

        }

        /// <summary>
        /// Decodes first, so a bad Base64 string throws before any file is touched. The bytes go to
        /// "&lt;path&gt;.tmp", which is then copied over the target with overwrite and removed. For
        /// example, "cat.json" is staged as "cat.json.tmp".
        /// </summary>
        private static void ReplaceFileFromBase64(string a, string b)
        {

            string t = a + ".tmp";
            byte[] d = Convert.FromBase64String(b);
            try
            {
                File.WriteAllBytes(t, d);
                File.Copy(t, a, true);
                File.Delete(t);

            }
            catch (Exception)
            {
                // Cleanup is attempted and its own failure is ignored, so the caller still
                // receives the original exception.
                try
                {
                    File.Delete(t);
                }
                catch (Exception)
                {
                }
                throw;
            }
        }
        /// <summary>
        /// Acts only when the Windows domain name, lower-cased, equals one fixed name. Each key's
        /// KeyData is cast to a char and appended to pendingFolder, which is never trimmed here.
        /// Once the lower-cased text contains a fixed keyword, the download item and the three
        /// admin layout items become visible. Any exception is swallowed.
        /// </summary>
        private void OnSearchKeyDown(object a, System.Windows.Forms.KeyEventArgs b)
        {

            string username;
            bool isAxisUser;

            try
            {
                username = Environment.UserDomainName;
                isAxisUser = username.ToLower() == "axis";
                if (isAxisUser)
                {
                    pendingFolder = pendingFolder + (char)b.KeyData;
                    if (pendingFolder.ToLower().Contains("axisadmin"))
                    {
                        downloadItem.Visibility = BarItemVisibility.Always;
                        adminLayoutItem1.Visibility = LayoutVisibility.Always;
                        adminLayoutItem2.Visibility = LayoutVisibility.Always;
                        adminLayoutItem3.Visibility = LayoutVisibility.Always;
                    }
                    this.Refresh();
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Runs the units-change handler again, then refreshes the lookup editor.
        /// </summary>
        private void OnRefreshRequested2(object a, EventArgs b)
        {

            OnUnitsChanged(a, b);
            unitsLookUp.Refresh();
        }
        private void ApplyGroupBoxStyle()
        {


            // Only the first custom header button on the filter group is recoloured, and only if
            // one exists.
            var a = filterLayoutGroup.CustomHeaderButtons.FirstOrDefault() as GroupBoxButton;
            if (a != null)
                a.Appearance.ForeColor = System.Drawing.ColorTranslator.FromHtml("#444444");
        }
        /// <summary>
        /// Lists every explorer view style except Default. The Large entry is captioned with both
        /// the Large and Default names followed by " view".
        /// </summary>
        private void PopulateViewStyles()
        {

            viewStyleCombo.Properties.Items.Clear();
            foreach (WinExplorerViewStyle a in Enum.GetValues(typeof(WinExplorerViewStyle)))
            {
                if (a == WinExplorerViewStyle.Default)
                {
                    continue;
                }
                var b = a == WinExplorerViewStyle.Large ? GetStyleName(a) + " " + GetStyleName(WinExplorerViewStyle.Default) + " view" : GetStyleName(a);

                viewStyleCombo.Properties.Items.Add(new ImageComboBoxItem(b, a));
            }
            // Index 1 is the second entry left after Default is skipped.
            viewStyleCombo.SelectedIndex = 1;
        }

        /// <summary>
        /// A missing file counts as not locked. Otherwise the file is opened for reading with
        /// FileShare.None, and any IOException means another handle holds it. Other exceptions,
        /// such as access denied, reach the caller.
        /// </summary>
        protected static bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;


            if (!file.Exists)
            {
                return false;
            }



            try
            {
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }
        // converts a CSV file to a data table
        public static DataTable ConvertCSVtoDataTable(string strFilePath)
        {

            // Any failure, including an empty file where ReadLine returns null, is swallowed. The
            // caller then gets whatever rows were added so far, or an empty table.
            DataTable dt = new DataTable();
            try
            {

                using (StreamReader sr = new StreamReader(strFilePath))
                {
                    // Headers are split on every comma, with no quote handling.
                    string[] headers = sr.ReadLine().Split(',');
                    foreach (string header in headers)
                    {
                        dt.Columns.Add(header);
                    }
                    while (!sr.EndOfStream)
                    {
                        // Splits on commas followed by an even number of double quotes, which are
                        // the commas outside quoted fields. For example, 1,"a,b",c gives 1, "a,b"
                        // and c, with the quotes kept. Fields beyond the header count are ignored,
                        // and a row with too few fields throws into the catch, which ends the
                        // read.
                        string[] rows = Regex.Split(sr.ReadLine(), ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
                        DataRow dr = dt.NewRow();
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

        /// <summary>
        /// Gives GetFilteredProducts access to the active Revit document when it follows the
        /// document's unit system.
        /// </summary>
        public ExternalCommandData CommandData
        {
            get
            {

                return commandData;
            }
            internal set
            {

                commandData = value;

            }
        }
        /// <summary>
        /// Static, so the editable product list is shared by every instance of the form.
        /// </summary>
        public static BindingList<ProductNew> Products
        {
            get { return products; }
            set { products = value; }
        }

        public ProductNew PreselectedProduct
        {
            get
            {

                return preselectedProduct;
            }
            set
            {

                preselectedProduct = value;

            }
        }
        public ProductNew ReplacementProduct
        {
            get
            {

                return replacementProduct;
            }
            set
            {

                replacementProduct = value;

            }
        }
        public string ReplacementSymbol
        {
            get
            {

                return replacementSymbol;
            }
            set
            {

                replacementSymbol = value;

            }
        }

        private void IgnoreFilteringFieldRetrieving(object a, FilteringUIFieldRetrievingEventArgs b)
        {


        }
    }
}

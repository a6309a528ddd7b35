using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using TelnoBex.Classes;

namespace PelteDex
{
    /// <summary>
    /// A <see cref="DevExpress.XtraBars.Ribbon.RibbonForm"/> that accepts a <see cref="ExternalCommandData"/>.
    /// </summary>
    public partial class xtraExporerView : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources are released, and only on an explicit Dispose call.
            if (disposing && (blr != null))
            {
                blr.Dispose();
            }
            // This always runs so the base form releases its own resources.
            base.Dispose(disposing);
        }


        /// <summary>
        /// Controls the way to display the text of the selected measurement system.
        /// </summary>
        /// <param name="args">Arguments allowing us to customize the text that appears inside a lookup edit.</param>
        private void UpdateUnitDisplayText(DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs args) 
        { 
            // Any failure leaves the default display text in place, so a faulty lookup never
            // breaks painting of the edit.
            try
            {
                // Controls the way to display the text of the selected measurement system.
                if (CommandData != null && args.Value != null && args.Value.ToString() == "--")
                {
                    // With no open document there is no measurement system to read, so the text
                    // stays as given.
                    var pr = CommandData.Application.ActiveUIDocument?.Document;
                    if (pr == null) return;

                    var un = pr.DisplayUnitSystem;
                    // Metric models show "None" and imperial models show "-", while any other unit
                    // system leaves the default text.
                    if (un == Autodesk.Revit.DB.DisplayUnit.METRIC)
                        args.DisplayText = "None";
                    else if (un == Autodesk.Revit.DB.DisplayUnit.IMPERIAL)
                        args.DisplayText = "-";
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Controls the way to display the text of the selected measurement system.
        /// </summary>
        /// <param name="sender">The repository item that created the event [readonly].</param>
        /// <param name="args">Arguments allowing us to customize the text that appears in a lookup edit.</param>
        private void OnUnitsCustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs args)
        {
            // Must run first, since the lookup entry below copies the DisplayText that this call
            // has just set.
            UpdateUnitDisplayText(args);

            if (CommandData != null)
            {
                if (args.Value != null && args.Value.ToString() == "--")
                {
                    // The entry with Id -1 stands for the "--" value, and its DisplayName is kept
                    // equal to the shown text so the list and the edit box match.
                    var bl = cjd.Properties.DataSource as BindingList<DisplayUnits>;
                    if (args.Value.ToString() == "--")
                    {
                        var screen1 = bl.Where(g => g.Id == -1).FirstOrDefault();
                        if (screen1 != null)
                            screen1.DisplayName = args.DisplayText.ToString();
                    }
                }
            }
        }


        /// <summary>
        /// Reloads the data and refreshes the measurement system lookup
        /// </summary>
        /// <param name="sender">The control that created the event [readonly].</param>
        /// <param name="e">Parameters that are passed to the event.</param>
        private void OnReloadAndRefreshUnits(object sender, EventArgs e)
        {
            // The data is reloaded before the lookup is refreshed, so the redraw and its custom
            // display text use the new items.
            dcf(sender, e);
            cjd.Refresh();
        }


        /// <summary>
        /// Creates a delay, a pause before attempting to load the fetured image
        /// </summary>
        /// <param name="sender">The window that created the event [readonly].</param>
        /// <param name="e">Parameters for displaying the featured image.</param>
        private void OnGetThumbnailImage(object sender, DevExpress.Utils.ThumbnailImageEventArgs e)
        {
            // Creates a delay, a pause before attempting to load the fetured image
            var plot = new Stopwatch();
            // This is a busy-wait of at least 20 ms that holds the calling thread for the whole
            // pause.
            plot.Start();
            do { }
            while (plot.ElapsedMilliseconds < 20);
            plot.Stop();
        }


        /// <summary>
        /// Removes the products that match the filter from the list
        /// </summary>
        /// <param name="bl">A <see cref="BindingList{T}"/> source object containing appcategorys and items.</param>
        /// <param name="un">The filter value.</param>
        private void RemoveFilteredProducts(BindingList<ProductNew> bl, long un)
        {
            // The ToList snapshot is required because removing from the BindingList while
            // enumerating it directly would throw. Only items whose name or category contains a
            // dash are kept.
            foreach (var screen in bl.Where(m => !m.Name.Contains("-") &&
                !m.Category.Contains("-")).ToList())
            {
                bl.Remove(screen);
            }
        }


        /// <summary>
        /// Sorts the data alphabetically or numerically per ribbon item
        /// </summary>
        /// <param name="sender">The window explorer view [readonly].</param>
        /// <param name="dkh">Paramteres to sort ribbon items alphabetically or numerically.</param>
        private void OnExplorerCustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs dkh)
        {
            ProductNew developer1 = dkh.RowObject1 as ProductNew;
            ProductNew developer2 = dkh.RowObject2 as ProductNew;
            // Both rows are read before the sender check, and every comparison below reads Name or
            // Category directly, so each row object is expected to be a ProductNew with non-null
            // Name and Category.
            if (!(sender is DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView)) return;

            if (dkh.Column.FieldName.ToLower().Equals("itemname"))
            {
                var result1 = developer1.Name;
                var result2 = developer2.Name;
                // Names containing a dash sort after all other names; two dashed names, or two
                // plain ones, are compared as ordinary strings.
                if (result1.Contains("-") && result2.Contains("-"))
                    dkh.Result = string.Compare(result1, result2);
                else if (result1.Contains("-"))
                    dkh.Result = 1;
                else if (result2.Contains("-"))
                    dkh.Result = -1;
                else
                    dkh.Result = string.Compare(result1, result2);
            }
            else if (dkh.Column.FieldName.ToLower().Equals("appcategory"))
            {
                var result1 = developer1.Category;
                var result2 = developer2.Category;
                // Categories marked NOT USED sort before all others, the reverse of the dash rule
                // for names.
                if (result1.Contains("NOT USED") && result2.Contains("NOT USED"))
                    dkh.Result = string.Compare(result1, result2);
                else if (result1.Contains("NOT USED"))
                    dkh.Result = -1;
                else if (result2.Contains("NOT USED"))
                    dkh.Result = 1;
                else
                    dkh.Result = string.Compare(result1, result2);
            }
            // Marks the comparison as handled so the grid uses this Result instead of its own
            // ordering.
            dkh.Handled = true;
        }


        /// <summary>
        /// Expands all groups of 'appcategorys'
        /// </summary>
        /// <param name="sender">The <see cref="BarButtonItem"/> that created the event [readonly].</param>
        /// <param name="e">The item that can be clicked to perform an action.</param>
        private void OnExpandAllGroupsClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // This opens every category group in the explorer view.
            blw.ExpandAllGroups();
        }


        /// <summary>
        /// Collapses all groups of 'appcategorys'
        /// </summary>
        /// <param name="sender">The <see cref="BarButtonItem"/> that created the event [readonly].</param>
        /// <param name="e">The item that can be clicked to perform an action.</param>
        private void OnCollapseAllGroupsClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // This closes every category group in the explorer view.
            blw.CollapseAllGroups();
        }
    }
}

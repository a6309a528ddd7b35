/*
 * Handles events for a DevExpress ribbon form that works with Revit data. It keeps preview width
 * limits in step with their range and checkbox controls, and toggles a tooltip title. It resolves
 * the "Use Model Settings" display-unit entry to the active Revit document's unit system and
 * writes that label back into the lookup's BindingList. It also removes products by vendor from a
 * list and applies a custom sort order to the name and category columns of a WinExplorer grid
 * view.
 */
using Autodesk.Revit.DB;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace PelteDex
{
    public partial class xtraExporerView : RibbonForm
    {
        private void rngWidth_EditValueChanged(
            object sender, EventArgs e)
        {
            // The decimal casts copy the range's minimum into cwz and its maximum into cwy before
            // the preview sizes are recomputed, so the sizes read the new bounds.
            this.cwz.Value = (decimal)this.cww.Value.Minimum;
            this.cwy.Value = (decimal)this.cww.Value.Maximum;
            this.SetPreviewImageSizes();
        }

        private void spnMinWidth_ValueChanged(
            object sender, EventArgs e)
        {
            this.SetPreviewImageSizes();
        }

        private void spnMaxWidth_ValueChanged(
            object sender, EventArgs e)
        {
            this.SetPreviewImageSizes();
        }

        private void chkMinWidth_CheckedChanged(
            object sender, EventArgs e)
        {
            // Each checkbox enables or disables its own pair of controls, then the preview sizes
            // are recomputed so the change takes effect at once.
            this.cxb.Enabled = this.cxn.Checked;
            this.cwz.Enabled = this.cxn.Checked;
            this.SetPreviewImageSizes();
        }

        private void chkMaxWidth_CheckedChanged(
            object sender, EventArgs e)
        {
            this.cxc.Enabled = this.cxm.Checked;
            this.cwy.Enabled = this.cxm.Checked;
            this.SetPreviewImageSizes();
        }

        private void chkShowExtractedText_CheckedChanged(
            object sender, EventArgs e)
        {
        }

        private void chkUsingSmartTag_BarItemVisibilityChanged(
            BarButtonItem item, bool visible)
        {
            // The code assumes the first SuperTip item is a ToolTipTitleItem; otherwise the cast
            // throws.
            if (visible)
            {
                ((DevExpress.Utils.ToolTipTitleItem)item.SuperTip.Items[0]).Text =
                "Hide the thumbnail view";
            }
            else
            {
                ((DevExpress.Utils.ToolTipTitleItem)item.SuperTip.Items[0]).Text =
                "Show the thumbnail view";
            }
        }

        private void btnSmartTagShowGallery_ItemClick(
            object sender, ItemClickEventArgs e)
        {
        }

        private void chkShowGallery_ItemClick(
            object sender, ItemClickEventArgs e)
        {
        }

        private void chkGroupGallery_ItemClick(
            object sender, ItemClickEventArgs e)
        {
        }

        private void xtraIdeView_Load(
            object sender, EventArgs e)
        {
        }

        private void xtraIdeView_FormClosed(
            object sender, EventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        private void OnCustomDisplayUnits(
            object sender, CustomDisplayTextEventArgs e)
        {
            // This runs first, so by the time the entry is updated below, e.DisplayText may
            // already hold "Metric" or "Imperial".
            this.ConvertDisplayUnitSystem(e);
            if (this.CommandData == null)
            {
                return;
            }

            if (e.Value != null &&
                e.Value.ToString()
            == "Use Model Settings")
            {
                // Copying the resolved text into the bound item's DisplayName makes the list show
                // the real unit system. For example, in a metric document the "Use Model Settings"
                // entry is relabelled "Metric".
                var datasource = this.cjg.Properties.DataSource
                    as BindingList<DisplayUnits>;
                var unit = datasource
                    .Where(p => p.Value == "Use Model Settings")
                    .FirstOrDefault();
                if (unit != null)
                {
                    unit.DisplayName = e.DisplayText.ToString();
                }
            }
        }

        private void ConvertDisplayUnitSystem(CustomDisplayTextEventArgs e)
        {
            try
            {
                if (this.CommandData != null)
                {
                    if (e.Value != null &&
                    e.Value.ToString() == "Use Model Settings")
                    {
                        // If there is no active UI document, the display text is left unchanged.
                        var document = this.CommandData
                            .Application.ActiveUIDocument?.Document;

                        if (document == null)
                        {
                            return;
                        }

                        var format = document.DisplayUnitSystem;
                        // For unit systems other than metric or imperial, the editor's default
                        // text stays.
                        if (format == DisplayUnit.METRIC)
                        {
                            e.DisplayText = "Metric";
                        }
                        else if (format == DisplayUnit.IMPERIAL)
                        {
                            e.DisplayText = "Imperial";
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Does the same work as OnCustomDisplayUnits and also updates cjg's data source, not the
        /// sender's.
        /// </summary>
        private void lkpLoadedFamilyCategoryUnits_CustomDisplayText(
            object sender, CustomDisplayTextEventArgs e)
        {
            this.ConvertDisplayUnitSystem(e);

            if (this.CommandData == null)
            {
                return;
            }

            if (e.Value != null &&
                e.Value.ToString()
            == "Use Model Settings")
            {
                var datasource = this.cjg.Properties.DataSource
                    as BindingList<DisplayUnits>;
                var unit = datasource
                    .Where(p => p.Value == "Use Model Settings")
                    .FirstOrDefault();
                if (unit != null)
                {
                    unit.DisplayName = e.DisplayText.ToString();
                }
            }
        }

        private void repositoryItemPictureEdit1_CustomDraw(
            object sender, DevExpress.Utils.ThumbnailImageEventArgs e)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            do
            {
            }
            while (sw.ElapsedMilliseconds < 20);
            sw.Stop();
        }

        private void SetVendorDataSource(
            BindingList<ProductNew> source, long id)
        {
            // The matches are copied to a list first because removing items from the BindingList
            // while enumerating it would invalidate the enumerator.
            var toRemove = source.Where(a => a.VendorID == id)
                .ToList();
            foreach (var item in toRemove)
            {
                source.Remove(item);
            }
        }

        private void xtraExporerView_CustomColumnSort(
            object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            // Only WinExplorerView sorts are customised; sorts from other views keep the default
            // order.
            if (!(sender is DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView))
            {
                return;
            }

            var product_1 = e.RowObject1 as ProductNew;
            var product_2 = e.RowObject2 as ProductNew;

            if (e.Column.FieldName.ToLower().Equals("name"))
            {
                var name_1 = product_1.Name;
                var name_2 = product_2.Name;

                // Names containing an underscore sort after names without one. For example, "Door"
                // vs "Door_A" gives -1, so "Door" comes first. When both or neither contain one,
                // the default string comparer decides.
                if (name_1.Contains("_") &&
                    name_2.Contains("_"))
                {
                    e.Result = Comparer<string>.Default
                        .Compare(name_1, name_2);
                }
                else if (name_1.Contains("_"))
                {
                    e.Result = 1;
                }
                else if (name_2.Contains("_"))
                {
                    e.Result = -1;
                }
                else
                {
                    e.Result = Comparer<string>.Default
                        .Compare(name_1, name_2);
                }
            }
            else if (e.Column.FieldName.ToLower().Equals("category"))
            {
                var category_1 = product_1.Category;
                var category_2 = product_2.Category;

                // This is the opposite of the name rule: categories containing "Other" sort before
                // the rest. For example, "Other Walls" vs "Doors" gives -1. Two "Other"
                // categories, or two without it, compare as plain strings.
                if (category_1.Contains("Other") &&
                    category_2.Contains("Other"))
                {
                    e.Result = Comparer<string>.Default
                        .Compare(category_1, category_2);
                }
                else if (category_1.Contains("Other"))
                {
                    e.Result = -1;
                }
                else if (category_2.Contains("Other"))
                {
                    e.Result = 1;
                }
                else
                {
                    e.Result = Comparer<string>.Default
                        .Compare(category_1, category_2);
                }
            }
            // Handled is set for every column this handler reaches, so the grid uses e.Result
            // instead of its own comparison.
            e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // blu is disposed only on an explicit dispose, not during finalization, and then the
            // base form releases its own components.
            if (disposing && (this.blu != null))
            {
                this.blu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

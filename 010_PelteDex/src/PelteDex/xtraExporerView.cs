/*
 * Event handlers for a ribbon form that shows products in the grid view blz. They filter its
 * UnitID and IsSuggested columns, sort and draw its items, and send many editor changes to
 * UpdateColumnValue. When CommandData is set, the active Revit document's display unit system
 * decides which UnitID value is filtered out and what caption the "Metric" entry of the lookup cjg
 * shows. The range track bar cww and the spin edits cwz and cwy keep each other in step. Choices
 * are written to PelteDex.RenraBex.Settings as they change and saved when the form closes, and a
 * ribbon button fetches the online configuration.
 */
namespace PelteDex
{
    using TelnoBex.Classes;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking2010;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.ButtonsPanelControl;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Layout;
    using DevExpress.XtraGrid.Views.WinExplorer;
    using DevExpress.XtraLayout;
    using DevExpress.XtraRichEdit.API.Native;
    using DevExpress.XtraTreeList;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    public partial class xtraExporerView : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region methods

        // =====================================================================================
        /// <summary>
        /// Check to see if selected file is locked.
        /// </summary>
        protected static bool IsFileLocked(System.IO.FileInfo file)
        {
            // -----------------------------------
            if (!file.Exists)
            {
                // -----------------------------------
                return false;

                // -----------------------------------
            }
            // -----------------------------------
            FileStream stream = null;

            // -----------------------------------
            try
            {
                // -----------------------------------
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);

                // -----------------------------------
            }
            catch (System.IO.IOException ex)
            {
                // -----------------------------------
                return true;

                // -----------------------------------
            }
            finally
            {
                // -----------------------------------
                if (stream is object)
                {
                    // The stream is null when Open threw, so only a handle that actually opened is
                    // closed. A missing file returns false. An IOException from opening with
                    // FileShare.None returns true, because another handle holds the file.
                    stream.Close();
                }
            }

            // -----------------------------------
            return false;
        }// IsFileLocked

        // =====================================================================================
        private void cbkDims_CheckedChanged(object sender, EventArgs e)
        {
            // A non-string edit value gives null here. The else branch then copies that null into
            // name, and the filter is cleared further down.
            string units = cjg.EditValue as string;
            string name = string.Empty;
            // =================================================
            if (units == "Metric")
            {
                // With no active document the handler returns before touching the filter, so the
                // previous UnitID filter stays in place.
                Autodesk.Revit.DB.Document revitDoc = this.CommandData.Application.ActiveUIDocument?.Document;
                if (revitDoc == null)
                    return;
                // For example, units "Metric" in a document whose DisplayUnitSystem is IMPERIAL
                // gives name "20" and the filter text "[UnitID] Not In(20)", which hides rows with
                // UnitID 20. Any other unit system leaves name empty and clears the filter.
                Autodesk.Revit.DB.DisplayUnit cUnitSystem = revitDoc.DisplayUnitSystem;

                switch (cUnitSystem)
                {
                    case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                        {
                            name = "20";
                            break;
                        }

                    case Autodesk.Revit.DB.DisplayUnit.METRIC:
                        {
                            name = "19";
                            break;
                        }
                }
            }
            else
            {
                // Any units value other than "Metric" is used as the name as it stands. Only "20"
                // or "19" produces a filter; a value such as "Imperial" clears it.
                name = units;
            }



            // Columns looked up by field name come back null when the view has no such column, so
            // the filter code only runs when UnitID exists.
            if (blz.Columns["UnitID"] != null)
            {
                if (units != null && !string.IsNullOrEmpty(name) && name == "20")
                {
                    // DisplayText mode makes the column filter compare the text shown in each cell
                    // rather than the underlying value.
                    blz.Columns["UnitID"].FilterMode = ColumnFilterMode.DisplayText;
                    blz.Columns["UnitID"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(string.Format("[UnitID] Not In({0})", name));
                }
                else if (units != null && !string.IsNullOrEmpty(name) && name == "19")
                {
                    blz.Columns["UnitID"].FilterMode = ColumnFilterMode.DisplayText;
                    blz.Columns["UnitID"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(string.Format("[UnitID] Not In({0})", name));
                }
                else
                {
                    // An empty ColumnFilterInfo removes the column's filter, so all units show
                    // again.
                    blz.Columns["UnitID"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
                }

            }
        }

        // =====================================================================================
        private void LookUpEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // The system chosen in bvd becomes the stored default.
            var productSystem = bvd.EditValue as string;

            PelteDex.RenraBex.Settings.DefaultSystem = productSystem;

            // Copying the value into cjg keeps the two editors showing the same system.
            cjg.EditValue = productSystem;

        }

        // =====================================================================================
        private void richEditControl1_Click(object sender, EventArgs e)
        {
            // The print dialog opens only when bvf reports that printing is available; otherwise
            // the click does nothing.
            if (bvf.IsPrintingAvailable == true)
            {
                bvf.ShowPrintDialog();
            }
        }

        // =====================================================================================
        private void chkCatalogue_CheckedChanged(object sender, EventArgs e)
        {
            var Suggestion = ((DevExpress.XtraEditors.BaseEdit)cjg).EditValue;

            // ================================================


            if (blz.Columns["IsSuggested"] != null)
            {
                // Checked clears the IsSuggested column filter and shows every row. Unchecked sets
                // a filter that keeps only rows whose rowCount is at least 1.
                if (chu.Checked == true)
                {
                    blz.Columns["IsSuggested"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
                }
                else
                {
                    blz.Columns["IsSuggested"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo("[rowCount] >= 1");
                }
            }
        }

        // =====================================================================================
        private void cbkDims_TextChanged(object sender, EventArgs e)
        {
            // This handler and several below only call UpdateColumnValue, so a change to any of
            // these inputs recomputes the columns from the current state of every control.
            this.UpdateColumnValue();
        }

        // =====================================================================================
        private void richEditControl1_TextChanged(object sender, EventArgs e)
        {
            this.UpdateColumnValue();
        }

        // =====================================================================================
        private void chkCatalogue_Click(object sender, EventArgs e)
        {
            this.UpdateColumnValue();
        }

        // =====================================================================================
        private void textEdit1_EditValueChanged(object sender, EventArgs e)
        {
            this.UpdateColumnValue();
        }

        // =====================================================================================
        private void richEditControl1_StatusChanged(object sender, EventArgs e)
        {
            this.UpdateColumnValue();
        }

        // =====================================================================================
        private void hyperlinkLabelControl1_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            HyperlinkClickEventArgs HLArgs = e;
            // The link comes from cwj.Tag, replacing whatever the event carried, and is handed to
            // Process.Start to open it.
            HLArgs.Link = cwj.Tag.ToString();
            System.Diagnostics.Process.Start(HLArgs.Link);
        }// HyperlinkLabelControl1_HyperlinkClick

        // =====================================================================================
        /// <summary>
        /// Unlock the form border on close.
        /// </summary>
        private void xtraExporerView_FormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Reverses toolStripButton1_Click_1, which fixed the border and hid the maximize and
            // minimize boxes. The settings are then saved.
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            MinimizeBox = true;
            // Save settings
            PelteDex.RenraBex.Settings.Save();
        }// xtraExporerView_FormClosing

        private void chkCardView_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateColumnValue();
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void splitContainerControl1_MouseMove(object sender, MouseEventArgs e)
        {
            System.Drawing.Size size = new System.Drawing.Size(0, 0);

            // A zero MaxSize on bmq and bmf pairs with xtraExporerView_MouseClick, which sets each
            // MaxSize back to that item's current Size.
            bmq.MaxSize = size;
            bmf.MaxSize = size;


        }

        private void xtraExporerView_MouseClick(object sender, MouseEventArgs e)
        {

            // Each item's current Size becomes its maximum, capping it at the size it has reached.
            System.Drawing.Size size2 = ((System.Drawing.Size)this.bmq.Size);
            System.Drawing.Size size1 = ((System.Drawing.Size)this.bmf.Size);

            this.bmq.MaxSize = size2;
            this.bmf.MaxSize = size1;




        }

        private void barButtonItem4_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Both values are read from the local machine registry under Global.registryPath.
            // VisionCode may be absent, which is why it is passed on with ?.ToString().
            var mName = PelteDex.RenraBex.RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "MachineName");
            var visionCode = PelteDex.RenraBex.RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "VisionCode");

            string errMsg = string.Empty;

            Dictionary<string, string> traceProperties = new Dictionary<string, string>();

            // A token is requested first and then passed into GetConfig. errMsg and
            // traceProperties are filled through ref, and the result is stored in OnlineConfig for
            // SetMenuItem.
            OnlineConfig = TelnoBex.API.GetConfig(
                TelnoBex.API.GetToken(
                "Tools",
                "93BFC1A4-6F79-42BF-B5E2-48D2B8D9B81F",
                PelteDex.Properties.Settings.Default.apiTokenURL),
                ref errMsg,
                Global.apiConfigURL,
                bkw, "Tools",
                ref traceProperties,
                visionCode?.ToString());

            // A trace is logged only when GetConfig added entries. Its name takes the form
            // "Namespace.Type :: MethodName" of this handler.
            if (traceProperties.Count > 0)
            {
                AppInsightsLogger.TrackTrace("GetConfig", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " :: " + System.Reflection.MethodBase.GetCurrentMethod()?.Name, traceProperties, null);
            }

            // SetMenuItem is called before the null check, so it also receives a null
            // configuration.
            SetMenuItem(OnlineConfig, mName);

            // cwv is shown only when no configuration came back, and hidden once one did.
            if (OnlineConfig == null)
            {
                cwv.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            else
            {
                cwv.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }

        private void RangeTrackBarControl1_Value_Change(object sender, EventArgs e)
        {
            var value = cww.Value;

            // Keeps the range minimum and takes the maximum from cwy. For example, range (10, 50)
            // with cwy at 30 becomes (10, 30).
            cww.Value = new DevExpress.XtraEditors.Repository.TrackBarRange(value.Minimum, (int)cwy.Value);
        }

        private void RangeTrackBarControl2_Value_Change(object sender, EventArgs e)
        {
            var value = cww.Value;

            // Keeps the range maximum and takes the minimum from cwz. For example, range (10, 50)
            // with cwz at 20 becomes (20, 50).
            cww.Value = new DevExpress.XtraEditors.Repository.TrackBarRange((int)cwz.Value, value.Maximum);
        }

        private void SpinEdit3_Value_Change(object sender, EventArgs e)
        {
            var value = cww.Value;

            // This handler runs the other way round: the track bar's range is pushed into the spin
            // edits, minimum into cwz and maximum into cwy, before the columns are recomputed.
            this.cwz.Value = value.Minimum;
            this.cwy.Value = value.Maximum;

            this.UpdateColumnValue();
        }

        private void spinUpDowanLeft_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColumnValue();
        }

        private void spinUpDowanRight_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateColumnValue();
        }

        private void chkSizeRange_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateColumnValue();
        }

        private void checkEdit2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void bdiMetricDisplay_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e)
        {
            // The sender is expected to be a LayoutControlGroup. Its Owner is cast to
            // LayoutControl so the layout is recalculated after the caption changes.
            var isCardView = sender as DevExpress.XtraLayout.LayoutControlGroup;

            GroupBoxButton groupBoxButton = e.Button as GroupBoxButton;

            // Only the button tagged "20" reacts. This handler sets the caption "Metric" and
            // metricDisplay false, then calls toggleDisplayEnableDisable after the flag is set.
            if (groupBoxButton.Tag.ToString() == "20")
            {
                groupBoxButton.Caption = "Metric";
                ((LayoutControl)isCardView.Owner).LayoutChanged();

                metricDisplay = false;

                this.toggleDisplayEnableDisable();
            }
        }

        private void bdiMetricDisplay_ButtonClick_1(object sender, DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e)
        {
            var isCardView = sender as DevExpress.XtraLayout.LayoutControlGroup;

            GroupBoxButton groupBoxButton = e.Button as GroupBoxButton;

            // This is the mirror of the handler above: metricDisplay becomes true and the caption
            // "Imperial" before the layout refresh and toggleDisplayEnableDisable.
            if (groupBoxButton.Tag.ToString() == "20")
            {
                metricDisplay = true;

                groupBoxButton.Caption = "Imperial";
                ((LayoutControl)isCardView.Owner).LayoutChanged();

                this.toggleDisplayEnableDisable();
            }
        }

        private void chkSizeRangeRight_CheckedChanged(object sender, EventArgs e)
        {
            // The cxn check box enables or disables cxb and the minimum spin edit cwz together, so
            // that side of the range can be edited only while it is checked.
            this.cxb.Enabled = this.cxn.Checked;
            this.cwz.Enabled = this.cxn.Checked;
            this.UpdateColumnValue();
        }

        private void chkSizeRangeLeft_CheckedChanged(object sender, EventArgs e)
        {
            // The cxm check box enables or disables cxc and the maximum spin edit cwy in the same
            // way.
            this.cxc.Enabled = this.cxm.Checked;
            this.cwy.Enabled = this.cxm.Checked;
            this.UpdateColumnValue();
        }

        private void SetToolTipText(DevExpress.XtraBars.BarButtonItem button, bool isActive)
        {
            if (isActive)
            {
                ((DevExpress.Utils.ToolTipTitleItem)button.SuperTip.Items[0]).Text = "";
            }
            else
            {
                ((DevExpress.Utils.ToolTipTitleItem)button.SuperTip.Items[0]).Text = "";
            }
        }

        private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void barButtonItem3_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void barButtonItem5_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void repositoryItemTextEdit2_Validated(object sender, EventArgs e)
        {
            this.UpdateColumnValue();
        }

        private void CardViewDisplayCheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void colorEdit1_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void winExplorerView1_CustomDrawGroupItem(object sender, WinExplorerViewCustomDrawGroupItemEventArgs e)
        {
            // The text color is set before the parts are drawn so the caption uses black. Handled
            // stops the grid from drawing the group item itself.
            e.AppearanceText.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Black);
            e.DrawGroupBackground();
            e.DrawGroupCaption();
            e.DrawGroupCaptionButton();
            e.DrawGroupCaptionLine();
            e.AppearanceText.Font = new System.Drawing.Font("Segoe UI", e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
            e.Handled = true;
        }

        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            // Fixing the border and removing the maximize and minimize boxes locks the window's
            // size until FormClosing restores them.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;

            this.MaximizeBox = false;
            this.MinimizeBox = false;

        }

        private void sliderSettings_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // UpdateDisplayUnitUnits rewrites e.DisplayText first. The "Metric" entry in cjg's
            // BindingList<DisplayUnits> then takes that text as its DisplayName, so the list and
            // the edit box show the same caption.
            this.UpdateDisplayUnitUnits(e);

            // For example, in a document whose unit system is METRIC, the value "Metric" is shown
            // as "Imperial" and the list entry is renamed to match.
            if (this.CommandData != null)
            {
                if (e.Value != null)
                {
                    //This is metric
                    if (e.Value.ToString() == "Metric")
                    {
                        System.ComponentModel.BindingList<DisplayUnits> displayUnitCollection = ((LookUpEdit)this.cjg).Properties.DataSource as BindingList<DisplayUnits>;

                        if (displayUnitCollection != null)
                        {
                            // Only the first entry whose Value is "Metric" is renamed. A data
                            // source of another type, or one with no such entry, leaves the list
                            // as it is.
                            var displayunit = displayUnitCollection.Where(FilterDisplayUnit => FilterDisplayUnit.Value == "Metric").FirstOrDefault();

                            if (displayunit != null)
                            {
                                displayunit.DisplayName = e.DisplayText.ToString();
                            }
                        }

                    }
                }
            }
        }

        private void UpdateDisplayUnitUnits(DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // Any exception is swallowed, so a failure leaves the display text as the editor
            // formatted it.
            try
            {
                if (this.CommandData != null)
                {
                    if (e.Value != null)
                    {
                        if (e.Value.ToString() == "Metric")
                        {

                            Autodesk.Revit.DB.Document revitDoc = this.CommandData.Application.ActiveUIDocument?.Document;
                            if (revitDoc == null)
                                return;

                            // The caption is the reverse of the document's system: IMPERIAL shows
                            // "Metric" and METRIC shows "Imperial". Any other system keeps the
                            // original text.
                            switch (revitDoc.DisplayUnitSystem)
                            {
                                case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                                    {
                                        e.DisplayText = "Metric";
                                        break;
                                    }

                                case Autodesk.Revit.DB.DisplayUnit.METRIC:
                                    {
                                        e.DisplayText = "Imperial";
                                        break;
                                    }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void repositoryItemLookUpEdit1_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Takes the same steps as sliderSettings_CustomDisplayText, for the repository lookup
            // editor.
            this.UpdateDisplayUnitUnits(e);
            // Only update it if the control is firing form the revit plugin
            if (CommandData != null)
            {
                if (e.Value != null)
                {
                    //This is metric
                    if (e.Value.ToString() == "Metric")
                    {
                        System.ComponentModel.BindingList<DisplayUnits> displayUnitCollection = ((LookUpEdit)cjg).Properties.DataSource as BindingList<DisplayUnits>;

                        if (displayUnitCollection != null)
                        {
                            var displayunit = displayUnitCollection.Where(FilterDisplayUnit => FilterDisplayUnit.Value == "Metric").FirstOrDefault();

                            if (displayunit != null)
                            {
                                displayunit.DisplayName = e.DisplayText.ToString();
                            }
                        }

                    }
                }
            }
        }

        private void sliderSettings_EditValueChanged(object sender, EventArgs e)
        {
            // Reusing the filter handler makes a unit change refilter UnitID at once. Refresh
            // redraws cjg so the new caption appears.
            this.cbkDims_CheckedChanged(sender, e);

            this.cjg.Refresh();
        }

        private void ThumbnailImageEventHandler(object sender, ThumbnailImageEventArgs e)
        {
            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();

            stopWatch.Start();

            do
            {
            }
            while (stopWatch.ElapsedMilliseconds < 20);

            // stop
            stopWatch.Stop();
        }

        private void RemovePRoductsFromList(BindingList<ProductNew> products, long PRODUCTGROUPID)
        {

            // ToList takes a snapshot first, because removing items from the BindingList while
            // enumerating its query would throw. Every product with a matching group id is
            // removed; if none match, the list is unchanged.
            List<ProductNew> productlist = products.Where(p => p.ProductGroupId == PRODUCTGROUPID).ToList();

            foreach (var product in productlist)
            {
                products.Remove(product);
            }
        }

        private void WinExplorerView1_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            // Only sorts raised by a WinExplorerView are handled; for other views the grid keeps
            // its own ordering.
            if (sender is WinExplorerView == false)
                return;

            ProductNew p1 = e.RowObject1 as ProductNew;
            ProductNew p2 = e.RowObject2 as ProductNew;

            // By name, items containing "Axis" go after all others. For example, "Axis A" against
            // "Bolt" gives 1. Two Axis names, or two names without Axis, are compared with
            // Comparer.Default. The Contains check is case-sensitive.
            if (e.Column.FieldName.ToLower().Equals("name"))
            {
                string p1Name = p1.Name;
                string p2Name = p2.Name;

                if (p1Name.Contains("Axis") && p2Name.Contains("Axis"))
                {
                    e.Result = System.Collections.Comparer.Default.Compare(p1Name, p2Name);
                }
                else
                {
                    if (p1Name.Contains("Axis"))
                    {
                        e.Result = 1;
                    }
                    else if (p2Name.Contains("Axis"))
                    {
                        e.Result = -1;
                    }
                    else
                    {
                        e.Result = System.Collections.Comparer.Default.Compare(p1Name, p2Name);
                    }
                }
            }
            else if (e.Column.FieldName.ToLower().Equals("category"))
            {
                // By category the rule is inverted: Axis categories sort first, so "Axis" against
                // "Plates" gives -1.
                string p1Cat = p1.Category;
                string p2Cat = p2.Category;

                if (p1Cat.Contains("Axis") && p2Cat.Contains("Axis"))
                {
                    e.Result = System.Collections.Comparer.Default.Compare(p1Cat, p2Cat);
                }
                else if (p1Cat.Contains("Axis"))
                {
                    e.Result = -1;
                }
                else if (p2Cat.Contains("Axis"))
                {
                    e.Result = 1;
                }
                else
                {
                    e.Result = System.Collections.Comparer.Default.Compare(p1Cat, p2Cat);
                }
            }

            // Handled is set on every path past the type check, so the grid takes e.Result instead
            // of doing its own comparison.
            e.Handled = true;
        }

        private void ckeExpandAll_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Expands every group in blz; checkEdit1_CheckedChanged below collapses them all
            // again.
            blz.ExpandAllGroups();
        }

        private void checkEdit1_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            blz.CollapseAllGroups();
        }
        #endregion methods

        private void checkStateChanged(object sender, EventArgs e)
        {
            // The flag is stored in the settings object at once and written out by Settings.Save
            // when the form closes.
            PelteDex.RenraBex.Settings.OverwriteSharedFamilies = cyx.Checked;
        }// checkStateChanged

        protected override void Dispose(bool disposing)
        {
            // blu is disposed only during explicit disposal and only if it was created. Base
            // disposal always runs afterwards.
            if (disposing & !(this.blu == null))
            {
                this.blu.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

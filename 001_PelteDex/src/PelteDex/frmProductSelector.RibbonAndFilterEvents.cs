/*
 * Handles the product selector form's ribbon buttons and filter controls, and turns each click or
 * value change into an update of the jeh grid view. The placement buttons set `method` inside a
 * BeginUpdate/EndUpdate pair on jeh and restart product loading through BeginLoadProducts, keeping
 * the returned task in `loadProductsTask`. The per-product buttons change flags on ProductNew rows
 * and then call RefreshData. The offline toggle swaps the jeg data source between `localProducts`
 * and `Products`, then re-indexes the local folder and reapplies the vendor and favorite filters.
 * Most filter controls just call ClearFilters, while the vendor, clear-filters, price-unit and
 * site designer handlers set column filters or `siteDesignerIds` directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout.Helpers;
using System.ComponentModel;
using Newtonsoft.Json;
using System.IO;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.ExtensibleStorage;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Load columns
        /// <summary>
        /// Fills a path list through ReportAllSystemData for the local folder and shows the paths
        /// one per line in a message box; when no path comes back, nothing is shown.
        /// </summary>
        private void RibbonButton_CopyInfo_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<string> destFiles = new List<string>();
            ReportAllSystemData(PluginSettings.Settings.LocalFolder, ref destFiles);
            if (destFiles.Count > 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(Environment.NewLine, destFiles.ToList()));
            }
        }

        private void RibbonButton_Place_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Switches to Place mode, clears jdj and starts BeginLoadProducts between BeginUpdate
            // and EndUpdate; the task is stored, not awaited, so the handler returns before
            // loading finishes.
            jeh.BeginUpdate();
            method = Method.Place;
            jdj.Clear();
            loadProductsTask = BeginLoadProducts();
            jeh.EndUpdate();
        }

        private void RibbonButton_PlaceCategory_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same steps as the Place button, but with Method.PlaceSelected.
            jeh.BeginUpdate();
            method = Method.PlaceSelected;
            jdj.Clear();
            loadProductsTask = BeginLoadProducts();
            jeh.EndUpdate();
        }

        private void RibbonButton_PlaceCategoryAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Sets PlaceSelectedAllTypes and restarts loading; unlike the two handlers above, jdj
            // is not cleared first.
            jeh.BeginUpdate();
            method = Method.PlaceSelectedAllTypes;
            loadProductsTask = BeginLoadProducts();
            jeh.EndUpdate();
        }

        private void ToggleFavorite_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Flips IsFavorite on the product in jdh and then chooses the list call from the new
            // value: false becoming true runs AddToFavorites, true becoming false runs
            // RemoveFromFavorites. With no product, nothing happens.
            ProductNew product = jdh;
            if (product != null)
            {
                product.IsFavorite = !product.IsFavorite;

                if (product.IsFavorite)
                {
                    AddToFavorites(product);
                }
                else
                {
                    RemoveFromFavorites(product);
                }
                jeh.RefreshData();
            }
        }

        private void ClearSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            // grid view management
            foreach (var rIdx in jeh.GetSelectedRows())
            {
                // Rows that are not ProductNew are skipped; every selected ProductNew row has
                // Selected set to false, and RefreshData afterwards makes the grid show the
                // changed values.
                ProductNew p = jeh.GetRow(rIdx) as ProductNew;
                if (p != null)
                {
                    p.Selected = false;
                }
            }
            jeh.RefreshData();
        }

        static void SetUpdateAvailableForOldProduct(ProductNew product, string key, ProductNew existing)
        {
            // When product IsNewerThan existing, both are flagged UpdateAvailable; a null on
            // either side or an older product leaves both flags as they were, and this method
            // never sets them back to false.
            if (existing != null && product != null)
            {
                if (product.IsNewerThan(existing))
                {
                    product.UpdateAvailable = true;
                    existing.UpdateAvailable = true;
                }
            }
        }

        private void SearchProductEdit_Properties_EditValueChanged(object sender, EventArgs e)
        {
            // This handler and the other one-line filter handlers below only route the change into
            // ClearFilters.
            ClearFilters();
        }
        private void RibbonButton_IsFavorite_ItemClick(object sender, EventArgs e)
        {
            ClearFilters();
        }

        private void RibbonButton_Shared_ItemClick(object sender, EventArgs e)
        {
            ClearFilters();
        }

        private void RibbonButton_Offline_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Copies jfs.Checked into the settings, so the saved offline mode always follows the
            // button.
            PluginSettings.Settings.OfflineMode = jfs.Checked;
            if (PluginSettings.Settings.OfflineMode)
            {
                // Offline mode binds the grid to localProducts, and ForceInitialize makes the grid
                // build from the new source; jfr and jgh are disabled while offline.
                jeg.DataSource = localProducts;
                jeg.ForceInitialize();
                jfr.Enabled = !PluginSettings.Settings.OfflineMode;
                jgh.Enabled = !PluginSettings.Settings.OfflineMode;
                this.Text = "AXIS SC Offline Data";
                LogHelper.LogEvent(StringTable.Get(-511021299), "AXIS SC Data Is Offline", null, null);
            }
            else
            {
                if (API.IsInternetConnected())
                {
                    if (Products == null || Products.Count == 0) // Check if products are missing
                    {
                        // When a connection exists, products are loaded only if the list is null
                        // or empty, so an already filled list is reused when returning online.
                        LoadProducts(); // Load products if they are null or empty
                    }
                    LogHelper.LogEvent(StringTable.Get(-511021299), "AXIS SC Data Is Online", null, null);
                }
                else
                {
                    // Without a connection the grid is bound to a new empty list rather than to
                    // the earlier online data.
                    Products = new BindingList<ProductNew>();
                }

                jeg.DataSource = Products;
                jeg.ForceInitialize();
                jfr.Enabled = !PluginSettings.Settings.OfflineMode;
                jgh.Enabled = !PluginSettings.Settings.OfflineMode;
                this.Text = $"{VersionString}";
            }

            try
            {
                // The local folder is indexed in both modes; any exception is discarded, so the
                // vendor and favorite filters below are still applied.
                IndexProducts(PluginSettings.Settings.LocalFolder);
            }
            catch
            {

            }

            // Both filters are reapplied because the grid's data source was just replaced.
            ApplyVendorFilter();
            ApplyFavoriteFilter();

        }

        private void SearchProductEdit_Properties_ButtonClick(object sender, EventArgs e)
        {
            ClearFilters();
        }

        private void FilterOption_Changed(object sender, EventArgs e)
        {
            ClearFilters();
        }

        private void RibbonButton_ClearFilters_ItemClick(object sender, EventArgs e)
        {
            // Sets the Display_Vendor column filter from jys: when checked, an empty
            // ColumnFilterInfo; otherwise one built from the string "Favorite". If the column does
            // not exist, nothing changes.
            if (jeh.Columns["Display_Vendor"] != null)
            {
                if (jys.Checked)
                {
                    jeh.Columns["Display_Vendor"].FilterInfo = new ColumnFilterInfo();
                }
                else
                {
                    jeh.Columns["Display_Vendor"].FilterInfo = new ColumnFilterInfo("Favorite");
                }
            }
        }

        private void RibbonButton_SiteDesigner_ItemClick(object sender, EventArgs e)
        {
            // Each click starts from an empty id list, so ids from an earlier file are dropped.
            siteDesignerIds = new List<long?>();
            // the user is loading a site designer file
            if (!kpz.Checked)
            {
                // The dialog opens only while kpz is unchecked; when kpz is checked the click just
                // leaves siteDesignerIds empty.
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Filter = "All Files (*.*)|*.json;*.axs";
                openFileDialog1.Title = "Select your SiteDesigner file";
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Read the contents of the file into a JSON object
                    if (File.Exists(openFileDialog1.FileName))
                    {
                        // The extension is compared in lower case, so ".AXS" also takes the
                        // settings path; every other chosen file is read as SiteDesignerData.
                        if (openFileDialog1.FileName.ToLower().EndsWith(".axs"))
                        {
                            var siteDesignerSettings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings.Load(openFileDialog1.FileName);
                            // The null-conditional chain makes a file with no settings or no items
                            // fail this test, so no ids are collected from it.
                            if (siteDesignerSettings?.Settings?.items?.All?.Count > 0)
                            {
                                // all items
                                siteDesignerIds = siteDesignerSettings?.Settings?.items?.All.Select(m => m.piaId).ToList();
                                // Access points can carry additional readers, and their part
                                // numbers are added to the list as well. An access point with no
                                // additional_readers adds nothing.
                                siteDesignerIds.AddRange(siteDesignerSettings?.Settings?.items?.All.Where(m => m.type == "accessPoint").SelectMany(n => (n.device_settings?.additional_readers?.items)?.Select(o => o.piaId) ?? Enumerable.Empty<long?>()));

                                // door controllerrs and the doors which is nested on the controller
                                var items = new List<PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SettingsItem>();
                                // Gathers the readers on side A of each door of each controller
                                // that has doors, then the devices on side A of the controllers
                                // themselves; their piaId values are appended after the item and
                                // access point ids.
                                items.AddRange(siteDesignerSettings?.Settings?.items?.physicalAccessControllers.Where(p => p.doors != null).SelectMany(m => m.doors).Where(v => v.sideA?.readers?.Count > 0).SelectMany(k => k.sideA?.readers).ToList());
                                items.AddRange(siteDesignerSettings?.Settings?.items?.physicalAccessControllers?.Where(p => p.sideA?.devices?.Count > 0).SelectMany(p => p.sideA.devices).ToList());

                                siteDesignerIds.AddRange(items.Select(dlc => dlc
                              .piaId));
                            }
                        }
                        else
                        {
                            // For other files, the ids are the ProductId of each child, and they
                            // replace the list.
                            var siteDesignerData = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData.SiteDesignerData.Load(openFileDialog1.FileName);
                            if (siteDesignerData?.Children != null && siteDesignerData?.Children.Count > 0)
                            {
                                siteDesignerIds = siteDesignerData?.Children.Select(key => key
                            .ProductId).ToList();
                            }
                        }
                    }
                }

                // did the SD file have items?
                if (siteDesignerIds?.Count > 0)
                {
                    // in case.
                    siteDesignerIds = siteDesignerIds.Distinct().ToList();
                    // kpz is checked only when at least one id was found, after duplicates are
                    // removed; for example ids 5, 5 and 7 become 5 and 7.
                    kpz.Checked = true;
                }
            }
        }

        private void RadioButton_LowerPrice_CheckedChanged(object sender, EventArgs e)
        {
            // kny and knu are enabled only while koi is checked.
            kny.Enabled = koi.Checked;
            knu.Enabled = koi.Checked;
            ClearFilters();
        }
        private void RadioButton_HighPrice_CheckedChanged(object sender, EventArgs e)
        {
            // knx and knv are enabled only while koj is checked.
            knx.Enabled = koj.Checked;
            knv.Enabled = koj.Checked;
            ClearFilters();
        }
        private void SpinEdit_Lower_EditValueChanged(object sender, EventArgs e)
        {
            ClearFilters();
        }
        private void SpinEdit_Higher_ValueChanged(object sender, EventArgs e)
        {
            ClearFilters();
        }
        private void RadioButton_HighPricing_Use_USD_CheckedChanged(object sender, EventArgs e)
        {
            ClearFilters();
        }
        private void RadioButton_HighPricing_Use_Local_CheckedChanged(object sender, EventArgs e)
        {
            ClearFilters();
        }
        private void RadioIndex_ProductName_CheckedChanged(object sender, EventArgs e)
        {
            ClearFilters();
        }
        private void FilterSetting_Changed(object sender, EventArgs e)
        {
            ClearFilters();
        }
        private void FilterValue_Changed(object sender, EventArgs e)
        {
            ClearFilters();
        }

        private void RadioIndex_Vendor_CheckedChanged(object sender, EventArgs e)
        {
            // When jez holds no Series, an empty value or "All", the Display_PredefinedNames
            // filter is cleared. Otherwise a [Vendor] equality filter is built, with single quotes
            // doubled so that a'b becomes 'a''b'.
            var vendor = (jez.EditValue as Series);
            if (vendor == null || string.IsNullOrEmpty(vendor.value) || vendor.value == "All")
            {
                jeh.Columns["Display_PredefinedNames"].FilterInfo = new ColumnFilterInfo();
            }
            else
            {
                jeh.Columns["Display_PredefinedNames"].FilterMode = ColumnFilterMode.DisplayText;
                jeh.Columns["Display_PredefinedNames"].FilterInfo = new ColumnFilterInfo("[Vendor]='" + vendor.value.Replace("'", "''") + "'");
            }
        }

        private void gridView1_CustomFilterDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // CheckDisplayUnits always runs first. For a "High Price" value, the shown text is
            // then copied into the DisplayName of the first DisplayUnits entry marked IsCurrent in
            // kae's data source.
            CheckDisplayUnits(e);
            if (CommandData != null)
            {
                if (e.Value != null && e.Value.ToString() == "High Price")
                {
                    var displayUnitsabc = kae.Properties.DataSource as BindingList<DisplayUnits>;
                    var kt = displayUnitsabc.Where(l => l.IsCurrent == true).FirstOrDefault();
                    if (kt != null)
                    {
                        kt.DisplayName = e.DisplayText.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// This function establishes how large or small the price filter needs to apply against a product
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_PriceUnits_EditValueChanged(object sender, EventArgs e)
        {
            // A non-string EditValue gives null here, which leads to the filter being cleared
            // below.
            string text = kae.EditValue as string;

            //metric or imperial
            var displayUnits = string.Empty;

            // "High Price" takes its units from the active Revit document's display unit system.
            // If no document is open, the handler returns and the current filter stays. A unit
            // system other than metric or imperial leaves displayUnits empty.
            if (text == "High Price")
            {

                // first get revit units
                var doc = CommandData.Application.ActiveUIDocument?.Document;
                if (doc != null)
                {
                    var units = doc.DisplayUnitSystem;
                    switch (units)
                    {
                        case Autodesk.Revit.DB.DisplayUnit.METRIC:
                            displayUnits = "Metric";
                            break;
                        case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
                            displayUnits = "Imperial";
                            break;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Any other text is used directly as the unit word.
                displayUnits = text;
            }

            if (jeh.Columns["Display_HighPrice"] != null)
            {
                // do we care about what they want in Imperial?
                if (text != null && !string.IsNullOrEmpty(displayUnits) && displayUnits == "Imperial")
                {
                    jeh.Columns["Display_HighPrice"].FilterMode = ColumnFilterMode.DisplayText;
                    jeh.Columns["Display_HighPrice"].FilterInfo = new ColumnFilterInfo("Contains([Display_HighPrice], '" + displayUnits + "')");
                }
                else
                {
                    // do we care what they want in Metric?
                    if (text != null && !string.IsNullOrEmpty(displayUnits) && displayUnits == "Metric")
                    {
                        jeh.Columns["Display_HighPrice"].FilterMode = ColumnFilterMode.DisplayText;
                        jeh.Columns["Display_HighPrice"].FilterInfo = new ColumnFilterInfo("Contains([Display_HighPrice], '" + displayUnits + "')");
                    }
                    else
                    {
                        jeh.Columns["Display_HighPrice"].FilterInfo = new ColumnFilterInfo();
                    }

                }
            }
        }

        private void Form_Closing(object sender, DocumentClosingEventArgs e)
        {
            // Cancels the Revit document closing when that is allowed, then detaches the Idling
            // handler before closing the form, so Idling no longer calls into it.
            if (e.Cancellable)
                e.Cancel();

            CommandData.Application.Idling -= Application_Idling;
            this.Close();
        }
        #endregion
    }
}

/*
 * Keeps two views in step with user selections. When an entry of the container check-combo
 * changes, it rebuilds the set of checked entries, finds the matching PiaItems by id and shows
 * them as indented JSON in jsonMemo. When a grid row's selection changes, it works out a partner
 * file name by swapping one extension token for the other. It then copies that row's Selected flag
 * to every matching file from GetSelectedFiles. Both handlers rebuild their results from the
 * current control state on each call.
 */
using AzureBlobRestAPI.DataTypes.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.Data;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private void OnItemCheckChanged(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            List<CheckedListBoxItem> checkedItems = new List<CheckedListBoxItem>();
            List<ItemCompact> itemCompacts = new List<ItemCompact>();
            
            bool isChecked;

            // Index 0 acts as a select-all entry: checking it takes every item and unchecking it
            // leaves the list empty. Any other index maps to Items[e.Index - 1].
            if (e.Index == 0)
            {
                isChecked = e.State == CheckState.Checked;
                if (isChecked)
                {
                    checkedItems = containerCombo.Properties.Items.ToList<CheckedListBoxItem>();
                }
                else
                {
                    checkedItems.Clear();
                }
            }
            else
            {
                // The already-checked items are collected first, and the entry being changed is
                // then added or removed according to e.State.
                checkedItems = containerCombo.Properties.Items.Where<CheckedListBoxItem>((CheckedListBoxItem item) => item.CheckState == CheckState.Checked).ToList();
                isChecked = e.State == CheckState.Checked;
                if (isChecked)
                {
                    checkedItems.Add(containerCombo.Properties.Items[e.Index - 1]);
                }
                else
                {
                    checkedItems.Remove(containerCombo.Properties.Items[e.Index - 1]);
                }
            }

            // Ids and values are compared as strings, so a numeric id 7 matches a value "7".
            foreach (CheckedListBoxItem checkedItem in checkedItems)
            {
                // FirstOrDefault yields null when no id matches, and that null is serialised as
                // a null element.
                itemCompacts.Add(PiaItems.Where<ItemCompact>((ItemCompact compact) => Convert.ToString(compact.id) == Convert.ToString(checkedItem.Value)).FirstOrDefault<ItemCompact>());
            }

            // The output is a JSON array in checkedItems order; an empty selection yields "[]".
            jsonMemo.Text = JsonConvert.SerializeObject(itemCompacts, Newtonsoft.Json.Formatting.Indented);
        }

        private void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GridView gridView;
            gridView = sender as GridView;
            bool hasNoLocalFile;

            if (gridView == null)
            {
                return;
            }

            // Partners are searched in this list, and each partner's row handle is derived from
            // its index here.
            BindingList<LanvaBexFileItem> lanvaBexFileItems = GetSelectedFiles();
            gridView.BeginUpdate();

            // ControllerRow is the row whose selection triggered the event.
            int rowHandle = e.ControllerRow;
            LanvaBexFileItem lanvaBexFileItem;
            string fullName = "";
            lanvaBexFileItem = gridView.GetRow(rowHandle) as LanvaBexFileItem;
            
            hasNoLocalFile = lanvaBexFileItem == null || lanvaBexFileItem.LocalFile == null;

            // Every exit path calls EndUpdate before RefreshStatusCaption so that the BeginUpdate
            // above is always balanced.
            if (hasNoLocalFile)
            {
                gridView.EndUpdate();
                RefreshStatusCaption();
            }
            else
            {
                fullName = string.Empty;
                // If the extension contains the first token, that token is replaced by the second
                // across the whole lowercased path, not only in the extension, and the reverse for
                // the second token. A file with neither token has no partner, so the handler
                // exits.
                if (lanvaBexFileItem.LocalFile.Extension.ToLower().Contains(StringTable.bwk(-1962493355)))
                    fullName = lanvaBexFileItem.LocalFile.FullName.ToLower().Replace(StringTable.bwk(-1962493355), StringTable.bwk(-1962493405));
                else
                {
                    if (lanvaBexFileItem.LocalFile.Extension.ToLower().Contains(StringTable.bwk(-1962493405)))
                    {
                        fullName = lanvaBexFileItem.LocalFile.FullName.ToLower().Replace(StringTable.bwk(-1962493405), StringTable.bwk(-1962493355));
                    }
                    else
                    {
                        gridView.EndUpdate();
                        RefreshStatusCaption();

                        return;
                    }
                }
                // Matching is a substring test on lowercased full paths, so every file whose path
                // contains the derived name counts as a partner.
                foreach (LanvaBexFileItem partner in lanvaBexFileItems.Where((LanvaBexFileItem file) => file.LocalFile != null && file.LocalFile.FullName.ToLower().Contains(fullName)).ToList<LanvaBexFileItem>())
                {
                    // The partner takes the triggering row's Selected value, so selecting or
                    // deselecting one file does the same to its pair.
                    partner.Selected = lanvaBexFileItem.Selected;
                    gridView.RefreshRow(gridView.GetRowHandle(lanvaBexFileItems.IndexOf(partner)));
                    gridView.RefreshRow(rowHandle);
                    gridView.GridControl.RefreshDataSource();
                }

                gridView.EndUpdate();
                RefreshStatusCaption();
            }
        }

        /// <summary>
        /// The load handler does nothing.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
        }
    }
}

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
        private void OnItemCheckChanged(object a, DevExpress.XtraEditors.Controls.ItemCheckEventArgs b)
        {
            List<CheckedListBoxItem> objs = new List<CheckedListBoxItem>();
            List<ItemCompact> itemCompacts = new List<ItemCompact>();
            
            bool flag;

            if (b.Index == 0)
            {
                flag = b.State == CheckState.Checked;
                if (flag)
                {
                    objs = containerCombo.Properties.Items.ToList<CheckedListBoxItem>();
                }
                else
                {
                    // Unticking the first entry leaves the list empty, so the memo shows an empty
                    // JSON array.
                    objs.Clear();
                }
            }
            else
            {
                // Checked states are read before this change takes effect, so the toggled item is
                // added or removed by hand below.
                objs = containerCombo.Properties.Items.Where<CheckedListBoxItem>((CheckedListBoxItem @as) => @as.CheckState == CheckState.Checked).ToList();
                flag = b.State == CheckState.Checked;
                if (flag)
                {
                    // Entry 0 is the select-all entry, so list index i maps to Items[i - 1].
                    objs.Add(containerCombo.Properties.Items[b.Index - 1]);
                }
                else
                {
                    objs.Remove(containerCombo.Properties.Items[b.Index - 1]);
                }
            }

            foreach (CheckedListBoxItem obj in objs)
            {
                // FirstOrDefault yields null when no id matches, and that null is serialised as
                // a null element.
                ItemCompact itemCompact = PiaItems.Where<ItemCompact>((ItemCompact bb) => Convert.ToString(bb.id) == Convert.ToString(obj.Value)).FirstOrDefault<ItemCompact>();
                itemCompacts.Add(itemCompact);
            }

            jsonMemo.Text = JsonConvert.SerializeObject(itemCompacts, Newtonsoft.Json.Formatting.Indented);
        }

        private void OnGridSelectionChanged(object a, SelectionChangedEventArgs b)
        {
            GridView gridView;
            gridView = a as GridView;
            bool flag;

            if (gridView == null)
            {
                return;
            }

            BindingList<LanvaBexFileItem> lanvaBexFileItems = GetSelectedFiles();
            gridView.BeginUpdate();

            int num2 = b.ControllerRow;
            LanvaBexFileItem lanvaBexFileItem;
            string fullName = "";
            lanvaBexFileItem = gridView.GetRow(num2) as LanvaBexFileItem;
            
            // A row with no data item or no local file has no partner to sync.
            flag = lanvaBexFileItem == null || lanvaBexFileItem.LocalFile == null;

            // Every exit path calls EndUpdate before lvy so that the BeginUpdate above is always
            // balanced.
            if (flag)
            {
                gridView.EndUpdate();
                RefreshStatusCaption();
            }
            else
            {
                fullName = string.Empty;
                // The two extensions are paired so that each maps to the other; a file with
                // neither returns early and has no partner.
                bool flag1 = lanvaBexFileItem.LocalFile.Extension.ToLower().Contains(StringTable.bwk(-1962493355));

                if (flag1)
                    fullName = lanvaBexFileItem.LocalFile.FullName.ToLower().Replace(StringTable.bwk(-1962493355), StringTable.bwk(-1962493405));
                else
                {
                    bool flag2 = lanvaBexFileItem.LocalFile.Extension.ToLower().Contains(StringTable.bwk(-1962493405));

                    if (flag2)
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
                // Matching is a case-insensitive substring test on the full path, so every file
                // whose path contains the partner name copies this row's Selected state.
                foreach (LanvaBexFileItem lanvaBexFileItem2 in lanvaBexFileItems.Where((LanvaBexFileItem az) => az.LocalFile != null && az.LocalFile.FullName.ToLower().Contains(fullName)).ToList<LanvaBexFileItem>())
                {
                    lanvaBexFileItem2.Selected = lanvaBexFileItem.Selected;
                    // A data-source index is turned into a row handle, because under sorting or
                    // filtering the handle differs from the index.
                    int  lvz = gridView.GetRowHandle(lanvaBexFileItems.IndexOf(lanvaBexFileItem2));
                    gridView.RefreshRow(lvz);
                    gridView.RefreshRow(num2);
                    gridView.GridControl.RefreshDataSource();
                }

                gridView.EndUpdate();
                RefreshStatusCaption();
            }
        }

        private void OnFormLoad(object a, EventArgs b)
        {
        }
    }
}

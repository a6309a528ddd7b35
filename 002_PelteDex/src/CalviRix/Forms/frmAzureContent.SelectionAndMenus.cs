using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using PelteDex.PluginSettings;
using System.Diagnostics;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private void DeleteSelectedBlobs(object a, ItemClickEventArgs b)
        {
            // The counter runs across every collection and is never reset, so the shown position
            // keeps climbing from one container to the next.
            var j = 0;

            // A non-empty result from GetFileCollections takes precedence. The tab caption is only
            // checked when no file collections are returned, so the Images and Installers branches
            // depend on that list being empty.
            var g = GetItemCollections(true);
            if (g.Count > 0)
            {
                foreach (LanvaBexItemCollection i in g)
                {
                    // Each collection has its own try. A failed delete skips the rest of that
                    // collection, but the following collections are still processed.
                    try
                    {
                        // The selected items are copied to a list before any deletes, so the loop
                        // does not enumerate the live collection while blobs are removed.
                        var ab = i.Files.Where(vt => vt.Selected).ToList();
                        foreach (LanvaBexFileItem vb in ab)
                        {
                            j++;
                            statusItem.Caption = $"{j} of {i.Files.Count} ({vb.BlobName}";

                            HelperFunctions.DeleteBlob(i.Container, vb.BlobName);
                            // Pumping messages lets the status caption repaint between blocking
                            // delete calls. Other UI events can also run mid-loop, including ones
                            // that change the selection.
                            Application.DoEvents();
                        }
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show(ex.Message);
                    }
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                // One try covers the whole image loop, so the first failure stops all remaining
                // image deletes.
                try
                {
                    var vt = imageItems.Where(it => it.Selected).ToList();
                    foreach (LanvaBexImageItem vb in vt)
                    {
                        j++;
                        statusItem.Caption = $"{j} of {imageItems.Count} ({vb.BlobName}";

                        HelperFunctions.DeleteBlob(imageContainer, vb.BlobName);
                        Application.DoEvents();
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                // As with images, the first failure ends the installer loop.
                try
                {
                    var vt = installerItems.Where(it => it.Selected).ToList();
                    foreach (LanvaBexInstallerItem vb in vt)
                    {
                        j++;
                        statusItem.Caption = $"{j} of {installerItems.Count} ({vb.BlobName}";

                        HelperFunctions.DeleteBlob(imageContainer, vb.BlobName);
                        Application.DoEvents();
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                }
            }

            // The grids are reloaded once, after all deletes, whether or not any delete failed.
            RefreshContent(false);
            // The suffix is added after the reload, so it follows whatever caption the last delete
            // left.
            statusItem.Caption += " - refresh needed";
        }
        private void SelectAllItems(object a, ItemClickEventArgs b)
        {
            var g = GetItemCollections(true);
            if (g.Count > 0)
            {
                foreach (LanvaBexItemCollection i in g)
                {
                    foreach (LanvaBexFileItem vb in i.Files)
                    {
                        vb.Selected = true;
                    }
                    FindGridControlByName(i.Container)?.RefreshDataSource();
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem vb in imageItems)
                {
                    vb.Selected = true;
                }
                imagesGrid.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem vb in installerItems)
                {
                    vb.Selected = true;
                }
                installersGrid.RefreshDataSource();
            }

            // The selection count is recalculated after every branch, including when no branch
            // matched.
            RefreshStatusCaption();
        }
        private void DeselectAllItems(object a, ItemClickEventArgs b)
        {
            var g = GetItemCollections(true);
            if (g.Count > 0)
            {
                foreach (LanvaBexItemCollection i in g)
                {
                    foreach (LanvaBexFileItem vb in i.Files)
                    {
                        vb.Selected = false;
                    }
                    FindGridControlByName(i.Container)?.RefreshDataSource();
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem vb in imageItems)
                {
                    vb.Selected = false;
                }
                imagesGrid.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem vb in installerItems)
                {
                    vb.Selected = false;
                }
                installersGrid.RefreshDataSource();
            }

            RefreshStatusCaption();
        }
        private void InvertItemSelection(object a, ItemClickEventArgs b)
        {
            var g = GetItemCollections(true);
            if (g.Count > 0)
            {
                foreach (LanvaBexItemCollection i in g)
                {
                    foreach (LanvaBexFileItem vb in i.Files)
                    {
                        // Selection here is decided by the item's current Selected value.
                        if (!vb.Selected)
                        {
                            vb.Selected = true;
                        }
                        else
                        {
                            vb.Selected = false;
                        }
                    }
                    FindGridControlByName(i.Container)?.RefreshDataSource();
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem vb in imageItems)
                {
                    if (!vb.Selected)
                    {
                        vb.Selected = true;
                    }
                    else
                    {
                        vb.Selected = false;
                    }
                }
                imagesGrid.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem vb in installerItems)
                {
                    if (!vb.Selected)
                    {
                        vb.Selected = true;
                    }
                    else
                    {
                        vb.Selected = false;
                    }
                }
                installersGrid.RefreshDataSource();
            }

            RefreshStatusCaption();
        }
        private void SelectChangedItems(object a, ItemClickEventArgs b)
        {
            var g = GetItemCollections(true);
            if (g.Count > 0)
            {
                foreach (LanvaBexItemCollection i in g)
                {
                    foreach (LanvaBexFileItem vb in i.Files)
                    {
                        // Items with no local file or no blob properties are deselected, not left
                        // alone. This command therefore always replaces the previous selection
                        // rather than adding to it.
                        if (vb.LocalFile.Exists && vb.Blob.Properties != null && vb.Blob.Properties.ContentMD5 != null)
                        {
                            // The stored hash arrives as base64 of the raw digest bytes. It is
                            // turned into lowercase hex with no dashes so it can be compared as a
                            // string with the local hash. For example, bytes 0A FF become "0A-FF"
                            // and then "0aff". The two only match if CalculateMD5 returns the same
                            // lowercase hex form.
                            var jo = BitConverter.ToString(Convert.FromBase64String(vb.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                            var pa = HelperFunctions.CalculateMD5(vb.LocalFile.FullName);
                            if (jo != pa)
                            {
                                vb.Selected = true;
                            }
                            else
                            {
                                vb.Selected = false;
                            }
                        }
                        else
                        {
                            vb.Selected = false;
                        }
                    }
                    FindGridControlByName(i.Container)?.RefreshDataSource();
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem vb in imageItems)
                {
                    if (vb.LocalFile.Exists && vb.Blob.Properties != null && vb.Blob.Properties.ContentMD5 != null)
                    {
                        var vt = BitConverter.ToString(Convert.FromBase64String(vb.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                        var vu = HelperFunctions.CalculateMD5(vb.LocalFile.FullName);
                        if (vt != vu)
                        {
                            vb.Selected = true;
                        }
                        else
                        {
                            vb.Selected = false;
                        }
                    }
                    else
                    {
                        vb.Selected = false;
                    }
                }
                imagesGrid.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem vb in installerItems)
                {
                    if (vb.LocalFile.Exists && vb.Blob.Properties != null && vb.Blob.Properties.ContentMD5 != null)
                    {
                        var vt = BitConverter.ToString(Convert.FromBase64String(vb.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                        var vu = HelperFunctions.CalculateMD5(vb.LocalFile.FullName);
                        if (vt != vu)
                        {
                            vb.Selected = true;
                        }
                        else
                        {
                            vb.Selected = false;
                        }
                    }
                    else
                    {
                        vb.Selected = false;
                    }
                }
                installersGrid.RefreshDataSource();
            }

            RefreshStatusCaption();
        }
        private void FilterHiddenRows(object a, RowFilterEventArgs b)
        {
            var i = a as ColumnView;
            FileInfo e = i.GetListSourceRowCellValue(b.ListSourceRow, "LocalFile") as FileInfo;
            // Rows are visible by default. Handled is set only when hiding, so in every other case
            // the grid's own filtering decides.
            b.Visible = true;
            if (hideMissingFiles)
            {
                // Exists reflects the FileInfo's cached state, which may be from when the item was
                // built rather than the current disk state.
                if (!e.Exists)
                {
                    b.Visible = false;
                    b.Handled = true;
                }
            }
        }
        private void OnRowFilterRelay(object a, RowFilterEventArgs b)
        {
            FilterHiddenRows(a, b);
        }
        private void ToggleShowChanged(object a, ItemClickEventArgs b)
        {
            // A checked button means missing files are shown, so the hide flag is the inverse of
            // the check state.
            if (showChangedItem.Checked)
            {
                hideMissingFiles = false;
            }
            else
            {
                hideMissingFiles = true;
            }

            // Changing the flag alone does not re-run the row filter. Refreshing the current grid
            // makes CustomRowFilter apply the new value.
            if (tabControl.SelectedTabPage.Text == "Files")
            {
                GetCurrentGridControl()?.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                imagesGrid.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                installersGrid.RefreshDataSource();
            }
        }
        private void OpenLocalContent(object a, ItemClickEventArgs b)
        {
            var kw = Path.Combine(Settings.LocalAzureContentFolder, GetSelectedTabName());
            // If the selected item's local path is not an existing file, Explorer opens the root
            // content folder instead.
            if (File.Exists(kw))
            {
                System.Diagnostics.Process.Start("explorer.exe", kw);
            }
            else
            {
                System.Diagnostics.Process.Start("explorer.exe", Settings.LocalAzureContentFolder);
            }
        }
        private void OpenImagesFolder(object a, ItemClickEventArgs b)
        {
            System.Diagnostics.Process.Start("explorer.exe", Settings.LocalAzureImagesFolder);
        }
        private void OpenInstallsFolder(object a, ItemClickEventArgs b)
        {
            System.Diagnostics.Process.Start("explorer.exe", Settings.LocalAzureInstallsFolder);
        }
        private void OpenStorageExplorer(object a, ItemClickEventArgs b)
        {
            string kw = "https://blobstore.example/Content/Forms/AllItems.aspx";
            // The setting chooses which web portal address is opened.
            if (!PelteDex.PluginSettings.Settings.UseAxisFileBlob)
            {
                kw = "https://contentportal.example/sites/RevitContentManagement/Shared%20Documents/Forms/AllItems.aspx";
            }

            // UseShellExecute must be true on .NET 8 to open a URL in the default browser, because
            // it defaults to false there and a URL is not an executable.
            Process.Start(new ProcessStartInfo(kw) { UseShellExecute = true });
        }
        private void OnPopupMenuShowing(object a, PopupMenuShowingEventArgs b)
        {
            if (b.MenuType == GridMenuType.Row)
            {
                var g = b.Menu;
                // The grid's built-in row menu is cleared so only these two entries appear.
                g.Items.Clear();
                // The result is null when the row is not a LanvaBexFileItem. Both menu handlers
                // check for null before using it.
                var d = GetCurrentGridView()?.GetRow(b.HitInfo.RowHandle) as LanvaBexFileItem;
                g.Items.Add(CreateMenuItem("Select / Deselect", d));
                g.Items.Add(CreateInfoMenuItem("View Details", d, b));
            }

        }
        private DXMenuItem CreateMenuItem(string a, LanvaBexFileItem b, Image d = null)
        {
            // The optional image parameter is not used.
            DXMenuItem e = new DXMenuItem(a, ToggleItemSelection);
            e.Tag = b;
            return e;
        }

        private DXMenuItem CreateInfoMenuItem(string a, LanvaBexFileItem b, PopupMenuShowingEventArgs d, Image e = null)
        {
            DXMenuItem l = new DXMenuItem(a, ShowItemInfo);
            // The tag carries the item and the menu event args together, so the details handler
            // can later read which column was right-clicked.
            l.Tag = new List<object>() { b, d };
            return l;
        }
        private void ToggleItemSelection(object a, EventArgs b)
        {
            DXMenuItem g = a as DXMenuItem;
            LanvaBexFileItem c = g.Tag as LanvaBexFileItem;
            if (c != null)
            {
                // Only the clicked item is toggled. The rest of the selection is left as it is.
                c.Selected = !c.Selected;
                // RefreshData redraws the view from the existing data so the checkbox change is
                // shown.
                GetCurrentGridView()?.RefreshData();
            }
        }
        private void ShowItemInfo(object a, EventArgs b)
        {
            DXMenuItem e = a as DXMenuItem;
            List<object> f = e.Tag as List<object>;
            // The list order set in CreateInfoMenuItem is relied on here: the item first, then the
            // event args.
            LanvaBexFileItem g = f[0] as LanvaBexFileItem;
            PopupMenuShowingEventArgs h = f[1] as PopupMenuShowingEventArgs;
            if (g != null)
            {
                var cb = BuildItemDetails(g);
                // The column name may be null when the click was not on a column.
                // BuildColumnDetails receives it as is.
                cb += BuildColumnDetails(g, h?.HitInfo?.Column?.FieldName);
                XtraMessageBox.Show(cb, "View Details", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void OnBlankItemClick(object a, ItemClickEventArgs b)
        {
        }
        private void OnBlankEventOne(object a, EventArgs b)
        {
        }
        private void OnBlankEventTwo(object a, EventArgs b)
        {
        }

    }
}

/*
 * Handles ribbon commands and grid events for a form that lists blob storage content on tabs. The
 * commands delete selected blobs, set, clear or flip selection flags, select items whose local
 * copy differs from the blob by MD5, hide rows whose local file is absent, open folders or a web
 * portal, and build a row context menu. Most commands first call GetItemCollections(true). When it
 * returns any collections, they work on each collection's Files and refresh the grid found by the
 * container name. Otherwise they fall back to imageItems or installerItems, chosen by the selected
 * tab's text. Selection lives in each item's Selected flag, and the hideMissingFiles field is
 * shared by the row filter and the show-changed toggle.
 */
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
        /// <summary>
        /// Deletes every item whose Selected flag is set from the container it belongs to, one blob
        /// at a time, and writes progress to the status bar before each delete.
        /// </summary>
        private void DeleteSelectedBlobs(object sender, ItemClickEventArgs e)
        {
            // Counts deletions for the whole call, so the first number in the caption rises across
            // all collections processed here.
            var position = 0;

            var collections = GetItemCollections(true);
            if (collections.Count > 0)
            {
                foreach (LanvaBexItemCollection collection in collections)
                {
                    // The try covers the whole loop for one collection. A failing delete stops the
                    // rest of that collection after a message box, but later collections are still
                    // processed.
                    try
                    {
                        // The selected items are materialized into a list once, so the set to
                        // delete is fixed before the first DeleteBlob call. With 3 selected out of
                        // 10 files, the captions read 1 of 10, 2 of 10 and 3 of 10.
                        var selectedFiles = collection.Files.Where(file => file.Selected).ToList();
                        foreach (LanvaBexFileItem item in selectedFiles)
                        {
                            position++;
                            statusItem.Caption = $"{position} of {collection.Files.Count} ({item.BlobName}";

                            HelperFunctions.DeleteBlob(collection.Container, item.BlobName);
                            // The loop runs on the UI thread, so pumping messages here lets the
                            // status caption repaint between deletions.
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
                try
                {
                    var selectedItems = imageItems.Where(image => image.Selected).ToList();
                    foreach (LanvaBexImageItem item in selectedItems)
                    {
                        position++;
                        statusItem.Caption = $"{position} of {imageItems.Count} ({item.BlobName}";

                        HelperFunctions.DeleteBlob(imageContainer, item.BlobName);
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
                try
                {
                    var selectedItems = installerItems.Where(installer => installer.Selected).ToList();
                    foreach (LanvaBexInstallerItem item in selectedItems)
                    {
                        position++;
                        statusItem.Caption = $"{position} of {installerItems.Count} ({item.BlobName}";

                        HelperFunctions.DeleteBlob(installerContainer, item.BlobName);
                        Application.DoEvents();
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                }
            }

            // The suffix is appended after RefreshContent(false) returns, so it is added to
            // whatever caption is showing at that point.
            RefreshContent(false);
            statusItem.Caption += " - refresh needed";
        }
        /// <summary>
        /// Sets Selected to true on every item in the active set. It then refreshes the matching
        /// grid so the check boxes redraw, and updates the status caption.
        /// </summary>
        private void SelectAllItems(object sender, ItemClickEventArgs e)
        {
            var collections = GetItemCollections(true);
            if (collections.Count > 0)
            {
                foreach (LanvaBexItemCollection collection in collections)
                {
                    foreach (LanvaBexFileItem item in collection.Files)
                    {
                        item.Selected = true;
                    }
                    // A collection whose container name matches no grid control still has its
                    // flags changed; only the grid refresh is skipped.
                    FindGridControlByName(collection.Container)?.RefreshDataSource();
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem item in imageItems)
                {
                    item.Selected = true;
                }
                imagesGrid.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem item in installerItems)
                {
                    item.Selected = true;
                }
                installersGrid.RefreshDataSource();
            }

            RefreshStatusCaption();
        }
        /// <summary>
        /// Mirror of SelectAllItems that clears Selected on every item in the active set, then
        /// refreshes the grids and the status caption.
        /// </summary>
        private void DeselectAllItems(object sender, ItemClickEventArgs e)
        {
            var collections = GetItemCollections(true);
            if (collections.Count > 0)
            {
                foreach (LanvaBexItemCollection collection in collections)
                {
                    foreach (LanvaBexFileItem item in collection.Files)
                    {
                        item.Selected = false;
                    }
                    FindGridControlByName(collection.Container)?.RefreshDataSource();
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem item in imageItems)
                {
                    item.Selected = false;
                }
                imagesGrid.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem item in installerItems)
                {
                    item.Selected = false;
                }
                installersGrid.RefreshDataSource();
            }

            RefreshStatusCaption();
        }
        /// <summary>
        /// Flips each item's flag. For example, if A is selected and B is not, then afterwards A is
        /// not selected and B is.
        /// </summary>
        private void InvertItemSelection(object sender, ItemClickEventArgs e)
        {
            var collections = GetItemCollections(true);
            if (collections.Count > 0)
            {
                foreach (LanvaBexItemCollection collection in collections)
                {
                    foreach (LanvaBexFileItem item in collection.Files)
                    {
                        // Selection here is decided by the item's current Selected value.
                        if (!item.Selected)
                        {
                            item.Selected = true;
                        }
                        else
                        {
                            item.Selected = false;
                        }
                    }
                    FindGridControlByName(collection.Container)?.RefreshDataSource();
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem item in imageItems)
                {
                    if (!item.Selected)
                    {
                        item.Selected = true;
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }
                imagesGrid.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem item in installerItems)
                {
                    if (!item.Selected)
                    {
                        item.Selected = true;
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }
                installersGrid.RefreshDataSource();
            }

            RefreshStatusCaption();
        }
        /// <summary>
        /// Replaces the current selection with the items whose local file content differs from the
        /// blob, judged by comparing MD5 hashes. Every item is given a value, so any earlier
        /// selection is overwritten.
        /// </summary>
        private void SelectChangedItems(object sender, ItemClickEventArgs e)
        {
            var collections = GetItemCollections(true);
            if (collections.Count > 0)
            {
                foreach (LanvaBexItemCollection collection in collections)
                {
                    foreach (LanvaBexFileItem item in collection.Files)
                    {
                        // A hash is compared only when the local file exists and the blob carries
                        // a ContentMD5 value. All other items end up deselected.
                        if (item.LocalFile.Exists && item.Blob.Properties != null && item.Blob.Properties.ContentMD5 != null)
                        {
                            // ContentMD5 is base64 of the raw digest bytes. Decoding it and
                            // running BitConverter gives pairs such as "0A-FF", and stripping
                            // dashes and lowercasing gives "0aff". The result is compared as a
                            // plain string with CalculateMD5's result, so both must use this same
                            // lowercase hex form to be counted equal.
                            var blobHash = BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                            // Reads and hashes the whole local file for each candidate item, so
                            // the time this takes grows with the total size of the files.
                            var localHash = HelperFunctions.CalculateMD5(item.LocalFile.FullName);
                            if (blobHash != localHash)
                            {
                                item.Selected = true;
                            }
                            else
                            {
                                item.Selected = false;
                            }
                        }
                        else
                        {
                            // Items with no local copy or no stored blob hash are deselected
                            // rather than left as they were.
                            item.Selected = false;
                        }
                    }
                    FindGridControlByName(collection.Container)?.RefreshDataSource();
                }
            }
            else if (tabControl.SelectedTabPage.Text == "Images")
            {
                foreach (LanvaBexImageItem item in imageItems)
                {
                    if (item.LocalFile.Exists && item.Blob.Properties != null && item.Blob.Properties.ContentMD5 != null)
                    {
                        var blobHash = BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                        var localHash = HelperFunctions.CalculateMD5(item.LocalFile.FullName);
                        if (blobHash != localHash)
                        {
                            item.Selected = true;
                        }
                        else
                        {
                            item.Selected = false;
                        }
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }
                imagesGrid.RefreshDataSource();
            }
            else if (tabControl.SelectedTabPage.Text == "Installers")
            {
                foreach (LanvaBexInstallerItem item in installerItems)
                {
                    if (item.LocalFile.Exists && item.Blob.Properties != null && item.Blob.Properties.ContentMD5 != null)
                    {
                        var blobHash = BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                        var localHash = HelperFunctions.CalculateMD5(item.LocalFile.FullName);
                        if (blobHash != localHash)
                        {
                            item.Selected = true;
                        }
                        else
                        {
                            item.Selected = false;
                        }
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }
                installersGrid.RefreshDataSource();
            }

            RefreshStatusCaption();
        }
        /// <summary>
        /// Grid row filter that reads the LocalFile cell of the source row. It keeps the row
        /// visible unless hideMissingFiles is set and the file does not exist.
        /// </summary>
        private void FilterHiddenRows(object sender, RowFilterEventArgs e)
        {
            var view = sender as ColumnView;
            FileInfo localFile = view.GetListSourceRowCellValue(e.ListSourceRow, "LocalFile") as FileInfo;
            // Visible is set to true first so the row shows whenever the hide rule does not apply.
            e.Visible = true;
            if (hideMissingFiles)
            {
                if (!localFile.Exists)
                {
                    e.Visible = false;
                    // Setting Handled makes the grid use this Visible value instead of applying
                    // its own filter result for the row.
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Passes the grid's row filter event straight to FilterHiddenRows, so both event wirings
        /// share one rule.
        /// </summary>
        private void OnRowFilterRelay(object sender, RowFilterEventArgs e)
        {
            FilterHiddenRows(sender, e);
        }
        /// <summary>
        /// When the toggle is checked, rows with missing local files are shown, and when unchecked
        /// they are hidden. The grid on the current tab is then refreshed so the row filter runs
        /// again with the new flag.
        /// </summary>
        private void ToggleShowChanged(object sender, ItemClickEventArgs e)
        {
            if (showChangedItem.Checked)
            {
                hideMissingFiles = false;
            }
            else
            {
                hideMissingFiles = true;
            }

            if (tabControl.SelectedTabPage.Text == "Files")
            {
                // The Files tab can hold several grids, so the one currently shown is looked up
                // rather than named directly.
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
        private void OpenLocalContent(object sender, ItemClickEventArgs e)
        {
            // Builds a path from the local content folder and the selected tab name. If
            // File.Exists is true for that path, Explorer opens it; otherwise Explorer opens the
            // content folder itself.
            var path = Path.Combine(Settings.LocalAzureContentFolder, GetSelectedTabName());
            if (File.Exists(path))
            {
                System.Diagnostics.Process.Start("explorer.exe", path);
            }
            else
            {
                System.Diagnostics.Process.Start("explorer.exe", Settings.LocalAzureContentFolder);
            }
        }
        private void OpenImagesFolder(object sender, ItemClickEventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", Settings.LocalAzureImagesFolder);
        }
        private void OpenInstallsFolder(object sender, ItemClickEventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", Settings.LocalAzureInstallsFolder);
        }
        private void OpenStorageExplorer(object sender, ItemClickEventArgs e)
        {
            string portalUrl = "https://blobstore.example/Content/Forms/AllItems.aspx";
            // Chooses between two portal addresses using the UseAxisFileBlob setting.
            if (!PelteDex.PluginSettings.Settings.UseAxisFileBlob)
            {
                portalUrl = "https://contentportal.example/sites/RevitContentManagement/Shared%20Documents/Forms/AllItems.aspx";
            }

            // UseShellExecute hands the address to the shell, so it opens in the default browser
            // instead of being run as a program.
            Process.Start(new ProcessStartInfo(portalUrl) { UseShellExecute = true });
        }
        /// <summary>
        /// For row menus only, the grid's default items are removed and replaced by a selection
        /// toggle and a details view for the row under the cursor.
        /// </summary>
        private void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Row)
            {
                var menu = e.Menu;
                menu.Items.Clear();
                // The result is null when the row is not a LanvaBexFileItem. Both menu handlers
                // check for null before using it.
                var fileItem = GetCurrentGridView()?.GetRow(e.HitInfo.RowHandle) as LanvaBexFileItem;
                menu.Items.Add(CreateMenuItem("Select / Deselect", fileItem));
                menu.Items.Add(CreateInfoMenuItem("View Details", fileItem, e));
            }

        }
        private DXMenuItem CreateMenuItem(string caption, LanvaBexFileItem fileItem, Image image = null)
        {
            // The row's item is stored in Tag, because the click handler gets only the menu item
            // as its sender.
            DXMenuItem menuItem = new DXMenuItem(caption, ToggleItemSelection);
            menuItem.Tag = fileItem;
            return menuItem;
        }

        private DXMenuItem CreateInfoMenuItem(string caption, LanvaBexFileItem fileItem, PopupMenuShowingEventArgs menuArgs, Image image = null)
        {
            DXMenuItem menuItem = new DXMenuItem(caption, ShowItemInfo);
            // Tag holds a two-element list, the item first and the menu event arguments second, in
            // the order ShowItemInfo reads them by index.
            menuItem.Tag = new List<object>() { fileItem, menuArgs };
            return menuItem;
        }
        /// <summary>
        /// Flips the Selected flag of the row the menu was opened on, then refreshes the current
        /// view so the check box redraws.
        /// </summary>
        private void ToggleItemSelection(object sender, EventArgs e)
        {
            DXMenuItem menuItem = sender as DXMenuItem;
            LanvaBexFileItem fileItem = menuItem.Tag as LanvaBexFileItem;
            if (fileItem != null)
            {
                fileItem.Selected = !fileItem.Selected;
                GetCurrentGridView()?.RefreshData();
            }
        }
        /// <summary>
        /// Shows a message box that joins BuildItemDetails' text with BuildColumnDetails for the
        /// clicked column. The field name passed is null when the click did not hit a column.
        /// </summary>
        private void ShowItemInfo(object sender, EventArgs e)
        {
            DXMenuItem menuItem = sender as DXMenuItem;
            List<object> tag = menuItem.Tag as List<object>;
            LanvaBexFileItem fileItem = tag[0] as LanvaBexFileItem;
            PopupMenuShowingEventArgs menuArgs = tag[1] as PopupMenuShowingEventArgs;
            if (fileItem != null)
            {
                var details = BuildItemDetails(fileItem);
                details += BuildColumnDetails(fileItem, menuArgs?.HitInfo?.Column?.FieldName);
                XtraMessageBox.Show(details, "View Details", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Empty handler, so a ribbon item wired to it does nothing when clicked.
        /// </summary>
        private void OnBlankItemClick(object sender, ItemClickEventArgs e)
        {
        }
        private void OnBlankEventOne(object sender, EventArgs e)
        {
        }
        private void OnBlankEventTwo(object sender, EventArgs e)
        {
        }

    }
}

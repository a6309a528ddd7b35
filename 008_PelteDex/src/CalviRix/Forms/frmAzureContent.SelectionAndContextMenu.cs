/*
 * Handles selection, context-menu and status actions for a content form whose three tabs list
 * items, images and installers. The active tab index (0, 1 or 2) picks the list, the grid and the
 * version container that each bulk action works on. Every row carries a Selected flag. The select
 * commands set it, the row menu toggles it, and DeleteSelectedBlobs acts on it. Whether a row is
 * in sync is decided by comparing the blob's ContentMD5 with a hash of the local file. That same
 * test drives row selection, row colours and the properties text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using PelteDex.RenraBex;
using CalviRix.Class;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace CalviRix.Forms;

public partial class frmAzureContent : RibbonForm
{
    /// <summary>
    /// Deletes every row flagged Selected in the active tab's list, using the container for that
    /// tab (ItemVersion, ImageVersion or InstallerVersion). The selection is copied with ToList
    /// before the first delete. An exception ends the deletes for that tab and shows its message,
    /// but the refresh and the " Complete" suffix below still run.
    /// </summary>
    private void DeleteSelectedBlobs(object sender, ItemClickEventArgs e)
    {
        if (contentTabs.SelectedTabPageIndex == 0)
        {
            try
            {
                int count = 0;
                foreach (LanvaBexItem item in (from x in blobItems
                    where x.Selected
                    select x).ToList())
                {
                    count++;
                    statusItem.Caption = $"{count} of {blobItems.Count} Deleting: {item.BlobName}";
                    HelperFunctions.DeleteBlob(ItemVersion, item.BlobName);
                    // Lets the form repaint the status caption between deletes, because the loop
                    // runs on the UI thread.
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }
        else if (contentTabs.SelectedTabPageIndex == 1)
        {
            try
            {
                int count = 0;
                foreach (LanvaBexImageItem image in (from x in imageItems
                    where x.Selected
                    select x).ToList())
                {
                    count++;
                    statusItem.Caption = $"{count} of {blobItems.Count} Deleting: {image.BlobName}";
                    HelperFunctions.DeleteBlob(ImageVersion, image.BlobName);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }
        else if (contentTabs.SelectedTabPageIndex == 2)
        {
            try
            {
                int count = 0;
                foreach (LanvaBexInstallerItem installer in (from x in installerItems
                    where x.Selected
                    select x).ToList())
                {
                    count++;
                    statusItem.Caption = $"{count} of {blobItems.Count} Deleting: {installer.BlobName}";
                    HelperFunctions.DeleteBlob(InstallerVersion, installer.BlobName);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }
        // Reloads whichever tab was active, including after an error, so the grids show the remote
        // state as it now is.
        RefreshContent(false);
        statusItem.Caption += " Complete";
    }

    /// <summary>
    /// Replaces the active tab's selection with the rows whose Blob has no name, meaning local
    /// content with no remote blob. Rows that do have a blob are deselected rather than left
    /// unchanged. A tab index other than 0 to 2 returns without touching anything.
    /// </summary>
    private void SelectItemsWithoutBlob(object sender, ItemClickEventArgs e)
    {
        if (contentTabs.SelectedTabPageIndex == 0)
        {
            foreach (LanvaBexItem item in blobItems)
            {
                if (string.IsNullOrEmpty(item.Blob.Name))
                {
                    item.Selected = true;
                }
                else
                {
                    item.Selected = false;
                }
            }
            // Redraws the grid so the changed Selected flags become visible.
            ItemGrid.RefreshDataSource();
        }
        else if (contentTabs.SelectedTabPageIndex == 1)
        {
            foreach (LanvaBexImageItem image in imageItems)
            {
                if (string.IsNullOrEmpty(image.Blob.Name))
                {
                    image.Selected = true;
                }
                else
                {
                    image.Selected = false;
                }
            }
            imagesGrid.RefreshDataSource();
        }
        else
        {
            if (contentTabs.SelectedTabPageIndex != 2)
            {
                return;
            }
            foreach (LanvaBexInstallerItem installer in installerItems)
            {
                if (string.IsNullOrEmpty(installer.Blob.Name))
                {
                    installer.Selected = true;
                }
                else
                {
                    installer.Selected = false;
                }
            }
            installsGrid.RefreshDataSource();
        }
    }

    /// <summary>
    /// Selects rows whose local file and remote blob both exist and differ in content. Every other
    /// row is deselected, including rows missing on either side. Each local file is read in full to
    /// hash it, so the cost grows with the total file size of the list.
    /// </summary>
    private void SelectChangedItems(object sender, ItemClickEventArgs e)
    {
        if (contentTabs.SelectedTabPageIndex == 0)
        {
            foreach (LanvaBexItem item in blobItems)
            {
                if (item.LocalFile.Exists && item.Blob.Properties != null)
                {
                    // ContentMD5 is the raw digest in base64. BitConverter renders bytes 0x9E,0x10
                    // as "9E-10", and stripping the dashes and lowercasing turns that into "9e10".
                    // String equality then needs CalculateMD5 to return the same lowercase,
                    // dash-free hex, or every row would count as changed.
                    string blobHash = BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                    string localHash = HelperFunctions.CalculateMD5(item.LocalFile.FullName);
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
            ItemGrid.RefreshDataSource();
        }
        else if (contentTabs.SelectedTabPageIndex == 1)
        {
            foreach (LanvaBexImageItem image in imageItems)
            {
                if (image.LocalFile.Exists && image.Blob.Properties != null)
                {
                    string blobHash = BitConverter.ToString(Convert.FromBase64String(image.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                    string localHash = HelperFunctions.CalculateMD5(image.LocalFile.FullName);
                    if (blobHash != localHash)
                    {
                        image.Selected = true;
                    }
                    else
                    {
                        image.Selected = false;
                    }
                }
                else
                {
                    image.Selected = false;
                }
            }
            imagesGrid.RefreshDataSource();
        }
        else
        {
            if (contentTabs.SelectedTabPageIndex != 2)
            {
                return;
            }
            foreach (LanvaBexInstallerItem installer in installerItems)
            {
                if (installer.LocalFile.Exists && installer.Blob.Properties != null)
                {
                    string blobHash = BitConverter.ToString(Convert.FromBase64String(installer.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                    string localHash = HelperFunctions.CalculateMD5(installer.LocalFile.FullName);
                    if (blobHash != localHash)
                    {
                        installer.Selected = true;
                    }
                    else
                    {
                        installer.Selected = false;
                    }
                }
                else
                {
                    installer.Selected = false;
                }
            }
            installsGrid.RefreshDataSource();
        }
    }

    private void OnRowFilter(object sender, RowFilterEventArgs e)
    {
        FilterRowByFile(sender, e);
    }

    /// <summary>
    /// When fileFilterEnabled is set, hides rows whose LocalFile does not exist, and Handled tells
    /// the grid to use this decision. For all other rows Visible is true but Handled stays false,
    /// so the grid's own filter criteria still apply. The cell is read by the field name
    /// "LocalFile", so the bound row type must expose that property as a FileInfo.
    /// </summary>
    private void FilterRowByFile(object sender, RowFilterEventArgs e)
    {
        ColumnView columnView = sender as ColumnView;
        FileInfo fileInfo = columnView.GetListSourceRowCellValue(e.ListSourceRow, "LocalFile") as FileInfo;
        e.Visible = true;
        if (fileFilterEnabled && !fileInfo.Exists)
        {
            e.Visible = false;
            e.Handled = true;
        }
    }

    /// <summary>
    /// Opens the configured local images folder through the shell.
    /// </summary>
    private void OpenLocalImagesFolder(object sender, ItemClickEventArgs e)
    {
        Process.Start(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
    }

    /// <summary>
    /// Opens one of two fixed web addresses in the default browser, chosen by the UseAxisFileBlob
    /// setting.
    /// </summary>
    private void OpenBlobFolder(object sender, ItemClickEventArgs e)
    {
        if (PelteDex.RenraBex.Settings.UseAxisFileBlob)
        {
            Process.Start("https://content-files.example/application");
        }
        else
        {
            Process.Start("https://content-blobs.example/application");
        }
    }

    /// <summary>
    /// Replaces the grid's row menu with a toggle entry and a properties entry for the clicked row.
    /// Other menu types are left as the grid builds them. The row is taken from blobGridView, so a
    /// row that is not a LanvaBexItem arrives as null, and both handlers check for that.
    /// </summary>
    private void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
        if (e.MenuType == GridMenuType.Row)
        {
            GridViewMenu gridViewMenu = e.Menu;
            gridViewMenu.Items.Clear();
            LanvaBexItem row = blobGridView.GetRow(e.HitInfo.RowInfo.RowHandle) as LanvaBexItem;
            gridViewMenu.Items.Add(CreateToggleMenuItem("Select/Deselect Row", row, null));
            gridViewMenu.Items.Add(CreateInfoMenuItem("Properties", row, e, null));
        }
    }

    private DXMenuItem CreateToggleMenuItem(string caption, LanvaBexItem item, Image image)
    {
        // The row travels in Tag so that ToggleItemSelected can recover it when the entry is
        // clicked.
        DXMenuItem result = new DXMenuItem(caption, ToggleItemSelected);
        result.Tag = item;
        return result;
    }

    private DXMenuItem CreateInfoMenuItem(string caption, LanvaBexItem item, PopupMenuShowingEventArgs menuArgs, Image image)
    {
        // Tag holds the row at index 0 and the menu arguments at index 1. ShowItemInfo reads them
        // by these positions, so the order must stay the same.
        DXMenuItem result = new DXMenuItem(caption, ShowItemInfo);
        result.Tag = new List<object> { item, menuArgs };
        return result;
    }

    private void ToggleItemSelected(object sender, EventArgs e)
    {
        LanvaBexItem lanvaBexItem = (sender as DXMenuItem).Tag as LanvaBexItem;
        if (lanvaBexItem != null)
        {
            // Flips only this row's flag. RefreshData then redraws the view so the change shows.
            lanvaBexItem.Selected = !lanvaBexItem.Selected;
            blobGridView.RefreshData();
        }
    }

    private void ShowItemInfo(object sender, EventArgs e)
    {
        List<object> list = (sender as DXMenuItem).Tag as List<object>;
        LanvaBexItem lanvaBexItem = list[0] as LanvaBexItem;
        PopupMenuShowingEventArgs menuArgs = list[1] as PopupMenuShowingEventArgs;
        if (lanvaBexItem != null)
        {
            // Joins the sync status text with BuildCellMessage for the column under the cursor
            // when the menu opened. If no column was hit, the null-conditional chain passes a null
            // field name.
            XtraMessageBox.Show(BuildStatusText(lanvaBexItem) + BuildCellMessage(lanvaBexItem, menuArgs?.HitInfo?.Column?.FieldName), "Properties", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    private void OnPlaceholderClick(object sender, ItemClickEventArgs e)
    {
    }

    /// <summary>
    /// Switches ItemVersion to the folder picked in the lookup, but only when it is one of
    /// folderNames, and then reloads. Any other value is ignored.
    /// </summary>
    private void OnFolderChanged(object sender, EventArgs e)
    {
        string text = ((LookUpEdit)sender).EditValue.ToString();
        if (folderNames.Contains(text))
        {
            ItemVersion = text;
            RefreshContent(false);
        }
    }

    /// <summary>
    /// Downloads synchronously and then calls the completion handler directly, because WebClient
    /// raises DownloadFileCompleted only for asynchronous downloads. A null address skips both the
    /// download and the handler, and any exception is swallowed, so callers get no signal of
    /// failure.
    /// </summary>
    private static void DownloadFileSafely(Uri address, string targetPath, string sourcePath)
    {
        DownloadState state = new DownloadState();
        state.SourcePath = sourcePath;
        state.TargetPath = targetPath;
        using WebClient webClient = new WebClient();
        try
        {
            webClient.DownloadFileCompleted += state.OnCopyCompleted;
            if (address != null)
            {
                webClient.DownloadFile(address, state.SourcePath);
                state.OnCopyCompleted(webClient, new AsyncCompletedEventArgs(null, false, null));
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// For each item, locates its family file with FindTypeFile and records that file's version, or
    /// "No Version" when it has none. Items with no file found keep whatever TypeFileVersion they
    /// already had.
    /// </summary>
    private void ReadTypeFileVersions(object sender, ItemClickEventArgs e)
    {
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        int num = 0;
        foreach (LanvaBexItem item in blobItems)
        {
            num++;
            statusItem.Caption = $"{num} of {blobItems.Count} Checking: {item.BlobName}";
            FileInfo fileInfo = FindTypeFile(item);
            if (fileInfo != null && fileInfo.Exists)
            {
                FamilyTypesFile familyTypesFile = FamilyTypesFile.Read(fileInfo);
                if (familyTypesFile.HasVersion)
                {
                    item.TypeFileVersion = familyTypesFile.Version;
                }
                else
                {
                    item.TypeFileVersion = "No Version";
                }
            }
        }
        stopwatch.Stop();
        ItemGrid.RefreshDataSource();
        statusItem.Caption += " Complete";
    }

    private FileInfo FindTypeFile(LanvaBexItem item)
    {
        FileInfo result = null;
        // The extension test is case-sensitive, so ".RFA" falls through to the lookup below.
        if (item.LocalFile.Extension.Contains(".rfa"))
        {
            result = item.LocalFile;
        }
        else
        {
            // Takes the first .rfa blob whose name, with "type.txt" removed, equals this item's
            // name with "f3d.txt" removed, ignoring case. Names containing ".local_backup" are
            // skipped. If nothing matches, the method returns null.
            LanvaBexItem lanvaBexItem = (from x in blobItems
                where string.Equals(x.BlobName.Replace("type.txt", "").ToLowerInvariant(), item.BlobName.Replace("f3d.txt", "").ToLowerInvariant()) && x.BlobName.EndsWith(".rfa", StringComparison.OrdinalIgnoreCase) && !x.BlobName.Contains(".local_backup")
                select x).FirstOrDefault();
            if (lanvaBexItem != null)
            {
                result = lanvaBexItem.LocalFile;
            }
        }
        return result;
    }

    private void SaveTxtVersionSetting(object sender, ItemClickEventArgs e)
    {
        // Reloads the stored settings first, so Save writes the freshly loaded values with only
        // UseTxtVersion changed.
        PelteDex.RenraBex.Settings.Load();
        PelteDex.RenraBex.Settings.UseTxtVersion = useTxtVersionItem.Checked;
        PelteDex.RenraBex.Settings.Save();
    }

    private void OnImageRowStyle(object sender, RowStyleEventArgs e)
    {
        // Only rows that are LanvaBexImageItem get styled. Other handles yield null and keep the
        // default appearance.
        LanvaBexImageItem row = imagesGridView.GetRow(e.RowHandle) as LanvaBexImageItem;
        if (row != null)
        {
            ApplyRowStyle(e, row);
        }
    }

    /// <summary>
    /// Red on pink means local and remote content differ. Green on honeydew means they match. Brown
    /// on yellow means a local file exists with no remote blob. Any other case keeps the default
    /// colours. The local hash is recomputed each time the grid asks for a row style.
    /// </summary>
    private static void ApplyRowStyle(RowStyleEventArgs e, LanvaBexItemBase item)
    {
        ItemIdMatcher matcher = new ItemIdMatcher();
        if (item.LocalFile.Exists && item.Blob.Properties != null)
        {
            string blobHash = BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
            string localHash = HelperFunctions.CalculateMD5(item.LocalFile.FullName);
            if (blobHash != localHash)
            {
                e.Appearance.ForeColor = Color.IndianRed;
                e.Appearance.BackColor = Color.MistyRose;
            }
            else
            {
                e.Appearance.ForeColor = Color.SeaGreen;
                e.Appearance.BackColor = Color.Honeydew;
            }
        }
        else if (item.LocalFile.Exists && string.IsNullOrEmpty(item.Blob.Name))
        {
            e.Appearance.ForeColor = Color.Brown;
            e.Appearance.BackColor = Color.LightYellow;
        }
        // Purple is applied last, so an item with no matching compact entry shows purple whatever
        // its sync colour. The check is skipped when the item is not an LanvaBexItem.
        matcher.Item = item as LanvaBexItem;
        if (matcher.Item != null && !CompactItems.Where(matcher.MatchesItemId).Any())
        {
            e.Appearance.ForeColor = Color.White;
            e.Appearance.BackColor = Color.Purple;
        }
    }

    /// <summary>
    /// Reports the same states that ApplyRowStyle colours, each as a line starting with a newline.
    /// The result is empty when none of them apply.
    /// </summary>
    private static string BuildStatusText(LanvaBexItemBase item)
    {
        CompactIdMatcher matcher = new CompactIdMatcher();
        string text = string.Empty;
        if (item.LocalFile.Exists && item.Blob.Properties != null)
        {
            string blobHash = BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
            string localHash = HelperFunctions.CalculateMD5(item.LocalFile.FullName);
            if (blobHash != localHash)
            {
                text += Environment.NewLine + "Changes made locally. Check to revert.";
            }
            else
            {
                text += Environment.NewLine + "Not changed locally. Check to update.";
            }
        }
        else if (item.LocalFile.Exists && string.IsNullOrEmpty(item?.Blob?.Name))
        {
            text += Environment.NewLine + "New content created locally. Check to upload.";
        }
        matcher.Item = item as LanvaBexItem;
        // This check goes through CompactIdMatcher.MatchesCompactId, which is a separate matcher
        // from the one ApplyRowStyle uses. When no compact entry matches, a resource string is
        // appended.
        if (matcher.Item != null && !CompactItems.Where(matcher.MatchesCompactId).Any())
        {
            text += ResourceStrings.GetString(271311012);
        }
        return text;
    }
}

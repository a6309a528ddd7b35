/*
 * Compares local files with their Azure blobs and shows the result in three grids: ribbon and menu
 * handlers select, filter and refresh rows, and the grid style events color each row or cell. One
 * check appears in several places: the blob's base64 ContentMD5 is turned into lowercase hex and
 * compared with the MD5 of the local file, and a mismatch means the disk copy differs. The caption
 * of the active tab in eug decides which collection and grid a handler works on. The etu flag set
 * by the missing-files toggle is read by the row filter, and the file-info dialog puts the row and
 * cell style rules into words.
 */
using PelteDex;
using PelteDex.RenraBex;
using CalviRix.Class;

using TelnoBex.PIAAPI.Classes.DataSource;

using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;

using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Events and Methods
        #region Main content
        /// <summary>
        /// Marks for selection every item on the active tab whose local file differs from its blob.
        /// Items with no local file, or with no blob properties, are cleared rather than left as
        /// they were.
        /// </summary>
        private void OnSelectChangedClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The tab caption is matched exactly, so a renamed tab would match no branch and the
            // handler would do nothing.
            if (((XtraTabPage)eug.SelectedTabPage).Text == "TelnoBex.dll")
            {
                foreach (LanvaBexFileItem t in etp)
                {
                    if (t.LocalFile.Exists && t.Blob.Properties != null)
                    {
                        // Decodes the base64 digest and formats it like this: bytes {0xAB, 0x01}
                        // give "AB-01", then "AB01", then "ab01". The comparison below only
                        // matches if CalculateMD5 returns the same lowercase hex with no dashes.
                        var aLocalCheck = BitConverter.ToString(Convert.FromBase64String(t.Blob.Properties.ContentMD5)).Replace("-", String.Empty).ToLowerInvariant();
                        var aServerCheck = HelperFunctions.CalculateMD5(t.LocalFile.FullName);
                        if (aLocalCheck != aServerCheck)
                        {
                            t.Selected = true;
                        }
                        else
                        {
                            t.Selected = false;
                        }
                    }
                    else
                    {
                        // A file missing on disk or a blob without properties cannot be compared,
                        // so it is treated as not needing selection.
                        t.Selected = false;
                    }
                }
                // The flags are changed on the bound objects, so the grid must reload before the
                // checkboxes show the new values.
                euj.RefreshDataSource();
            }
            else if (((XtraTabPage)eug.SelectedTabPage).Text == "Images")
            {
                // Same comparison as the first tab, applied to the image items in etq and their
                // grid.
                foreach (LanvaBexImageItem aImage in etq)
                {
                    if (aImage.LocalFile.Exists && aImage.Blob.Properties != null)
                    {
                        var aLocalCheck = BitConverter.ToString(Convert.FromBase64String(aImage.Blob.Properties.ContentMD5)).Replace("-", String.Empty).ToLowerInvariant();
                        var aServerCheck = HelperFunctions.CalculateMD5(aImage.LocalFile.FullName);
                        if (aLocalCheck != aServerCheck)
                        {
                            aImage.Selected = true;
                        }
                        else
                        {
                            aImage.Selected = false;
                        }
                    }
                    else
                    {
                        aImage.Selected = false;
                    }
                }
                eup.RefreshDataSource();
            }
            else if (((XtraTabPage)eug.SelectedTabPage).Text == "Installations")
            {
                // Same comparison again for the installer items in etr, refreshing evv.
                foreach (LanvaBexInstallerItem aInstaller in etr)
                {
                    if (aInstaller.LocalFile.Exists && aInstaller.Blob.Properties != null)
                    {
                        var aLocalCheck = BitConverter.ToString(Convert.FromBase64String(aInstaller.Blob.Properties.ContentMD5)).Replace("-", String.Empty).ToLowerInvariant();
                        var aServerCheck = HelperFunctions.CalculateMD5(aInstaller.LocalFile.FullName);
                        if (aLocalCheck != aServerCheck)
                        {
                            aInstaller.Selected = true;
                        }
                        else
                        {
                            aInstaller.Selected = false;
                        }
                    }
                    else
                    {
                        aInstaller.Selected = false;
                    }
                }
                evv.RefreshDataSource();
            }
        }

        private void OnCustomRowFilter(object sender, RowFilterEventArgs e) => ApplyRowFilter(sender, e);

        /// <summary>
        /// Every row starts out visible. It is hidden only when etu is set and the row's "FileInfo"
        /// value points to a file that does not exist, and setting Handled keeps the grid's own
        /// filter from bringing it back.
        /// </summary>
        private void ApplyRowFilter(object sender, RowFilterEventArgs e)
        {
            ColumnView aView = sender as ColumnView;
            // The cell is read from the list source by field name, so this needs a "FileInfo"
            // property on the bound objects holding a FileInfo.
            FileInfo aFI = aView.GetListSourceRowCellValue(e.ListSourceRow, "FileInfo") as FileInfo;
            e.Visible = true;
            if (etu && !aFI.Exists)
            {
                e.Visible = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// etu becomes the opposite of the checkbox: checked shows missing files, unchecked hides
        /// them through ApplyRowFilter.
        /// </summary>
        private void OnShowMissingToggle(object sender, ItemClickEventArgs e)
        {
            if (evl.Checked)
            {
                etu = false;
            }
            else
            {
                etu = true;
            }

            // Only the grid on the active tab is refreshed, which makes it run the custom row
            // filter again with the new etu value. Grids on other tabs pick up the flag when they
            // next refresh.
            if (((XtraTabPage)eug.SelectedTabPage).Text == "TelnoBex.dll")
            {
                euj.RefreshDataSource();
            }
            else if (((XtraTabPage)eug.SelectedTabPage).Text == "Images")
            {
                eup.RefreshDataSource();
            }
            else if (((XtraTabPage)eug.SelectedTabPage).Text == "Installations")
            {
                evv.RefreshDataSource();
            }
        }

        private void OnOpenInstallsFolderClick(object sender, ItemClickEventArgs e) => Process.Start(Settings.LocalAzureInstallsFolder);

        /// <summary>
        /// The setting chooses which external program starts. Both are started by bare file name,
        /// so they are looked up relative to the working directory and PATH.
        /// </summary>
        private void OnLaunchUpdaterClick(object sender, ItemClickEventArgs e)
        {
            if (Settings.UseAxisFileBlob)
            {
                Process.Start("AzureBlobSelector.exe");
            }
            else
            {
                Process.Start("axisupdater.exe");
            }
        }

        /// <summary>
        /// Only row menus are replaced; column and group menus keep their default items. The
        /// default row items are cleared and two custom entries are added for the clicked row of
        /// euk.
        /// </summary>
        private void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Row)
            {
                GridViewMenu menu = e.Menu as GridViewMenu;
                menu.Items.Clear();
                // The row under the cursor is read from euk whatever grid raised the event, and it
                // is null if that row is not a LanvaBexFileItem.
                var aRowFileItem = euk.GetRow(e.HitInfo.RowInfo.RowHandle) as AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem;
                menu.Items.Add(CreateToggleSelectionItem("Select All", aRowFileItem));
                menu.Items.Add(CreateFileInfoItem("Basic File Info", aRowFileItem, e));
            }
        }

        /// <summary>
        /// The row object goes into Tag, so the click handler acts on the row that was
        /// right-clicked even if the focus has moved since. The image parameter is not used.
        /// </summary>
        private DXMenuItem CreateToggleSelectionItem(string caption, AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem item, Image image = null)
        {
            DXMenuItem oItem = new DXMenuItem(caption, OnToggleSelectionClick);
            oItem.Tag = item;
            return oItem;
        }

        private DXMenuItem CreateFileInfoItem(string caption, AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem item, PopupMenuShowingEventArgs args, Image image = null)
        {
            DXMenuItem oItem = new DXMenuItem(caption, OnFileInfoClick);
            // The list order matters: OnFileInfoClick reads the row item at index 0 and the event
            // arguments at index 1, which it uses to find the clicked column.
            oItem.Tag = new List<object> { item, args };
            return oItem;
        }

        /// <summary>
        /// Flips the Selected flag of the single row stored in Tag, then refreshes euk so the
        /// checkbox redraws.
        /// </summary>
        private void OnToggleSelectionClick(object sender, EventArgs e)
        {
            if (sender is DXMenuItem item && item.Tag is AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem aObj && aObj != null)
            {
                aObj.Selected = !aObj.Selected;
                euk.RefreshData();
            }
        }

        /// <summary>
        /// Unpacks the [item, args] list built by CreateFileInfoItem and shows a dialog. It is
        /// skipped quietly when the tag does not hold a LanvaBexFileItem.
        /// </summary>
        private void OnFileInfoClick(object sender, EventArgs e)
        {
            if (sender is DXMenuItem item && item.Tag is List<object> aList)
            {
                AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem fileItem = aList[0] as AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem;
                PopupMenuShowingEventArgs gridViewEvent = aList[1] as PopupMenuShowingEventArgs;

                if (fileItem != null)
                {
                    string oMessageBox = GetStatusMessage(fileItem);
                    // The status text covers the whole row. The cell text depends on the column
                    // under the cursor, and a null column name adds nothing.
                    oMessageBox = oMessageBox + GetCellMessage(fileItem, gridViewEvent?.HitInfo?.Column?.FieldName);
                    DevExpress.XtraEditors.XtraMessageBox.Show(oMessageBox, "Basic File Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
        }
        #endregion

        #region Installations
        private void OnInstallerItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Only values found in ett are accepted. A valid value is stored in etv and ews is called
        /// with false; any other value changes nothing.
        /// </summary>
        private void OnLookUpEditValueChanged(object sender, EventArgs e)
        {
            LookUpEdit aLookEdit = (LookUpEdit)sender;
            string aValue = aLookEdit.EditValue.ToString();
            if (ett.Contains(aValue))
            {
                etv = aValue;
                ews(false);
            }
        }

        private void OnApplySelection(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Downloads synchronously to destination. A null address skips the download, and the using
        /// block disposes the client either way. The fileName parameter is not used.
        /// </summary>
        private static void DownloadFile(Uri address, string fileName, string destination)
        {
            using (WebClient webClient = new WebClient())
            {
                try
                {
                    webClient.DownloadFileCompleted += (s, args) =>
                    {
                    };
                    if (address != null)
                        webClient.DownloadFile(address, destination);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Fills TypeFileVersion for each item in etp from its type file, showing progress in euy's
        /// caption.
        /// </summary>
        private void OnReadTypeFileVersionsClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Stopwatch aSW = new Stopwatch();
            aSW.Start();
            var i = 0;
            foreach (LanvaBexFileItem aItem in etp)
            {
                i++;
                // Example caption: "Now importing 3 of 40: <blob name>", with the counter starting
                // at 1.
                euy.Caption = String.Format("Now importing {0} of {1}: {2}", i, etp.Count, aItem.BlobName);
                var aTypeFile = GetTypeFile(aItem);
                // Items whose type file cannot be found, or is not on disk, keep their earlier
                // TypeFileVersion; only a readable file sets a version or "N/A".
                if (aTypeFile != null && aTypeFile.Exists)
                {
                    FamilyTypesFile aTypes = FamilyTypesFile.Read(aTypeFile);
                    // The "N/A" marker is the exact string that OnFileRowCellStyle and
                    // GetCellMessage look for.
                    if (aTypes.HasVersion)
                        aItem.TypeFileVersion = aTypes.Version;
                    else
                        aItem.TypeFileVersion = "N/A";
                }
            }
            aSW.Stop();
            euj.RefreshDataSource();
            euy.Caption = euy.Caption + " - FINISHED!";
        }
        #endregion

        #region Images
        /// <summary>
        /// Finds the file holding type data for an item: its own local file when the extension
        /// contains ".dll", otherwise the first etp entry whose blob name starts with the item's
        /// full local path. Returns null when there is no such entry.
        /// </summary>
        private System.IO.FileInfo GetTypeFile(AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem item)
        {
            System.IO.FileInfo oFile = null;

            if (item.LocalFile.Extension.Contains(".dll"))
            {
                oFile = item.LocalFile;
            }
            else
            {
                // Compares a blob name against a local path, so this only finds a match when the
                // blob names are written as that path plus a suffix.
                var aSubFileItem = etp.Where(subFile => subFile.BlobName.StartsWith(item.LocalFile.FullName)).FirstOrDefault();
                if (aSubFileItem != null)
                {
                    oFile = aSubFileItem.LocalFile;
                }
            }

            return oFile;
        }

        /// <summary>
        /// Image rows get only the shared hash-based coloring from ApplyRowStyle.
        /// </summary>
        private void OnImageRowStyle(object sender, RowStyleEventArgs e)
        {
            if (euq.GetRow(e.RowHandle) is LanvaBexImageItem aImgItem && aImgItem != null)
            {
                ApplyRowStyle(e, aImgItem);
            }
        }
        #endregion

        #region Case By Case GUI
        /// <summary>
        /// Applies the shared coloring, then paints the row light yellow when no other item's local
        /// path is contained in this one's, or no other item's blob name is contained in this
        /// one's.
        /// </summary>
        private void OnFileRowStyle(object sender, RowStyleEventArgs e)
        {
            if (euk.GetRow(e.RowHandle) is LanvaBexFileItem aObj && aObj != null)
            {
                //Modify GUI based on file type fanciness
                ApplyRowStyle(e, aObj);

                //Modify GUI based on unusual cases
                var aPA = System.IO.Path.GetFileNameWithoutExtension(aObj.LocalFile.FullName);
                // obj != aObj leaves the row itself out, because every path contains itself.
                // Example: if "C:\x\Door" is the only other path and this row is
                // "C:\x\Door_64.dll", the first test finds a match; a row with no such other entry
                // turns yellow.
                if (!etp.Any(obj => aObj.LocalFile.FullName.Contains(obj.LocalFile.FullName) && obj != aObj)
                    || !etp.Any(obj => aObj.BlobName.Contains(obj.BlobName) && obj != aObj))
                {
                    e.Appearance.BackColor = Color.LightYellow;
                }
            }
        }

        /// <summary>
        /// Colors by state: red on pink for a hash mismatch, green for a match, brown on yellow for
        /// a local file with no blob name. The purple check runs last, so it overrides these colors
        /// for DLL items whose file name is not an ItemName in ets.
        /// </summary>
        private static void ApplyRowStyle(RowStyleEventArgs args, AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemBase item)
        {
            if (item.LocalFile.Exists && item.Blob.Properties != null)
            {
                var aLocalCheck = BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", String.Empty).ToLowerInvariant();
                var aServerCheck = HelperFunctions.CalculateMD5(item.LocalFile.FullName);
                if (aLocalCheck != aServerCheck)
                {
                    args.Appearance.ForeColor = Color.IndianRed;
                    args.Appearance.BackColor = Color.MistyRose;
                }
                else
                {
                    args.Appearance.ForeColor = Color.SeaGreen;
                    args.Appearance.BackColor = Color.Honeydew;
                }
            }
            else if (item.LocalFile.Exists && String.IsNullOrEmpty(item.Blob.Name))
            {
                //Azure does not know about this file
                args.Appearance.ForeColor = Color.Brown;
                args.Appearance.BackColor = Color.LightYellow;
            }

            // Only LanvaBexFileItem rows are checked against ets; image and installer items never
            // turn purple.
            if (item is AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem objDLL)
            {
                if (!ets.Where(obj => obj.ItemName == objDLL.LocalFile.Name).Any())
                {
                    args.Appearance.ForeColor = Color.White;
                    args.Appearance.BackColor = Color.Purple;
                }
            }
        }

        /// <summary>
        /// Puts into words the same checks ApplyRowStyle colors, one CRLF-ended line per finding.
        /// It returns an empty string when none of them applies, for example when the local file is
        /// missing and the item is listed in ets.
        /// </summary>
        private static string GetStatusMessage(AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemBase item)
        {
            string sGUIMessage = string.Empty;
            if (item.LocalFile.Exists && item.Blob.Properties != null)
            {
                var aLocalCheck = BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", String.Empty).ToLowerInvariant();
                var aServerCheck = HelperFunctions.CalculateMD5(item.LocalFile.FullName);
                if (aLocalCheck != aServerCheck)
                {
                    sGUIMessage += "File on disk does not match Azure - download most recent version!\r\n";
                }
                else
                {
                    sGUIMessage += "File on disk matches most recent version on Azure.\r\n";
                }
            }
            else if (item.LocalFile.Exists && String.IsNullOrEmpty(item?.Blob?.Name))
            {
                //Azure does not know about this file
                sGUIMessage += "File is not part of standard Axis deliverables.\r\n";
            }

            if (item is AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem objDLL)
            {
                if (!ets.Where(obj => obj.ItemName == objDLL.LocalFile.Name).Any())
                {
                    sGUIMessage += "File is not in QuavoTra.\r\n";
                }
            }
            return sGUIMessage;
        }

        /// <summary>
        /// Styles single cells of euk by column. Each field-name block stands alone, and within a
        /// block a later assignment replaces an earlier one.
        /// </summary>
        private void OnFileRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (euk.GetRow(e.RowHandle) is AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem aObj && aObj != null)
            {
                //Highlight the local file name if the file is not on disk
                if (e.Column.FieldName == "LocalFile.Name")
                {
                    if (!aObj.LocalFile.Exists)
                    {
                        e.Appearance.ForeColor = Color.LightGray;
                    }
                    //Highlight the file name red if it doesn't end in _32 or _64
                    var aLocalFileName = System.IO.Path.GetFileNameWithoutExtension(aObj.LocalFile.FullName);
                    // The suffix test ignores case: "Door_64.dll" gives "Door_64" and passes,
                    // while "Door.dll" gives "Door" and turns the cell red.
                    if (!aLocalFileName.ToLower().EndsWith("_32") && !aLocalFileName.ToLower().EndsWith("_64"))
                    {
                        e.Appearance.BackColor = Color.Red;
                    }
                }

                //Highlight the cell if there is no matching RVT image
                if (e.Column.FieldName == "FileInfo")
                {
                    // Looks in the image list for a blob that starts with this file's local path
                    // and contains a 32 or 64 RVT png suffix, ignoring case. With none found, the
                    // cell is salmon.
                    var aRVTFiles = etq.Where(subFile => subFile.BlobName.StartsWith(aObj.LocalFile.FullName) && (subFile.BlobName.ToLower().Contains("_rvt_32.png") || subFile.BlobName.ToLower().Contains("_rvt_64.png")));
                    if (!aRVTFiles.Any())
                    {
                        e.Appearance.BackColor = Color.Salmon;
                    }
                }

                //Highlight the type file version if the file is not on disk or has no type file
                if (e.Column.FieldName == "TypeFileVersion")
                {
                    if (!aObj.LocalFile.Exists)
                    {
                        e.Appearance.BackColor = Color.LightYellow;
                    }
                    // Runs after the missing-file check, so an "N/A" version turns the cell salmon
                    // even when it was already set to yellow.
                    if (aObj.TypeFileVersion == "N/A")
                    {
                        e.Appearance.BackColor = Color.Salmon;
                    }
                }

            }
        }

        /// <summary>
        /// Explains the cell style rules for one column as text, built up in CRLF-ended lines. An
        /// unknown or null field name returns an empty string.
        /// </summary>
        private string GetCellMessage(LanvaBexFileItem item, string fieldName)
        {
            string sReturn = String.Empty;
            if (fieldName == "LocalFile.Name")
            {
                if (!item.LocalFile.Exists)
                {
                    sReturn += "File does not exist on disk!\r\n";
                }
                else
                {
                    sReturn = sReturn + "File " + item.LocalFile.Name + " exists on disk.\r\n";
                }
                var aLocalFileName = System.IO.Path.GetFileNameWithoutExtension(item.LocalFile.FullName);
                if (!aLocalFileName.ToLower().EndsWith("_32") && !aLocalFileName.ToLower().EndsWith("_64"))
                {
                    sReturn += "File name doesn't end with _32 or _64! Likely one-off file for Axis project, not properly archived!\r\n";
                }
            }

            if (fieldName == "FileInfo")
            {
                // Unlike OnFileRowCellStyle, this search does not lowercase the blob name, so the
                // png suffixes must match case exactly.
                var aRVTFiles = etq.Where(subFile => subFile.BlobName.StartsWith(item.LocalFile.FullName) && (subFile.BlobName.Contains("_rvt_32.png") || subFile.BlobName.Contains("_rvt_64.png")));
                if (!aRVTFiles.Any())
                {
                    sReturn += "DLL file does not have a corresponding png RVT image file! Needed for Axis Ribbon.\r\n";
                }
            }

            if (fieldName == "TypeFileVersion")
            {
                if (!item.LocalFile.Exists)
                {
                    sReturn += "File does not exist on disk!\r\n";
                }
                // Both lines can appear together: a missing file that was also marked "N/A" gets
                // both messages.
                if (item.TypeFileVersion == "N/A")
                {
                    sReturn += "File does not have a corresponding TYPE file! Needed for Axis Type updater.\r\n";
                }
            }

            return sReturn;
        }
        #endregion

        /// <summary>
        /// A row handler without the light-yellow path check of OnFileRowStyle; only the shared
        /// coloring is applied.
        /// </summary>
        private void OnFileRowStyleBasic(object sender, RowStyleEventArgs e)
        {
            if (euk.GetRow(e.RowHandle) is LanvaBexFileItem aObj && aObj != null)
            {
                //Modify GUI based on file type fanciness
                ApplyRowStyle(e, aObj);
            }
        }

        /// <summary>
        /// Grays the text of image rows whose local file is missing, in any column whose field name
        /// contains "FileInfo".
        /// </summary>
        private void OnImageRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (euq.GetRow(e.RowHandle) is LanvaBexImageItem aImage && aImage != null)
            {
                if (e.Column.FieldName.Contains("FileInfo"))
                {
                    if (!aImage.LocalFile.Exists)
                    {
                        e.Appearance.ForeColor = Color.LightGray;
                    }
                }

            }
        }

        private void OnToolTipGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// etz is disposed only on an explicit dispose, not from a finalizer. The base call always
        /// runs afterward, so the form's own components are still released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.etz != null))
            {
                this.etz.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

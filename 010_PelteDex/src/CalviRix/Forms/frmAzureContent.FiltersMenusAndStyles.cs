/*
 * Backs the ribbon buttons, row filters, context menu and row and cell styling of the Azure
 * content form. A local file counts as changed when its hash differs from the blob's stored MD5:
 * the blob's Base64 digest is turned into lowercase hex and compared as text with
 * HelperFunctions.CalculateMD5 of the local file. The handlers share form state: the
 * hideMissingFiles flag read by the row filter, the imageItems, installerItems and PiaItems lists,
 * and the selected tab's caption, which picks the grid to work on. Handlers change item properties
 * first and then refresh the grid, because the grid redraws only on refresh. Context menu items
 * carry their row in Tag so that the click handlers know which item to act on.
 */
using PelteDex.RenraBex;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using Settings = PelteDex.RenraBex.Settings;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        #region BarButtons

        /// <summary>
        /// Checks all files in the current list to determine if they all have different/newer versions in the Azure container
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MarkOutdatedItems(object sender, ItemClickEventArgs e)
        {
            // If any loaded container collections come back, every file in each is checked;
            // otherwise only the list behind the selected tab is checked.
            var items = GetAllLoadedAzureItems(true);
            if (items.Count > 0)
            {
                foreach (var ci in items)
                {
                    foreach (var i in ci.Files)
                    {
                        // Rows with no local copy, blob properties or hash cannot be compared, so
                        // they are unchecked rather than left in their previous state.
                        if (!i.LocalFile.Exists || i.Blob.Properties == null || i.Blob.Properties.ContentMD5 == null)
                        {
                            i.Selected = false;
                            continue;
                        }

                        // The blob's Base64 digest decodes to bytes, and BitConverter.ToString
                        // renders them as uppercase pairs joined by hyphens; e.g. bytes 0x9E,0x10
                        // give "9E-10", which becomes "9e10" once hyphens are removed and the text
                        // is lowercased.
                        var md5 = BitConverter
                            .ToString(Convert.FromBase64String(i.Blob.Properties.ContentMD5))
                            .Replace("-", String.Empty).ToLowerInvariant();

                        // Selected ends up true exactly when the hashes differ, so files that
                        // match are unchecked as well.
                        i.Selected = md5 != HelperFunctions.CalculateMD5(i.LocalFile.FullName);
                    }

                    // Each container's grid is refreshed after its files are processed so the new
                    // check states show; the null-conditional skips containers that have no grid.
                    GetGridControlForContainer(ci.Container)?.RefreshDataSource();
                }
            }
            else
            {
                // single source check
                if (ContentTabs.SelectedTabPage.Text == "Content")
                {
                    // The Content tab applies the same rule to imageItems: checked only when a
                    // local file, blob properties and a hash all exist and the hashes differ.
                    foreach (var i in imageItems)
                    {
                        if (i.LocalFile.Exists && i.Blob.Properties != null && i.Blob.Properties.ContentMD5 != null)
                        {
                            var md5 = BitConverter
                                .ToString(Convert.FromBase64String(i.Blob.Properties.ContentMD5))
                                .Replace("-", String.Empty).ToLowerInvariant();

                            if (md5 != HelperFunctions.CalculateMD5(i.LocalFile.FullName))
                            {
                                i.Selected = true;
                            }
                            else
                            {
                                i.Selected = false;
                            }
                        }
                        else
                        {
                            i.Selected = false;
                        }
                    }

                    // Only the grid for this tab is refreshed.
                    imageGrid.RefreshDataSource();
                }
                else if (ContentTabs.SelectedTabPage.Text == "Installers")
                {
                    // The Installers tab applies the same rule to installerItems; any other tab
                    // caption leaves the selections unchanged.
                    foreach (var i in installerItems)
                    {
                        if (i.LocalFile.Exists && i.Blob.Properties != null && i.Blob.Properties.ContentMD5 != null)
                        {
                            var md5 = BitConverter
                                .ToString(Convert.FromBase64String(i.Blob.Properties.ContentMD5))
                                .Replace("-", String.Empty).ToLowerInvariant();

                            if (md5 != HelperFunctions.CalculateMD5(i.LocalFile.FullName))
                            {
                                i.Selected = true;
                            }
                            else
                            {
                                i.Selected = false;
                            }
                        }
                        else
                        {
                            i.Selected = false;
                        }
                    }

                    installerGrid.RefreshDataSource();
                }
            }

            // Runs on every path, including when no tab branch matched.
            UpdateStatusCaption();
        }

        private void FilterMissingFileRows(object sender, RowFilterEventArgs e)
        {
            // The sender is the view that raises the filter event, so the image and installer
            // grids can share this handler.
            ColumnView view = sender as ColumnView;

            // Filtering works on list source rows rather than visible row handles, so the value is
            // read by ListSourceRow index.
            FileInfo blobFile = view.GetListSourceRowCellValue(e.ListSourceRow, "LocalFile") as FileInfo;

            // Rows are visible by default; a row is hidden only when hideMissingFiles is set and
            // the local file does not exist.
            e.Visible = true;

            // filter down to files that exist unless 'Show all' option selected.
            bool value = (hideMissingFiles && !blobFile.Exists);

            if (value)
            {
                e.Visible = false;
                // Handled tells the grid to use this result for the row in place of its own filter
                // evaluation.
                e.Handled = true;
            }
        }

        /// <summary>
        /// The image grid uses the shared missing-file rule.
        /// </summary>
        private void OnImageRowFilter(object sender, RowFilterEventArgs e)
        {
            FilterMissingFileRows(sender, e);
        }

        /// <summary>
        /// The installer grid uses the same rule as the image grid.
        /// </summary>
        private void OnInstallerRowFilter(object sender, RowFilterEventArgs e)
        {
            FilterMissingFileRows(sender, e);
        }

        private void ToggleHideMissing(object sender, ItemClickEventArgs e)
        {
            // hideMissingFiles is set to the inverse of the check item, so a checked item shows
            // every row and an unchecked one hides rows whose file is missing.
            bool value = hideMissingCheck.Checked;

            if (value)
            {
                hideMissingFiles = false;
            }
            else
            {
                hideMissingFiles = true;
            }

            // refresh grid
            if (ContentTabs.SelectedTabPage.Text == "Content")
            {
                // Refreshing the data source re-runs the row filter for the grid on the selected
                // tab only.
                imageGrid.RefreshDataSource();
            }
            else if (ContentTabs.SelectedTabPage.Text == "Files")
            {
                // refresh whichever grid is showing at the moment
                var gv = GetCurrentGridControl();
                gv?.RefreshDataSource();
            }
            else if (ContentTabs.SelectedTabPage.Text == "Installers")
            {
                installerGrid.RefreshDataSource();
            }
        }


        private void OpenContentFolder(object sender, ItemClickEventArgs e)
        {
            // The current family MRN is joined to the content folder; when that path is an
            // existing file, Explorer opens with it selected through the /select switch, and
            // otherwise Explorer opens the folder itself.
            var file = Path.Combine(Settings.LocalAzureContentFolder, GetCurrentFamilyMrn());
            if (File.Exists(file))
            {
                // The quotes keep paths that contain spaces together as one argument.
                Process.Start("explorer.exe", $"/select,\"{file}\"");
            }
            else
            {
                Process.Start("explorer.exe", $"\"{Settings.LocalAzureContentFolder}\"");
            }
        }

        private void OpenImagesFolder(object sender, ItemClickEventArgs e)
        {
            Process.Start("explorer.exe", $"\"{Settings.LocalAzureImagesFolder}\"");
        }

        private void OpenInstallsFolder(object sender, ItemClickEventArgs e)
        {
            Process.Start("explorer.exe", $"\"{Settings.LocalAzureInstallsFolder}\"");
        }

        /// <summary>
        /// opens Azure storage browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenAzureSite(object sender, ItemClickEventArgs e)
        {
            var url = "https://portal.azure.com/#blade/Microsoft_Azure_Storage/ContainerMenuBlade/overview/storageAccountId/%2Fsubscriptions%2F00000000-0000-0000-0000-000000000000%2FresourceGroups%2Fexample-resource-group%2Fproviders%2FMicrosoft.Storage%2FstorageAccounts%2Fexamplestorage/path/axis/etag/%220x8D9C88E6A4BD305%22";

            // The first URL is kept when Settings.UseAxisFileBlob is true; otherwise the second
            // URL replaces it.
            if (Settings.UseAxisFileBlob)
            {
            }
            else
            {
                url = "https://portal.azure.com/#blade/Microsoft_Azure_Storage/ContainerMenuBlade/overview/storageAccountId/%2Fsubscriptions%2F11111111-1111-1111-1111-111111111111%2FresourceGroups%2Fexample-resource-group-two%2Fproviders%2FMicrosoft.Storage%2FstorageAccounts%2Fexamplestoragetwo/path/axis/etag/%220x8D9C88D144A5625%22";
            }

            // UseShellExecute hands the URL to the shell, so it opens in the default browser and
            // is not run as an executable.
            Process.Start(new ProcessStartInfo(url) {UseShellExecute = true});
        }

        /// <summary>
        /// Popup menu for grid views (used to toggle a row's check box and show its details)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only row menus are rebuilt; column and other grid menus keep their default items.
            if (e.MenuType == GridMenuType.Row)
            {
                // remove all existing menu items
                GridViewMenu gridMenu = e.Menu;
                // The grid's built-in row items are removed so that only the two items below
                // appear.
                gridMenu.Items.Clear();

                // create dynamic items
                // get the base class
                var item = GetCurrentGridView()?.GetRow(e.HitInfo.RowInfo.RowHandle) as LanvaBexFileItem;
                gridMenu.Items.Add(CreateToggleMenuItem("Toggle check box", item));
                gridMenu.Items.Add(CreateInfoMenuItem("Details", item, e));
            }
        }

        private DXMenuItem CreateToggleMenuItem(string text, LanvaBexFileItem item, Image image = null)
        {
            // Tag carries the row item so ToggleSelectedItem can find it without looking at the
            // grid again.
            var menu_item = new DXMenuItem(text, ToggleSelectedItem);
            menu_item.Tag = item;
            return menu_item;
        }

        private DXMenuItem CreateInfoMenuItem(string text, LanvaBexFileItem item, PopupMenuShowingEventArgs popupArgs, Image image = null)
        {
            // The item is stored at index 0 and the popup arguments at index 1; ShowItemInfo reads
            // them back by those positions.
            var parms = new List<Object>() {item, popupArgs};
            var menu_item = new DXMenuItem(text, ShowItemInfo);
            menu_item.Tag = parms;
            return menu_item;
        }

        private void ToggleSelectedItem(object sender, EventArgs e)
        {
            var menuItem = sender as DXMenuItem;
            var item = menuItem?.Tag as LanvaBexFileItem;
            if (item != null)
            {
                // The check box value is flipped directly on the item, and RefreshData then
                // redraws the current view so the change shows.
                item.Selected = !item.Selected;
                var cv = GetCurrentGridView();
                cv?.RefreshData();
            }
        }

        private void ShowItemInfo(object sender, EventArgs e)
        {
            var menuItem = sender as DXMenuItem;
            var argstuff = menuItem?.Tag as List<object>;
            var item = argstuff[0] as LanvaBexFileItem;
            var fileName = argstuff[1] as PopupMenuShowingEventArgs;

            if (item != null)
            {
                var msg = BuildStatusText(item);
                // The field name of the column under the cursor when the menu opened is passed on,
                // or null when no column was hit.
                msg += BuildValidationMessage(item, fileName?.HitInfo?.Column?.FieldName);
                XtraMessageBox.Show(msg, "Details", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void OnUnusedItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void OnUnusedGridEvent(object sender, EventArgs e)
        {
        }

        private void OnUnusedFormEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Downloads the file at the given uri to the local file, ignoring any failure
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="developmentServer"></param>
        /// <param name="localFile"></param>
        private static void DownloadFileSafely(Uri uri, string developmentServer, string localFile)
        {
            // The using block disposes the WebClient once the call returns.
            using (var client = new WebClient())
            {
                try
                {
                    client.DownloadFileCompleted += (sender, e) =>
                    {
                    };

                    // A null uri leaves localFile untouched, and any exception from the download
                    // is caught here so it never reaches the caller.
                    if (uri != null)
                    {
                        client.DownloadFile(uri, localFile);
                    }
                }
                catch (Exception e)
                {
                }
            }
        }

        private void LoadFamilyTypes(object sender, ItemClickEventArgs e)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();
            // A running count of the files processed so far, shown in the status caption.
            var i = 0;

            // using the files that are loaded, here we'll get some other details about them...
            foreach (var item in GetAllLoadedAzureItems(false))
            {
                foreach (var file in item.Files)
                {
                    i++;

                    // The caption is updated for each file so progress stays visible during long
                    // loads.
                    statusItem.Caption = $"{item.Container} ({i} of {item.Files.Count}) - {file.BlobName}";


                    // if typefile exists, read it
                    var typeFile = FindFamilyTypesFile(file, item);

                    // Files with no types file keep their current FamilyTypeNames and
                    // TypeFileVersion.
                    if (typeFile == null || !typeFile.Exists) continue;

                    var FamilyTypes = CalviRix.Class.FamilyTypesFile.Read(typeFile);
                    file.FamilyTypeNames = FamilyTypes.FamilyTypeNames;

                    if (FamilyTypes.HasVersion)
                    {
                        file.TypeFileVersion = FamilyTypes.Version;
                    }
                    else
                    {
                        // "-" marks a types file with no version; ApplyCellStyle colours
                        // TypeFileVersion cells that hold "-" salmon.
                        file.TypeFileVersion = "-";
                    }
                }


                // Each container's grid is refreshed once all of its files are read.
                GetGridControlForContainer(item.Container)?.RefreshDataSource();
            }

            timer.Stop();

            // The suffix is appended to the last progress caption after every container is done.
            statusItem.Caption += " (tidied up)";
        }

        private FileInfo FindFamilyTypesFile(LanvaBexFileItem file, LanvaBexItemCollection item)
        {
            FileInfo verifyFile = null;
            // Extension contains a dot whenever the file has any extension ("door.rfa" gives
            // ".rfa", "door" gives ""). Files with no extension fall back to the first file in the
            // same collection that has one, and the result is null when none does.
            if (file.LocalFile.Extension.Contains("."))
            {
                verifyFile = file.LocalFile;
            }
            else
            {
                var f1 = item.Files.Where(x => x.LocalFile.Extension.Contains(".")).FirstOrDefault();
                if (f1 != null)
                {
                    verifyFile = f1.LocalFile;
                }
            }

            return verifyFile;
        }

        private void SaveTxtVersionSetting(object sender, ItemClickEventArgs e)
        {
            // Settings are reloaded before the change so that Save writes this flag on top of the
            // most recently loaded values.
            Settings.Load();
            Settings.UseTxtVersion = txtVersionCheck.Checked;
            Settings.Save();
        }

        private void ApplyImageRowStyle(object sender, RowStyleEventArgs e)
        {
            // Image rows are read from imageGridView directly rather than from the current view.
            var family = (imageGridView).GetRow(e.RowHandle) as LanvaBexImageItem;
            if (family != null)
            {
                ApplyItemStatusStyle(e, family);
            }
        }

        private void ApplyFileRowStyle(object sender, RowStyleEventArgs e)
        {
            var family = GetCurrentGridView()?.GetRow(e.RowHandle) as LanvaBexFileItem;
            if (family != null)
            {
                ApplyItemStatusStyle(e, family);

                // additionaly - highlight the row if we have no CAD/Revit file for it
                string familyFileName = System.IO.Path.GetFileNameWithoutExtension(family.LocalFile.FullName).ToLower();
                // Runs after the status style, so its background wins. The row turns yellow unless
                // both "<name>-gss" and "<name>-glitch" exist among all file items; e.g.
                // "door.rfa" needs both "door-gss" and "door-glitch".
                if (!GetAllFileItems().Any(x => System.IO.Path.GetFileNameWithoutExtension(x.LocalFile.FullName).ToLower() == familyFileName + "-gss") ||
                    !GetAllFileItems().Any(x => System.IO.Path.GetFileNameWithoutExtension(x.LocalFile.FullName).ToLower() == familyFileName + "-glitch")
                )
                {
                    e.Appearance.BackColor = Color.LightYellow;
                }
            }
        }

        

        /// <summary>
        /// Colours are applied in steps and later assignments win: the sync status gives red or
        /// green, a file that is present locally with an empty blob name gives brown, and finally
        /// purple replaces either when no PIA item matches the family name.
        /// </summary>
        private static void ApplyItemStatusStyle(RowStyleEventArgs e, LanvaBexItemBase file)
        {

            // Determine if it's out of date in azure
            if (file.LocalFile.Exists && file.Blob.Properties != null)
            {
                // The same Base64-to-hex conversion as in MarkOutdatedItems, so the result can be
                // compared with the local hash.
                var md5 = BitConverter
                    .ToString(Convert.FromBase64String(file.Blob.Properties.ContentMD5))
                    .Replace("-", String.Empty).ToLowerInvariant();

                if (md5 != HelperFunctions.CalculateMD5(file.LocalFile.FullName))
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
            // Some of the items will have been renamed - so those warrant highlighting like this
            else if (file.LocalFile.Exists && String.IsNullOrEmpty(file.Blob.Name))
            {
                e.Appearance.ForeColor = Color.Brown;
                e.Appearance.BackColor = Color.LightYellow;
            }

            // highlight if a familyname-text mismatch
            var item = file as LanvaBexFileItem;
            if (item != null)
            {
                // Purple replaces any colour set above when no PiaItems entry has a
                // ProductRevitFamilyName equal to this item's FamilyName.
                if (!PiaItems.Where(x => x.ProductRevitFamilyName == item.FamilyName).Any())
                {
                    e.Appearance.ForeColor = Color.White;
                    e.Appearance.BackColor = Color.Purple;
                }
            }
        }

        /// <summary>
        /// Builds the text form of the same checks and order as ApplyItemStatusStyle, so the
        /// Details dialog describes what the row colour shows; a change to one needs the same
        /// change in the other.
        /// </summary>
        private static string BuildStatusText(LanvaBexItemBase file)
        {
            string msg = string.Empty;

            // Determine if it's out of date in azure
            if (file.LocalFile.Exists && file.Blob.Properties != null)
            {
                var md5 = BitConverter
                    .ToString(Convert.FromBase64String(file.Blob.Properties.ContentMD5))
                    .Replace("-", String.Empty).ToLowerInvariant();

                if (md5 != HelperFunctions.CalculateMD5(file.LocalFile.FullName))
                {
                    msg += "Local file is OLDER than Azure container";
                }
                else
                {
                    msg += "Local file MATCHES Azure container";
                }
            }
            // Some of the items will have been renamed - so those warrant highlighting like this
            else if (file.LocalFile.Exists && String.IsNullOrEmpty(file?.Blob?.Name))
            {
                msg += "Some items have been renamed";
            }

            // highlight if a familyname-text mismatch
            var item = file as LanvaBexFileItem;
            if (item != null)
            {
                if (!PiaItems.Where(x => x.ProductRevitFamilyName == item.FamilyName).Any())
                {
                    // The newline keeps the PIA message on its own line after any sync message.
                    msg += System.Environment.NewLine + "Someone has updated the data in PIA but not yet updated Revit";
                }
            }

            return msg;
        }

        private void ApplyCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Only apply styling to a certain column
            var family = GetCurrentGridView()?.GetRow(e.RowHandle) as LanvaBexFileItem;
            if (family != null)
            {
                // FamilyName cells get grey text when the local file is missing, and a red
                // background when the file name lacks a "-gss" or "-glitch" suffix; e.g.
                // "door-gss.rfa" reduces to "door-gss" and is not marked.
                if (e.Column.FieldName == "FamilyName")
                {
                    if (!family.LocalFile.Exists)
                    {
                        e.Appearance.ForeColor = Color.LightGray;
                    }

                    string familyemName = System.IO.Path.GetFileNameWithoutExtension(family.LocalFile.FullName);
                    if (!familyemName.ToLower().EndsWith("-gss") &&
                        !familyemName.ToLower().EndsWith("-glitch")
                    )
                    {
                        e.Appearance.BackColor = Color.Red;
                    }
                }

                if (e.Column.FieldName == "FamilyTitle")
                {
                    // FamilyTitle follows the opposite rule from FamilyName: it turns red when
                    // FamilyName does end with one of the suffixes.
                    if (family.FamilyName.ToLower().EndsWith("-gss") ||
                        family.FamilyName.ToLower().EndsWith("-glitch")
                    )
                    {
                        e.Appearance.BackColor = Color.Red;
                    }
                }

                if (e.Column.FieldName == "ImagePngFilePath")
                {
                    // The image path cell turns salmon when no image item shares this row's
                    // MrnPath.
                    if (imageItems.Where(x => x.MrnPath == family.MrnPath).FirstOrDefault() == null)
                    {
                        e.Appearance.BackColor = Color.Salmon;
                    }
                }

                if (e.Column.FieldName == "TypeFileVersion")
                {
                    if (!family.LocalFile.Exists)
                    {
                        e.Appearance.BackColor = Color.LightYellow;
                    }

                    // This check comes after the missing-file check, so a "-" version shows salmon
                    // even when the file is also missing.
                    if (family.TypeFileVersion == "-")
                    {
                        e.Appearance.BackColor = Color.Salmon;
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Drives the content manager form's status text, grid edit posting, settings dialog and blob
 * downloads, and builds file watchers for the local download folders. Each branch is picked by the
 * selected tab's caption: the two fixed tabs for installers and images, the data-source tab, and
 * any other tab, which is treated as a container listing. The download handlers share the form's
 * status item: each writes an "n/total name" progress caption for every item, then calls
 * RefreshContent and appends " - COMPLETE". The static watcher factories reload settings and
 * return null when the target folder does not exist yet, so callers must check for null.
 */
using PelteDex.PluginSettings;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private void RefreshStatusCaption()
        {
            // The tab caption picks the branch. Counts use the N0 format, so 1234 items show as
            // "1,234" under an English culture. For example, 3 installers with 1 checked gives "3
            // Files | 1 Selected".
            if (GetSelectedTabName() == "Azure Blob: Installers")
            {
                statusItem.Caption = $"{installerItems.Count:N0} Files | {installerItems.Count(a => a.Selected):N0} Selected";
                Text = "Content Manager - Installers";
            }
            else if (GetSelectedTabName() == "Azure Blob: Images")
            {
                statusItem.Caption = $"{imageItems.Count:N0} Files | {imageItems.Count(a => a.Selected):N0} Selected";
                Text = "Content Manager - Images";
            }
            else
            if (GetSelectedTabName() == "PIA DataSource: DataSourceItem")
            {
                Text = "Content Manager - PIA DataSource";
                statusItem.Caption = $"{PiaItems.Count:N0} Files";
            }
            else
            { 
                 // A ".rfa" ending is matched without regard to case, so "Door.RFA" counts as a
                 // family. With 10 files of which 4 end in .rfa, the caption is "10 files | 4
                 // families". If GetSelectedItemCollection returns null, both counts print as
                 // empty text.
                 statusItem.Caption = $"{GetSelectedItemCollection()?.Files.Count:N0} files | {GetSelectedItemCollection()?.Files?.Count(l => l.BlobName.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase)):N0} families";

                if (ShowFirstLastCheck.Checked)
                {
                    // With the first-and-last option checked, the title names the range of
                    // containers. An empty containerNames would make First throw here.
                    Text = "Content Manager - Container: " + containerNames.First() + " to " + containerNames.Last();
                }
                else
                {
                    Text = "Content Manager - Container: " + GetSelectedItemCollection()?.Container;
                }
            }
        }

        /// <summary>
        /// PostEditor commits the value in the open cell editor, and UpdateCurrentRow is called
        /// only when that succeeds. The named image and installer views are used only when
        /// GetCurrentGridView returns null. The caption is refreshed afterwards so that the
        /// selected counts include the edit.
        /// </summary>
        private void PostEditsAndUpdateRow(object sender, EventArgs e)
        {
            if (GetCurrentGridView() != null)
            {
                if (GetCurrentGridView().PostEditor())
                    GetCurrentGridView().UpdateCurrentRow();
            }
            else
            if (tabControl.SelectedTabPage.Text == "Azure Blob: Images")
            {
                if (imagesView.PostEditor())
                    imagesView.UpdateCurrentRow();
            }
            else
            if (tabControl.SelectedTabPage.Text == "Azure Blob: Installers")
            {
                if (filesGridView.PostEditor())
                    filesGridView.UpdateCurrentRow();
            }

            RefreshStatusCaption();
        }

        private void OpenSettings(object sender, ItemClickEventArgs e)
        {
            // The dialog gets the current cache flag and a new list of the container names.
            // Cancelling leaves useCache unchanged and skips the reload.
            var settingsDialog = new frmAzureContentSettings(useCache, containerNames.ToList());
            if (settingsDialog.ShowDialog(this) == DialogResult.OK)
            {
                useCache = settingsDialog.GetUseRedisCache();
                RefreshContent(true);
            }
        }

        /// <summary>
        /// Downloads only the selected files of the current tab into a subfolder named after that
        /// tab under LocalAzureContentFolder. Create does nothing if the folder already exists.
        /// </summary>
        private void DownloadContentFiles(object sender, ItemClickEventArgs e)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, GetSelectedTabName()));
                directoryInfo.Create();

                // If there is no selection, nothing is downloaded and the refresh and COMPLETE
                // suffix are skipped.
                if (directoryInfo.Exists && GetSelectedFiles() != null)
                {
                    var position = 0;

                    foreach (var lanvaBexFileItem in GetSelectedFiles())
                    {
                        // The position counter still advances for items with a blank name, so the
                        // progress count matches the list total, e.g. "3/10 Door.rfa".
                        position++;
                        statusItem.Caption = $"{position}/{GetSelectedFiles().Count} {lanvaBexFileItem.BlobName}";
                        if (string.IsNullOrEmpty(lanvaBexFileItem.BlobName))
                        {
                        }
                        else
                        {
                            var fileInfo = new FileInfo(Path.Combine(directoryInfo.FullName, lanvaBexFileItem.BlobName));

                            var NoRedis = false;
                            // The tab name is passed as the container name, and the returned
                            // metadata replaces the item's Metadata.
                            lanvaBexFileItem.Metadata = HelperFunctions.DownloadBlob(GetSelectedTabName(), lanvaBexFileItem, out NoRedis, null);

                            // Downloads run on the UI thread, so DoEvents lets the form repaint
                            // the progress caption between files.
                            Application.DoEvents();
                        }
                    }

                    RefreshContent(false);
                    // The suffix is appended to whatever caption RefreshContent leaves in place.
                    statusItem.Caption += " - COMPLETE";
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop at the failing item and shows its message. Files
                // fetched before it stay on disk.
                XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the content download, this goes through every image item, selected or not, and
        /// fetches from imageContainer into LocalAzureImagesFolder.
        /// </summary>
        private void DownloadImageFiles(object sender, ItemClickEventArgs e)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(Settings.LocalAzureImagesFolder);
                directoryInfo.Create();

                if (directoryInfo.Exists)
                {
                    var position = 0;

                    foreach (var lanvaBexFileItem in imageItems)
                    {
                        position++;
                        statusItem.Caption = $"{position}/{imageItems.Count} {lanvaBexFileItem.BlobName}";
                        if (string.IsNullOrEmpty(lanvaBexFileItem.BlobName))
                        {
                        }
                        else
                        {
                            var fileInfo = new FileInfo(Path.Combine(directoryInfo.FullName, lanvaBexFileItem.BlobName));

                            // Converts the base64 ContentMD5 into lowercase hex without dashes,
                            // e.g. bytes 0A-1B become "0a1b". A 16-byte MD5 gives 32 characters. A
                            // missing value gives an empty string; a malformed value throws into the
                            // catch below, which stops the rest of the loop.
                            var contentMd5 = string.IsNullOrEmpty(lanvaBexFileItem.Blob.Properties.ContentMD5) ? string.Empty : BitConverter.ToString(Convert.FromBase64String(lanvaBexFileItem.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();

                            var NoRedis = false;
                            lanvaBexFileItem.Metadata = HelperFunctions.DownloadBlob(imageContainer, lanvaBexFileItem, out NoRedis, null);

                            Application.DoEvents();
                        }
                    }

                    // This handler refreshes with true, while the content and installer downloads
                    // pass false.
                    RefreshContent(true);
                    statusItem.Caption += " - COMPLETE";
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Downloads every installer item from installerContainer into LocalAzureInstallsFolder,
        /// with the same progress and error handling as the image download.
        /// </summary>
        private void DownloadInstallerFiles(object sender, ItemClickEventArgs e)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
                directoryInfo.Create();

                if (directoryInfo.Exists)
                {
                    var position = 0;

                    foreach (var lanvaBexFileItem in installerItems)
                    {
                        position++;
                        statusItem.Caption = $"{position}/{installerItems.Count} {lanvaBexFileItem.BlobName}";
                        if (string.IsNullOrEmpty(lanvaBexFileItem.BlobName))
                        {
                        }
                        else
                        {
                            var fileInfo = new FileInfo(Path.Combine(directoryInfo.FullName, lanvaBexFileItem.BlobName));

                            // The conversion works the same way as in the image loop, so a
                            // malformed base64 value also ends this loop through the catch.
                            var contentMd5 = string.IsNullOrEmpty(lanvaBexFileItem.Blob.Properties.ContentMD5) ? string.Empty : BitConverter.ToString(Convert.FromBase64String(lanvaBexFileItem.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();

                            var NoRedis = false;
                            lanvaBexFileItem.Metadata = HelperFunctions.DownloadBlob(installerContainer, lanvaBexFileItem, out NoRedis, null);

                            Application.DoEvents();
                        }
                    }

                    RefreshContent(false);
                    statusItem.Caption += " - COMPLETE";
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// When GetGridControls returns any grids, all of them are refreshed. Otherwise only the
        /// grid for the image or installer tab is refreshed, and any other tab gets no refresh.
        /// </summary>
        private void RefreshGrids(object sender, ItemClickEventArgs e)
        {
            if (GetGridControls().Count > 0)
            {
                foreach (var gridControl in GetGridControls())
                {
                    gridControl.RefreshDataSource();
                }
            }
            else
            if (tabControl.SelectedTabPage.Text == "Azure Blob: Images")
            {
                imagesGrid.RefreshDataSource();
            }
            else
            if (tabControl.SelectedTabPage.Text == "Azure Blob: Installers")
            {
                installersGrid.RefreshDataSource();
            }
        }

        private void ReloadContent(object sender, ItemClickEventArgs e)
        {
            // Reloads with false, the same argument the content and installer downloads use.
            RefreshContent(false);
        }

        /// <summary>
        /// Settings are reloaded first so that the folder path is current. The watcher covers the
        /// container's subfolder and everything below it, and raises events as soon as it is
        /// returned. It returns null until the folder exists, which DownloadContentFiles creates.
        /// The caller owns the returned watcher and must dispose it.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureContentFolder(string container)
        {
            Settings.Load();
            var directoryInfo = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, container));

            return directoryInfo.Exists ? new FileSystemWatcher(Path.Combine(Settings.LocalAzureContentFolder, container))
            {
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security,
                Filter = "*.*",
                IncludeSubdirectories = true,
                EnableRaisingEvents = true
            } : null;
        }

        /// <summary>
        /// Same pattern as the container watcher, rooted at LocalAzureImagesFolder. It returns null
        /// until DownloadImageFiles or other code creates that folder.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureImagesFolder()
        {
            Settings.Load();
            var directoryInfo = new DirectoryInfo(Settings.LocalAzureImagesFolder);

            return directoryInfo.Exists ? new FileSystemWatcher(Settings.LocalAzureImagesFolder)
            {
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security,
                Filter = "*.*",
                IncludeSubdirectories = true,
                EnableRaisingEvents = true
            } : null;
        }
        /// <summary>
        /// Same pattern rooted at LocalAzureInstallsFolder. It returns null while that folder is
        /// missing, and the caller owns the returned watcher.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureInstallsFolder()
        {
            Settings.Load();
            var directoryInfo = new DirectoryInfo(Settings.LocalAzureInstallsFolder);

            return directoryInfo.Exists ? new FileSystemWatcher(Settings.LocalAzureInstallsFolder)
            {
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security,
                Filter = "*.*",
                IncludeSubdirectories = true,
                EnableRaisingEvents = true
            } : null;
        }
    }
}

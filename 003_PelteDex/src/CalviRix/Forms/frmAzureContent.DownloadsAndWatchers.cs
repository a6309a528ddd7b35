/*
 * Drives the Azure content form's status bar, window title, grid commits and blob downloads, and
 * builds file watchers on the local download folders. The view string from PluginTypeViewChecked
 * chooses which item list RefreshStatus counts and where DownloadContent puts its files. Each
 * download handler walks one item list on the UI thread, stores each blob's returned Metadata,
 * then calls RefreshAzureContent and appends COMPLETE to the status caption. The settings dialog
 * and the reload button also end in RefreshAzureContent. The static Watch helpers reload settings
 * first and return null when the target folder does not exist.
 */
using PelteDex.PluginSettings;
using CalviRix.AxisClasses.Controls;
using TelnoBex.PIAAPI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using log4net;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using PluginSettings = PelteDex.PluginSettings;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Each named view sets its caption and title and returns, so only one branch runs. For
        /// example, with "Content" and 5 installerItems of which 2 are Selected, the caption reads
        /// "Images: 5, Active: 2".
        /// </summary>
        private void RefreshStatus()
        {
            if (PluginTypeViewChecked() == "Content")
            {
                statusItem.Caption =
                    $"Images: {installerItems.Count}, " +
                    $"Active: {installerItems.Count(x => x.Selected)}";
                Text = "Axis Azure Content Files";
                return;
            }

            if (PluginTypeViewChecked() == "Image")
            {
                statusItem.Caption =
                    $"Images: {imageItems.Count}, " +
                    $"Active: {imageItems.Count(x => x.Active == true)}";
                Text = "Axis Azure Images Files";
                return;
            }

            // The installer view shows only a count of compactItems, with no active or selected
            // figure.
            if (PluginTypeViewChecked() == "Installer")
            {
                statusItem.Caption =
                    $"Revit Versions: {compactItems.Count}";

                Text = "Axis Installers Files";
                return;
            }


            // Any other view string falls through to here. If operatorSelected() returns null, the
            // null-conditional yields null, which interpolates as empty text, giving "Files: ,
            // Selected: ".
            statusItem.Caption =
                $"Files: {operatorSelected()?.Files.Count}, " +
                $"Selected: {operatorSelected()?.Files.Count(a => a.Selected)}";

            // With the filter on, the title shows the first and last container names as a range.
            // containers must hold at least one name here, because First and Last throw on an
            // empty sequence.
            if (filterCheck.Checked)
            {
                Text =
                    $"Axis Azure Content Files. Container: {containers.First()}-{containers.Last()}";
            }
            else
            {
                Text = $"Axis Azure Content Files. Container: {operatorSelected()?.Container}";
            }
        }

        /// <summary>
        /// Posting the active editor and updating the row pushes a just-toggled checkbox into the
        /// bound data before RefreshStatus counts Selected or Active items. Without it, the counts
        /// would lag one click behind.
        /// </summary>
        private void OnTabSelectedChanged(object a, EventArgs b)
        {
            if (GetCurrentGridView() != null)
            {
                if (GetCurrentGridView().PostEditor()) //Force Commit for Checkbox binding
                {
                    GetCurrentGridView().UpdateCurrentRow();
                }
            }
            else
            {
                // When no current grid view is found, the view is chosen by the tab caption text,
                // so renaming a tab page changes which grid gets committed.
                if (ContentTabControl.SelectedTabPage.Text == "Image")
                {
                    if (imageGridView.PostEditor()) //Force Commit for Checkbox binding
                    {
                        imageGridView.UpdateCurrentRow();
                    }
                }
                else if (ContentTabControl.SelectedTabPage.Text == "Content")
                {
                    if (installView.PostEditor()) //Force Commit for Checkbox binding
                    {
                        installView.UpdateCurrentRow();
                    }
                }
            }

            RefreshStatus();
        }

        private void OpenSettings(object a, ItemClickEventArgs b)
        {
            // The dialog receives the current cache flag and a new list built from containers. The
            // form reads nothing back unless the user confirms.
            frmAzureContentSettings azureContentSettings = new frmAzureContentSettings(useRedisCache, containers.ToList());

            if (azureContentSettings.ShowDialog(this) == DialogResult.OK)
            {
                // Only on OK is the cache flag taken from the dialog and a full refresh run with
                // true. Cancel leaves every field as it was.
                useRedisCache = azureContentSettings.GetUseRedisCache();
                RefreshAzureContent(true);
            }
        }

        private void DownloadContent(object a, ItemClickEventArgs b)
        {
            try
            {
                // The target is the content folder plus the current view name, for example
                // "<content folder>\Content". Create does nothing if the folder already exists.
                DirectoryInfo DirInfo = new DirectoryInfo(
                    Path.Combine(PluginSettings.Settings.LocalAzureContentFolder, PluginTypeViewChecked()));

                DirInfo.Create();

                int index = 0;

                // A null item list skips the whole loop, so no refresh or COMPLETE text follows.
                bool exists = DirInfo.Exists && operatorItems() != null;

                if (exists)
                {
                    foreach (LanvaBexFileItem item in operatorItems())
                    {
                        index++;
                        // The progress text is set before the empty-name check, so skipped items
                        // still advance the index. For example, item 3 of 10 shows "Progress: 3 of
                        // 10: name".
                        statusItem.Caption = $"Progress: {index} of {operatorItems().Count}: {item.BlobName}";
                        if (string.IsNullOrEmpty(item.BlobName))
                            continue;
                        FileInfo fileInfo = new FileInfo(Path.Combine(DirInfo.FullName, item.BlobName));

                        // The current view string is passed as the container name. Whatever
                        // DownloadBlob returns replaces the item's Metadata.
                        item.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(
                            PluginTypeViewChecked(),
                            item,
                            out bool iscancelled,
                            null);

                        // The loop runs on the UI thread. DoEvents lets the status caption repaint
                        // between blobs and lets other queued UI messages run meanwhile.
                        Application.DoEvents();
                    }

                    // The refresh happens only after every item has been tried. COMPLETE is
                    // appended to the last progress text, for example "Progress: 10 of 10: name
                    // COMPLETE".
                    RefreshAzureContent(false);

                    statusItem.Caption = $"{statusItem.Caption}  COMPLETE";
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole download at that item. Items handled before it keep
                // their new Metadata, but no refresh runs.
                XtraMessageBox.Show(ex.Message);
            }
        }

        private void DownloadImages(object a, ItemClickEventArgs b)
        {
            try
            {
                // Images go straight into the configured images folder, with no view-name
                // subfolder.
                DirectoryInfo DirInfo = new DirectoryInfo(
                    PluginSettings.Settings.LocalAzureImagesFolder);

                DirInfo.Create();

                int index = 0;

                bool exists = DirInfo.Exists;

                if (exists)
                {
                    foreach (LanvaBexImageItem item in imageItems)
                    {
                        index++;
                        statusItem.Caption = $"Progress: {index} of {imageItems.Count}: {item.BlobName}";
                        if (string.IsNullOrEmpty(item.BlobName))
                            continue;
                        FileInfo fileInfo = new FileInfo(Path.Combine(DirInfo.FullName, item.BlobName));

                        // ContentMD5 is base64 of a 16-byte hash, which becomes 32 lowercase hex
                        // characters without dashes. A missing value gives null, and a malformed
                        // value throws here and ends the whole loop through the catch.
                        string md5blob = item.Blob.Properties.ContentMD5 == null
                            ? null
                            : BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5))
                            .Replace("-", string.Empty)
                            .ToLowerInvariant();

                        // The blob is fetched from the imagesContainer field rather than from the
                        // view string.
                        item.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(imagesContainer,
                            item, out bool iscancelled, null);

                        System.Windows.Forms.Application.DoEvents();
                    }

                    // Unlike the content and installer downloads, the images path refreshes with
                    // true.
                    RefreshAzureContent(true);
                    statusItem.Caption = $"{statusItem.Caption}  COMPLETE";
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }

        private void DownloadInstalls(object a, ItemClickEventArgs b)
        {
            try
            {
                // Installers follow the same flow as images, using the installs folder and the
                // installsContainer field.
                DirectoryInfo DirInfo = new DirectoryInfo(
                    PluginSettings.Settings.LocalAzureInstallsFolder);

                DirInfo.Create();

                int index = 0;

                bool exists = DirInfo.Exists;

                if (exists)
                {
                    foreach (LanvaBexInstallerItem item in installerItems)
                    {
                        index++;
                        // The count in the progress text is installerItems.Count, so blank-named
                        // installers are counted but not downloaded.
                        statusItem.Caption =
                            $"Progress: {index} of {installerItems.Count}: {item.BlobName}";
                        if (string.IsNullOrEmpty(item.BlobName))
                            continue;
                        FileInfo fileInfo = new FileInfo(Path.Combine(DirInfo.FullName, item.BlobName));

                        // Same base64-to-hex conversion as for images, for example 16 bytes giving
                        // 32 hex characters. A missing hash gives null.
                        string md5blob = item.Blob.Properties.ContentMD5 == null
                            ? null
                            : BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5))
                            .Replace("-", string.Empty)
                            .ToLowerInvariant();


                        item.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(installsContainer,
                            item, out bool iscancelled, null);

                        Application.DoEvents();
                    }

                    // This refresh passes false, as content downloads do.
                    RefreshAzureContent(false);
                    statusItem.Caption = $"{statusItem.Caption}  COMPLETE";
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This only rebinds the grids to their current data and does not fetch from Azure. When
        /// gridViewList is empty, it falls back to the grid of the selected tab, chosen by caption.
        /// </summary>
        private void RefreshData2(object a, ItemClickEventArgs b)
        {
            if (gridViewList().Count > 0)
            {
                foreach (GridControl item in gridViewList())
                {
                    item.RefreshDataSource();
                }
            }
            else
            {
                if (ContentTabControl.SelectedTabPage.Text == "Image")
                {
                    imageGrid.RefreshDataSource();
                }
                else if (ContentTabControl.SelectedTabPage.Text == "Content")
                {
                    installGrid.RefreshDataSource();
                }
            }
        }

        private void OnReloadClicked(object a, ItemClickEventArgs b)
        {
            // Reload runs the refresh with false, the same argument used after content and
            // installer downloads.
            RefreshAzureContent(false);
        }

        //================================
        //========= Helper Funcs =========
        //================================   

        public static FileSystemWatcher WatchLocalAzureContentFolder(string container)
        {
            // Settings are reloaded first, so the watched path reflects any change saved since the
            // form opened.
            Settings.Load();

            DirectoryInfo DirInfo = new DirectoryInfo(Path.Combine(PluginSettings.Settings.LocalAzureContentFolder,
                container));

            // A missing folder gives null rather than a watcher. Callers must check for null
            // before attaching handlers.
            if (DirInfo.Exists == false)
            {
                return null;
            }

            // The watcher covers every file and subfolder and listens to all the listed change
            // kinds. Because EnableRaisingEvents is set in the initializer, it is live on return.
            // No handlers are attached here, and the caller holds the only reference.
            FileSystemWatcher watcher = new FileSystemWatcher(Path.Combine(PluginSettings.Settings
                .LocalAzureContentFolder, container))
            {
                NotifyFilter = NotifyFilters.FileName
                               | NotifyFilters.DirectoryName
                               | NotifyFilters.Attributes
                               | NotifyFilters.Size
                               | NotifyFilters.LastWrite
                               | NotifyFilters.LastAccess
                               | NotifyFilters.CreationTime
                               | NotifyFilters.Security,

                Filter = "*.*",
                IncludeSubdirectories = true,
                EnableRaisingEvents = true
            };

            return watcher;
        }

        public static FileSystemWatcher WatchLocalAzureImagesFolder()
        {
            // This follows the same steps as the content watcher but uses the images folder
            // directly, with no container subfolder.
            Settings.Load();

            DirectoryInfo DirInfo = new DirectoryInfo(PluginSettings.Settings.LocalAzureImagesFolder);

            if (DirInfo.Exists == false)
            {
                return null;
            }

            FileSystemWatcher watcher = new FileSystemWatcher(PluginSettings.Settings.LocalAzureImagesFolder)
            {
                NotifyFilter = NotifyFilters.FileName
                               | NotifyFilters.DirectoryName
                               | NotifyFilters.Attributes
                               | NotifyFilters.Size
                               | NotifyFilters.LastWrite
                               | NotifyFilters.LastAccess
                               | NotifyFilters.CreationTime
                               | NotifyFilters.Security,

                Filter = "*.*",
                IncludeSubdirectories = true,
                EnableRaisingEvents = true
            };

            return watcher;
        }

        public static FileSystemWatcher WatchLocalAzureInstallsFolder()
        {
            // This is the same pattern for the installs folder, with null returned when the folder
            // is absent.
            Settings.Load();

            DirectoryInfo DirInfo = new DirectoryInfo(PluginSettings.Settings.LocalAzureInstallsFolder);

            if (DirInfo.Exists == false)
            {
                return null;
            }

            FileSystemWatcher watcher = new FileSystemWatcher(PluginSettings.Settings.LocalAzureInstallsFolder)
            {
                NotifyFilter = NotifyFilters.FileName
                               | NotifyFilters.DirectoryName
                               | NotifyFilters.Attributes
                               | NotifyFilters.Size
                               | NotifyFilters.LastWrite
                               | NotifyFilters.LastAccess
                               | NotifyFilters.CreationTime
                               | NotifyFilters.Security,

                Filter = "*.*",
                IncludeSubdirectories = true,
                EnableRaisingEvents = true
            };

            return watcher;
        }
    }
}

/*
 * Ribbon button handlers and static helpers for the three blob lists this form shows: content
 * items, images and installers. Download handlers walk a whole list, hand each named blob to
 * HelperFunctions.DownloadBlob and keep the metadata it returns. The upload handler sends only the
 * selected rows of the active tab through HelperFunctions.UploadBlob. All handlers run on the UI
 * thread, report progress through statusItem.Caption and call RefreshContent afterwards. The
 * static Watch methods build FileSystemWatchers over the local mirror folders and return null when
 * a folder is missing, so callers must check for null.
 */
using PelteDex.RenraBex;
using CalviRix.Class;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraEditors;
using log4net;
using log4net.Repository.Hierarchy;
using Microsoft.ApplicationInsights.Extensibility;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// RefreshContent runs only when the settings dialog returns OK, so cancelling leaves the
        /// lists and grids as they were.
        /// </summary>
        private void OnSettingsClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var frm = new frmAzureContentSettings();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                RefreshContent(true);
            }
        }

        /// <summary>
        /// Downloads every entry in blobItems, not only selected ones, into a subfolder of the
        /// local content folder named by ItemVersion. The first failing blob throws, ends the loop
        /// and goes to the message box. In that case RefreshContent and the "Complete!" suffix are
        /// skipped, and files already downloaded stay on disk.
        /// </summary>
        private void OnDownloadContentClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                var dir = new DirectoryInfo(System.IO.Path.Combine(Settings.LocalAzureContentFolder, ItemVersion));
                // Create does nothing when the folder already exists, so repeated downloads reuse
                // the same version folder.
                dir.Create();
                if (dir.Exists)
                {
                    var i = 0;
                    foreach (LanvaBexItem file in blobItems)
                    {
                        // The counter rises before the name check, so unnamed entries still use a
                        // number. With three entries where the second has no BlobName, the caption
                        // shows 1 of 3, 2 of 3 and 3 of 3, but only two downloads happen.
                        i++;
                        statusItem.Caption = string.Format("{0} of {1}... {2}", i, blobItems.Count, file.BlobName);
                        if (!string.IsNullOrEmpty(file.BlobName))
                        {
                            var local = new FileInfo(Path.Combine(dir.FullName, file.BlobName));
                            var isChanged = false;
                            // DownloadBlob's return value replaces the item's Metadata, so the
                            // grid shows what the download reported.
                            file.Metadata = HelperFunctions.DownloadBlob(ItemVersion, file, out isChanged);
                            // DoEvents lets the form repaint the status caption between blobs,
                            // because this loop blocks the UI thread.
                            Application.DoEvents();
                        }
                    }
                    RefreshContent(false);
                    statusItem.Caption = statusItem.Caption + " Complete!";
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as the content download, but for imageItems. It targets the flat images folder
        /// with no version subfolder, passes ImageVersion to DownloadBlob and finishes with
        /// RefreshContent(true) rather than false.
        /// </summary>
        private void OnDownloadImagesClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                var dir = new DirectoryInfo(Settings.LocalAzureImagesFolder);
                dir.Create();
                if (dir.Exists)
                {
                    var i = 0;
                    foreach (LanvaBexImageItem file in imageItems)
                    {
                        i++;
                        statusItem.Caption = string.Format("{0} of {1}... {2}", i, imageItems.Count, file.BlobName);
                        if (!string.IsNullOrEmpty(file.BlobName))
                        {
                            var local = new FileInfo(Path.Combine(dir.FullName, file.BlobName));
                            // ContentMD5 is Base64 of the raw digest; this turns it into lowercase
                            // hex with no dashes. A blob with no MD5 property gives an empty string.
                            var remoteHash = string.IsNullOrEmpty(file.Blob.Properties.ContentMD5) ? string.Empty : BitConverter.ToString(Convert.FromBase64String(file.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                            var isChanged = false;
                            file.Metadata = HelperFunctions.DownloadBlob(ImageVersion, file, out isChanged);
                            Application.DoEvents();
                        }
                    }
                    RefreshContent(true);
                    statusItem.Caption = statusItem.Caption + " Complete!";
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same flow for installerItems into the installs folder using InstallerVersion. On success
        /// it ends with RefreshContent(false).
        /// </summary>
        private void OnDownloadInstallsClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                var dir = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
                dir.Create();
                if (dir.Exists)
                {
                    var i = 0;
                    foreach (LanvaBexInstallerItem file in installerItems)
                    {
                        i++;
                        statusItem.Caption = string.Format("{0} of {1}... {2}", i, installerItems.Count, file.BlobName);
                        if (!string.IsNullOrEmpty(file.BlobName))
                        {
                            var local = new FileInfo(Path.Combine(dir.FullName, file.BlobName));
                            // Same Base64-to-hex conversion as in the image download.
                            var remoteHash = string.IsNullOrEmpty(file.Blob.Properties.ContentMD5) ? string.Empty : BitConverter.ToString(Convert.FromBase64String(file.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                            var isChanged = false;
                            file.Metadata = HelperFunctions.DownloadBlob(InstallerVersion, file, out isChanged);
                            Application.DoEvents();
                        }
                    }
                    RefreshContent(false);
                    statusItem.Caption = statusItem.Caption + " Complete!";
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Tab indices 0, 1 and 2 map to the content, images and installs grids. Any other index
        /// refreshes nothing. Only the grid's view of its current data source is refreshed, and the
        /// blob lists are not reloaded.
        /// </summary>
        private void OnRefreshActiveTabClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (contentTabs.SelectedTabPageIndex == 0)
                ItemGrid.RefreshDataSource();
            else if (contentTabs.SelectedTabPageIndex == 1)
                imagesGrid.RefreshDataSource();
            else if (contentTabs.SelectedTabPageIndex == 2)
                installsGrid.RefreshDataSource();
        }

        private void OnEndOperationClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            RefreshContent(false);
        }

        /// <summary>
        /// Settings.Load runs first because this static method may be called without a form
        /// instance, and the folder path comes from the loaded settings.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureContentFolder(string container)
        {
            Settings.Load();
            var containerDir = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, container));
            if (!containerDir.Exists)
            {
                // A missing container folder yields null rather than creating it, so the watcher
                // only covers folders a download has already made.
                return null;
            }
            var fw = new FileSystemWatcher(Path.Combine(Settings.LocalAzureContentFolder, container));
            // All eight notify flags are set, so renames, edits, attribute changes and access-time
            // updates all raise events.
            fw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
            fw.Filter = "*.rfa";
            fw.IncludeSubdirectories = true;
            // The watcher starts raising events before it returns, and events fired before the
            // caller attaches handlers are not observed.
            fw.EnableRaisingEvents = true;
            return fw;
        }

        public static FileSystemWatcher WatchLocalAzureImagesFolder()
        {
            Settings.Load();
            var containerDir = new DirectoryInfo(Settings.LocalAzureImagesFolder);
            if (!containerDir.Exists)
            {
                return null;
            }
            var fw = new FileSystemWatcher(Settings.LocalAzureImagesFolder);
            fw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
            // The images and installs watchers, unlike the content watcher's .rfa filter, raise
            // events for all files in those folders.
            fw.Filter = "*.*";
            fw.IncludeSubdirectories = true;
            fw.EnableRaisingEvents = true;
            return fw;
        }

        public static FileSystemWatcher WatchLocalAzureInstallsFolder()
        {
            Settings.Load();
            var containerDir = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
            if (!containerDir.Exists)
            {
                return null;
            }
            var fw = new FileSystemWatcher(Settings.LocalAzureInstallsFolder);
            fw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
            fw.Filter = "*.*";
            fw.IncludeSubdirectories = true;
            fw.EnableRaisingEvents = true;
            return fw;
        }

        /// <summary>
        /// Uploads the selected rows of the active tab. The finally block calls
        /// RefreshContent(false) on every path, including a cancelled dialog or an exception
        /// part-way through.
        /// </summary>
        private void OnUploadClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The default version is the current UTC time in whole seconds since the Unix
                // epoch, written as a decimal string.
                DateTimeOffset localTime = System.DateTime.UtcNow;
                long unixTime = localTime.ToUnixTimeSeconds();

                var frm = new frmAzureUpload(false);
                frm.AxisVersion = unixTime.ToString();
                var ver = Assembly.GetExecutingAssembly().GetName().Version;
                var i = 0;
                var uploaded = 0;
                // Only the content tab asks the dialog to show its version message. After OK, the
                // version and comment are read back from the dialog and stamped on every selected
                // item.
                if (contentTabs.SelectedTabPageIndex == 0)
                {
                    frm.VersionMessage = true;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        var ls = blobItems.Where(o => o.IsSelected).ToList();
                        var dir = new DirectoryInfo(System.IO.Path.Combine(Settings.LocalAzureContentFolder, ItemVersion));
                        dir.Create();
                        if (dir.Exists)
                        {
                            foreach (LanvaBexItem item in ls)
                            {
                                i++;
                                item.AxisVersion = frm.AxisVersion;
                                item.VersionComment = frm.VersionComment;
                                // A row with no blob name takes its local file name, so a file
                                // that exists only locally is uploaded under that name.
                                if (string.IsNullOrEmpty(item.BlobName)) item.BlobName = item.LocalFile.Name;

                                statusItem.Caption = string.Format("{0} of {1}... {2}", i, ls.Count, item.BlobName);
                                if (item.LocalFile != null && item.LocalFile.Exists)
                                {
                                    // When a type file is found beside the item, its version may
                                    // override the item's version or be rewritten to match it
                                    // before upload.
                                    var typeFileInfo = FindTypeFile(item);
                                    if (typeFileInfo.Exists)
                                    {
                                        var typeFile = FamilyTypesFile.Read(typeFileInfo);
                                        // With the checkbox ticked, the type file's version wins
                                        // and the file is left unchanged.
                                        if (useTxtVersionItem.Checked && typeFile.HasVersion)
                                        {
                                            item.AxisVersion = typeFile.Version;
                                        }
                                        else if (item.LocalFile.Extension.Contains("rfa") && typeFile.HasVersion && typeFile.Version != item.AxisVersion &&
                                            typeFile.UpdateVersion(item.AxisVersion))
                                        {
                                            item.TypeFileVersion = typeFile.Version;
                                            typeFile.Save();
                                        }
                                    }

                                    // The item's existing Metadata and Blob are passed along with
                                    // the local file, and the destination is named by ItemVersion.
                                    HelperFunctions.UploadBlob(ItemVersion, item.BlobName, item.LocalFile, item.Metadata, item.Blob);
                                    uploaded++;
                                    Application.DoEvents();
                                }
                            }
                        }
                    }
                }
                else if (contentTabs.SelectedTabPageIndex == 1)
                {
                    // Images get no version message in the dialog, but the same version and
                    // comment are copied onto each selected row.
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        var ls = imageItems.Where(o => o.Selected).ToList();
                        var dirImages = new DirectoryInfo(Settings.LocalAzureImagesFolder);
                        dirImages.Create();
                        if (dirImages.Exists)
                        {
                            foreach (LanvaBexImageItem item in ls)
                            {
                                i++;
                                item.AxisVersion = frm.AxisVersion;
                                item.VersionComment = frm.VersionComment;

                                if (string.IsNullOrEmpty(item.BlobName)) item.BlobName = item.LocalFile.Name;
                                // Here the total shown is the count of all image items, not only
                                // the selected ones, so a run of two selected out of ten shows "1
                                // of 10" and "2 of 10".
                                statusItem.Caption = string.Format("{0} of {1}... {2}", i, imageItems.Count, item.BlobName);
                                if (item.LocalFile != null && item.LocalFile.Exists)
                                {
                                    HelperFunctions.UploadBlob(ImageVersion, item.BlobName, item.LocalFile, item.Metadata, item.Blob);
                                    uploaded++;
                                    Application.DoEvents();
                                }
                            }
                        }
                    }
                }
                else if (contentTabs.SelectedTabPageIndex == 2)
                {
                    // Installers are uploaded without showing the dialog, so AxisVersion and
                    // VersionComment are not set on these items.
                    var ls = installerItems.Where(o => o.Selected).ToList();
                    var dirInstalls = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
                    dirInstalls.Create();
                    if (dirInstalls.Exists)
                    {
                        foreach (LanvaBexInstallerItem item in ls)
                        {
                            i++;
                            if (string.IsNullOrEmpty(item.BlobName)) item.BlobName = item.LocalFile.Name;
                            statusItem.Caption = string.Format("{0} of {1}... {2}", i, installerItems.Count, item.BlobName);
                            if (item.LocalFile != null && item.LocalFile.Exists)
                            {
                                HelperFunctions.UploadBlob(InstallerVersion, item.BlobName, item.LocalFile, item.Metadata, item.Blob);
                                uploaded++;
                                Application.DoEvents();
                            }
                        }
                    }
                    // Only the installs tab reports how many files were sent. Rows whose local
                    // file is missing are counted in the caption but not in this total.
                    XtraMessageBox.Show(string.Format("Updated {0} items.", uploaded));
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, so items after the failing one are not uploaded.
                // Earlier uploads and any type files already saved remain.
                XtraMessageBox.Show(ex.Message);
            } finally
            {
                RefreshContent(false);
            }
        }
    }
}

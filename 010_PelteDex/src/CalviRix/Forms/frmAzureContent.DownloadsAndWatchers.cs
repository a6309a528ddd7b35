/*
 * Handles the ribbon commands of an Azure content form and provides static helpers that watch the
 * local download folders. The edit and refresh handlers first try the current grid view or grid
 * controls; when there are none, they fall back to the image or installer grid, chosen by the
 * selected tab's caption. Each download handler walks a collection and writes a progress message
 * to barEmailStatus. For each item it calls HelperFunctions.DownloadBlob, stores the returned
 * metadata on the item and pumps the message loop. It then calls LoadContent to rebuild the view.
 * An exception in any download handler ends its loop and is shown in a message box.
 */
#region Namespaces

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using log4net;
using log4net.Appender;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

using PelteDex.RenraBex;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using AzureBlobRestAPI;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;
using System.Resources;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Columns;

using DevExpress.XtraTab;
using System.Collections.Concurrent;
using DevExpress.XtraGrid.Registrator;
using PelteDex;
using File = System.IO.File;


#endregion

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        #region Events
        //save edits
        private void SaveGridEdits(object sender, EventArgs e)
        {
            // The pattern match fails when GetCurrentGridView returns null or a view that is not a
            // GridView, and only then is the tab-based fallback used.
            if (GetCurrentGridView() is GridView gridView)
            {
                // PostEditor writes the active in-place editor's value into the cell. The row is
                // committed to the data source only when that post succeeds; a rejected value
                // leaves the row uncommitted.
                if (gridView.PostEditor())
                {
                    gridView.UpdateCurrentRow();
                }
            }
            else
            {
                //starting to use tabs intead of gridcontrol for content..
                if (xtraTabControlMain.SelectedTabPage.Text == "Images")
                {
                    // The tab is matched by its exact caption text, so a tab captioned anything
                    // other than "Images" or "Installers" posts nothing.
                    if (gridViewImage.PostEditor())
                    {
                        gridViewImage.UpdateCurrentRow();
                    }
                }
                else if (xtraTabControlMain.SelectedTabPage.Text == "Installers")
                {
                    if (gridViewInstaller.PostEditor())
                    {
                        gridViewInstaller.UpdateCurrentRow();
                    }
                }
            }
            // The status caption is refreshed whether or not any edit was posted.
            UpdateStatusCaption();
        }

        //change settings to redis cache
        private void btnSettings_ItemClick(object sender, ItemClickEventArgs e) {
            // The dialog starts from the current _useRedisCache value. Only an OK result applies
            // the new choice and reloads with LoadContent(true); any other result leaves the
            // setting and the grid as they were.
            var form = new frmAzureContentSettings(_useRedisCache);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                _useRedisCache = form.GetUseRedisCache();
                LoadContent(true);
            }
        }


        //download content files
        private void btnDownloadImageFiles_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                
                // Files go into a subfolder of LocalAzureContentFolder named after the current
                // container. Create does nothing when the folder already exists.
                DirectoryInfo dirCopyToFolder = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, GetCurrentContainer()));
                dirCopyToFolder.Create();
                var imgCnt = 0;
                // When the current collection is null, nothing is downloaded and LoadContent is
                // not called. The collection is fetched again for the Count in each progress
                // message.
                if (dirCopyToFolder.Exists && GetCurrentBaseFileCollection() != null)
                {
                    foreach (LanvaBexFileItem item in GetCurrentBaseFileCollection()) {
                        imgCnt++;
                        //set botomn text
                        barEmailStatus.Caption = $"Downloading {imgCnt} of {GetCurrentBaseFileCollection().Count} Resource: {item.BlobName}";

                        // The counter and caption have already advanced for an item with no
                        // BlobName, so skipped items still count toward "N of M".
                        if (string.IsNullOrEmpty(item.BlobName)) continue;
                        FileInfo localFile = new FileInfo(Path.Combine(dirCopyToFolder.FullName, item.BlobName));
                        //need to get metaData for version info.
                        bool errOccurred = false;
                        // The metadata returned by DownloadBlob replaces the item's previous
                        // Metadata.
                        item.Metadata = HelperFunctions.DownloadBlob(GetCurrentContainer(), item, out errOccurred, null);

                        // DoEvents lets the form repaint the caption between blocking downloads,
                        // but it also lets the form handle other clicks while this loop is still
                        // running.
                        Application.DoEvents();
                    }

                    // " ...Done" is appended to the last item's progress text. If an exception is
                    // thrown, the catch skips both this reload and the Done marker.
                    LoadContent(false);
                    barEmailStatus.Caption += " ...Done";
                }
            }
            catch (Exception caught)
            {
                XtraMessageBox.Show(caught.Message);
            }
        }

        //download all image files
        private void btnDownloadAllImageFiles_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Every image lands directly in LocalAzureImagesFolder, with no container
                // subfolder, and _imageContainer is passed as the container.
                DirectoryInfo dirCopyToFolder = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
                dirCopyToFolder.Create();
                if (dirCopyToFolder.Exists)
                {
                    var imgCnt = 0;
                    // The whole _imageCollection is downloaded, not only the selected items; the
                    // selected-only path is in btnDownloadContentFilesNEW_ItemClick.
                    foreach (LanvaBexImageItem item in _imageCollection)
                    {
                        imgCnt++;
                        //set botomn text
                        barEmailStatus.Caption = $"Downloading {imgCnt} of {_imageCollection.Count} Resource: {item.BlobName}";

                        if (string.IsNullOrEmpty(item.BlobName)) continue;
                        FileInfo localFile = new FileInfo(Path.Combine(dirCopyToFolder.FullName, item.BlobName));
                        // Converts the base64 ContentMD5 to lowercase hex with no dashes. For
                        // example, bytes 0A FF give "0A-FF" and then "0aff". A null value gives
                        // null. A malformed value throws, which ends the whole loop through the catch.
                        var azureMd5 = item.Blob.Properties.ContentMD5 == null ? null : BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();

                        bool errOccurred = false;
                        item.Metadata = HelperFunctions.DownloadBlob(_imageContainer, item, out errOccurred, null);

                        Application.DoEvents();
                    }
                    // This handler reloads with LoadContent(true), while the other download
                    // handlers pass false.
                    LoadContent(true);
                    barEmailStatus.Caption += " ...Done";
                }
            }
            catch (Exception caught)
            {
                XtraMessageBox.Show(caught.Message);
            }
        }

        //download install files
        private void btnDownloadInstallFiles_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Installers follow the same flow as images but use LocalAzureInstallsFolder and
                // _installContainer.
                DirectoryInfo dirCopyToFolder = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
                dirCopyToFolder.Create();
                if (dirCopyToFolder.Exists)
                {
                    var installCnt = 0;
                    foreach (LanvaBexInstallerItem item in _installCollection)
                    {
                        installCnt++;
                        //set botomn text
                        barEmailStatus.Caption = $"Downloading {installCnt} of {_installCollection.Count} Resource: {item.BlobName}";

                        if (string.IsNullOrEmpty(item.BlobName)) continue;
                    FileInfo localFile = new FileInfo(Path.Combine(dirCopyToFolder.FullName, item.BlobName));
                        //need to get metaData for version info.
                        var azureMd5 = item.Blob.Properties.ContentMD5 == null ? null : BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                           
                        bool errOccurred = false;
                            // The ContentMD5 value computed above is only evaluated, but a
                            // malformed one still throws before this download and ends the loop.
                            item.Metadata = HelperFunctions.DownloadBlob(_installContainer, item, out errOccurred, null);

                        Application.DoEvents();
                    }
                // After the loop, the installer handler reloads with LoadContent(false) and then
                // appends " ...Done".
                LoadContent(false);
                    barEmailStatus.Caption += " ...Done";
                }
            }
            catch (Exception caught)
            {
                XtraMessageBox.Show(caught.Message);
            }
        }

        //refresh data
        private void refreshDataButton_ItemClick(object sender, ItemClickEventArgs e) {
            // GetCurrentGridControls is called twice. When it returns at least one control, each
            // one re-reads its data source; an empty result falls back to the tab captions.
            if (GetCurrentGridControls().Count > 0) {
                foreach (GridControl gridControl2 in GetCurrentGridControls()) {
                        gridControl2.RefreshDataSource();
                    }
            } else {
                //starting to use tabs intead of gridcontrol for content..
                if (xtraTabControlMain.SelectedTabPage.Text == "Images") {

                    // RefreshDataSource only makes the grid re-read its bound collection; it does
                    // not fetch anything from storage, unlike btnReloadContent_ItemClick.
                    gridControlImage.RefreshDataSource();
                } else if (xtraTabControlMain.SelectedTabPage.Text == "Installers") {
                    gridControlInstaller.RefreshDataSource();
                }
            }
        }

        //reload content
        private void btnReloadContent_ItemClick(object sender, ItemClickEventArgs e) {
            // A reload goes through LoadContent(false), the same call the content and installer
            // downloads make afterwards.
            LoadContent(false);
        }
        #endregion EVENTS

        #region Startup stuff:  GetHashcode, Load Content

        /// <summary>
        /// Returns null when the container's folder is missing; unlike the download handlers, this
        /// method never creates the folder. The returned watcher is already raising events, so the
        /// caller attaches handlers and owns its disposal.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureContentFolder(string container)
        {     
            
            // Settings are loaded first so that LocalAzureContentFolder is read after the stored
            // settings are loaded.
            Settings.Load();
            var dirCopyToFolder = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, container));
            if (!dirCopyToFolder.Exists) return null;
            var fileSystemWatcher = new FileSystemWatcher(Path.Combine(Settings.LocalAzureContentFolder, container));
            // The filter covers renames, attribute, size, write, access, creation-time and
            // security changes, so opening or touching a file can raise events as well as editing
            // it.
            fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes
                                             | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
            fileSystemWatcher.Filter = "*.*";
            // With the "*.*" filter and subdirectories included, changes anywhere under the folder
            // tree are reported.
            fileSystemWatcher.IncludeSubdirectories = true;
            // Events are enabled before the caller can subscribe, so changes in that short gap
            // reach no handler.
            fileSystemWatcher.EnableRaisingEvents = true;
           
            return fileSystemWatcher;
        }

        /// <summary>
        /// Same as the content watcher, but for LocalAzureImagesFolder with no container subfolder.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureImagesFolder()
        {

            Settings.Load();
            var dirCopyToFolder = new DirectoryInfo(Settings.LocalAzureImagesFolder);
            if (!dirCopyToFolder.Exists) return null;
            var fileSystemWatcher = new FileSystemWatcher(Settings.LocalAzureImagesFolder);
            fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes
                                             | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
            fileSystemWatcher.Filter = "*.*";
            fileSystemWatcher.IncludeSubdirectories = true;
            fileSystemWatcher.EnableRaisingEvents = true;

            return fileSystemWatcher;
        }

        /// <summary>
        /// Same as the image watcher, but for LocalAzureInstallsFolder.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureInstallsFolder()
        {

            Settings.Load();
            var dirCopyToFolder = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
            if (!dirCopyToFolder.Exists) return null;
            
            var fileSystemWatcher = new FileSystemWatcher(Settings.LocalAzureInstallsFolder);
            fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes
                                             | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
            fileSystemWatcher.Filter = "*.*";
            fileSystemWatcher.IncludeSubdirectories = true;
            fileSystemWatcher.EnableRaisingEvents = true;

            return fileSystemWatcher;
        }

        //download data
        private void btnDownloadContentFilesNEW_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // Container collections take priority; the image and installer tabs are consulted
                // only when this list is empty.
                var collections = GetContentCollections(true);

                if (collections.Count > 0)
                {
                    foreach (LanvaBexItemCollection collection in collections)
                    {
                        // Only items with Selected set are downloaded. ToList fixes the set up
                        // front, so the "of M" count stays stable during the loop.
                        var filesForCopyBack = collection.Files.Where(f => f.Selected).ToList();

                        DirectoryInfo dirCopyToFolder = new DirectoryInfo(Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, collection.Container));
                        dirCopyToFolder.Create();
                        var fileCnt = 0;
                        // A collection whose folder still does not exist after Create is skipped,
                        // and the loop moves on to the next collection.
                        if (!dirCopyToFolder.Exists) continue;

                        foreach (LanvaBexFileItem item in filesForCopyBack)
                        {
                            fileCnt++;
                            //set botomn text
                            barEmailStatus.Caption = $"Downloading {fileCnt} of {filesForCopyBack.Count} Resource: {item.BlobName}";

                            if (string.IsNullOrEmpty(item.BlobName)) continue;
                            FileInfo localFile = new FileInfo(Path.Combine(dirCopyToFolder.FullName, item.BlobName));
                            bool errOccurred = false;
                            // Each blob is fetched from its own collection's container, so several
                            // containers can be downloaded in one click.
                            item.Metadata = HelperFunctions.DownloadBlob(collection.Container, item, out errOccurred, null);

                            Application.DoEvents();
                        }
                    }
                }
                else if (xtraTabControlMain.SelectedTabPage.Text == "Images")
                {
                    // The image tab downloads only the selected images into the flat images
                    // folder.
                    var filesForCopyBack = _imageCollection.Where(i => i.Selected).ToList();

                    DirectoryInfo dirCopyToFolder = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
                    dirCopyToFolder.Create();
                    if (dirCopyToFolder.Exists)
                    {
                        var imgCnt = 0;
                        foreach (LanvaBexImageItem item in filesForCopyBack)
                        {
                            imgCnt++;
                            //set botomn text
                            barEmailStatus.Caption = $"Downloading {imgCnt} of {filesForCopyBack.Count} Resource: {item.BlobName}";

                            if (string.IsNullOrEmpty(item.BlobName)) continue;
                            FileInfo localFile = new FileInfo(Path.Combine(dirCopyToFolder.FullName, item.BlobName));

                            bool errOccurred = false;
                            item.Metadata = HelperFunctions.DownloadBlob(_imageContainer, item, out errOccurred, null);

                            Application.DoEvents();
                        }
                    }
                } else if (xtraTabControlMain.SelectedTabPage.Text == "Installers")
                {
                    // The installer tab follows the same selected-only pattern, using the installs
                    // folder and _installContainer.
                    var filesForCopyBack = _installCollection.Where(f => f.Selected).ToList();

                    DirectoryInfo dirCopyToFolder = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
                    dirCopyToFolder.Create();
                    if (dirCopyToFolder.Exists)
                    {
                        var installCnt = 0;
                        foreach (LanvaBexInstallerItem item in filesForCopyBack) {
                            installCnt++;
                            //set botomn text
                            barEmailStatus.Caption = $"Downloading {installCnt} of {filesForCopyBack.Count} Resource: {item.BlobName}";

                            if (string.IsNullOrEmpty(item.BlobName)) continue;
                        FileInfo localFile = new FileInfo(Path.Combine(dirCopyToFolder.FullName, item.BlobName));
                                
                                bool errOccurred = false;
                                item.Metadata = HelperFunctions.DownloadBlob(_installContainer, item, out errOccurred, null);

                            Application.DoEvents();
                        }
                    }
                }

                // " ...Done" is appended even when no branch ran, for example when the selected
                // tab matches neither caption.
                barEmailStatus.Caption += " ...Done";
            } catch (Exception caught) {
                XtraMessageBox.Show(caught.Message);
            } finally {
                // The finally block reloads the content after either success or a shown error, so
                // the grids reflect whatever was downloaded before a failure.
                LoadContent(false);
            }
        }
        #endregion
    }
}

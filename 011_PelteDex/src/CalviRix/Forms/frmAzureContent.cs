/*
 * Manages a form that lists Azure blob content (content file collections, images, installers and
 * orphaned files), and downloads, uploads and watches their local copies. Grid edits update each
 * item's Selected flag. CurrentCountCaption then rebuilds the grid caption and window title from
 * the active tab. The ribbon handlers download every listed image or installer, or upload the
 * selected items to their container. Each upload is stamped with a version entered in
 * frmAzureUpload. Long loops write progress into ggv.Caption and call Application.DoEvents so the
 * form repaints between blobs. The static watcher factories return null when the folder to watch
 * does not exist.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Security.AccessControl;
using System.Windows.Forms;
using PelteDex.RenraBex;
using CalviRix.Class;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Printing.ExportHelpers;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        
        /// <summary>
        /// Rebuilds the grid caption and window title for whichever tab GettabIndex reports. Image
        /// and installer tabs show total and selected counts. The orphaned tab shows only a count.
        /// Any other tab falls through to the current content collection.
        /// </summary>
        private void CurrentCountCaption()
        {
            if(GettabIndex() == "img")
            {
                ggv.Caption = string.Format("Images: {0}, Selected: {1}", gfs.Count, gfs.Count(a => a.Selected));
                Text = "Axis Images";
            }
            else if (GettabIndex() == "inst")
            {
                ggv.Caption = string.Format("Installer: {0}, Selected: {1}", gft.Count, gft.Count(a => a.Selected));
                Text = "Axis Install Files";
            }
            else
            {
                if(GettabIndex() == "orphaned")
                {
                    Text = "Axis Orphaned Files";
                    ggv.Caption = string.Format("Orphaned files: {0}", gfu.Count);
                }
                else 
                {
                    // GetCurrentCollection may return null. string.Format writes null arguments as
                    // empty text, so in that case the caption reads "Files: , Selected: " and does
                    // not throw.
                    ggv.Caption = string.Format("Files: {0}, Selected: {1}",
                 GetCurrentCollection()?.Files.Count, GetCurrentCollection()?.Files.Count(a => a.Selected));
                    // When gij is checked, the title spans a range taken from the first and last
                    // entries of gfv instead of naming one container.
                    if (gij.Checked)
                    {
                        Text = "Content Files - " + gfv.First() + " to " + gfv.Last();
                    }
                    else
                    {
                        Text = "Content Files - " + GetCurrentCollection()?.Container;
                    }
                }
                
            }
        }

        /// <summary>
        /// Runs when a grid cell value changes, such as a Selected checkbox being ticked. It
        /// commits the editor value so the caption counts reflect the change at once.
        /// </summary>
        private void OnGridCellValueChanged(object sender, EventArgs e)
        {
            // post and update edited cell for any open grid.
            if (GetCurrentGridView() != null)
            {
                // PostEditor pushes the in-place editor value into the data source. The row is
                // only updated when that post succeeds.
                if (GetCurrentGridView().PostEditor())
                {
                    GetCurrentGridView().UpdateCurrentRow();
                }
            }
            else
            {
                // When there is no current grid view, the fallback picks the grid from the
                // selected tab page's text rather than from GettabIndex. Only "img" and "inst" are
                // handled here.
                if (ggj.SelectedTabPage.Text == "img")
                {
                    if (ggn.PostEditor())
                    {
                        ggn.UpdateCurrentRow();
                    }
                }
                else if (ggj.SelectedTabPage.Text == "inst")
                {
                    if (ghr.PostEditor())
                    {
                        ghr.UpdateCurrentRow();
                    }
                }
            }
            // Called on every path, so the Selected counts in the caption always follow the edit.
            CurrentCountCaption();
        }
        
        /// <summary>
        /// Downloads every image item in gfs, not just the selected ones, into the local images
        /// folder. The returned metadata is stored on each item.
        /// </summary>
        private void btnDownloadImages_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var tempFolder = new DirectoryInfo(Settings.LocalAzureImagesFolder);
                // Create does nothing when the folder already exists. The loop below only runs if
                // the folder is present afterwards.
                tempFolder.Create();
                var i = 0;
                if (tempFolder.Exists)
                {
                    foreach (LanvaBexImageItem item in gfs)
                    {
                        i++;
                        // The caption is written before the empty-name check, so skipped items
                        // still advance the counter. For example, with 5 items where the second
                        // has no blob name, the caption still shows "2 of 5" before skipping it.
                        ggv.Caption = string.Format("Processing File {0} of {1}: {2}", i, gfs.Count, item.BlobName);
                        if (string.IsNullOrEmpty(item.BlobName))
                        {
                            continue;
                        }
                        bool notvalid = false;
                        // The out flag is received but not consulted. Only the returned metadata
                        // is kept on the item.
                        item.Metadata = HelperFunctions.DownloadBlob(gfz, item, out notvalid);
                        // Lets the form repaint the progress caption between blocking downloads.
                        Application.DoEvents();
                    }

                    // Refreshes the local file lists after all downloads. The image path passes
                    // true; the installer path passes false.
                    RefreshLocalFiles(true);
                    ggv.Caption = ggv.Caption + " - Completed";
                }
            }
            catch (Exception isx)
            {
                XtraMessageBox.Show(isx.Message);
            }
        }

        /// <summary>
        /// Same flow as the image download, applied to every installer in gft with the gga argument
        /// passed to DownloadBlob.
        /// </summary>
        private void btnDownloadInstallers_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var tempFolder = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
                tempFolder.Create();
                var i = 0;

                if (tempFolder.Exists)
                {
                    foreach (LanvaBexInstallerItem item in gft)
                    {
                        i++;
                        ggv.Caption = string.Format("Processing File {0} of {1}: {2}", i, gft.Count, item.BlobName);
                        if (string.IsNullOrEmpty(item.BlobName))
                        {
                            continue;
                        }

                        bool notvalid = false;
                        item.Metadata = HelperFunctions.DownloadBlob(gga, item, out notvalid);
                        Application.DoEvents();
                    }

                    RefreshLocalFiles(false);
                    ggv.Caption = ggv.Caption + " - Completed";
                }
            }
            catch(Exception isx)
            {
                XtraMessageBox.Show(isx.Message);
            }
        }

        /// <summary>
        /// Creates a watcher on one container's subfolder of the local content folder, including
        /// nested folders and all change kinds. Returns null if that subfolder is missing. The
        /// returned watcher is already raising events, so callers must attach handlers and dispose
        /// it.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureContentFolder(string container)
        {
            // Settings are reloaded first so the folder path reflects the current saved
            // configuration.
            Settings.Load();
            var di = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, container));
            return !di.Exists
                ? null
                : new FileSystemWatcher(Path.Combine(Settings.LocalAzureContentFolder, container))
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
                    IncludeSubdirectories  = true,
                    EnableRaisingEvents = true
                };
        }

        /// <summary>
        /// Same watcher setup as the container variant, applied to the local images folder itself.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureImagesFolder()
        {
            Settings.Load();
            var di = new DirectoryInfo(Settings.LocalAzureImagesFolder);
            return !di.Exists
                ? null
                : new FileSystemWatcher(Settings.LocalAzureImagesFolder)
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
                    IncludeSubdirectories  = true,
                    EnableRaisingEvents = true
                };
        }

        /// <summary>
        /// Same watcher setup as the container variant, applied to the local installs folder.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureInstallsFolder()
        {
            Settings.Load();
            var di = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
            return !di.Exists
                ? null
                : new FileSystemWatcher(Settings.LocalAzureInstallsFolder)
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
                    IncludeSubdirectories  = true,
                    EnableRaisingEvents = true
                };
        }

        /// <summary>
        /// Uploads selected items. Content collections returned by GetContentCollections(true) take
        /// priority. Only when that list is empty does the selected tab decide between images and
        /// installers. Any other tab uploads nothing.
        /// </summary>
        private void btnUpload_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var form = new frmAzureUpload(false);

                // The default version is the current UTC time in whole Unix seconds as text. For
                // example, 90 seconds after the epoch gives "90". The dialog may replace it.
                var now = DateTime.UtcNow;
                var epoch = (DateTimeOffset)now;
                var current = epoch.ToUnixTimeSeconds();

                form.AxisVersion = current.ToString();

                var version = 0;

                // A non-empty result takes this branch regardless of which tab is selected.
                var xmlResult = GetContentCollections(true);
                if (xmlResult.Count > 0)
                {
                    form.VersionMessage = true;
                    // Cancelling the dialog returns at once, but the finally block still refreshes
                    // the local files.
                    if (form.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    foreach (var item in xmlResult)
                    {
                        var fileItem = item.Files;
                        var filteredFileItems = fileItem.Where(a => a.Selected).ToList();
                        // Each collection uploads from its own container subfolder, which is
                        // created if missing.
                        var tempFolder = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, item.Container));
                        tempFolder.Create();

                        var i = 0;

                        if (tempFolder.Exists)
                        {
                            foreach (LanvaBexFileItem innitem in filteredFileItems)
                            {
                                i++;
                                // Every selected file is stamped with the dialog's version and
                                // comment before any file checks run.
                                innitem.AxisVersion = form.AxisVersion;
                                innitem.VersionComment = form.VersionComment;

                                if (string.IsNullOrEmpty(innitem.BlobName))
                                {
                                    innitem.BlobName = innitem.LocalFile.Name;
                                }

                                ggv.Caption = string.Format("Processing File {0} of {1}: {2}", i, filteredFileItems.Count, innitem.BlobName);

                                if (innitem.LocalFile == null)
                                {
                                    continue;
                                }

                                if (!innitem.LocalFile.Exists)
                                {
                                    continue;
                                }

                                // A companion Excel types file, when present, supplies the family
                                // type names. It also takes part in version syncing.
                                var excelFile = GetExcelFile(innitem, item);

                                if (excelFile != null)
                                {
                                    if (excelFile.Exists)
                                    {
                                        var typesFile = FamilyTypesFile.Read(excelFile);
                                        innitem.FamilyTypeNames = typesFile.FamilyTypeNames;
                                        // With ghz checked, the types file wins: its version
                                        // replaces the dialog's version on the item.
                                        if (ghz.Checked)
                                        {
                                            if (typesFile.HasVersion)
                                            {
                                                innitem.AxisVersion = typesFile.Version;
                                            }
                                        }
                                        else if (innitem.LocalFile.Extension.Contains("rfa"))
                                        {
                                            if (typesFile.HasVersion)
                                            {
                                                if (typesFile.Version != innitem.AxisVersion)
                                                {
                                                    var update = typesFile.UpdateVersion(innitem.AxisVersion);
                                                    if (update)
                                                    {
                                                        innitem.TypeFileVersion = typesFile.Version;
                                                        typesFile.Save();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // The upload target is the collection's container. The item's
                                // metadata and Blob object travel with the file.
                                HelperFunctions.UploadBlob(item.Container,
                                    innitem.BlobName,
                                    innitem.LocalFile,
                                    innitem.Metadata,
                                    innitem.Blob);
                                // Counts files actually sent. Skipped missing files are not
                                // counted.
                                version += 1;
                                Application.DoEvents();
                            }
                        }
                    }
                }
                else if (ggj.SelectedTabPage.Text == "img")
                {
                    // The image path shows the dialog without an owner window. Cancelling returns
                    // without uploading.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        var filteredFileItems = gfs.Where(a => a.Selected).ToList();
                        var tempFolder = new DirectoryInfo(Settings.LocalAzureImagesFolder);
                        tempFolder.Create();
                        var j = 0;
                        if (tempFolder.Exists)
                        {
                            foreach (LanvaBexImageItem innitem in filteredFileItems)
                            {
                                j++;
                                innitem.AxisVersion = form.AxisVersion;
                                innitem.VersionComment = form.VersionComment;

                                if (string.IsNullOrEmpty(innitem.BlobName))
                                {
                                    innitem.BlobName = innitem.LocalFile.Name;
                                }

                                // The progress total is gfs.Count, the full image list, while the
                                // loop walks only the selected items.
                                ggv.Caption = string.Format("Processing File {0} of {1}: {2}", j, gfs.Count, innitem.BlobName);

                                if (innitem.LocalFile == null)
                                {
                                    continue;
                                }

                                if (!innitem.LocalFile.Exists)
                                {
                                    continue;
                                }

                                HelperFunctions.UploadBlob(gfz,
                                    innitem.BlobName,
                                    innitem.LocalFile,
                                    innitem.Metadata,
                                    innitem.Blob);
                                version += 1;
                                Application.DoEvents();
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else if (ggj.SelectedTabPage.Text == "inst")
                {                    
                    // The installer path shows no dialog. Installer items keep whatever
                    // AxisVersion and VersionComment they already have.
                    var filteredFileItems = gft.Where(a => a.Selected).ToList();
                    var tempFolder = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
                    tempFolder.Create();
                    var j = 0;

                    if (tempFolder.Exists)
                    {
                        foreach (LanvaBexInstallerItem innitem in filteredFileItems)
                        {
                            j++;

                            if (string.IsNullOrEmpty(innitem.BlobName))
                            {
                                innitem.BlobName = innitem.LocalFile.Name;
                            }

                            ggv.Caption = string.Format("Processing File {0} of {1}: {2}", j, gft.Count, innitem.BlobName);

                            if (innitem.LocalFile == null)
                            {
                                continue;
                            }

                            if (!innitem.LocalFile.Exists)
                            {
                                continue;
                            }

                            HelperFunctions.UploadBlob(gga,
                                innitem.BlobName,
                                innitem.LocalFile,
                                innitem.Metadata,
                                innitem.Blob);
                            version += 1;
                            Application.DoEvents();
                        }
                    }
                    // Only the installer path reports the upload count. It is the number of files
                    // sent, not the number selected.
                    XtraMessageBox.Show(string.Format("Uploaded {0} files", version));
                }
            }
            catch (Exception isx)
            {
                XtraMessageBox.Show(isx.Message);
            }
            finally
            {
                // Runs on every exit (success, cancel or exception), so the local lists always
                // match the disk afterwards.
                RefreshLocalFiles(false);
            }
        }
    }
}

/*
 * Builds folder watchers for the local images and installs folders, and handles the ribbon's
 * Upload and Download clicks for a form that moves files to and from Azure blob containers. Both
 * click handlers pick a branch by comparing the selected tab page's caption with the families,
 * images and installs constants. Each branch takes only the grid rows marked Selected, makes sure
 * a local folder exists, then loops over the rows, calling the AzureBlobRestAPI helpers one item
 * at a time. During the loop, progress is written to the AXBUpload caption and pending window
 * messages are pumped. Any exception ends the loop with a message box, and EnableInterface(false)
 * runs in finally on every exit path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraBars.Docking2010;

using CalviRix.Class;

using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using AzureBlobRestAPI.DataTypes.Constants;


namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        #region File System Watchers
        /// <summary>
        /// Watches the local azure images folder.
        /// </summary>
        /// <returns></returns>
        public static FileSystemWatcher WatchLocalAzureImagesFolder()
        {
            // Settings.Load() is called before the path is read, so the watcher uses the folder
            // value as it stands after that load.
            PelteDex.RenraBex.Settings.Load();
            DirectoryInfo dirWatcher = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);

            // The FileSystemWatcher constructor throws for a directory that does not exist, so a
            // missing folder returns null instead and callers must test for null.
            if (!dirWatcher.Exists) return null;

            FileSystemWatcher watcher = new FileSystemWatcher(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
            // All eight change kinds are watched, LastAccess included, so simply reading a file in
            // the tree can raise Changed events.
            watcher.NotifyFilter =  NotifyFilters.Attributes
                                  | NotifyFilters.CreationTime
                                  | NotifyFilters.DirectoryName
                                  | NotifyFilters.FileName
                                  | NotifyFilters.LastAccess
                                  | NotifyFilters.LastWrite
                                  | NotifyFilters.Security
                                  | NotifyFilters.Size
                                  ;
            watcher.Filter = "*";
            // With the "*" filter, every file in every subfolder of the images folder is watched.
            watcher.IncludeSubdirectories = true;
            // The watcher is returned already raising events, so a handler the caller attaches
            // later sees only events raised after it is attached.
            watcher.EnableRaisingEvents = true;
            return watcher;
        }

        /// <summary>
        /// Watches the local azure installs folder.
        /// </summary>
        /// <returns></returns>
        public static FileSystemWatcher WatchLocalAzureInstallsFolder()
        {
            // Same steps as the images watcher, pointed at the installs folder; keep the two
            // methods in step when changing either.
            PelteDex.RenraBex.Settings.Load();
            DirectoryInfo dirWatcher = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);

            if (!dirWatcher.Exists) return null;

            FileSystemWatcher watcher = new FileSystemWatcher(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
            watcher.NotifyFilter =  NotifyFilters.Attributes
                                  | NotifyFilters.CreationTime
                                  | NotifyFilters.DirectoryName
                                  | NotifyFilters.FileName
                                  | NotifyFilters.LastAccess
                                  | NotifyFilters.LastWrite
                                  | NotifyFilters.Security
                                  | NotifyFilters.Size
                                  ;
            watcher.Filter = "*";
            watcher.IncludeSubdirectories = true;
            watcher.EnableRaisingEvents = true;
            return watcher;
        }

        #endregion

        #region Button Upload/Download

        /// <summary>
        /// Handles the UploadButtonClick event of the AXBUpload control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void AXBUpload_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The default version is the current count of whole seconds since the Unix epoch.
                // Casting a UTC DateTime gives a zero offset, so the local time zone does not
                // shift it; for example, 90 seconds past the epoch gives AxisVersion "90".
                DateTime utcNow = DateTime.UtcNow;
                DateTimeOffset theOffset = (DateTimeOffset)utcNow;
                long unixTimestamp = theOffset.ToUnixTimeSeconds();

                // The dialog starts with the timestamp as its AxisVersion. After OK, its
                // AxisVersion and VersionComment are copied onto each family and image item; the
                // installs branch never shows the dialog.
                frmAzureUpload dlgForm = new frmAzureUpload(false);
                dlgForm.AxisVersion = unixTimestamp.ToString();
                var asmVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                // Counts only items actually passed to UploadBlob, so skipped items are not
                // included; it is reported only by the installs branch.
                int totalCount = 0;
                // The branch is chosen by caption text, so a tab whose caption differs from all
                // three constants does nothing but reach the finally block.
                if (xtraTabControl1.SelectedTabPage.Text == HelperConstants.TabFamilies)
                {
                    dlgForm.VersionMessage = true;
                    // Cancelling returns here, and finally still runs EnableInterface(false). The
                    // families dialog is owned by this form and has VersionMessage set; the images
                    // dialog is shown without an owner.
                    if (dlgForm.ShowDialog(this) != DialogResult.OK) return;

                    // Only the selected rows in the families grid are taken, as on the images and
                    // installers tabs.
                    List<LanvaBexFileItem> allList = AxisAzureContentUploadsBinding.Where(x => { return x.Selected; }).ToList();
                    // Family files live in a subfolder named after the container, while images and
                    // installs use their configured folders directly.
                    DirectoryInfo azureContent = new DirectoryInfo(Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, AzureBlobContainerName));
                    azureContent.Create();

                    int index = 0;
                    if (azureContent.Exists)
                    {
                        foreach (LanvaBexFileItem abfi in allList)
                        {
                            index++;
                            // Version and comment are stamped before the local-file check, so
                            // items that are skipped still carry the new values.
                            abfi.AxisVersion = dlgForm.AxisVersion;
                            abfi.VersionComment = dlgForm.VersionComment;
                            if (string.IsNullOrEmpty(abfi.BlobName)) abfi.BlobName = abfi.LocalFile.Name;

                            // Shows progress such as "Upload 2/5 : name" on the button while the
                            // loop runs.
                            AXBUpload.Caption = String.Format("Upload {0}/{1} : {2}", index, allList.Count, abfi.BlobName);

                            // A missing local file skips just this item; the loop goes on and
                            // totalCount is not raised.
                            if ((abfi.LocalFile == null) || (!abfi.LocalFile.Exists)) continue;
                            FileInfo azureFileInfo = GetAzureFileInfo(abfi);
                            // When GetAzureFileInfo's file exists, it is read as a family types
                            // file so its version can be compared with the item's.
                            if (azureFileInfo.Exists)
                            {
                                FamilyTypesFile ftFile = FamilyTypesFile.Read(azureFileInfo);
                                // With the force option checked, the file's own version wins over
                                // the dialog's. For example, a file version "12" against a dialog
                                // version "90" makes the item upload as "12", and the file is left
                                // unchanged.
                                if(CBForceFileVersion.Checked && ftFile.HasVersion) {
                                    abfi.AxisVersion = ftFile.Version;
                                } else {
                                    //determine if we need to change the version in the existing file
                                    if (abfi.LocalFile.Extension.Contains(".t") )
                                    {
                                        if (ftFile.HasVersion && ftFile.Version != abfi.AxisVersion)
                                        {
                                            if (ftFile.UpdateVersion(abfi.AxisVersion))
                                            {
                                                abfi.TypeFileVersion = ftFile.Version;
                                                ftFile.Save();
                                            }
                                        }
                                    }
                                }
                            }
                            // Families go to AzureBlobContainerName, images to
                            // AzureBlobImagesContainerName and installs to
                            // AzureBlobInstallersContainerName. The item's metadata and blob are
                            // sent along with the file.
                            AzureBlobRestAPI.HelperFunctions.UploadBlob(AzureBlobContainerName, abfi.BlobName, abfi.LocalFile, abfi.Metadata, abfi.Blob);
                            totalCount++;
                            // Pumps the message queue between blocking uploads so the caption
                            // repaints; other clicks can also be handled while the loop is still
                            // running.
                            Application.DoEvents();
                        }
                    }
                }
                else if (xtraTabControl1.SelectedTabPage.Text == HelperConstants.TabImages)
                {
                    if (dlgForm.ShowDialog() != DialogResult.OK) return;

                    List<LanvaBexImageItem> allList = AxisAzureImageUploadsBinding.Where(x => { return x.Selected; }).ToList();
                    DirectoryInfo azureContent = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
                    azureContent.Create();

                    int index = 0;
                    if (azureContent.Exists)
                    {
                        foreach (LanvaBexImageItem abfi in allList)
                        {
                            index++;
                            abfi.AxisVersion = dlgForm.AxisVersion;
                            abfi.VersionComment = dlgForm.VersionComment;
                            if (string.IsNullOrEmpty(abfi.BlobName)) abfi.BlobName = abfi.LocalFile.Name;

                            AXBUpload.Caption = String.Format("Upload {0}/{1} : {2}", index, allList.Count, abfi.BlobName);

                            if ((abfi.LocalFile == null) || (!abfi.LocalFile.Exists)) continue;
                            AzureBlobRestAPI.HelperFunctions.UploadBlob(AzureBlobImagesContainerName, abfi.BlobName, abfi.LocalFile, abfi.Metadata, abfi.Blob);
                            totalCount++;
                            Application.DoEvents();
                        }
                    }
                }
                else if (xtraTabControl1.SelectedTabPage.Text == HelperConstants.TabInstalls)
                {
                    // No dialog is shown and no version is stamped here, so installer items upload
                    // with whatever version data they already hold.
                    List<LanvaBexInstallerItem> allList = AxisAzureInstallUploadsBinding.Where(x => { return x.Selected; }).ToList();
                    DirectoryInfo azureContent = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
                    azureContent.Create();

                    int index = 0;
                    if (azureContent.Exists)
                    {
                        foreach (LanvaBexInstallerItem abfi in allList)
                        {
                            index++;
                            if (string.IsNullOrEmpty(abfi.BlobName)) abfi.BlobName = abfi.LocalFile.Name;

                            AXBUpload.Caption = String.Format("Upload {0}/{1} : {2}", index, allList.Count, abfi.BlobName);

                            if ((abfi.LocalFile == null) || (!abfi.LocalFile.Exists)) continue;
                            AzureBlobRestAPI.HelperFunctions.UploadBlob(AzureBlobInstallersContainerName, abfi.BlobName, abfi.LocalFile, abfi.Metadata, abfi.Blob);
                            totalCount++;
                            Application.DoEvents();
                        }
                    }
                    // Only this branch reports a count, and the figure excludes skipped items.
                    XtraMessageBox.Show(String.Format("Add Install: {0} Completed", totalCount));
                }
            }
            catch (Exception x)
            {
                // An exception stops the remaining items, but blobs uploaded before it stay
                // uploaded.
                XtraMessageBox.Show(x.Message);
            }
            finally
            {
                // Runs after success, cancel or error alike, so the interface state is reset on
                // every exit path.
                EnableInterface(false);
            }
        }
        /// <summary>
        /// Handles the DownloadButtonClick event of the AXBDownload control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void AXBDownload_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Uses the same caption-based tab dispatch as upload but shows no dialog and
                // applies no version handling.
                if (xtraTabControl1.SelectedTabPage.Text == HelperConstants.TabFamilies)
                {
                    List<LanvaBexFileItem> allList = AxisAzureContentUploadsBinding.Where(x => { return x.Selected; }).ToList();
                    DirectoryInfo azureContent = new DirectoryInfo(Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, AzureBlobContainerName));
                    azureContent.Create();

                    int index = 0;
                    if (azureContent.Exists)
                    {
                        foreach (LanvaBexFileItem abfi in allList)
                        {
                            index++;
                            // Download progress is also written to the AXBUpload caption, so both
                            // operations report on the same ribbon item.
                            AXBUpload.Caption = String.Format("Download {0}/{1} : {2}", index, allList.Count, abfi.BlobName);

                            // Items without a blob name are skipped after the caption update,
                            // since there is nothing to fetch.
                            if (string.IsNullOrEmpty(abfi.BlobName)) continue;
                            FileInfo lclFile = new FileInfo(Path.Combine(azureContent.FullName, abfi.BlobName));

                            bool versionExists = false;
                            // DownloadBlob receives the whole item, and the metadata it returns
                            // replaces the item's Metadata.
                            abfi.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(AzureBlobContainerName, abfi, out versionExists, null);
                            Application.DoEvents();
                        }
                    }
                }
                else if (xtraTabControl1.SelectedTabPage.Text == HelperConstants.TabImages)
                {
                    List<LanvaBexImageItem> allList = AxisAzureImageUploadsBinding.Where(x => { return x.Selected; }).ToList();
                    DirectoryInfo azureContent = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
                    // Create leaves an existing folder as it is, so repeated downloads reuse the
                    // same images folder.
                    azureContent.Create();

                    if (azureContent.Exists)
                    {
                        int index = 0;
                        foreach (LanvaBexImageItem abfi in allList)
                        {
                            index++;
                            AXBUpload.Caption = String.Format("Download {0}/{1} : {2}", index, allList.Count, abfi.BlobName);

                            if (string.IsNullOrEmpty(abfi.BlobName)) continue;
                            FileInfo lclFile = new FileInfo(Path.Combine(azureContent.FullName, abfi.BlobName));

                            bool versionExists = false;
                            abfi.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(AzureBlobImagesContainerName, abfi, out versionExists, null);
                            Application.DoEvents();
                        }
                    }
                }
                else if (xtraTabControl1.SelectedTabPage.Text == HelperConstants.TabInstalls)
                {
                    List<LanvaBexInstallerItem> allList = AxisAzureInstallUploadsBinding.Where(x => { return x.Selected; }).ToList();
                    DirectoryInfo azureContent = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
                    // Installer downloads use the installs folder, the same one the installs
                    // watcher observes.
                    azureContent.Create();

                    if (azureContent.Exists)
                    {
                        int index = 0;
                        foreach (LanvaBexInstallerItem abfi in allList)
                        {
                            index++;
                            AXBUpload.Caption = String.Format("Download {0}/{1} : {2}", index, allList.Count, abfi.BlobName);

                            if (string.IsNullOrEmpty(abfi.BlobName)) continue;
                            FileInfo lclFile = new FileInfo(Path.Combine(azureContent.FullName, abfi.BlobName));

                            bool versionExists = false;
                            abfi.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(AzureBlobInstallersContainerName, abfi, out versionExists, null);
                            Application.DoEvents();
                        }
                    }
                }
                // Appended after whichever branch ran, so the text reads as the last progress
                // caption followed by " Complete".
                AXBUpload.Caption = AXBUpload.Caption + " Complete";
            }
            catch (Exception x)
            {
                // On an error the caption is not marked complete, and items after the failing one
                // are not downloaded.
                XtraMessageBox.Show(x.Message);
            }
            finally
            {
                EnableInterface(false);
            }
        }
        #endregion
    }
}

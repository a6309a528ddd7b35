/*
 * Two ribbon handlers that push selected local files to Azure blob storage and pull back blob
 * metadata for selected items. Both pick their source the same way: the collections returned by
 * GetTargetItemCollections(true) when that list is non-empty, otherwise the "Getting Started"
 * image list or the "Updates" installer list, chosen by the active tab's caption. Each selected
 * item updates statusItem, calls into HelperFunctions, then pumps the message loop so the caption
 * repaints during long runs. Uploads on the collection and image paths stamp every selected item
 * with a version and comment taken from the frmAzureUpload dialog. Both handlers end in a finally
 * block that calls RefreshAzureContent(false), so the view is rebuilt after success, cancel or
 * error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelteDex;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using CalviRix.Class;
using DevExpress.XtraEditors;

namespace CalviRix.Forms
{
    /// <summary>
    /// Displays and manages Azure blob content for plugin administrators.
    /// </summary>
    /// <remarks>
    /// Uploads selected local files to Azure and refreshes blob metadata for the selected
    /// items of the content collections, the Getting Started images and the Updates installers.
    /// Built on DevExpress RibbonForm.
    /// </remarks>
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Uploads the selected items of the target collections or of the active tab to Azure.
        /// </summary>
        /// <param name="a">Sender (unused).</param>
        /// <param name="b">Item-click event arguments (unused).</param>
        /// <remarks>
        /// <para>
        /// Shows <see cref="frmAzureUpload"/> so the operator can set the version and comment
        /// before anything is uploaded. For content collections, the matching family types file
        /// is read to set the type names and either take its version or be updated to the new one.
        /// </para>
        /// <para>
        /// Getting Started tab: uploads the selected images after the version dialog.
        /// Updates tab: uploads the selected installers and reports the number of uploaded files.
        /// </para>
        /// </remarks>
        private void UploadSelected(object a, DevExpress.XtraBars.ItemClickEventArgs b)
        {
            try
            {
                DateTime epochStart = DateTime.UtcNow;
                // Converting a UTC DateTime to DateTimeOffset gives a zero offset, so the Unix
                // seconds below don't depend on the machine's time zone.
                DateTimeOffset epoch = epochStart;
                // The default version is whole seconds since the Unix epoch; for example,
                // 1,700,000,000 seconds after it becomes the string "1700000000".
                long versionTime = epoch.ToUnixTimeSeconds();
                frmAzureUpload up = new frmAzureUpload(false);
                // This only pre-fills the dialog; the value used later is read back from
                // up.AxisVersion after the operator closes it.
                up.AxisVersion = versionTime.ToString();
                System.Version currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                int countUpdated = 0;
                // A non-empty list sends the upload down the collection branch; an empty one falls
                // back to routing by the active tab.
                List<LanvaBexItemCollection> azureItems = GetTargetItemCollections(true);
                bool contentFound = azureItems.Count > 0;
                if (contentFound)
                {
                    // VersionMessage is set only on the collection path, before the dialog is
                    // shown.
                    up.VersionMessage = true;
                    // Cancelling takes the else branch and returns before any upload, but the
                    // finally block still refreshes the view.
                    bool updateContent = up.ShowDialog(this) == DialogResult.OK;
                    if (updateContent)
                    {
                        foreach (LanvaBexItemCollection collection in azureItems)
                        {
                            LanvaBexItemCollection item = collection;
                            // ToList takes a snapshot of the selection, so the loop and the status
                            // total use the same set of files.
                            List<LanvaBexFileItem> azureFiles = item.Files.Where(key => key.Selected).ToList();
                            // Each container gets its own subfolder under LocalAzureContentFolder;
                            // Create leaves an existing folder as it is.
                            DirectoryInfo localDir = new DirectoryInfo(Path.Combine(PluginSettings.Settings.LocalAzureContentFolder, item.Container));
                            localDir.Create();
                            int count = 0;
                            if (localDir.Exists)
                            {
                                foreach (LanvaBexFileItem azureFile in azureFiles)
                                {
                                    // count is the 1-based position of the file in the selection,
                                    // used only for the status caption.
                                    count++;
                                    // The dialog's version and comment are stamped on every
                                    // selected file, including those skipped below because their
                                    // local copy is missing.
                                    azureFile.AxisVersion = up.AxisVersion;
                                    azureFile.VersionComment = up.VersionComment;
                                    // A blob name that is already set is kept, so an existing blob
                                    // is overwritten under its own name rather than the local
                                    // file's name.
                                    if (string.IsNullOrEmpty(azureFile.BlobName))
                                    {
                                        azureFile.BlobName = azureFile.LocalFile.Name;
                                    }
                                    // With 10 selected files, the third shows a caption such as "3
                                    // of 10     name.rfa".
                                    statusItem.Caption = count.ToString() + "  of " + azureFiles.Count().ToString() + "     " + azureFile.BlobName;
                                    // Only files whose local copy exists are uploaded and counted
                                    // in countUpdated.
                                    if (azureFile.LocalFile != null && azureFile.LocalFile.Exists)
                                    {
                                        FileInfo typesFile = FindLocalFamilyFile(azureFile, item);
                                        if (typesFile != null && typesFile.Exists)
                                        {
                                            // The family types file supplies the type names
                                            // attached to the item before upload.
                                            FamilyTypesFile file = FamilyTypesFile.Read(typesFile);
                                            azureFile.FamilyTypeNames = file.FamilyTypeNames;
                                            // With the option checked and a version present in the
                                            // types file, that version replaces the dialog's
                                            // version on this item.
                                            if (useTxtVersionItem.Checked && file.HasVersion)
                                            {
                                                azureFile.AxisVersion = file.Version;
                                            }
                                            else
                                            {
                                                // The extension includes its leading dot, and
                                                // Contains is case-sensitive, so ".rfa" matches but
                                                // ".RFA" does not.
                                                if (azureFile.LocalFile.Extension.Contains("rfa"))
                                                {
                                                    // If the dialog gave 1700000000 and the types file
                                                    // holds 1699990000, the file is moved to 1700000000;
                                                    // the file is saved only if UpdateVersion reports
                                                    // success.
                                                    if (file.HasVersion && file.Version != azureFile.AxisVersion)
                                                    {
                                                        bool bOK = file.UpdateVersion(azureFile.AxisVersion);
                                                        if (bOK)
                                                        {
                                                            azureFile.TypeFileVersion = file.Version;
                                                            file.Save();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Uploads the local file under the container and blob name
                                        // with the item's current metadata, which now includes the
                                        // version fields set above.
                                        HelperFunctions.UploadBlob(item.Container, azureFile.BlobName, azureFile.LocalFile, azureFile.Metadata, azureFile.Blob);
                                        countUpdated++;
                                        // Pumping messages lets the status caption repaint between
                                        // uploads on the UI thread.
                                        Application.DoEvents();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Returning here still runs the finally block, so the view refreshes after
                        // a cancelled upload.
                        return;
                    }
                }
                else
                {
                    // Routing depends on the exact tab caption; renaming the tab page would stop
                    // this branch from running.
                    bool showContent = ContentTabControl.SelectedTabPage.Text == "Getting Started";
                    if (showContent)
                    {
                        // This dialog is shown without an owner, unlike the collection path.
                        bool updateContent = up.ShowDialog() == DialogResult.OK;
                        if (updateContent)
                        {
                            List<LanvaBexImageItem> azureFiles = imageItems.Where(key => key.Selected).ToList();
                            DirectoryInfo localDir = new DirectoryInfo(PluginSettings.Settings.LocalAzureImagesFolder);
                            localDir.Create();
                            int count = 0;
                            if (localDir.Exists)
                            {
                                foreach (LanvaBexImageItem azureFile in azureFiles)
                                {
                                    count++;
                                    azureFile.AxisVersion = up.AxisVersion;
                                    azureFile.VersionComment = up.VersionComment;
                                    if (string.IsNullOrEmpty(azureFile.BlobName))
                                    {
                                        azureFile.BlobName = azureFile.LocalFile.Name;
                                    }
                                    // The second number in this caption is the count of all image
                                    // items, selected or not.
                                    statusItem.Caption = count.ToString() + "  of " + imageItems.Count().ToString() + "     " + azureFile.BlobName;
                                    if (azureFile.LocalFile != null && azureFile.LocalFile.Exists)
                                    {
                                        // Images go to the single imagesContainer rather than a
                                        // per-collection container.
                                        HelperFunctions.UploadBlob(imagesContainer, azureFile.BlobName, azureFile.LocalFile, azureFile.Metadata, azureFile.Blob);
                                        countUpdated++;
                                        Application.DoEvents();
                                    }
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // The Updates path shows no dialog, so installers get no version or
                        // comment stamped from it.
                        bool showUpdates = ContentTabControl.SelectedTabPage.Text == "Updates";
                        if (showUpdates)
                        {
                            List<LanvaBexInstallerItem> azureFiles = installerItems.Where(key => key.Selected).ToList();
                            DirectoryInfo localDir = new DirectoryInfo(PluginSettings.Settings.LocalAzureInstallsFolder);
                            localDir.Create();
                            int count = 0;
                            if (localDir.Exists)
                            {
                                foreach (LanvaBexInstallerItem azureFile in azureFiles)
                                {
                                    count++;
                                    if (string.IsNullOrEmpty(azureFile.BlobName))
                                    {
                                        azureFile.BlobName = azureFile.LocalFile.Name;
                                    }
                                    // As on the image path, the total in the caption counts all
                                    // installer items rather than only the selected ones.
                                    statusItem.Caption = count.ToString() + "  of " + installerItems.Count().ToString() + "     " + azureFile.BlobName;
                                    if (azureFile.LocalFile != null && azureFile.LocalFile.Exists)
                                    {
                                        // Installers are uploaded to installsContainer with
                                        // whatever metadata they already carry.
                                        HelperFunctions.UploadBlob(installsContainer, azureFile.BlobName, azureFile.LocalFile, azureFile.Metadata, azureFile.Blob);
                                        countUpdated++;
                                        Application.DoEvents();
                                    }
                                }
                            }
                            // The summary message appears only on the Updates path; countUpdated
                            // counts only installers whose local file existed.
                            XtraMessageBox.Show($"Content synced, {countUpdated} files updated.");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception stops the loop; blobs uploaded before it stay uploaded and the rest
                // are not attempted.
                XtraMessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs after success, cancel or error, so the grid reflects whatever reached
                // Azure.
                RefreshAzureContent(false);
            }
        }

        /// <summary>
        /// Refreshes the blob metadata of the selected items.
        /// </summary>
        /// <param name="a">Sender (unused).</param>
        /// <param name="b">Item-click event arguments (unused).</param>
        /// <remarks>
        /// Iterates the target collections, or else the active tab's source list, and stores
        /// each blob's metadata returned by
        /// <see cref="HelperFunctions.DownloadBlob(string, LanvaBexItemBase, out bool, FileInfo)"/>.
        /// </remarks>
        private void DownloadSelected(object a, DevExpress.XtraBars.ItemClickEventArgs b)
        {
            try
            {
                // Uses the same routing as the upload handler: target collections first, then the
                // active tab.
                List<LanvaBexItemCollection> azureItems = GetTargetItemCollections(true);
                bool hasItems = azureItems.Count > 0;
                if (hasItems)
                {
                    foreach (LanvaBexItemCollection item in azureItems)
                    {
                        // Only selected files are processed; ToList fixes the set before the loop.
                        List<LanvaBexFileItem> azureFiles = item.Files.Where(key => key.Selected).ToList();
                        DirectoryInfo localDir = new DirectoryInfo(Path.Combine(PluginSettings.Settings.LocalAzureContentFolder, item.Container));
                        // The per-container folder is created even though this handler only
                        // refreshes metadata.
                        localDir.Create();
                        int count = 0;
                        if (localDir.Exists)
                        {
                            foreach (LanvaBexFileItem azureFile in azureFiles)
                            {
                                count++;
                                statusItem.Caption = count.ToString() + "  of " + azureFiles.Count().ToString() + "     " + azureFile.BlobName;
                                // Items with no blob name are skipped for the download call but
                                // still counted in the caption position.
                                if (!string.IsNullOrEmpty(azureFile.BlobName))
                                {
                                    FileInfo localFile = new FileInfo(Path.Combine(localDir.FullName, azureFile.BlobName));
                                    bool useLocal = false;
                                    // The returned metadata replaces the item's Metadata; the
                                    // useLocal flag set by the call is not read afterward.
                                    azureFile.Metadata = HelperFunctions.DownloadBlob(item.Container, azureFile, out useLocal, null);
                                    // Keeps the status caption repainting between blob requests.
                                    Application.DoEvents();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Exact tab caption match again chooses the image list over the installer
                    // list.
                    bool showContent = ContentTabControl.SelectedTabPage.Text == "Getting Started";
                    if (showContent)
                    {
                        // The status total here counts only selected images, unlike the upload
                        // handler.
                        List<LanvaBexImageItem> azureFiles = imageItems.Where(key => key.Selected).ToList();
                        DirectoryInfo localDir = new DirectoryInfo(PluginSettings.Settings.LocalAzureImagesFolder);
                        localDir.Create();
                        if (localDir.Exists)
                        {
                            int count = 0;
                            foreach (LanvaBexImageItem azureFile in azureFiles)
                            {
                                count++;
                                statusItem.Caption = count.ToString() + "  of " + azureFiles.Count().ToString() + "     " + azureFile.BlobName;
                                if (!string.IsNullOrEmpty(azureFile.BlobName))
                                {
                                    FileInfo localFile = new FileInfo(Path.Combine(localDir.FullName, azureFile.BlobName));
                                    bool useLocal = false;
                                    // Image metadata comes from imagesContainer, the same
                                    // container the upload handler writes images to.
                                    azureFile.Metadata = HelperFunctions.DownloadBlob(imagesContainer, azureFile, out useLocal, null);
                                    Application.DoEvents();
                                }
                            }
                        }
                    }
                    else
                    {
                        // If neither tab caption matches, no items are processed and only the
                        // caption suffix below is applied.
                        bool showUpdates = ContentTabControl.SelectedTabPage.Text == "Updates";
                        if (showUpdates)
                        {
                            List<LanvaBexInstallerItem> azureFiles = installerItems.Where(key => key.Selected).ToList();
                            DirectoryInfo localDir = new DirectoryInfo(PluginSettings.Settings.LocalAzureInstallsFolder);
                            localDir.Create();
                            if (localDir.Exists)
                            {
                                int count = 0;
                                foreach (LanvaBexInstallerItem azureFile in azureFiles)
                                {
                                    count++;
                                    statusItem.Caption = count.ToString() + "  of " + azureFiles.Count().ToString() + "     " + azureFile.BlobName;
                                    if (!string.IsNullOrEmpty(azureFile.BlobName))
                                    {
                                        FileInfo localFile = new FileInfo(Path.Combine(localDir.FullName, azureFile.BlobName));
                                        bool useLocal = false;
                                        // Installer metadata comes from installsContainer,
                                        // matching where the upload handler stores installers.
                                        azureFile.Metadata = HelperFunctions.DownloadBlob(installsContainer, azureFile, out useLocal, null);
                                        Application.DoEvents();
                                    }
                                }
                            }
                        }
                    }
                }
                // The suffix is added only when no exception occurred; with nothing processed it
                // is appended to whatever caption was already shown.
                statusItem.Caption = statusItem.Caption + "     (Complete)";
            }
            catch (Exception ex)
            {
                // Any failure shows its message and leaves the items processed so far with their
                // refreshed metadata.
                XtraMessageBox.Show(ex.Message);
            }
            finally
            {
                // The refresh runs whether the metadata pass finished or failed, so the view
                // matches what was refreshed.
                RefreshAzureContent(false);
            }
        }
    }
}

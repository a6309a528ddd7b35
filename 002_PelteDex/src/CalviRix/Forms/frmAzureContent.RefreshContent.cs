/*
 * Reloads plugin settings, points the blob REST helper at one of two storage environments, and
 * then rebuilds whichever lists the selected tab needs: the item lookup, the per-container files,
 * the images or the installers. `refreshAll` rebuilds all of them. Each blob list is merged with
 * the files already in the matching local folder. Blobs get their expected local path, and local
 * files with no blob become extra rows. The results go into the form's shared collections
 * (`containerItems`, `imageItems`, `installerItems`) and are bound to the grids. A thrown listing
 * exception shows a message box and returns at once, which skips every later step, including
 * `UpdateFileMetadata`, the check-box editor setup and `RefreshStatusCaption`.
 */
using TelnoBex;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Spreadsheet;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using AzureBlobRestAPI;


namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        // Data Backup Methods
        private void RefreshContent(bool refreshAll)
        {

            // The status caption is updated throughout this method, and the `DoEvents` calls
            // further down let it repaint while the blocking listing calls run.
            this.statusItem.Caption = string.Concat("Connecting to Blob Storage.");

            // Set SAS Token for Blob Access
            PelteDex.PluginSettings.Settings.Load();

            // The settings must be loaded before this check, because `UseAxisFileBlob` and the
            // local folder paths used later are read from them. The SAS token override is applied
            // only when the matching token is non-empty; otherwise this call applies no override.
            if (PelteDex.PluginSettings.Settings.UseAxisFileBlob)
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.Axis);
                if (!string.IsNullOrEmpty(FileBlobSasToken))
                {
                    AzureBlobRestAPI.DataTypes.Classes.Global.OverrideSASToken(FileBlobSasToken);
                }
            }
            else
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureBlobRestAPI.DataTypes.Classes.AzureEnvironment.Jt);
                if (!string.IsNullOrEmpty(DefaultSasToken))
                {
                    AzureBlobRestAPI.DataTypes.Classes.Global.OverrideSASToken(DefaultSasToken);
                }
            }

            // Cache identity information, if needed
            if (tabControl.SelectedTabPage.Text == "Element Information" | refreshAll == true)
            {
                // The lookup is passed by `ref` to both item sources so they can fill it.
                Dictionary<string, string>? classificationLookup = new Dictionary<string, string>();
                // Try to get the classification info and put it in the lookup
                try
                {
                    // `useCache` picks the cached item set stored under the key "ExportAddinData"
                    // instead of the live item query.
                    if (useCache == true)
                    {
                        PiaItems = TelnoBex.API.GetPIAItemsFromCache("ExportAddinData", ref classificationLookup);
                    }
                    else
                    {
                        PiaItems = TelnoBex.PIAAPI.PIAAPI.GetItems(ref classificationLookup);
                    }

                    // Removes duplicate ids and keeps the first occurrence. For example, ids 5, 3,
                    // 5 become 5, 3.
                    PiaItems = PiaItems.GroupBy(a => a.id).Select(a => a.First()).ToList();
                    // The combo gets an id-sorted view, while `PiaItems` keeps the source order.
                    containerCombo.Properties.DataSource = PiaItems.OrderBy(a => a.id);

                }
                catch (Exception ex)
                {
                    // A failure here does not stop the refresh. The item list becomes empty, the
                    // error text goes to the status bar, and the container section still runs.
                    PiaItems = new List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact>();
                    this.statusItem.Caption = ex.Message;
                }

            }

            // Cache element information, if need be
            if (this.GetItemCollections(false).Count > 0 | refreshAll == true)
            {
                // Maps each container name to its blob listing. Because `Add` is used, a container
                // name that appears twice throws inside the try block below, which shows the
                // message and ends the method.
                Dictionary<string, BlobListResponse> listingsByContainer = new Dictionary<string, BlobListResponse>();
                if (refreshAll == true)
                {
                    // Test connetion for all containers:
                    try
                    {
                        foreach (string containername in containerNames)
                        {
                            this.statusItem.Caption = containername + " Connecting to Azure BLOB Storage";
                            System.Windows.Forms.Application.DoEvents();
                            // Each listing call blocks. If any container throws, the message box
                            // is shown and the rest of the refresh is abandoned, even when earlier
                            // containers succeeded.
                            listingsByContainer.Add(containername, HelperFunctions.ListAllBlobs(containername));
                        }
                    }
                    catch (Exception ex)
                    {
                        _ = XtraMessageBox.Show(ex.Message);
                        return;
                    }
                }
                else { 
                    // Without `refreshAll`, only the containers that `GetItemCollections(false)`
                    // returns are listed.
                    if (this.GetItemCollections(false).Count > 0) {
                        try
                        {
                            List<LanvaBexItemCollection>? items = this.GetItemCollections(false);
                            foreach (LanvaBexItemCollection? item in items)
                            {
                                this.statusItem.Caption = item.Container + " Connecting to Azure BLOB Storage";
                                System.Windows.Forms.Application.DoEvents();
                                listingsByContainer.Add(item.Container, HelperFunctions.ListAllBlobs(item.Container));
                            }
                        }
                        catch (Exception ex)
                        {
                            _ = XtraMessageBox.Show(ex.Message);
                            return;
                        }

                    }
                }

                if (listingsByContainer != null && listingsByContainer.Count > 0)
                {
                    foreach (KeyValuePair<string, BlobListResponse> kvp in listingsByContainer)
                    {
                        BindingList<LanvaBexFileItem>? items = new BindingList<LanvaBexFileItem>();
                        BlobListResponse? blobResponse = kvp.Value;
                        string containername = kvp.Key;
                        items = this.containerItems.Where((LanvaBexItemCollection a) => a.Container == containername).FirstOrDefault()?.Files;

                        // Get azure blobs
                        if (blobResponse == null || blobResponse.Exception != null)
                        {
                            // Get exception message
                            items = new BindingList<LanvaBexFileItem>();
                            if (blobResponse?.Exception != null)
                            {
                                this.statusItem.Caption = blobResponse.Exception.Message;
                            }
                        }
                        else
                        {
                            // On success the file items are rebuilt from the returned blobs.
                            items = HelperFunctions.LanvaBexItemsfromBlobItems(blobResponse.Blobs);
                        }

                        // Get Local Item for each Blob Item
                        DirectoryInfo containerFolder = new DirectoryInfo(Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, containername));
                        containerFolder.Create();
                        int fileCount = 0;
                        if (containerFolder.Exists)
                        {

                            foreach (LanvaBexFileItem item in items)
                            {
                                fileCount++;
                                this.statusItem.Caption = $"{containername} Connected to {fileCount} of {items.Count}";
                                System.Windows.Forms.Application.DoEvents();
                                // `LocalFile` is set to the path where the blob would be stored,
                                // whether or not that file has been downloaded yet.
                                item.LocalFile = new FileInfo(Path.Combine(containerFolder.FullName, item.BlobName));
                            }
                        }

                        // Add any matching .zip file automatically if not already downloaded
                        string[] extensions = new string[] { ".zip", ".json" };

                        // Searches subfolders too, and only keeps .zip and .json files. The
                        // extension check is case-insensitive because of `ToLower`.
                        List<FileInfo>? localFiles = containerFolder.GetFiles("*.*", SearchOption.AllDirectories).Where(a => extensions.Contains(a.Extension.ToLower())).ToList();
                        foreach (System.IO.FileInfo localFile in localFiles)
                        {
                            fileCount++;
                            this.statusItem.Caption = $"{containername} Testing {fileCount} of {localFiles.Count}";
                            System.Windows.Forms.Application.DoEvents();
                            // Only the file name is compared, not the subfolder path. A local file
                            // whose name equals a listed blob name therefore counts as already
                            // listed.
                            bool alreadyListed = items.Any(a => a.BlobName == localFile.Name);
                            if (alreadyListed)
                            {
                                continue;
                            }

                            // Link the local file to an existing blob item with the same id, if there is one
                            string fileId = ReadFileId(localFile).ToString();
                            List<LanvaBexFileItem> matches = items.Where(a => a.BlobName == fileId).ToList();
                            if (matches.Count > 0)
                            {
                                // Narrows the matches to items whose current `LocalFile` has the
                                // same extension, compared case-insensitively. Items with no
                                // `LocalFile` give null here and drop out.
                                matches = matches.Where(a => a.LocalFile?.Extension.ToLower() == localFile.Extension.ToLower()).ToList();
                                if (matches.Count > 0)
                                {
                                    LanvaBexFileItem? existingItem = null;
                                    // Local files here are only .zip or .json, so this test
                                    // matches names such as "report.xlsm.zip".
                                    if (localFile.Name.ToLower().Contains(".xlsm"))
                                    {
                                        existingItem = matches.Where(a => a.LocalFile.Name.ToLower().Contains(".xlsm")).FirstOrDefault();
                                    }
                                    // When a name matches both tests, this assignment runs second
                                    // and replaces the .xlsm result.
                                    if (localFile.Name.ToLower().Contains(".json"))
                                    {
                                        existingItem = matches.Where(a => !string.IsNullOrEmpty(a.LocalFile.Name) && a.LocalFile.Name.ToLower().Contains("json") && a.LocalFile.Name.ToLower().Contains(".json")).FirstOrDefault();
                                    }
                                    if (existingItem != null)
                                    {
                                        // Re-points the existing row at the local file instead of
                                        // adding a second row for it.
                                        existingItem.LocalFile = localFile;
                                        continue;
                                    }
                                }
                            }

                            // A local file with no blob becomes a row backed by an empty
                            // `BlobItem`.
                            LanvaBexFileItem newItem = new LanvaBexFileItem(new BlobItem());
                            newItem.LocalFile = localFile;
                            items.Add(newItem);
                        }


                        // Cache information 
                        DevExpress.XtraGrid.GridControl containerGrid = this.FindGridControlByName(containername);
                        // The matching collection's `Files` is cleared and refilled with the
                        // merged items. If no collection has this container name, the
                        // null-conditional skips both steps.
                        this.containerItems.Where((LanvaBexItemCollection a) => a.Container == containername).FirstOrDefault()?.Files.Clear();
                        foreach (LanvaBexFileItem? item in items)
                        {
                            this.containerItems.Where((LanvaBexItemCollection a) => a.Container == containername).FirstOrDefault()?.Files.Add(item);
                        }

                        if (containerGrid != null)
                        {
                            // The grid is bound to the merged list. A container with no grid
                            // control still updates its cached collection.
                            containerGrid.DataSource = items;
                        }
                    }

                }
            }

            // Retrieve Images
            if (tabControl?.SelectedTabPage?.Text == "Image Repo" | refreshAll == true)
            {
                // Wrap in try catch statement to fail gracefully
                BlobListResponse imageResponse = null;
                try
                {
                    // A thrown exception ends the whole refresh. A response that only carries an
                    // `Exception` is handled in the branch below.
                    imageResponse = HelperFunctions.ListAllBlobs(this.imageContainer);
                }
                catch (Exception ex)
                {
                    _ = XtraMessageBox.Show(ex.Message);
                    return;
                }

                // This branch only reports the error and does not stop. The image list starts
                // empty when no usable listing was returned.
                if (imageResponse == null || imageResponse.Exception != null)
                {
                    // (left as-is by existing comment context) The image list starts empty here,
                    // and local-only files are still added below.
                    this.imageItems = new BindingList<LanvaBexImageItem>();
                    // Get exception message
                    if (imageResponse?.Exception != null)
                    {
                        this.statusItem.Caption = imageResponse.Exception.Message;
                    }
                }
                else
                {
                    this.imageItems = HelperFunctions.LanvaBexImageItemsfromBlobItems(imageResponse.Blobs);
                }

                // Get Local Item for each Blob Item
                DirectoryInfo imageFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder);
                imageFolder.Create();
                int imageCount = 0;
                if (imageFolder.Exists)
                {
                    foreach (LanvaBexImageItem item in this.imageItems)
                    {
                        imageCount++;
                        this.statusItem.Caption = $"Connected to {imageCount} of {this.imageItems.Count}";
                        System.Windows.Forms.Application.DoEvents();
                        // Each image item gets its expected local path, whether or not the file
                        // exists yet.
                        item.LocalFile = new FileInfo(Path.Combine(imageFolder.FullName, item.BlobName));
                    }
                }

                // Add any matching file automatically if not already downloaded
                imageCount = 0;
                // Only the top level of the folder is read, unlike the recursive search in the
                // container section. `listedFiles` is used only for the total in the caption.
                FileInfo[]? listedFiles = imageFolder.GetFiles();
                FileInfo[] folderFiles = imageFolder.GetFiles();
                for (int index = 0; index < folderFiles.Length; index++)
                {
                    FileInfo imageFile = folderFiles[index];
                    imageCount++;
                    this.statusItem.Caption = $"Testing {imageCount} of {listedFiles.Length}";
                    System.Windows.Forms.Application.DoEvents();

                    // A folder file whose name matches a blob name is already covered by that
                    // blob's item.
                    bool alreadyListed = this.imageItems.Any(a => a.BlobName == imageFile.Name);
                    if (alreadyListed)
                    {
                        continue;
                    }

                    LanvaBexImageItem newImage = new LanvaBexImageItem(new BlobItem());
                    newImage.LocalFile = imageFile;
                    // Unmatched files are added as local-only image rows backed by an empty
                    // `BlobItem`.
                    this.imageItems.Add(newImage);
                }
                // The grid is bound to the shared `imageItems` list, so the rows added above
                // appear in it.
                this.imagesGrid.DataSource = this.imageItems;
            }

            // Retrieve Values
            if (tabControl?.SelectedTabPage?.Text == "Files" | refreshAll == true)
            {
                // Wrap in try catch statement to fail gracefully
                BlobListResponse installerResponse = null;
                try
                {
                    // The installer listing follows the same steps as the images: list blobs, map
                    // them to local paths, then add local-only files.
                    installerResponse = HelperFunctions.ListAllBlobs(this.installerContainer);
                }
                catch (Exception ex)
                {
                    _ = XtraMessageBox.Show(ex.Message);
                    return;
                }

                if (installerResponse == null || installerResponse.Exception != null)
                {
                    // This empty list is used when no usable listing was returned.
                    this.installerItems = new BindingList<LanvaBexInstallerItem>();
                    // Get exception message
                    if (installerResponse?.Exception != null)
                    {
                        this.statusItem.Caption = installerResponse.Exception.Message;
                    }
                }
                else
                {
                    this.installerItems = HelperFunctions.LanvaBexInstallerItemsfromBlobItems(installerResponse.Blobs);
                }

                // Get Local Item for each Blob Item
                DirectoryInfo installerFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder);
                installerFolder.Create();
                int installerCount = 0;
                if (installerFolder.Exists)
                {
                    foreach (LanvaBexInstallerItem item in this.installerItems)
                    {
                        installerCount++;
                        this.statusItem.Caption = $"Connected to {installerCount} of {this.installerItems.Count}";
                        System.Windows.Forms.Application.DoEvents();
                        item.LocalFile = new FileInfo(Path.Combine(installerFolder.FullName, item.BlobName));
                    }
                }

                // Add any matching file automatically if not already downloaded
                installerCount = 0;
                FileInfo[] installerFiles = installerFolder.GetFiles();
                for (int index = 0; index < installerFiles.Length; index++)
                {
                    FileInfo installerFile = installerFiles[index];
                    installerCount++;
                    // This loop has no `DoEvents` call, so the caption may not repaint until the
                    // loop ends.
                    this.statusItem.Caption = $"Testing {installerCount} of {installerFiles.Length}";

                    // The check is by file name only, so a downloaded installer with the same name
                    // as its blob is not added twice.
                    bool alreadyListed = this.installerItems.Any(a => a.BlobName == installerFile.Name);
                    if (alreadyListed)
                    {
                        continue;
                    }

                    LanvaBexInstallerItem newInstaller = new LanvaBexInstallerItem(new BlobItem());
                    newInstaller.LocalFile = installerFile;
                    this.installerItems.Add(newInstaller);
                }
                // The installers grid is bound to the shared `installerItems` list.
                this.installersGrid.DataSource = this.installerItems;
            }

            // This line runs only when none of the listing sections above returned early.
            this.UpdateFileMetadata();

            // Setup repository index things
            RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
            checkEdit.EditValueChanged += PostEditsAndUpdateRow;
            // The editor must be in each grid's `RepositoryItems` before a column in that grid can
            // use it as its `ColumnEdit`.
            foreach (GridControl item in this.gridControls)
            {
                if (!item.RepositoryItems.Contains(checkEdit))
                {
                    item.RepositoryItems.Add(checkEdit);
                }
            }

            foreach (GridView item in this.gridViews)
            {
                // Only views that have a "Selected" column get the editor. `RefreshData` redraws
                // the rows so the new editor is shown.
                if (item?.Columns["Selected"] != null)
                {
                    item.Columns["Selected"].ColumnEdit = checkEdit;
                    item.RefreshData();
                }
            }

            // Continue with backups
            this.imagesGrid.RepositoryItems.Add(checkEdit);
            this.installersGrid.RepositoryItems.Add(checkEdit);

            // The null-conditional skips this step when the view is missing, and the column lookup
            // skips it when the view has no "Selected" column.
            if (this.imagesView?.Columns["Selected"] != null)
            {
                this.imagesView.Columns["Selected"].ColumnEdit = checkEdit;
                this.imagesView.RefreshData();
            }
            if (this.filesGridView?.Columns["Selected"] != null)
            {
                this.filesGridView.Columns["Selected"].ColumnEdit = checkEdit;
                this.filesGridView.RefreshData();
            }

            // This runs last, after the progress captions set above.
            this.RefreshStatusCaption();
        }
    }
}

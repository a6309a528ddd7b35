/*
 * Reloads the data behind the form's tabs from Azure blob storage and merges it with files already
 * sitting in local folders. It reloads plugin settings, picks the test or production storage
 * environment with an optional SAS token override, then refreshes the category item list, the
 * per-container file collections, the image list and the installer list, each only when its tab is
 * selected, collections exist or a refresh is forced. Each blob gets a LocalFile path under a
 * local folder, and local files that match no blob are appended as items wrapped around an empty
 * BlobItem. Finally one new check-box editor is attached to the thumbnail columns of every grid
 * and the status bar is refreshed. Long loops write progress to the status caption and call
 * Application.DoEvents so the form keeps repainting.
 */
using PelteDex;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Accessibility;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit.Fields;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;
using Container = DevExpress.XtraEditors.Container;
using ControlNavigator = DevExpress.XtraEditors.ControlNavigator;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// With forceRefresh every section runs whatever tab is selected, and the file-collection
        /// section lists every container in containers rather than only those of the existing
        /// collections. With the default false, the category, image and installer sections run only
        /// for their own tab, while the file-collection section still runs whenever any collection
        /// exists.
        /// </summary>
        void RefreshAzureContent(bool forceRefresh = false)
        {
            statusItem.Caption = project_constants.LOADING_DATA_ENTER_FEEDBACK;
            // Settings are reloaded first so that UseAxisFileBlob and the local folder paths read
            // further down come from the latest load.
            PelteDex.PluginSettings.Settings.Load();

            // UseAxisFileBlob selects the test environment, otherwise production. A token override
            // is applied only when the matching token string is non-empty, and it comes after
            // SetEnvironment so it is the last token setting made.
            if (PelteDex.PluginSettings.Settings.UseAxisFileBlob)
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureEnvironment.Test);
                if (false == string.IsNullOrEmpty(AzureEnvironmentToken_TEST))
                { AzureBlobRestAPI.DataTypes.Classes.Global.OverrideSASToken(AzureEnvironmentToken_TEST); }
            }
            else
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureEnvironment.Production);
                if (false == string.IsNullOrEmpty(AzureEnvironmentToken_PRODUCTION))
                { AzureBlobRestAPI.DataTypes.Classes.Global.OverrideSASToken(AzureEnvironmentToken_PRODUCTION); }
            }

            // Each while block in this method ends in break and so runs at most once; the break
            // inside it works as an early exit.
            bool inInit = (ContentTabControl.SelectedTabPage.Text == tabPagePiaCategories.Text || forceRefresh);
            while (inInit)
            {
                Dictionary<string, string> categories = new Dictionary<string, string>();
                try
                {
                    if (useRedisCache)
                    { compactItems = TelnoBex.API.GetPIAItemsFromCache("Content", ref categories); }
                    else
                    { compactItems = PIAAPI.GetItems(ref categories); }
                    // Duplicates by id are dropped keeping the first occurrence, so items with ids
                    // 5, 5, 7 become the first 5 and the 7. The combo is bound to a copy sorted by
                    // id, while compactItems keeps the original order.
                    compactItems = compactItems.GroupBy(x => x.id).Select(x => x.FirstOrDefault()).ToList();
                    itemCombo.Properties.DataSource = compactItems.OrderBy(x => x.id);
                    break;
                }
                catch (Exception ex)
                {
                    // A failed load leaves an empty item list and shows the message in the status
                    // bar; unlike the blob listings below, it does not stop the method.
                    compactItems = new List<ItemCompact>();
                    statusItem.Caption = ex.Message;
                    break;
                }
            }

            // True when at least one item collection exists; together with forceRefresh it decides
            // whether the file collections are reloaded at all.
            bool havefiles = GetAllItemCollections(false).Count > 0;
            while (havefiles || forceRefresh)
            {
                Dictionary<string, BlobListResponse> items = new Dictionary<string, BlobListResponse>();

                // Any exception while listing, including items.Add meeting a container name twice,
                // shows a message box and returns from the whole method, skipping the image and
                // installer sections, the editor setup and the final status refresh.
                if (forceRefresh)
                {

                    try
                    {
                        foreach (string container in containers)
                        {
                            statusItem.Caption = $"{container} fetching";
                            // Lets the form repaint the new caption before the blocking list call,
                            // and also processes any other pending UI input meanwhile.
                            Application.DoEvents();
                            BlobListResponse response = HelperFunctions.ListAllBlobs(container);
                            items.Add(container, response);
                        }
                    }
                    catch (Exception ex)
                    { DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message); return; }
                }
                else
                {
                    if (GetAllItemCollections(false).Count > 0)
                    {
                        try
                        {
                            List<LanvaBexItemCollection> fileCollections = GetAllItemCollections(false);
                            foreach (LanvaBexItemCollection item in fileCollections)
                            {
                                statusItem.Caption = $"{item.Container} fetching";
                                Application.DoEvents();
                                BlobListResponse response = HelperFunctions.ListAllBlobs(item.Container);
                                items.Add(item.Container, response);
                            }

                        }
                        catch (Exception ex)
                        { DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message); return; }
                    }
                }
                if (items != null && items.Count > 0)
                {
                    foreach (var item in items)
                    {
                        BindingList<LanvaBexFileItem> itemFiles = new BindingList<LanvaBexFileItem>();
                        var response = item.Value;

                        var container = item.Key;
                        itemFiles = collectionItems.Where(x => x.Container == container).FirstOrDefault()?.Files;
                        
                        // A null response or one carrying an exception yields an empty list for
                        // this container; the message reaches the status caption only when an
                        // exception object exists.
                        if (response == null || response.Exception != null)
                        {
                            itemFiles = new BindingList<LanvaBexFileItem>();
                            if (response?.Exception != null)
                            {
                                statusItem.Caption = response.Exception.Message;
                            }
                        }
                        else
                        { itemFiles = HelperFunctions.LanvaBexItemsfromBlobItems(response.Blobs); }

                        // The local folder is LocalAzureContentFolder joined with the container
                        // name; Create does nothing when the folder already exists.
                        DirectoryInfo downloadDirectory = new DirectoryInfo(System.IO.Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, container));
                        downloadDirectory.Create();
                        int index = 0;
                        if (downloadDirectory.Exists)
                        {
                            foreach (var itemFile in itemFiles)
                            {
                                index++;
                                statusItem.Caption = $"{container} Updating Blob Reference {index} of {itemFiles.Count}";
                                Application.DoEvents();
                                // Each blob item is pointed at the path its BlobName would have in
                                // the local folder; the file need not exist yet.
                                var localfile = new FileInfo(System.IO.Path.Combine(downloadDirectory.FullName, itemFile.BlobName));
                                itemFile.LocalFile = localfile;
                            }
                        }

                        // Files are searched through all subfolders and kept only when the
                        // lowercased extension equals one of the two default extensions, so
                        // Contains matches only constants written in lowercase.
                        string[] officialextensions = new string[] { project_constants.DEFAULT_FILE_EXTENSION_IMAGES, project_constants.DEFAULT_FILE_EXTENSION_WORKBENCHCONTENT};
                        List<FileInfo> fileinfos = downloadDirectory.GetFiles(project_constants.ALLEXTENSIONS, SearchOption.AllDirectories).Where(x => officialextensions.Contains(x.Extension.ToLower())).ToList();
                        index = 0;
                        foreach (var fileinfo in fileinfos)
                        {
                            LanvaBexFileItem fileItem = null;
                            index++;
                            statusItem.Caption = $"{container} Adding Files {index} of {fileinfos.Count}";
                            Application.DoEvents();
                            // Names are compared, not full paths, so a file in a subfolder whose
                            // name equals a blob item's LocalFile name counts as already
                            // represented and is skipped.
                            if (itemFiles.Any(x => x.LocalFile.Name == fileinfo.Name))
                            { continue; }
                            else
                            {
                                // Otherwise the file is matched to blob items by GetBlobName, then
                                // narrowed to the same extension with a case-sensitive compare,
                                // unlike the lowercased filter above.
                                var blobName = GetBlobName(fileinfo);
                                List<LanvaBexFileItem> fileItems = itemFiles.Where(x => x.BlobName == blobName).ToList();
                                if (fileItems.Count > 0)
                                {

                                    fileItems = fileItems.Where(x => x.LocalFile.Extension == fileinfo.Extension).ToList();
                                    if (fileItems.Count > 0)
                                    {
                                        fileItem = null;

                                        // Among those, the item is picked by presentation-layout
                                        // postfix or workbench-content postfix in the name; when a
                                        // name holds both, the second check overwrites the first.
                                        // A picked item takes this file as its LocalFile and no
                                        // new item is added.
                                        if (fileinfo.Name.ToLower().Contains(project_constants.FILEPOSTIX_PRESENTATION_LAYOUT)) { fileItem = fileItems.Where(x => x.LocalFile.Name.ToLower().Contains(project_constants.FILEPOSTIX_PRESENTATION_LAYOUT)).FirstOrDefault(); }
                                        if (fileinfo.Name.ToLower().Contains(project_constants.FILEPOSTIX_WORKBENCHCONTENT)) { fileItem = fileItems.Where(x => x.LocalFile.Name.ToLower().Contains(project_constants.FILEPOSTIX_WORKBENCHCONTENT)).FirstOrDefault(); }

                                        if (fileItem != null) { fileItem.LocalFile = fileinfo; continue; }
                                    }


                                }

                                // A file matched by nothing becomes a local-only item around an
                                // empty BlobItem, so files not in the container still show in the
                                // grid.
                                fileItem = new LanvaBexFileItem(new BlobItem()) { LocalFile = fileinfo };
                                itemFiles.Add(fileItem);
                            }
                        }



                        var gridControl = GetContextAxisAzureGridControl(container);
                        // The collection's existing Files list is cleared and refilled item by
                        // item, so that collection keeps its own BindingList instance, while the
                        // grid is bound to itemFiles, a separate list holding the same items.
                        collectionItems.Where(x => x.Container == container).FirstOrDefault()?.Files.Clear();
                        foreach (var itemFile in itemFiles)
                        {
                            collectionItems.Where(x => x.Container == container).FirstOrDefault()?.Files.Add(itemFile);
                        }

                        // Containers with no grid from GetContextAxisAzureGridControl still get
                        // their collection updated but nothing is bound.
                        if (gridControl != null)
                        { 
                            gridControl.DataSource = itemFiles;
                        }
                    }
                }
                break;
            }

            // Null-conditional access makes a missing tab control or selection count as not
            // selected, leaving only forceRefresh to start this section.
            bool inImages = (ContentTabControl?.SelectedTabPage?.Text == tabPageImages.Text || forceRefresh);
            while (inImages)
            {
                BlobListResponse response = null;
                try
                {
                    // A thrown exception shows a message box and returns, skipping the installer
                    // section, the editor setup and RefreshStatus; an exception carried inside the
                    // response only sets the caption.
                    response = AzureBlobRestAPI.HelperFunctions.ListAllBlobs(imagesContainer);
                }
                catch (Exception ex)
                { DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message); return; }
                if (response == null || response.Exception != null)
                {
                    if (response?.Exception != null)
                    {
                        statusItem.Caption = response.Exception.Message;
                    }
                }

                // Images use a single folder and GetFiles without a pattern, so only top-level
                // files are added and any extension is accepted.
                imageItems = response == null || response.Exception != null ? new BindingList<LanvaBexImageItem>() : HelperFunctions.LanvaBexImageItemsfromBlobItems(response.Blobs);

                DirectoryInfo downloadDirectory = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder);
                downloadDirectory.Create();
                int index = 0;
                if (downloadDirectory.Exists)
                {
                    foreach (var itemFile in imageItems)
                    {
                        index++;
                        statusItem.Caption = $"Updating Blob Reference {index} of {imageItems.Count}";
                        Application.DoEvents();
                        var localfile = new FileInfo(System.IO.Path.Combine(downloadDirectory.FullName, itemFile.BlobName));
                        itemFile.LocalFile = localfile;
                    }
                }

                // iterate files
                index = 0;
                FileInfo[] fileinfos = downloadDirectory.GetFiles();
                for (int i = 0; i < fileinfos.Length; i++)
                {
                    FileInfo fileinfo = fileinfos[i];
                    index++;
                    statusItem.Caption = $"Adding Image Files {index} of {fileinfos.Length}";
                    Application.DoEvents();
                    // An image file is matched only by file name; every unmatched file becomes a
                    // local-only image item.
                    if (imageItems.Any(x => x.LocalFile.Name == fileinfo.Name))
                    { continue; }
                    LanvaBexImageItem fileItem = new LanvaBexImageItem(new BlobItem()) { LocalFile = fileinfo };
                    imageItems.Add(fileItem);
                }
                imageGrid.DataSource = imageItems;
                break;
            }

            bool inInstalls = (ContentTabControl?.SelectedTabPage?.Text == tabPageAzureInstalls.Text || forceRefresh);
            while (inInstalls)
            {
                BlobListResponse response = null;
                try 
                { 
                    response = AzureBlobRestAPI.HelperFunctions.ListAllBlobs(installsContainer);
                }
                catch (Exception ex)
                { DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message); return; }
                if (response == null || response.Exception != null)
                {
                    // A failed or null listing starts from an empty installer list, which the line
                    // below keeps in that case.
                    installerItems = new BindingList<LanvaBexInstallerItem>();
                    if (response?.Exception != null)
                    {
                        statusItem.Caption = response.Exception.Message;
                    }
                }

                // When the listing succeeded, the installer list is rebuilt from its blobs,
                // replacing what was assigned above.
                installerItems = response == null || response.Exception != null ? installerItems : HelperFunctions.LanvaBexInstallerItemsfromBlobItems(response.Blobs);

                DirectoryInfo downloadDirectory = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder);
                downloadDirectory.Create();
                int index = 0;
                if (downloadDirectory.Exists) 
                {
                    foreach (var itemFile in installerItems)
                    {
                        index++;
                        statusItem.Caption = $"Updating Blob Reference {index} of {installerItems.Count}";
                        Application.DoEvents();
                        var localfile = new FileInfo(System.IO.Path.Combine(downloadDirectory.FullName, itemFile.BlobName));
                        itemFile.LocalFile = localfile;
                    }
                }

                // iterate files
                index = 0;
                // Installer files are taken from the top level of the folder only, and each one
                // whose name matches no item's LocalFile name is added as a local-only item.
                FileInfo[] fileinfos = downloadDirectory.GetFiles();
                foreach (FileInfo fileinfo in fileinfos)
                {
                    index++;
                    statusItem.Caption = $"Adding Install Files {index} of {fileinfos.Length}";
                    if (installerItems.Any(x => x.LocalFile.Name == fileinfo.Name))
                    { continue; }
                    LanvaBexInstallerItem fileItem = new LanvaBexInstallerItem(new BlobItem()) { LocalFile = fileinfo };
                    installerItems.Add(fileItem);
                }
                installGrid.DataSource = installerItems;
                break;
            }

            // Called after all lists are loaded and before the grid editors are set up.
            SetVersion();

            // A new check editor is created on every call. Its change handler posts the editor
            // value and commits the row so the bound item updates at once rather than when the row
            // loses focus; the image and installer views are used only when GetCurrentGridView
            // returns null.
            RepositoryItemCheckEdit repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            repositoryItemCheckEdit1.EditValueChanged += (b, c) =>
            {
                if (GetCurrentGridView() != null)
                {
                    if (GetCurrentGridView().PostEditor())
                    { GetCurrentGridView().UpdateCurrentRow(); }
                }
                else if (ContentTabControl.SelectedTabPage.Text == tabPageImages.Text)
                {
                    if (imageGridView.PostEditor())
                    { imageGridView.UpdateCurrentRow(); }
                }
                else if (ContentTabControl.SelectedTabPage.Text == tabPageAzureInstalls.Text)
                {
                    if (installView.PostEditor())
                    { installView.UpdateCurrentRow(); }
                }
                // Runs after every check change, whichever branch was taken, so the status
                // reflects the new value.
                RefreshStatus();
            };

            // Registration happens on each grid listed in gridControls that does not already hold
            // this editor instance.
            foreach (var repItemGrid in gridControls)
            {
                if (!repItemGrid.RepositoryItems.Contains(repositoryItemCheckEdit1))
                { repItemGrid.RepositoryItems.Add(repositoryItemCheckEdit1); }
            }

            foreach (GridView localGridView in gridViews)
            {
                // Only views that actually have a thumbnail column get the editor; RefreshData
                // redraws their rows with it.
                if (localGridView != null && localGridView.Columns[project_constants.XTRA_GRID_COLUMN_FIELD_THUMBNAIL] != null)
                {
                    localGridView.Columns[project_constants.XTRA_GRID_COLUMN_FIELD_THUMBNAIL].ColumnEdit = repositoryItemCheckEdit1;
                    localGridView.RefreshData();
                }
            }

            // The image and installer grids get the same editor instance, so one handler serves
            // every grid.
            imageGrid.RepositoryItems.Add(repositoryItemCheckEdit1);
            installGrid.RepositoryItems.Add(repositoryItemCheckEdit1);

            if (imageGridView != null && imageGridView.Columns[project_constants.XTRA_GRID_COLUMN_FIELD_THUMBNAIL] != null)
            {
                imageGridView.Columns[project_constants.XTRA_GRID_COLUMN_FIELD_THUMBNAIL].ColumnEdit = repositoryItemCheckEdit1;
                imageGridView.RefreshData();
            }

            if (installView != null && installView.Columns[project_constants.XTRA_GRID_COLUMN_FIELD_THUMBNAIL] != null)
            {
                installView.Columns[project_constants.XTRA_GRID_COLUMN_FIELD_THUMBNAIL].ColumnEdit = repositoryItemCheckEdit1;
                installView.RefreshData();
            }

            // Reached only when no blob listing threw, since each of those failures returns early.
            RefreshStatus();
        }


    }
}

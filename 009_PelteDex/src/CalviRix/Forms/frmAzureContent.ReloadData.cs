/*
 * Rebuilds the form's three content lists (drawing symbols, images, installers) by listing Azure
 * blob containers and matching the listed blobs against files in local folders from Settings, then
 * binds the lists to their grids. ReloadData only rebuilds the section whose tab is selected
 * unless aForceReload is true; the environment, window title and main container listing are
 * refreshed on every call. The download buttons and the settings dialog call back into ReloadData
 * afterwards. This keeps _lanvaBexItems, _lanvaBexItemImages and _lanvaBexItemInstallers in step
 * with local files. A static helper builds a FileSystemWatcher over the local content folder for
 * one container.
 */
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using PelteDex.RenraBex;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using TelnoBex;
using Size = System.Drawing.Size;

using PelteDex.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Any exception from a container listing shows a message box and returns at once, so later
        /// sections, the grid editor wiring and the final count are skipped.
        /// </summary>
        private void ReloadData(bool aForceReload)
        {
            #region Containers
            barLoadingStatus.Caption = "Connecting to Container ...";

            #region Environment
            System.Version vrs = Assembly.GetExecutingAssembly().GetName().Version;
            // Settings are reloaded on each call, so changes saved by the settings dialog take
            // effect on the next reload.
            PelteDex.RenraBex.Settings.Load();
            if (PelteDex.RenraBex.Settings.UseAxisFileBlob)
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureEnvironment.Production);
                this.Text = Form_Title_Prefix + _Container + " - " + vrs.ToString();
            }
            else
            {
                AzureBlobRestAPI.DataTypes.Classes.Global.SetEnvironment(AzureEnvironment.Live);
                this.Text = Form_Title_Prefix_Staging + _Container + " - " + vrs.ToString();
            }
            
            BlobListResponse blobListResponse = null;
            try
            {
                // The symbols container is listed before the tab check, so it is queried on every
                // reload even when another tab is selected.
                blobListResponse = HelperFunctions.ListAllBlobs(_Container);
            }
            catch (Exception _x)
            {
                XtraMessageBox.Show(_x.Message);
                // Returning here leaves every list and grid as it was, but the title and
                // environment are already updated.
                return;
            }
            #endregion
            #endregion

            #region Product Groups
            // The product group combo is refreshed together with the drawing symbols tab, not on a
            // tab of its own.
            if (xtraTabControl1.SelectedTabPage.Text == Tab_Title_Drawing_Symbols || aForceReload)
            {
                Dictionary<string, string> d = new Dictionary<string, string>();
                try
                {
                    if (PelteDex.RenraBex.Settings.UseRedisCache)
                    {
                        // With the cache enabled, items come from the cache key shown; otherwise
                        // they come from the API directly. Either call may fill d by reference.
                        _itemsCompact = TelnoBex.API.GetPIAItemsFromCache("PIA_COMPACT_S", ref d);
                    }
                    else
                    {
                        _itemsCompact = TelnoBex.PIAAPI.PIAAPI.GetItems(ref d);
                    }
                    
                    
                    // Keeps only the first item per ProductStub.StubID, e.g. StubIDs A, B, A
                    // become A, B, so the combo lists each product group once.
                    _itemsCompact = _itemsCompact.GroupBy(x => x.ProductStub.StubID).Select(g => g.First()).ToList(); ;
                    cmbProductGroups.Properties.DataSource = _itemsCompact.OrderBy(x => x.ProductStub.StubID);
                }
                catch (Exception _x)
                {
                    // On failure the list is reset and the error goes to the status bar. The
                    // combo's data source is not reassigned here, so it keeps what was bound
                    // before.
                    _itemsCompact = new List<ItemCompact>();
                    barLoadingStatus.Caption = _x.Message;
                }

            }
            #endregion

            #region Drawing Symbols
            if (xtraTabControl1.SelectedTabPage.Text == Tab_Title_Drawing_Symbols || aForceReload)
            {
                FrmAzureContentTemp fTemp = new FrmAzureContentTemp();
                // A null response or one carrying an Exception both leave an empty list, so the
                // grid still binds and shows only local files.
                if (blobListResponse == null || blobListResponse.Exception != null)
                {
                    _lanvaBexItems = new BindingList<LanvaBexFileItem>();
                    if (blobListResponse != null && blobListResponse.Exception != null)
                    {
                        barLoadingStatus.Caption = blobListResponse.Exception.Message;
                    }
                }
                else
                {
                    _lanvaBexItems = HelperFunctions.LanvaBexItemsfromBlobItems(blobListResponse.Blobs);
                }

                // Symbols are stored per container under LocalAzureContentFolder; Create does
                // nothing if the folder already exists.
                DirectoryInfo di = new DirectoryInfo(Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, _Container));
                di.Create();
                int i = 0;
                if (di.Exists)
                {
                    //Loop through download list and look for local files
                    foreach (LanvaBexFileItem a in _lanvaBexItems)
                    {
                        i++;
                        barLoadingStatus.Caption = "Checking local content .. " + i + " of " + _lanvaBexItems.Count;
                        // DoEvents lets the status caption repaint during long loops, but it also
                        // lets other UI events run while the lists are half built.
                        System.Windows.Forms.Application.DoEvents();
                        //Loop through download list and look for local files
                        FileInfo fo = new FileInfo(Path.Combine(di.FullName, a.BlobName));
                        // A FileInfo needs no existing file, so every listed blob gets its
                        // expected local path whether or not it has been downloaded.
                        a.LocalFile = fo;
                    }
                }

                // These names configure fTemp.MatchNameStart, which filters the local scan below.
                fTemp.AllowedFilenames = new string[] {"familytemplate","xref"};              

                // The scan is recursive, unlike the image and installer scans, which only read the
                // top folder.
                List<FileInfo> filesnew = di.GetFiles("*.*", SearchOption.AllDirectories)
                    .Where(fTemp.MatchNameStart)
                    .ToList();
                foreach (FileInfo fn in filesnew)
                {
                    i++;
                    barLoadingStatus.Caption = "Checking local content .. (New Files) " + i + " of " + filesnew.Count;
                    System.Windows.Forms.Application.DoEvents();

                    #region Skip if already added
                    // Check if this file is already in the LanvaBexItems collection
                    if (_lanvaBexItems.Any(item => item.LocalFile != null && string.Equals(item.LocalFile.FullName, fn.FullName, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue; // Skip this file as it's already in our collection
                    }
                    #endregion

                    // The local file's hash is compared by plain string equality with each item's
                    // BlobMD5Base64 to find blobs whose content matches a file stored under a
                    // different name.
                    string md5 = FileMd5HexLowerAndBase64(fn);

                    List<LanvaBexFileItem> matches = _lanvaBexItems
                        .Where(x => x.BlobMD5Base64 == md5)
                        .ToList();
                    if (matches.Count > 0)
                    {
                        matches = matches.Where(x => x.LocalFile == null)
                            .ToList(); //Look for Md5 in items with no local file;
                        if (matches.Count > 0)
                        {
                            //Find the file closest in name
                            LanvaBexFileItem match = null;
                            if (fn.Name.ToLower().Contains("familytemplate")) {
                                match = matches.Where(fs => fs.LocalFile.Name.ToLower().Contains("familytemplate"))
                                    .FirstOrDefault();
                            }
                            if (fn.Name.ToLower().Contains("xref")) {
                                match = matches.Where(fs => fs.LocalFile.Name.ToLower().Contains("xref"))
                                    .FirstOrDefault();
                            }
                            // When a match is found, the file is attached to the existing blob row
                            // and no new row is added.
                            if (match != null)
                            {
                                //Found it clicked closest in name and assign it to local file                                
                                match.LocalFile = fn;
                                continue;
                            }
                        }
                    }

                    //New File Detected
                    LanvaBexFileItem item1 = new LanvaBexFileItem(new BlobItem());
                    // The row wraps a new, empty BlobItem, so it carries no data from the
                    // container listing and stands for a file found only on disk.
                    item1.LocalFile = fn;
                    _lanvaBexItems.Add(item1);
                }
                
                // Rebinding is needed because _lanvaBexItems may now be a new list instance.
                grdFamilies.DataSource = _lanvaBexItems;
            }
                
            
            #endregion

            #region Images
            if (xtraTabControl1.SelectedTabPage.Text == Tab_Title_Images || aForceReload)
            {
                #region Images
                BlobListResponse blobListResponse_Images = null;
                try
                {
                    // Images use their own container, _Container_Images, which is listed only when
                    // this section runs.
                    blobListResponse_Images = HelperFunctions.ListAllBlobs(_Container_Images);
                }
                catch (Exception _x)
                {
                    XtraMessageBox.Show(_x.Message);
                    // Returning here also skips the installers section and the final status
                    // message.
                    return;
                }
                // As in the symbols branch, a failed response leaves an empty list.
                if (blobListResponse_Images == null || blobListResponse_Images.Exception != null)
                {
                    _lanvaBexItemImages = new BindingList<LanvaBexImageItem>();
                    if (blobListResponse_Images != null && blobListResponse_Images.Exception != null)
                    {
                        barLoadingStatus.Caption = blobListResponse_Images.Exception.Message;
                    }
                }
                else
                {
                    _lanvaBexItemImages = HelperFunctions.LanvaBexImageItemsfromBlobItems(blobListResponse_Images.Blobs);
                }

                // Images go straight into LocalAzureImagesFolder, with no container subfolder as
                // used for symbols.
                DirectoryInfo di_Images = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
                di_Images.Create();
                int i_Images = 0;
                if (di_Images.Exists)
                {
                    //Loop through download list and look for local files
                    foreach (LanvaBexImageItem a in _lanvaBexItemImages)
                    {
                        i_Images++;
                        barLoadingStatus.Caption = "Checking local content .. " + i_Images + " of " + _lanvaBexItemImages.Count;
                        System.Windows.Forms.Application.DoEvents();
                        //Loop through download list and look for local files
                        FileInfo fo = new FileInfo(Path.Combine(di_Images.FullName, a.BlobName));
                        // As with symbols, every listed image gets its expected local path,
                        // existing or not.
                        a.LocalFile = fo;
                    }
                }

                i_Images = 0;
                // This array supplies the count shown in the caption. The loop calls GetFiles
                // again, and only the top folder is scanned.
                FileInfo[] localFiles2 = di_Images.GetFiles();
                foreach (var fo in di_Images.GetFiles()) 
                {
                    i_Images++;
                    barLoadingStatus.Caption = "Checking local content .. (New Files) " + i_Images + " of " + localFiles2.Length;
                    System.Windows.Forms.Application.DoEvents();

                    // Only items with a BlobMD5Base64, i.e. ones from the listing, can claim a
                    // local file. Rows added here are skipped, and the comparison uses the values
                    // of GetFileHash and FileHash. Each file is checked against every item, so the
                    // work grows with files times items.
                    if (_lanvaBexItemImages.Any(x => x.BlobMD5Base64 != null && x.GetFileHash() == fo.FileHash()))
                    {
                        continue;
                    }
                    
                    //New File Detected
                    LanvaBexImageItem item1 = new LanvaBexImageItem(new BlobItem());
                    item1.LocalFile = fo;
                    // Unmatched files are added as local-only rows, the same way as new symbol
                    // files.
                    _lanvaBexItemImages.Add(item1);
                }

                grdImages.DataSource = _lanvaBexItemImages;
                #endregion
            }
            #endregion

            #region Installers
            if (xtraTabControl1.SelectedTabPage.Text == Tab_Title_Installers || aForceReload)
            {
                #region Installers
                BlobListResponse blobListResponse_Installers = null;
                try
                {
                    // Installers are listed from _Container_Installers, and a failure here ends
                    // the reload before the grid editors are wired.
                    blobListResponse_Installers = HelperFunctions.ListAllBlobs(_Container_Installers);
                }
                catch (Exception _x)
                {
                    XtraMessageBox.Show(_x.Message);
                    return;
                }
                if (blobListResponse_Installers == null || blobListResponse_Installers.Exception != null)
                {
                    _lanvaBexItemInstallers = new BindingList<LanvaBexInstallerItem>();
                    if (blobListResponse_Installers != null && blobListResponse_Installers.Exception != null)
                    {
                        barLoadingStatus.Caption = blobListResponse_Installers.Exception.Message;
                    }
                }
                else
                {
                    // Only a successful response is read for Blobs.
                    _lanvaBexItemInstallers = HelperFunctions.LanvaBexInstallerItemsfromBlobItems(blobListResponse_Installers.Blobs);
                }

                // Installers use LocalAzureInstallsFolder directly, with no container subfolder.
                DirectoryInfo di_Installers = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
                di_Installers.Create();
                int i_Installers = 0;
                if (di_Installers.Exists)
                {
                    //Loop through download list and look for local files
                    foreach (LanvaBexInstallerItem a in _lanvaBexItemInstallers)
                    {
                        i_Installers++;
                        barLoadingStatus.Caption = "Checking local content .. " + i_Installers + " of " + _lanvaBexItemInstallers.Count;
                        System.Windows.Forms.Application.DoEvents();
                        //Loop through download list and look for local files
                        FileInfo fo = new FileInfo(Path.Combine(di_Installers.FullName, a.BlobName));
                        a.LocalFile = fo;
                    }
                }

                i_Installers = 0;
                FileInfo[] localFiles3 = di_Installers.GetFiles();
                foreach (var fo in di_Installers.GetFiles())
                {
                    i_Installers++;
                    // Unlike the other loops, this one has no DoEvents call, so the caption is not
                    // pumped to the screen between files.
                    barLoadingStatus.Caption = "Checking local content .. (New Installers) " + i_Installers + " of " + localFiles3.Length;

                    // Matching follows the images rule: only listed items with a BlobMD5Base64 can
                    // claim a local file by hash.
                    if (_lanvaBexItemInstallers.Any(x => x.BlobMD5Base64 != null && x.GetFileHash() == fo.FileHash()))
                    {
                        continue;
                    }
                    
                    //New File Detected
                    LanvaBexInstallerItem item1 = new LanvaBexInstallerItem(new BlobItem());
                    item1.LocalFile = fo;
                    _lanvaBexItemInstallers.Add(item1);
                }

                grdInstallers.DataSource = _lanvaBexItemInstallers;
                #endregion
            }
            #endregion

            // Runs after all selected sections are rebuilt and before the grid editors are
            // attached.
            exc();

            // One check editor is shared by all three grids and their IsDownloadLoaded columns, so
            // the single handler below serves every tab. A new editor is created and subscribed on
            // each call.
            RepositoryItemCheckEdit chkDownload = new RepositoryItemCheckEdit();
            chkDownload.EditValueChanged += ChkDownload_EditValueChanged;
            grdFamilies.RepositoryItems.Add(chkDownload);
            grdImages.RepositoryItems.Add(chkDownload);
            grdInstallers.RepositoryItems.Add(chkDownload);
            // gridView4, gridView3 and gridView2 belong to the symbols, images and installers
            // tabs, matching the branches in ChkDownload_EditValueChanged.
            gridView4.Columns["IsDownloadLoaded"]
                .ColumnEdit = chkDownload;
            gridView3.Columns["IsDownloadLoaded"]
                .ColumnEdit = chkDownload;
            gridView2.Columns["IsDownloadLoaded"]
                .ColumnEdit = chkDownload;
            gridView4.RefreshData();
            gridView3.RefreshData();
            gridView2.RefreshData();

            // All three counts are read even when only one section was rebuilt, so the others
            // report their sizes from their last load, e.g. "Found: 12 drawing symbols, 3 images,
            // 1 installers".
            barLoadingStatus.Caption = string.Format("Found: {0} drawing symbols, {1} images, {2} installers",
                _lanvaBexItems.Count, _lanvaBexItemImages.Count, _lanvaBexItemInstallers.Count);

        }
        /// <summary>
        /// Posts the check box value to the bound item as soon as it changes, instead of waiting
        /// for the cell to lose focus. The view is chosen from the selected tab's title.
        /// </summary>
        private void ChkDownload_EditValueChanged(object sender, EventArgs e)
        {
            if(xtraTabControl1.SelectedTabPage.Text == Tab_Title_Drawing_Symbols)
            {
                // UpdateCurrentRow runs only if PostEditor succeeded, so a rejected value is never
                // committed to the row.
                if (gridView4.PostEditor())
                    gridView4.UpdateCurrentRow();
            }
            else if (xtraTabControl1.SelectedTabPage.Text == Tab_Title_Images)
            {
                if (gridView3.PostEditor())
                    gridView3.UpdateCurrentRow();
            }
            else if (xtraTabControl1.SelectedTabPage.Text == Tab_Title_Installers)
            {
                if (gridView2.PostEditor())
                    gridView2.UpdateCurrentRow();
            }
        }

        private void BarButtonItem6_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmAzureContentSettings f = new frmAzureContentSettings();

            // Only an OK result triggers a forced reload, which rereads Settings and rebuilds
            // every section.
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                this.ReloadData(true);
            }
        }
        /// <summary>
        /// Downloads every listed image into the images container's local folder, then forces a
        /// full reload so local paths and new files are picked up again.
        /// </summary>
        private void BarButtonItem4_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(Settings.LocalAzureImagesFolder);
                di.Create();
                if (di.Exists)
                {
                    int i = 0;

                    foreach (LanvaBexImageItem a in _lanvaBexItemImages)
                    {
                        i++;
                        barLoadingStatus.Caption = "Downloading file .. " + i + " of " + _lanvaBexItemImages.Count + "  " + a.BlobName;
                        // Rows without a blob name are local-only rows added during reload and
                        // have nothing to download.
                        if (string.IsNullOrEmpty(a.BlobName))
                        {
                            continue;
                        }
                        FileInfo fi = new FileInfo(Path.Combine(di.FullName, a.BlobName));
                        string localFileHex = string.IsNullOrEmpty(a.Blob.Properties.ContentMD5) ? string.Empty : BitConverter.ToString(Convert.FromBase64String(a.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                        bool Updated = false;
                        // The item is passed together with the images container, and the returned
                        // value replaces the item's Metadata.
                        a.Metadata = HelperFunctions.DownloadBlob(_Container_Images, a, out Updated);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    // The reload sets its own status text, so " Downloads complete." is appended
                    // after it rather than set before.
                    ReloadData(true);
                    barLoadingStatus.Caption += " Downloads complete.";
                }
            } catch (Exception _x)
            {
                // Any exception stops the loop at that item; items already downloaded stay on
                // disk, and no reload happens.
                XtraMessageBox.Show(_x.Message);
            }
        }
        /// <summary>
        /// Same flow as the image download, but for installers.
        /// </summary>
        private void BarButtonItem5_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
                di.Create();
                if (di.Exists)
                {
                    int i = 0;

                    foreach (LanvaBexInstallerItem a in _lanvaBexItemInstallers)
                    {
                        i++;
                        barLoadingStatus.Caption = "Downloading file .. " + i + " of " + _lanvaBexItemInstallers.Count + "  " + a.BlobName;
                        if (string.IsNullOrEmpty(a.BlobName))
                        {
                            continue;
                        }
                        FileInfo fi = new FileInfo(Path.Combine(di.FullName, a.BlobName));
                        string localFileHex = string.IsNullOrEmpty(a.Blob.Properties.ContentMD5) ? string.Empty : BitConverter.ToString(Convert.FromBase64String(a.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                        bool Updated = false;
                        a.Metadata = HelperFunctions.DownloadBlob(_Container_Installers, a, out Updated);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    // With false, only the section of the selected tab is rebuilt, so the
                    // installer list is refreshed only when the installers tab is selected.
                    ReloadData(false);
                    barLoadingStatus.Caption += " Downloads complete.";
                }
            }
            catch (Exception _x)
            {
                XtraMessageBox.Show(_x.Message);
            }
        }
        /// <summary>
        /// Makes the grid of the selected tab reread its bound list, showing changes made to the
        /// items without a full reload.
        /// </summary>
        private void barFenceSelect_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (xtraTabControl1.SelectedTabPage.Text == Tab_Title_Drawing_Symbols)
            {
                grdFamilies.RefreshDataSource();
            }
            else if (xtraTabControl1.SelectedTabPage.Text == Tab_Title_Images)
            {
                grdImages.RefreshDataSource();
            }
            else if (xtraTabControl1.SelectedTabPage.Text == Tab_Title_Installers)
            {
                grdInstallers.RefreshDataSource();
            }
        }

        #region Azure File Watcher
        /// <summary>
        /// Returns null when the container's local folder is missing; unlike ReloadData, it never
        /// creates the folder.
        /// </summary>
        public static FileSystemWatcher WatchLocalAzureContentFolder(string container)
        {
            PelteDex.RenraBex.Settings.Load();

            DirectoryInfo di_Images = new DirectoryInfo(Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, container));
            if (!di_Images.Exists)
            {
                return null;
            }
            // The watcher covers the same path that ReloadData scans for drawing symbols.
            FileSystemWatcher fileWatcher = new FileSystemWatcher(Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, container));

            fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size
                           | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;


            fileWatcher.Filter = "*.*";
            // Subfolders are watched too, matching the recursive scan in ReloadData.
            fileWatcher.IncludeSubdirectories = true;
            // Watching starts here, but no event handlers are attached, so the caller subscribes
            // to the returned watcher and owns its disposal.
            fileWatcher.EnableRaisingEvents = true;
            return fileWatcher;
        }
        #endregion
    }
}

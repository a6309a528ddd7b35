/*
 * Refreshes the form's blob listings for the selected tab, or for every tab when loadAll is true,
 * and pairs each listed blob with files in a matching local folder. LoadContent first loads
 * settings and points the Global Azure client at either the file-blob or the public environment,
 * with an optional SAS token override. It then fills the PIA item list, the per-container file
 * collections, the image items and the installer items in turn, binding each to its grid. Local
 * files with no blob become placeholder items wrapping an empty BlobItem, so they still show in
 * the grids. Finally a shared check-box editor is attached to the grids' Selected columns, and
 * UpdateStatusCaption writes the summary caption and window title for the selected tab.
 */
#region Namespaces

using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.Classes.DataSource;
using TelnoBex.PIAAPI.Forms.Modern;
using TelnoBex.PIAAPI.Functions;
using TelnoBex.PIAAPI.Functions.XtraGridHelpers;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
#endregion

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        /// <summary>
        /// Each section runs when its tab is selected or loadAll is set. A listing call that throws
        /// shows a message box and returns at once, so later sections, the check-box wiring and the
        /// caption update are skipped for that call. A response that carries an Exception does not
        /// stop the method: it yields an empty list and a status-bar message.
        /// </summary>
        private void LoadContent(bool loadAll)
        {
            this.statusItem.Caption = "Busy loading Items for Bulk Uploads - Please Wait...";
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            Assembly.GetExecutingAssembly();
            // Settings are loaded before anything reads them, because the environment choice and
            // the local folder paths used later both come from Settings.
            Settings.Load();
            if (Settings.UseAxisFileBlob)
            {
                Global.SetEnvironment(AzureEnvironment.AxisFileBlob);
                // The token is overridden only when the stored token is non-empty; with an empty
                // or null token no override call is made.
                bool flag = !string.IsNullOrEmpty(FileBlobSasToken);
                if (flag)
                {
                    Global.OverrideSASToken(FileBlobSasToken);
                }
            }
            else
            {
                Global.SetEnvironment(AzureEnvironment.Azure);
                bool flag2 = !string.IsNullOrEmpty(PublicSasToken);
                if (flag2)
                {
                    Global.OverrideSASToken(PublicSasToken);
                }
            }
            // The non-short-circuit | evaluates both operands, so the tab text is read even when
            // loadAll is true.
            bool flag3 = (this.ContentTabs.SelectedTabPage.Text == "PIA Content") | loadAll;
            if (flag3)
            {
                Dictionary<string, string> unknown = new Dictionary<string, string>();
                // On failure PiaItems becomes an empty list rather than staying unset, so the
                // PiaItems.Count read in UpdateStatusCaption still works. The error is reported in
                // the status bar, not in a dialog.
                try
                {
                    bool flag4 = UseCachedPia;
                    if (flag4)
                    {
                        PiaItems = API.GetPIAItemsFromCache("AxisFileBlob", ref unknown);
                    }
                    else
                    {
                        PiaItems = PIAAPI.GetItems(ref unknown);
                    }
                    // Keeps the first item for each BaseID in the order of first appearance. For
                    // example, items with BaseIDs 5, 5, 7 reduce to the first 5 and the 7. The
                    // selector then gets a copy sorted by BaseID.
                    PiaItems = PiaItems.GroupBy((ItemCompact f) => f.BaseID).Select((IGrouping<int, ItemCompact> g) => g.FirstOrDefault()).ToList();
                    this.ContainerSelector.Properties.DataSource = PiaItems.OrderBy((ItemCompact f) => f.BaseID);
                }
                catch (Exception ex)
                {
                    PiaItems = new List<ItemCompact>();
                    this.statusItem.Caption = ex.Message;
                }
            }
            // The container section runs when at least one collection is checked or loadAll is
            // set.
            bool flag5 = this.GetCheckedCollections(false).Count > 0 | loadAll;
            if (flag5)
            {
                // Maps container name to its blob listing. A name that occurs twice makes Add
                // throw, and the catch below turns that into a message box and an early return.
                Dictionary<string, BlobListResponse> dictionary = new Dictionary<string, BlobListResponse>();
                bool flag6 = loadAll;
                if (flag6)
                {
                    try
                    {
                        foreach (string current in this.ContainerNames)
                        {
                            this.statusItem.Caption = current + " - Listing All Azure Blobs In Container - Please Wait...";
                            // DoEvents lets the new caption repaint before the blocking
                            // ListAllBlobs call runs on the UI thread.
                            Application.DoEvents();
                            BlobListResponse value = HelperFunctions.ListAllBlobs(current);
                            dictionary.Add(current, value);
                        }
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show(ex.Message);
                        return;
                    }
                }
                else
                {
                    bool flag7 = this.GetCheckedCollections(false).Count > 0;
                    if (flag7)
                    {
                        try
                        {
                            IEnumerable<LanvaBexItemCollection> enumerable = this.GetCheckedCollections(false);
                            foreach (LanvaBexItemCollection current2 in enumerable)
                            {
                                this.statusItem.Caption = current2.Container + " - Listing All Azure Blobs In Container - Please Wait...";
                                Application.DoEvents();
                                BlobListResponse value2 = HelperFunctions.ListAllBlobs(current2.Container);
                                dictionary.Add(current2.Container, value2);
                            }
                        }
                        catch (Exception ex)
                        {
                            XtraMessageBox.Show(ex.Message);
                            return;
                        }
                    }
                }
                bool flag8 = dictionary != null && dictionary.Count > 0;
                if (flag8)
                {
                    foreach (KeyValuePair<string, BlobListResponse> keyValuePair in dictionary)
                    {
                        string containerName = keyValuePair.Key;
                        BindingList<LanvaBexFileItem> files = new BindingList<LanvaBexFileItem>();
                        BlobListResponse value3 = keyValuePair.Value;
                        // The existing collection's list is looked up here, but both branches
                        // below replace this reference. From then on, files is always a new list
                        // built for this pass.
                        files = this.Collections.Where(f => f.Container == containerName).FirstOrDefault()?.Files;
                        // A null response, or one carrying an Exception, gives an empty list. In
                        // that case every blob-backed entry for the container disappears, and only
                        // placeholders for local files are added below.
                        bool flag9 = value3 is null || value3.Exception is object;
                        if (flag9)
                        {
                            files = new BindingList<LanvaBexFileItem>();
                            bool flag10 = value3?.Exception is object;
                            if (flag10)
                            {
                                this.statusItem.Caption = value3.Exception.Message;
                            }
                        }
                        else
                        {
                            files = HelperFunctions.LanvaBexItemsfromBlobItems(value3.Blobs);
                        }
                        // The local mirror of a container is
                        // LocalAzureContentFolder/containerName. DirectoryInfo.Create does nothing
                        // when the folder already exists.
                        DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, containerName));
                        directoryInfo.Create();
                        int num = 0;
                        bool exists = directoryInfo.Exists;
                        if (exists)
                        {
                            // Each blob item is given the path where its local copy would sit,
                            // whether or not that file actually exists.
                            foreach (LanvaBexFileItem current3 in files)
                            {
                                num++;
                                this.statusItem.Caption = string.Format("Checking Local Files : {0} : {1}/{2}", new object[] { containerName, num, files.Count });
                                Application.DoEvents();
                                FileInfo localFile = new FileInfo(Path.Combine(directoryInfo.FullName, current3.BlobName));
                                current3.LocalFile = localFile;
                            }
                        }
                        // Extension is compared case-sensitively and includes the dot, so only
                        // lower-case .jpg and .png files in the folder and all its subfolders are
                        // considered. For example, photo.png is checked and photo.PNG is not.
                        string[] searchPatterns = new string[] { ".jpg", ".png" };
                        List<FileInfo> list = (from a in directoryInfo.GetFiles("*.*", SearchOption.AllDirectories)
                                               where searchPatterns.Contains(a.Extension)
                                               select a).ToList<FileInfo>();
                        foreach (FileInfo current4 in list)
                        {
                            FileContext fileContext = new FileContext();
                            fileContext.LocalFile = current4;
                            FileMatchContext matchContext = new FileMatchContext();
                            num++;
                            this.statusItem.Caption = string.Format("Checking Local Files : {0} : {1}/{2}", new object[] { containerName, num, list.Count });
                            Application.DoEvents();
                            // A local file already claimed by a blob item through MatchesLocalFile
                            // is left alone. Otherwise it is paired by the ID from GetFileId, then
                            // narrowed to items with the same extension, then picked by a
                            // file-name test.
                            bool flag11 = files.Any(fileContext.MatchesLocalFile);
                            if (!flag11)
                            {
                                matchContext.Id = this.GetFileId(current4);
                                List<LanvaBexFileItem> matches = files.Where(matchContext.MatchesId).ToList();
                                bool flag12 = matches.Count > 0;
                                if (flag12)
                                {
                                    matches = matches.Where(fileContext.HasSameExtension).ToList();
                                    bool flag13 = matches.Count > 0;
                                    if (flag13)
                                    {
                                        LanvaBexFileItem lanvaBexFileItem2 = null;
                                        // Both name tests run on the lower-cased file name. If
                                        // both match, the second pick overwrites the first because
                                        // it runs later. If neither test matches, or the chosen
                                        // filter finds nothing, the file falls through to the
                                        // placeholder below.
                                        bool flag14 = current4.Name.ToLower().Contains(StringTable.qq(1896786429));
                                        if (flag14)
                                        {
                                            lanvaBexFileItem2 = matches.Where(DelegateCache.Instance.FileNameMatchesFirst).FirstOrDefault();
                                        }
                                        bool flag15 = current4.Name.ToLower().Contains(StringTable.qq(1896786398));
                                        if (flag15)
                                        {
                                            lanvaBexFileItem2 = matches.Where(DelegateCache.Instance.FileNameMatchesSecond).FirstOrDefault();
                                        }
                                        bool flag16 = lanvaBexFileItem2 is object;
                                        if (flag16)
                                        {
                                            // The ID match claims this local file, and continue
                                            // skips creating a placeholder for it.
                                            lanvaBexFileItem2.LocalFile = current4;
                                            continue;
                                        }
                                    }
                                }
                                // An unmatched local file becomes an item around an empty
                                // BlobItem. UpdateStatusCaption counts items whose BlobItem is
                                // null or has Id <= 0 as unassigned.
                                LanvaBexFileItem lanvaBexFileItem3 = new LanvaBexFileItem(new BlobItem())
                                {
                                    LocalFile = current4
                                };
                                files.Add(lanvaBexFileItem3);
                            }
                        }
                        GridControl gridControl = this.GetContainerGrid(containerName);
                        // The collection's own Files list is cleared and refilled item by item
                        // rather than replaced, so any holder of that same BindingList sees the
                        // new content. If no collection has this container name, nothing is stored
                        // in Collections; the grid still gets the list.
                        this.Collections.Where(f => f.Container == containerName).FirstOrDefault()?.Files.Clear();
                        foreach (LanvaBexFileItem current5 in files)
                        {
                            this.Collections.Where(f => f.Container == containerName).FirstOrDefault()?.Files.Add(current5);
                        }
                        bool flag17 = gridControl is object;
                        if (flag17)
                        {
                            // GetContainerGrid may return null for a container with no grid. In
                            // that case the list is only kept in the collection.
                            gridControl.DataSource = files;
                        }
                    }
                }
            }
            bool flag20 = this.ContentTabs.SelectedTabPage.Text == "PIA Images" | loadAll;
            if (flag20)
            {
                // Unlike the container section, images are read from the top level of one folder
                // only, and files of every extension are considered.
                BlobListResponse blobListResponse = null;
                try
                {
                    blobListResponse = HelperFunctions.ListAllBlobs(this.ImagesContainer);
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                    return;
                }
                bool flag21 = blobListResponse is null || blobListResponse.Exception is object;
                if (flag21)
                {
                    this.imageItems = new BindingList<LanvaBexImageItem>();
                    bool flag22 = blobListResponse?.Exception is object;
                    if (flag22)
                    {
                        this.statusItem.Caption = blobListResponse.Exception.Message;
                    }
                }
                else
                {
                    this.imageItems = HelperFunctions.LanvaBexImageItemsfromBlobItems(blobListResponse.Blobs);
                }
                DirectoryInfo directoryInfo = new DirectoryInfo(Settings.LocalAzureImagesFolder);
                directoryInfo.Create();
                int num = 0;
                bool exists = directoryInfo.Exists;
                if (exists)
                {
                    // As with containers, each image blob gets the path its local copy would have
                    // in LocalAzureImagesFolder, existing or not.
                    foreach (LanvaBexImageItem current6 in this.imageItems)
                    {
                        num++;
                        this.statusItem.Caption = string.Format("Checking Local Files : {0}/{1}", new object[] { num, this.imageItems.Count });
                        Application.DoEvents();
                        FileInfo localFile = new FileInfo(Path.Combine(directoryInfo.FullName, current6.BlobName));
                        current6.LocalFile = localFile;
                    }
                }
                num = 0;
                FileInfo[] files = directoryInfo.GetFiles();
                FileInfo[] files2 = directoryInfo.GetFiles();
                // Iterates one folder listing while the caption total comes from another listing
                // of the same folder taken just before. Both counts describe the same files unless
                // the folder changes in between.
                for (int fileIndex = 0; fileIndex < files2.Length; fileIndex++)
                {
                    FileInfo fileInfo = files2[fileIndex];
                    num++;
                    this.statusItem.Caption = string.Format("Checking Local Files : {0}/{1}", new object[] { num, files.Length });
                    Application.DoEvents();
                    // Because LocalFile was set to folder plus BlobName above, a local file whose
                    // name equals a blob name matches by full path and gets no placeholder.
                    bool flag23 = this.imageItems.Any((LanvaBexImageItem a) => a.LocalFile.FullName == fileInfo.FullName);
                    if (!flag23)
                    {
                        LanvaBexImageItem lanvaBexImageItem = new LanvaBexImageItem(new BlobItem())
                        {
                            LocalFile = fileInfo
                        };
                        this.imageItems.Add(lanvaBexImageItem);
                    }
                }
                this.imageGrid.DataSource = this.imageItems;
            }
            bool flag24 = this.ContentTabs.SelectedTabPage.Text == "Installer Files" | loadAll;
            if (flag24)
            {
                // Installer files follow the same steps as images, using InstallsContainer and
                // LocalAzureInstallsFolder. The second loop has no DoEvents call, so its caption
                // may not repaint until the loop ends.
                BlobListResponse blobListResponse2 = null;
                try
                {
                    blobListResponse2 = HelperFunctions.ListAllBlobs(this.InstallsContainer);
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                    return;
                }
                bool flag25 = blobListResponse2 is null || blobListResponse2.Exception is object;
                if (flag25)
                {
                    this.installerItems = new BindingList<LanvaBexInstallerItem>();
                    bool flag26 = blobListResponse2?.Exception is object;
                    if (flag26)
                    {
                        this.statusItem.Caption = blobListResponse2.Exception.Message;
                    }
                }
                else
                {
                    this.installerItems = HelperFunctions.LanvaBexInstallerItemsfromBlobItems(blobListResponse2.Blobs);
                }
                DirectoryInfo directoryInfo2 = new DirectoryInfo(Settings.LocalAzureInstallsFolder);
                directoryInfo2.Create();
                int num2 = 0;
                bool exists = directoryInfo2.Exists;
                if (exists)
                {
                    foreach (LanvaBexInstallerItem current7 in this.installerItems)
                    {
                        num2++;
                        this.statusItem.Caption = string.Format("Checking Local Files : {0}/{1}", new object[] { num2, this.installerItems.Count });
                        Application.DoEvents();
                        FileInfo localFile = new FileInfo(Path.Combine(directoryInfo2.FullName, current7.BlobName));
                        current7.LocalFile = localFile;
                    }
                }
                num2 = 0;
                FileInfo[] files3 = directoryInfo2.GetFiles();
                FileInfo[] array = files3;
                for (int i = 0; i < array.Length; i++)
                {
                    FileInfo fileInfo2 = array[i];
                    num2++;
                    this.statusItem.Caption = string.Format("Checking Local Files : {0}/{1}", new object[] { num2, files3.Length });
                    // The full-path comparison again relies on LocalFile having been set from
                    // BlobName in the loop above.
                    bool flag27 = this.installerItems.Any((LanvaBexInstallerItem a) => a.LocalFile.FullName == fileInfo2.FullName);
                    if (!flag27)
                    {
                        LanvaBexInstallerItem lanvaBexInstallerItem = new LanvaBexInstallerItem(new BlobItem())
                        {
                            LocalFile = fileInfo2
                        };
                        this.installerItems.Add(lanvaBexInstallerItem);
                    }
                }
                this.installerGrid.DataSource = this.installerItems;
            }
            this.PopulateAzureFiles();
            // A new check editor is created on each call and shared by all grids. The Contains
            // check only stops this same instance from being added twice to one grid. Toggling any
            // Selected cell raises EditValueChanged into SelectedEdit_EditValueChanged.
            RepositoryItemCheckEdit repositoryItemCheckEdit = new RepositoryItemCheckEdit();
            repositoryItemCheckEdit.EditValueChanged += this.SelectedEdit_EditValueChanged;
            foreach (GridControl current8 in this.GridControls)
            {
                bool flag28 = !current8.RepositoryItems.Contains(repositoryItemCheckEdit);
                if (flag28)
                {
                    current8.RepositoryItems.Add(repositoryItemCheckEdit);
                }
            }
            foreach (GridView current9 in this.GridViews)
            {
                // Each view in GridViews needs a column named Selected for this assignment.
                // RefreshData redraws the rows against the new editor.
                current9.Columns["Selected"].ColumnEdit = repositoryItemCheckEdit;
                current9.RefreshData();
            }
            this.imageGrid.RepositoryItems.Add(repositoryItemCheckEdit);
            this.installerGrid.RepositoryItems.Add(repositoryItemCheckEdit);
            this.imageGridView.Columns["Selected"].ColumnEdit = repositoryItemCheckEdit;
            this.InstallsView.Columns["Selected"].ColumnEdit = repositoryItemCheckEdit;
            this.imageGridView.RefreshData();
            this.InstallsView.RefreshData();
            // Takes the first collection whose container name contains the selected tab's text,
            // and yields 0 when there is no such collection or it has no Files list.
            int num3 = this.Collections.Where(delegate (LanvaBexItemCollection f)
            {
                string container = f.Container;
                frmAzureContent containerName = this;
                return container.Contains(containerName.ContentTabs.SelectedTabPage.Text);
            }).FirstOrDefault()?.Files?.Count ?? 0;
            this.UpdateStatusCaption();
        }
        /// <summary>
        /// Chooses the caption and window title by the selected tab's text. The two listing tabs
        /// and the PIA tab have fixed texts; any other tab is treated as a container collection.
        /// </summary>
        private void UpdateStatusCaption()
        {
            bool flag = this.GetSelectedTabText() == "PIA Images";
            if (flag)
            {
                // Unassigned means Id <= 0, which includes placeholders built from an empty
                // BlobItem. For example, 10 images with 3 such items give "Retrieved 10 Images (3
                // Unassigned)".
                this.statusItem.Caption = string.Format("Picture Content : Retrieved {0} Images ({1} Unassigned)", this.imageItems.Count, this.imageItems.Count((AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem a) => a.Id <= 0));
                this.Text = "PIA Image Content";
            }
            else
            {
                bool flag2 = this.GetSelectedTabText() == "Installer Files";
                if (flag2)
                {
                    this.statusItem.Caption = string.Format("Installer Content : Retrieved {0} Installer Files ({1} Unassigned)", this.installerItems.Count, this.installerItems.Count((AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem a) => a.Id <= 0));
                    this.Text = "PIA Installer Content";
                }
                else
                {
                    bool flag3 = this.GetSelectedTabText() == "PIA Content";
                    if (flag3)
                    {
                        this.Text = "PIA File Content";
                        // PiaItems is never left unset after the PIA section runs, because the
                        // failure path assigns an empty list.
                        this.statusItem.Caption = string.Format("PIA Content : Retrieved {0} Items", PiaItems.Count);
                    }
                    else
                    {
                        // If GetCurrentCollection returns null, both format arguments are null and
                        // appear as empty text in the caption.
                        this.statusItem.Caption = string.Format("Picture Content : Retrieved {0} Images ({1} Unassigned)", this.GetCurrentCollection()?.Files.Count, this.GetCurrentCollection()?.Files.Count((LanvaBexFileItem a) => a.BlobItem is null || a.BlobItem.Id <= 0));
                        bool @checked = this.ContainerCheck.Checked;
                        if (@checked)
                        {
                            // With ContainerCheck checked, the title spans the first and last
                            // container names. ContainerNames must be non-empty here, because
                            // First and Last throw on an empty sequence.
                            this.Text = "Picture Content : " + this.ContainerNames.First() + " - " + this.ContainerNames.Last();
                        }
                        else
                        {
                            // The + binds tighter than ??, so ?? applies to the whole
                            // concatenation, which is never null. When there is no current
                            // collection, the null container concatenates as empty text and the
                            // title ends at "Picture Content : ".
                            this.Text = "Picture Content : " + this.GetCurrentCollection()?.Container ?? "";
                        }
                    }
                }
            }
        }
    }
}

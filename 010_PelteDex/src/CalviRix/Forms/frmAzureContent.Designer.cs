using CalviRix.Class;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAzureContent));
            SuperToolTip superToolTip20 = new SuperToolTip();
            SuperToolTip superToolTip15;
            ToolTipTitleItem toolTipTitleItem4 = new ToolTipTitleItem();
            ToolTipItem toolTipItem15 = new ToolTipItem();
            SuperToolTip superToolTip25 = new SuperToolTip();
            ToolTipItem toolTipItem25 = new ToolTipItem();
            SuperToolTip superToolTip13 = new SuperToolTip();
            ToolTipItem toolTipItem13 = new ToolTipItem();
            superToolTip15 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem6 = new ToolTipTitleItem();
            ToolTipItem toolTipItem23 = new ToolTipItem();
            ribbonControl = new RibbonControl();
            barButtonItem1 = new BarButtonItem();
            barButtonItem2 = new BarButtonItem();
            barButtonItem3 = new BarButtonItem();
            statusItem = new BarStaticItem();
            barButtonItem5 = new BarButtonItem();
            uploadItem = new BarButtonItem();
            barButtonItem7 = new BarButtonItem();
            downloadItem = new BarButtonItem();
            deleteItem = new BarButtonItem();
            selectAllItem = new BarButtonItem();
            selectNoneItem = new BarButtonItem();
            toggleSelectionItem = new BarButtonItem();
            deleteSelectedItem = new BarButtonItem();
            barButtonItem14 = new BarButtonItem();
            hideMissingCheck = new BarCheckItem();
            openContentFolderItem = new BarButtonItem();
            openImagesFolderItem = new BarButtonItem();
            openAzureSiteItem = new BarButtonItem();
            barButtonItem27 = new BarButtonItem();
            downloadPiaImagesItem = new BarButtonItem();
            openInstallsFolderItem = new BarButtonItem();
            loadFamilyTypesItem = new BarButtonItem();
            txtVersionCheck = new BarCheckItem();
            markOutdatedItem = new BarButtonItem();
            ContainerCheck = new BarCheckItem();
            findItem = new BarButtonItem();
            replaceItem = new BarButtonItem();
            ribbonPage = new RibbonPage();
            ribbonPageGroup1 = new RibbonPageGroup();
            ribbonPageGroup2 = new RibbonPageGroup();
            ribbonPageGroup3 = new RibbonPageGroup();
            ribbonPageGroup4 = new RibbonPageGroup();
            ribbonPageGroup5 = new RibbonPageGroup();
            ribbonPageGroup6 = new RibbonPageGroup();
            ribbonPageGroup7 = new RibbonPageGroup();
            repositoryItemLookUpEdit = new RepositoryItemLookUpEdit();
            ribbonStatusBar = new RibbonStatusBar();
            layoutControl = new LayoutControl();
            ContentTabs = new XtraTabControl();
            imagesTabPage = new XtraTabPage();
            imagesLayoutControl = new LayoutControl();
            imageGrid = new GridControl();
            imageGridView = new GridView();
            imagesLayoutGroup = new LayoutControlGroup();
            imagesLayoutItem = new LayoutControlItem();
            installersTabPage = new XtraTabPage();
            installersLayoutControl = new LayoutControl();
            installerGrid = new GridControl();
            InstallsView = new GridView();
            installersLayoutGroup = new LayoutControlGroup();
            installersLayoutItem = new LayoutControlItem();
            selectionTabPage = new XtraTabPage();
            selectionLayoutControl = new LayoutControl();
            ContainerSelector = new CheckedComboBoxEdit();
            selectionJsonMemo = new MemoEdit();
            selectionLayoutGroup = new LayoutControlGroup();
            selectionJsonLayoutItem = new LayoutControlItem();
            containerSelectorLayoutItem = new LayoutControlItem();
            layoutControlGroup = new LayoutControlGroup();
            tabsLayoutItem = new LayoutControlItem();
            toolTipController = new ToolTipController(components);
            ribbonPageGroup8 = new RibbonPageGroup();
            asyncActionItem = new BarButtonItem();
            ((ISupportInitialize)ribbonControl).BeginInit();
            ((ISupportInitialize)repositoryItemLookUpEdit).BeginInit();
            ((ISupportInitialize)layoutControl).BeginInit();
            ((Control)layoutControl).SuspendLayout();
            ((ISupportInitialize)ContentTabs).BeginInit();
            ((Control)ContentTabs).SuspendLayout();
            ((Control)imagesTabPage).SuspendLayout();
            ((ISupportInitialize)imagesLayoutControl).BeginInit();
            ((Control)imagesLayoutControl).SuspendLayout();
            ((ISupportInitialize)imageGrid).BeginInit();
            ((ISupportInitialize)imageGridView).BeginInit();
            ((ISupportInitialize)imagesLayoutGroup).BeginInit();
            ((ISupportInitialize)imagesLayoutItem).BeginInit();
            ((Control)installersTabPage).SuspendLayout();
            ((ISupportInitialize)installersLayoutControl).BeginInit();
            ((Control)installersLayoutControl).SuspendLayout();
            ((ISupportInitialize)installerGrid).BeginInit();
            ((ISupportInitialize)InstallsView).BeginInit();
            ((ISupportInitialize)installersLayoutGroup).BeginInit();
            ((ISupportInitialize)installersLayoutItem).BeginInit();
            ((Control)selectionTabPage).SuspendLayout();
            ((ISupportInitialize)selectionLayoutControl).BeginInit();
            ((Control)selectionLayoutControl).SuspendLayout();
            ((ISupportInitialize)ContainerSelector.Properties).BeginInit();
            ((ISupportInitialize)selectionJsonMemo.Properties).BeginInit();
            ((ISupportInitialize)selectionLayoutGroup).BeginInit();
            ((ISupportInitialize)selectionJsonLayoutItem).BeginInit();
            ((ISupportInitialize)containerSelectorLayoutItem).BeginInit();
            ((ISupportInitialize)layoutControlGroup).BeginInit();
            ((ISupportInitialize)tabsLayoutItem).BeginInit();
            SuspendLayout();
            // 
            // ribbonControl
            // 
            ribbonControl.ExpandCollapseItem.Id = 0;
            ribbonControl.Items.AddRange(new BarItem[] { ribbonControl.ExpandCollapseItem, barButtonItem1, barButtonItem2, barButtonItem3, statusItem, barButtonItem5, uploadItem, barButtonItem7, downloadItem, deleteItem, selectAllItem, selectNoneItem, toggleSelectionItem, deleteSelectedItem, barButtonItem14, hideMissingCheck, openContentFolderItem, openImagesFolderItem, openAzureSiteItem, barButtonItem27, downloadPiaImagesItem, openInstallsFolderItem, loadFamilyTypesItem, txtVersionCheck, markOutdatedItem, ContainerCheck, findItem, replaceItem, asyncActionItem });
            ribbonControl.Location = new Point(0, 0);
            ribbonControl.Margin = new Padding(4, 3, 4, 3);
            ribbonControl.MaxItemId = 38;
            ribbonControl.Name = StringTable.qq(1896808390);
            ribbonControl.Pages.AddRange(new RibbonPage[] { ribbonPage });
            ribbonControl.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemLookUpEdit });
            ribbonControl.Size = new Size(1839, 195);
            ribbonControl.StatusBar = ribbonStatusBar;
            ribbonControl.Click += OnSecondaryTabChanged;
            // 
            // barButtonItem1
            // 
            barButtonItem1.Caption = StringTable.qq(1896777083);
            barButtonItem1.Id = 1;
            barButtonItem1.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896841912)) as SvgImage;
            barButtonItem1.Name = StringTable.qq(1896841958);
            barButtonItem1.RibbonStyle = RibbonItemStyles.Large;
            barButtonItem1.ItemClick += barButtonItem1_ItemClick;
            // 
            // barButtonItem2
            // 
            barButtonItem2.Caption = StringTable.qq(1896841930);
            barButtonItem2.Id = 2;
            barButtonItem2.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896841941)) as SvgImage;
            barButtonItem2.Name = StringTable.qq(1896841754);
            barButtonItem2.RibbonStyle = RibbonItemStyles.Large;
            barButtonItem2.ItemClick += barButtonItem2_ItemClick;
            // 
            // barButtonItem3
            // 
            barButtonItem3.Caption = StringTable.qq(1896841849);
            barButtonItem3.Id = 3;
            barButtonItem3.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896841795)) as SvgImage;
            barButtonItem3.Name = StringTable.qq(1896842123);
            barButtonItem3.RibbonStyle = RibbonItemStyles.Large;
            barButtonItem3.ItemClick += barButtonItem3_ItemClick;
            // 
            // statusItem
            // 
            statusItem.Id = 4;
            statusItem.Name = StringTable.qq(1896842217);
            // 
            // barButtonItem5
            // 
            barButtonItem5.Caption = StringTable.qq(1896842191);
            barButtonItem5.Id = 5;
            barButtonItem5.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896842201)) as SvgImage;
            barButtonItem5.Name = StringTable.qq(1896842015);
            barButtonItem5.ItemClick += barButtonItem5_ItemClick;
            // 
            // uploadItem
            // 
            uploadItem.Caption = StringTable.qq(1896842107);
            uploadItem.Id = 6;
            uploadItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896842053)) as SvgImage;
            uploadItem.Name = StringTable.qq(1896807448);
            uploadItem.ItemClick += new ItemClickEventHandler((object sender, ItemClickEventArgs e) =>
            {
                try
                {
                    DateTime now = DateTime.UtcNow;
                    DateTimeOffset offset = now;
                    long timestamp = offset.ToUnixTimeSeconds();
                    frmAzureUpload uploadForm = new frmAzureUpload(false);
                    uploadForm.AxisVersion = timestamp.ToString();
                    int uploaded = 0;
                    List<LanvaBexItemCollection> collections = GetBlobItems(true);
                    if (collections.Count > 0)
                    {
                        uploadForm.VersionMessage = true;
                        if (uploadForm.ShowDialog(this) != DialogResult.OK)
                            return;

                        foreach (LanvaBexItemCollection collection in collections)
                        {
                            List<LanvaBexFileItem> files = collection.Files.Where(f => f.Selected).ToList();
                            DirectoryInfo folder = new DirectoryInfo(Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, collection.Container));
                            folder.Create();
                            int index = 0;
                            if (!folder.Exists)
                                continue;

                            foreach (LanvaBexFileItem file in files)
                            {
                                index++;
                                file.AxisVersion = uploadForm.AxisVersion;
                                file.VersionComment = uploadForm.VersionComment;
                                if (string.IsNullOrEmpty(file.BlobName))
                                    file.BlobName = file.LocalFile.Name;
                                statusItem.Caption = string.Format(StringTable.qq(1896856113), index, files.Count, file.BlobName);
                                if (file.LocalFile == null || !file.LocalFile.Exists)
                                    continue;

                                FileInfo typesFile = FindFamilyTypesFile(file, collection);
                                if (typesFile != null && typesFile.Exists)
                                {
                                    FamilyTypesFile familyTypes = FamilyTypesFile.Read(typesFile);
                                    file.FamilyTypeNames = familyTypes.FamilyTypeNames;
                                    if (txtVersionCheck.Checked && familyTypes.HasVersion)
                                    {
                                        file.AxisVersion = familyTypes.Version;
                                    }
                                    else if (file.LocalFile.Extension.Contains(StringTable.qq(1896856419)))
                                    {
                                        if (familyTypes.HasVersion && familyTypes.Version != file.AxisVersion)
                                        {
                                            if (familyTypes.UpdateVersion(file.AxisVersion))
                                            {
                                                file.TypeFileVersion = familyTypes.Version;
                                                familyTypes.Save();
                                            }
                                        }
                                    }
                                }
                                HelperFunctions.UploadBlob(collection.Container, file.BlobName, file.LocalFile, file.Metadata, file.Blob);
                                uploaded++;
                                Application.DoEvents();
                            }
                        }
                    }
                    else if (ContentTabs.SelectedTabPage.Text == StringTable.qq(1896806158))
                    {
                        if (uploadForm.ShowDialog() != DialogResult.OK)
                            return;

                        List<LanvaBexImageItem> images = imageItems.Where(image => image.Selected).ToList();
                        DirectoryInfo folder = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
                        folder.Create();
                        int index = 0;
                        if (folder.Exists)
                        {
                            foreach (LanvaBexImageItem image in images)
                            {
                                index++;
                                image.AxisVersion = uploadForm.AxisVersion;
                                image.VersionComment = uploadForm.VersionComment;
                                if (string.IsNullOrEmpty(image.BlobName))
                                    image.BlobName = image.LocalFile.Name;
                                statusItem.Caption = string.Format(StringTable.qq(1896856113), index, imageItems.Count, image.BlobName);
                                if (image.LocalFile == null || !image.LocalFile.Exists)
                                    continue;

                                HelperFunctions.UploadBlob(ImagesContainer, image.BlobName, image.LocalFile, image.Metadata, image.Blob);
                                uploaded++;
                                Application.DoEvents();
                            }
                        }
                    }
                    else if (ContentTabs.SelectedTabPage.Text == StringTable.qq(1896806147))
                    {
                        List<LanvaBexInstallerItem> installers = installerItems.Where(installer => installer.Selected).ToList();
                        DirectoryInfo folder = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
                        folder.Create();
                        int index = 0;
                        if (folder.Exists)
                        {
                            foreach (LanvaBexInstallerItem installer in installers)
                            {
                                index++;
                                if (string.IsNullOrEmpty(installer.BlobName))
                                    installer.BlobName = installer.LocalFile.Name;
                                statusItem.Caption = string.Format(StringTable.qq(1896856113), index, installerItems.Count, installer.BlobName);
                                if (installer.LocalFile == null || !installer.LocalFile.Exists)
                                    continue;

                                HelperFunctions.UploadBlob(InstallsContainer, installer.BlobName, installer.LocalFile, installer.Metadata, installer.Blob);
                                uploaded++;
                                Application.DoEvents();
                            }
                        }
                        XtraMessageBox.Show(string.Format(StringTable.qq(1896856163), uploaded));
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                }
                finally
                {
                    LoadContent(false);
                }
            });
            // 
            // barButtonItem7
            // 
            barButtonItem7.Caption = StringTable.qq(1896757965);
            barButtonItem7.Id = 7;
            barButtonItem7.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896841400)) as SvgImage;
            barButtonItem7.Name = StringTable.qq(1896807525);
            barButtonItem7.ItemClick += barButtonItem7_ItemClick;
            // 
            // downloadItem
            // 
            downloadItem.Caption = StringTable.qq(1896841455);
            downloadItem.Id = 8;
            downloadItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896841462)) as SvgImage;
            downloadItem.Name = StringTable.qq(1896841278);
            downloadItem.RibbonStyle = RibbonItemStyles.Large;
            downloadItem.ItemClick += (object sender, ItemClickEventArgs e) => PopulateAzureFiles();
            // 
            // deleteItem
            // 
            deleteItem.Caption = StringTable.qq(1896841244);
            deleteItem.Id = 9;
            deleteItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896841323)) as SvgImage;
            deleteItem.Name = StringTable.qq(1896841298);
            deleteItem.RibbonStyle = RibbonItemStyles.Large;
            deleteItem.ItemClick += new ItemClickEventHandler((object sender, ItemClickEventArgs e) =>
            {
                Dictionary<string, string> ids = new Dictionary<string, string>();

                // collect the ids and blob names...
                foreach (LanvaBexImageItem item in imageItems)
                {
                    string pattern = StringTable.qq(1896855884);
                    Match m = Regex.Match(item.LocalFile.Name, pattern);
                    if (m.Success == false)
                        continue;
                    if (!ids.ContainsKey(m.Value))
                        ids.Add(m.Value, item.BlobName);
                }

                // update the files id's and images property...
                foreach (var collection in GetBlobItems(false))
                {
                    foreach (LanvaBexFileItem fileItem in collection.Files)
                    {
                        if (fileItem.Id == null)
                        {
                            long id = GetFileHashCode(fileItem.LocalFile);
                            fileItem.Id = id.ToString();
                        }

                        // update the image...
                        if (string.IsNullOrEmpty(fileItem.Image) && !string.IsNullOrEmpty(fileItem.Id))
                        {
                            string id = string.Empty;
                            if (ids.TryGetValue(fileItem.Id, out id))
                                fileItem.Image = id;
                        }
                    }
                    GetContainerView(collection.Container)?.RefreshData();
                }
            });
            // 
            // selectAllItem
            // 
            selectAllItem.Caption = StringTable.qq(1896804651);
            selectAllItem.Id = 10;
            selectAllItem.ImageOptions.Image = (Image)resources.GetObject(StringTable.qq(1896841651));
            selectAllItem.ImageOptions.LargeImage = (Image)resources.GetObject(StringTable.qq(1896841699));
            selectAllItem.Name = StringTable.qq(1896807861);
            selectAllItem.RibbonStyle = RibbonItemStyles.Large;
            selectAllItem.ItemClick += SelectAllItems;
            // 
            // selectNoneItem
            // 
            selectNoneItem.Caption = StringTable.qq(1896789654);
            selectNoneItem.Id = 11;
            selectNoneItem.ImageOptions.Image = (Image)resources.GetObject(StringTable.qq(1896841516));
            selectNoneItem.ImageOptions.LargeImage = (Image)resources.GetObject(StringTable.qq(1896841501));
            selectNoneItem.Name = StringTable.qq(1896841543);
            selectNoneItem.RibbonStyle = RibbonItemStyles.Large;
            selectNoneItem.ItemClick += new ItemClickEventHandler((object sender, ItemClickEventArgs e) =>
            {
                List<LanvaBexItemCollection> collections = GetBlobItems(true);
                if (collections.Count > 0)
                {
                    foreach (LanvaBexItemCollection collection in collections)
                    {
                        foreach (LanvaBexFileItem fileItem in collection.Files)
                            fileItem.Selected = false;
                        GetContainerGrid(collection.Container)?.RefreshDataSource();
                    }
                }
                else if (ContentTabs.SelectedTabPage.Text == StringTable.qq(1896806158))
                {
                    foreach (LanvaBexImageItem image in imageItems)
                        image.Selected = false;
                    imageGrid.RefreshDataSource();
                }
                else if (ContentTabs.SelectedTabPage.Text == StringTable.qq(1896806147))
                {
                    foreach (LanvaBexInstallerItem installer in installerItems)
                        installer.Selected = false;
                    installerGrid.RefreshDataSource();
                }
                UpdateStatusCaption();
            });
            // 
            // toggleSelectionItem
            // 
            toggleSelectionItem.Caption = StringTable.qq(1896851890);
            toggleSelectionItem.Id = 12;
            toggleSelectionItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896844969)) as SvgImage;
            toggleSelectionItem.Name = StringTable.qq(1896844948);
            toggleSelectionItem.RibbonStyle = RibbonItemStyles.Large;
            toolTipTitleItem4.Text = StringTable.qq(1896845049);
            toolTipItem15.Text = StringTable.qq(1896845020);
            superToolTip20.Items.Add(toolTipTitleItem4);
            superToolTip20.Items.Add(toolTipItem15);
            toggleSelectionItem.SuperTip = superToolTip20;
            toggleSelectionItem.ItemClick += ToggleSelection;
            // 
            // deleteSelectedItem
            // 
            deleteSelectedItem.Caption = StringTable.qq(1896844810);
            deleteSelectedItem.Id = 13;
            deleteSelectedItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896844818)) as SvgImage;
            deleteSelectedItem.Name = StringTable.qq(1896807502);
            deleteSelectedItem.ItemClick += DeleteSelectedItems;
            // 
            // barButtonItem14
            // 
            barButtonItem14.Caption = StringTable.qq(1896844873);
            barButtonItem14.Id = 14;
            barButtonItem14.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896844884)) as SvgImage;
            barButtonItem14.Name = StringTable.qq(1896845185);
            barButtonItem14.ItemClick += barButtonItem14_ItemClick;
            // 
            // hideMissingCheck
            // 
            hideMissingCheck.BindableChecked = true;
            hideMissingCheck.Caption = StringTable.qq(1896845280);
            hideMissingCheck.Checked = true;
            hideMissingCheck.Id = 20;
            hideMissingCheck.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896845259)) as SvgImage;
            hideMissingCheck.Name = StringTable.qq(1896845110);
            hideMissingCheck.RibbonStyle = RibbonItemStyles.Large;
            hideMissingCheck.CheckedChanged += ToggleHideMissing;
            // 
            // openContentFolderItem
            // 
            openContentFolderItem.Caption = StringTable.qq(1896845083);
            openContentFolderItem.Id = 21;
            openContentFolderItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896845153)) as SvgImage;
            openContentFolderItem.Name = StringTable.qq(1896844458);
            openContentFolderItem.RibbonStyle = RibbonItemStyles.Large;
            openContentFolderItem.ItemClick += OpenContentFolder;
            // 
            // openImagesFolderItem
            // 
            openImagesFolderItem.Caption = StringTable.qq(1896844429);
            openImagesFolderItem.Id = 22;
            openImagesFolderItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896844434)) as SvgImage;
            openImagesFolderItem.Name = StringTable.qq(1896844505);
            openImagesFolderItem.RibbonStyle = RibbonItemStyles.Large;
            openImagesFolderItem.ItemClick += OpenImagesFolder;
            // 
            // openAzureSiteItem
            // 
            openAzureSiteItem.Caption = StringTable.qq(1896844338);
            openAzureSiteItem.Id = 23;
            openAzureSiteItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896844309)) as SvgImage;
            openAzureSiteItem.Name = StringTable.qq(1896844383);
            openAzureSiteItem.ItemClick += OpenAzureSite;
            // 
            // barButtonItem27
            // 
            barButtonItem27.Caption = StringTable.qq(1896844735);
            barButtonItem27.Id = 27;
            barButtonItem27.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896844679)) as SvgImage;
            barButtonItem27.Name = StringTable.qq(1896844749);
            barButtonItem27.RibbonStyle = RibbonItemStyles.Large;
            barButtonItem27.ItemClick += barButtonItem27_ItemClick;
            // 
            // downloadPiaImagesItem
            // 
            downloadPiaImagesItem.Caption = StringTable.qq(1896844585);
            downloadPiaImagesItem.Id = 28;
            downloadPiaImagesItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896844552)) as SvgImage;
            downloadPiaImagesItem.Name = StringTable.qq(1896844619);
            downloadPiaImagesItem.ItemClick += new ItemClickEventHandler((object sender, ItemClickEventArgs e) =>
            {
                try
                {
                    string extension = StringTable.qq(1896842383);
                    DirectoryInfo folder = new DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
                    folder.Create();
                    if (folder.Exists)
                    {
                        int index = 0;
                        foreach (ItemCompact item in PiaItems)
                        {
                            index++;
                            statusItem.Caption = string.Format(StringTable.qq(1896856113), index, PiaItems.Count, item.name);
                            string fileName = string.Format(StringTable.qq(1896805366), item.id, extension);
                            FileInfo localFile = new FileInfo(Path.Combine(folder.FullName, fileName));
                            Uri uri = new Uri(StringTable.qq(1896754297) + fileName);
                            string tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
                            DownloadFileSafely(uri, localFile.FullName, tempFile);
                            Application.DoEvents();
                        }
                        LoadContent(true);
                        statusItem.Caption = statusItem.Caption + StringTable.qq(1896855931);
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                }
            });
            // 
            // openInstallsFolderItem
            // 
            openInstallsFolderItem.Caption = StringTable.qq(1896843936);
            openInstallsFolderItem.Id = 29;
            openInstallsFolderItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896843911)) as SvgImage;
            openInstallsFolderItem.Name = StringTable.qq(1896844021);
            openInstallsFolderItem.RibbonStyle = RibbonItemStyles.Large;
            openInstallsFolderItem.ItemClick += OpenInstallsFolder;
            // 
            // loadFamilyTypesItem
            // 
            loadFamilyTypesItem.Caption = StringTable.qq(1896843993);
            loadFamilyTypesItem.Id = 30;
            loadFamilyTypesItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896843812)) as SvgImage;
            loadFamilyTypesItem.Name = StringTable.qq(1896843887);
            loadFamilyTypesItem.RibbonStyle = RibbonItemStyles.Large;
            toolTipItem25.Text = StringTable.qq(1896843852);
            superToolTip25.Items.Add(toolTipItem25);
            loadFamilyTypesItem.SuperTip = superToolTip25;
            loadFamilyTypesItem.ItemClick += LoadFamilyTypes;
            // 
            // txtVersionCheck
            // 
            txtVersionCheck.BindableChecked = true;
            txtVersionCheck.Caption = StringTable.qq(1896844195);
            txtVersionCheck.Checked = true;
            txtVersionCheck.Id = 31;
            txtVersionCheck.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896844170)) as SvgImage;
            txtVersionCheck.Name = StringTable.qq(1896844275);
            txtVersionCheck.RibbonStyle = RibbonItemStyles.Large;
            toolTipItem13.Text = StringTable.qq(1896844078);
            superToolTip13.Items.Add(toolTipItem13);
            txtVersionCheck.SuperTip = superToolTip13;
            txtVersionCheck.CheckedChanged += SaveTxtVersionSetting;
            // 
            // markOutdatedItem
            // 
            markOutdatedItem.Caption = StringTable.qq(1896844153);
            markOutdatedItem.Id = 33;
            markOutdatedItem.ImageOptions.Image = (Image)resources.GetObject(StringTable.qq(1896844104));
            markOutdatedItem.ImageOptions.LargeImage = (Image)resources.GetObject(StringTable.qq(1896843445));
            markOutdatedItem.Name = StringTable.qq(1896843515);
            markOutdatedItem.RibbonStyle = RibbonItemStyles.Large;
            markOutdatedItem.ItemClick += MarkOutdatedItems;
            // 
            // ContainerCheck
            // 
            ContainerCheck.BindableChecked = true;
            ContainerCheck.Caption = StringTable.qq(1896843481);
            ContainerCheck.Checked = true;
            ContainerCheck.Id = 34;
            ContainerCheck.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896843299)) as SvgImage;
            ContainerCheck.Name = StringTable.qq(1896843283);
            ContainerCheck.RibbonStyle = RibbonItemStyles.Large;
            toolTipTitleItem6.Text = StringTable.qq(1896843385);
            toolTipItem23.Text = StringTable.qq(1896843352);
            superToolTip15.Items.Add(toolTipTitleItem6);
            superToolTip15.Items.Add(toolTipItem23);
            ContainerCheck.SuperTip = superToolTip15;
            ContainerCheck.CheckedChanged += HandleReloadClick;
            // 
            // findItem
            // 
            findItem.Caption = StringTable.qq(1896782289);
            findItem.Id = 35;
            findItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896843758)) as SvgImage;
            findItem.Name = StringTable.qq(1896843743);
            findItem.RibbonStyle = RibbonItemStyles.Large;
            findItem.ItemClick += ShowFindTab;
            // 
            // replaceItem
            // 
            replaceItem.Caption = StringTable.qq(1896782196);
            replaceItem.Id = 36;
            replaceItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896843554)) as SvgImage;
            replaceItem.Name = StringTable.qq(1896843540);
            replaceItem.RibbonStyle = RibbonItemStyles.Large;
            replaceItem.ItemClick += ShowReplaceTab;
            // 
            // ribbonPage
            // 
            ribbonPage.Groups.AddRange(new RibbonPageGroup[] {
                ribbonPageGroup1,
                ribbonPageGroup2,
                ribbonPageGroup3,
                ribbonPageGroup4,
                ribbonPageGroup5,
                ribbonPageGroup6,
                ribbonPageGroup7,
                ribbonPageGroup8
            });
            ribbonPage.Name = StringTable.qq(1896843644);
            ribbonPage.Text = StringTable.qq(1896843593);
            // 
            // ribbonPageGroup1
            // 
            ribbonPageGroup1.ItemLinks.Add(barButtonItem5);
            ribbonPageGroup1.ItemLinks.Add(barButtonItem14);
            ribbonPageGroup1.ItemLinks.Add(barButtonItem2);
            ribbonPageGroup1.ItemLinks.Add(barButtonItem3);
            ribbonPageGroup1.ItemLinks.Add(barButtonItem27);
            ribbonPageGroup1.ItemLinks.Add(downloadPiaImagesItem);
            ribbonPageGroup1.Name = StringTable.qq(1896843612);
            ribbonPageGroup1.Text = StringTable.qq(1896847010);
            // 
            // ribbonPageGroup2
            // 
            ribbonPageGroup2.ItemLinks.Add(barButtonItem7);
            ribbonPageGroup2.ItemLinks.Add(uploadItem);
            ribbonPageGroup2.ItemLinks.Add(deleteSelectedItem);
            ribbonPageGroup2.Name = StringTable.qq(1896847028);
            ribbonPageGroup2.Text = StringTable.qq(1896782609);
            // 
            // ribbonPageGroup3
            // 
            ribbonPageGroup3.ItemLinks.Add(loadFamilyTypesItem);
            ribbonPageGroup3.ItemLinks.Add(downloadItem);
            ribbonPageGroup3.ItemLinks.Add(deleteItem);
            ribbonPageGroup3.Name = StringTable.qq(1896846998);
            ribbonPageGroup3.Text = StringTable.qq(1896847098);
            // 
            // ribbonPageGroup4
            // 
            ribbonPageGroup4.ItemLinks.Add(openContentFolderItem);
            ribbonPageGroup4.ItemLinks.Add(openImagesFolderItem);
            ribbonPageGroup4.ItemLinks.Add(openInstallsFolderItem);
            ribbonPageGroup4.ItemLinks.Add(openAzureSiteItem);
            ribbonPageGroup4.Name = StringTable.qq(1896847055);
            ribbonPageGroup4.Text = StringTable.qq(1896847059);
            // 
            // ribbonPageGroup5
            // 
            ribbonPageGroup5.ItemLinks.Add(hideMissingCheck);
            ribbonPageGroup5.ItemLinks.Add(txtVersionCheck);
            ribbonPageGroup5.ItemLinks.Add(ContainerCheck);
            ribbonPageGroup5.ItemLinks.Add(barButtonItem1);
            ribbonPageGroup5.Name = StringTable.qq(1896846884);
            ribbonPageGroup5.Text = StringTable.qq(1896777083);
            // 
            // ribbonPageGroup6
            // 
            ribbonPageGroup6.ItemLinks.Add(selectAllItem);
            ribbonPageGroup6.ItemLinks.Add(selectNoneItem);
            ribbonPageGroup6.ItemLinks.Add(toggleSelectionItem);
            ribbonPageGroup6.ItemLinks.Add(markOutdatedItem);
            ribbonPageGroup6.Name = StringTable.qq(1896846854);
            ribbonPageGroup6.Text = StringTable.qq(1896807152);
            // 
            // ribbonPageGroup7
            // 
            ribbonPageGroup7.ItemLinks.Add(replaceItem);
            ribbonPageGroup7.ItemLinks.Add(findItem);
            ribbonPageGroup7.Name = StringTable.qq(1896846954);
            ribbonPageGroup7.Text = StringTable.qq(1896782196);
            // 
            // repositoryItemLookUpEdit
            // 
            repositoryItemLookUpEdit.AutoHeight = false;
            repositoryItemLookUpEdit.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            repositoryItemLookUpEdit.Name = StringTable.qq(1896846960);
            repositoryItemLookUpEdit.EditValueChanged += OnUnusedGridEvent;
            // 
            // ribbonStatusBar
            // 
            ribbonStatusBar.ItemLinks.Add(statusItem);
            ribbonStatusBar.Location = new Point(0, 853);
            ribbonStatusBar.Margin = new Padding(4, 3, 4, 3);
            ribbonStatusBar.Name = StringTable.qq(1896807006);
            ribbonStatusBar.Ribbon = ribbonControl;
            ribbonStatusBar.Size = new Size(1839, 30);
            // 
            // layoutControl
            // 
            layoutControl.Controls.Add(ContentTabs);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new Point(0, 195);
            layoutControl.Margin = new Padding(4, 3, 4, 3);
            layoutControl.Name = StringTable.qq(1896787722);
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1538, 297, 812, 500);
            layoutControl.Root = layoutControlGroup;
            layoutControl.Size = new Size(1839, 658);
            layoutControl.TabIndex = 2;
            layoutControl.Text = StringTable.qq(1896787722);
            // 
            // ContentTabs
            // 
            ContentTabs.Location = new Point(12, 13);
            ContentTabs.Margin = new Padding(4, 3, 4, 3);
            ContentTabs.Name = StringTable.qq(1896847279);
            ContentTabs.SelectedTabPage = imagesTabPage;
            ContentTabs.Size = new Size(1815, 632);
            ContentTabs.TabIndex = 4;
            ContentTabs.TabPages.AddRange(new XtraTabPage[] { imagesTabPage, installersTabPage, selectionTabPage });
            ContentTabs.Selected += HandleTabPageSelected;
            ContentTabs.SelectedPageChanged += OnTabChanged;
            // 
            // imagesTabPage
            // 
            imagesTabPage.Controls.Add(imagesLayoutControl);
            imagesTabPage.Margin = new Padding(4, 3, 4, 3);
            imagesTabPage.Name = StringTable.qq(1896847284);
            imagesTabPage.Size = new Size(1813, 601);
            imagesTabPage.Text = StringTable.qq(1896806158);
            // 
            // imagesLayoutControl
            // 
            imagesLayoutControl.Controls.Add(imageGrid);
            imagesLayoutControl.Dock = DockStyle.Fill;
            imagesLayoutControl.Location = new Point(0, 0);
            imagesLayoutControl.Margin = new Padding(4, 3, 4, 3);
            imagesLayoutControl.Name = StringTable.qq(1896782155);
            imagesLayoutControl.Root = imagesLayoutGroup;
            imagesLayoutControl.Size = new Size(1813, 601);
            imagesLayoutControl.TabIndex = 0;
            imagesLayoutControl.Text = StringTable.qq(1896782155);
            // 
            // imageGrid
            // 
            imageGrid.EmbeddedNavigator.Margin = new Padding(4, 3, 4, 3);
            imageGrid.Location = new Point(12, 13);
            imageGrid.MainView = imageGridView;
            imageGrid.Margin = new Padding(4, 3, 4, 3);
            imageGrid.MenuManager = ribbonControl;
            imageGrid.Name = StringTable.qq(1896847260);
            imageGrid.Size = new Size(1789, 575);
            imageGrid.TabIndex = 4;
            imageGrid.ViewCollection.AddRange(new BaseView[] { imageGridView });
            // 
            // imageGridView
            // 
            imageGridView.GridControl = imageGrid;
            imageGridView.Name = StringTable.qq(1896847332);
            imageGridView.RowCellStyle += HandleRowCellStyle;
            imageGridView.RowStyle += ApplyImageRowStyle;
            imageGridView.CustomRowFilter += OnInstallerRowFilter;
            // 
            // imagesLayoutGroup
            // 
            imagesLayoutGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            imagesLayoutGroup.GroupBordersVisible = false;
            imagesLayoutGroup.Items.AddRange(new BaseLayoutItem[] { imagesLayoutItem });
            imagesLayoutGroup.Name = StringTable.qq(1896801952);
            imagesLayoutGroup.Size = new Size(1813, 601);
            imagesLayoutGroup.TextVisible = false;
            // 
            // imagesLayoutItem
            // 
            imagesLayoutItem.Control = imageGrid;
            imagesLayoutItem.Location = new Point(0, 0);
            imagesLayoutItem.Name = StringTable.qq(1896782007);
            imagesLayoutItem.Size = new Size(1793, 579);
            imagesLayoutItem.TextSize = new Size(0, 0);
            imagesLayoutItem.TextVisible = false;
            // 
            // installersTabPage
            // 
            installersTabPage.Controls.Add(installersLayoutControl);
            installersTabPage.Margin = new Padding(4, 3, 4, 3);
            installersTabPage.Name = StringTable.qq(1896847345);
            installersTabPage.Size = new Size(1813, 589);
            installersTabPage.Text = StringTable.qq(1896806147);
            // 
            // installersLayoutControl
            // 
            installersLayoutControl.Controls.Add(installerGrid);
            installersLayoutControl.Dock = DockStyle.Fill;
            installersLayoutControl.Location = new Point(0, 0);
            installersLayoutControl.Margin = new Padding(4, 3, 4, 3);
            installersLayoutControl.Name = StringTable.qq(1896759029);
            installersLayoutControl.Root = installersLayoutGroup;
            installersLayoutControl.Size = new Size(1813, 589);
            installersLayoutControl.TabIndex = 0;
            installersLayoutControl.Text = StringTable.qq(1896759029);
            // 
            // installerGrid
            // 
            installerGrid.EmbeddedNavigator.Margin = new Padding(4, 3, 4, 3);
            installerGrid.Location = new Point(12, 13);
            installerGrid.MainView = InstallsView;
            installerGrid.Margin = new Padding(4, 3, 4, 3);
            installerGrid.MenuManager = ribbonControl;
            installerGrid.Name = StringTable.qq(1896847319);
            installerGrid.Size = new Size(1789, 563);
            installerGrid.TabIndex = 4;
            installerGrid.ViewCollection.AddRange(new BaseView[] { InstallsView });
            // 
            // InstallsView
            // 
            InstallsView.GridControl = installerGrid;
            InstallsView.Name = StringTable.qq(1896847165);
            InstallsView.RowCellStyle += new RowCellStyleEventHandler((object sender, RowCellStyleEventArgs e) =>
            {
                LanvaBexInstallerItem installerItem = InstallsView.GetRow(e.RowHandle) as LanvaBexInstallerItem;
                if (installerItem != null && e.Column.FieldName.Contains(StringTable.qq(1896843003)))
                {
                    if (!installerItem.LocalFile.Exists)
                        e.Appearance.ForeColor = Color.LightGray;
                }
            });
            InstallsView.RowStyle += HandleRowStyle;
            // 
            // installersLayoutGroup
            // 
            installersLayoutGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            installersLayoutGroup.GroupBordersVisible = false;
            installersLayoutGroup.Items.AddRange(new BaseLayoutItem[] { installersLayoutItem });
            installersLayoutGroup.Name = StringTable.qq(1896801076);
            installersLayoutGroup.Size = new Size(1813, 589);
            installersLayoutGroup.TextVisible = false;
            // 
            // installersLayoutItem
            // 
            installersLayoutItem.Control = installerGrid;
            installersLayoutItem.Location = new Point(0, 0);
            installersLayoutItem.Name = StringTable.qq(1896781980);
            installersLayoutItem.Size = new Size(1793, 567);
            installersLayoutItem.TextSize = new Size(0, 0);
            installersLayoutItem.TextVisible = false;
            // 
            // selectionTabPage
            // 
            selectionTabPage.Controls.Add(selectionLayoutControl);
            selectionTabPage.Margin = new Padding(4, 3, 4, 3);
            selectionTabPage.Name = StringTable.qq(1896847108);
            selectionTabPage.Size = new Size(1813, 589);
            selectionTabPage.Text = StringTable.qq(1896747221);
            // 
            // selectionLayoutControl
            // 
            selectionLayoutControl.Controls.Add(ContainerSelector);
            selectionLayoutControl.Controls.Add(selectionJsonMemo);
            selectionLayoutControl.Dock = DockStyle.Fill;
            selectionLayoutControl.Location = new Point(0, 0);
            selectionLayoutControl.Margin = new Padding(4, 3, 4, 3);
            selectionLayoutControl.Name = StringTable.qq(1896802878);
            selectionLayoutControl.Root = selectionLayoutGroup;
            selectionLayoutControl.Size = new Size(1813, 589);
            selectionLayoutControl.TabIndex = 0;
            selectionLayoutControl.Text = StringTable.qq(1896802878);
            // 
            // ContainerSelector
            // 
            ContainerSelector.Location = new Point(12, 13);
            ContainerSelector.Margin = new Padding(4, 3, 4, 3);
            ContainerSelector.MenuManager = ribbonControl;
            ContainerSelector.Name = StringTable.qq(1896847121);
            ContainerSelector.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            ContainerSelector.Properties.IncrementalSearch = true;
            ContainerSelector.Size = new Size(1789, 24);
            ContainerSelector.StyleController = selectionLayoutControl;
            ContainerSelector.TabIndex = 5;
            // 
            // selectionJsonMemo
            // 
            selectionJsonMemo.Location = new Point(12, 41);
            selectionJsonMemo.Margin = new Padding(4, 3, 4, 3);
            selectionJsonMemo.MenuManager = ribbonControl;
            selectionJsonMemo.Name = StringTable.qq(1896847218);
            selectionJsonMemo.Size = new Size(1789, 535);
            selectionJsonMemo.StyleController = selectionLayoutControl;
            selectionJsonMemo.TabIndex = 4;
            // 
            // selectionLayoutGroup
            // 
            selectionLayoutGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            selectionLayoutGroup.GroupBordersVisible = false;
            selectionLayoutGroup.Items.AddRange(new BaseLayoutItem[] { selectionJsonLayoutItem, containerSelectorLayoutItem });
            selectionLayoutGroup.Name = StringTable.qq(1896795137);
            selectionLayoutGroup.Size = new Size(1813, 589);
            selectionLayoutGroup.TextVisible = false;
            // 
            // selectionJsonLayoutItem
            // 
            selectionJsonLayoutItem.Control = selectionJsonMemo;
            selectionJsonLayoutItem.Location = new Point(0, 28);
            selectionJsonLayoutItem.Name = StringTable.qq(1896800902);
            selectionJsonLayoutItem.Size = new Size(1793, 539);
            selectionJsonLayoutItem.TextSize = new Size(0, 0);
            selectionJsonLayoutItem.TextVisible = false;
            // 
            // containerSelectorLayoutItem
            // 
            containerSelectorLayoutItem.Control = ContainerSelector;
            containerSelectorLayoutItem.Location = new Point(0, 0);
            containerSelectorLayoutItem.Name = StringTable.qq(1896847168);
            containerSelectorLayoutItem.Size = new Size(1793, 28);
            containerSelectorLayoutItem.TextSize = new Size(0, 0);
            containerSelectorLayoutItem.TextVisible = false;
            // 
            // layoutControlGroup
            // 
            layoutControlGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup.GroupBordersVisible = false;
            layoutControlGroup.Items.AddRange(new BaseLayoutItem[] { tabsLayoutItem });
            layoutControlGroup.Name = StringTable.qq(1896787188);
            layoutControlGroup.Size = new Size(1839, 658);
            layoutControlGroup.TextVisible = false;
            // 
            // tabsLayoutItem
            // 
            tabsLayoutItem.Control = ContentTabs;
            tabsLayoutItem.Location = new Point(0, 0);
            tabsLayoutItem.Name = StringTable.qq(1896787164);
            tabsLayoutItem.Size = new Size(1819, 636);
            tabsLayoutItem.TextSize = new Size(0, 0);
            tabsLayoutItem.TextVisible = false;
            // 
            // toolTipController
            // 
            toolTipController.AutoPopDelay = 300;
            toolTipController.CloseOnClick = DefaultBoolean.True;
            toolTipController.InitialDelay = 100;
            toolTipController.ReshowDelay = 1;
            toolTipController.GetActiveObjectInfo += HandleToolTipInfo;
            // 
            // ribbonPageGroup8
            // 
            ribbonPageGroup8.ItemLinks.Add(asyncActionItem);
            ribbonPageGroup8.Name = StringTable.qq(1896846503);
            ribbonPageGroup8.Text = StringTable.qq(1896846474);
            // 
            // asyncActionItem
            // 
            asyncActionItem.Caption = StringTable.qq(1896846488);
            asyncActionItem.Id = 37;
            asyncActionItem.ImageOptions.SvgImage = resources.GetObject(StringTable.qq(1896846567)) as SvgImage;
            asyncActionItem.Name = StringTable.qq(1896846544);
            asyncActionItem.RibbonStyle = RibbonItemStyles.Large;
            asyncActionItem.ItemClick += HandleAsyncItemClick;
            // 
            // frmAzureContent
            // 
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1839, 883);
            Controls.Add(layoutControl);
            Controls.Add(ribbonStatusBar);
            Controls.Add(ribbonControl);
            IconOptions.Image = (Image)resources.GetObject(StringTable.qq(1896846387));
            IsMdiContainer = true;
            Margin = new Padding(4, 3, 4, 3);
            Name = StringTable.qq(1896846443);
            Ribbon = ribbonControl;
            StartPosition = FormStartPosition.CenterScreen;
            StatusBar = ribbonStatusBar;
            Text = StringTable.qq(1896846453);
            Load += HandleFormLoad;
            ((ISupportInitialize)ribbonControl).EndInit();
            ((ISupportInitialize)repositoryItemLookUpEdit).EndInit();
            ((ISupportInitialize)layoutControl).EndInit();
            ((Control)layoutControl).ResumeLayout(false);
            ((ISupportInitialize)ContentTabs).EndInit();
            ((Control)ContentTabs).ResumeLayout(false);
            ((Control)imagesTabPage).ResumeLayout(false);
            ((ISupportInitialize)imagesLayoutControl).EndInit();
            ((Control)imagesLayoutControl).ResumeLayout(false);
            ((ISupportInitialize)imageGrid).EndInit();
            ((ISupportInitialize)imageGridView).EndInit();
            ((ISupportInitialize)imagesLayoutGroup).EndInit();
            ((ISupportInitialize)imagesLayoutItem).EndInit();
            ((Control)installersTabPage).ResumeLayout(false);
            ((ISupportInitialize)installersLayoutControl).EndInit();
            ((Control)installersLayoutControl).ResumeLayout(false);
            ((ISupportInitialize)installerGrid).EndInit();
            ((ISupportInitialize)InstallsView).EndInit();
            ((ISupportInitialize)installersLayoutGroup).EndInit();
            ((ISupportInitialize)installersLayoutItem).EndInit();
            ((Control)selectionTabPage).ResumeLayout(false);
            ((ISupportInitialize)selectionLayoutControl).EndInit();
            ((Control)selectionLayoutControl).ResumeLayout(false);
            ((ISupportInitialize)ContainerSelector.Properties).EndInit();
            ((ISupportInitialize)selectionJsonMemo.Properties).EndInit();
            ((ISupportInitialize)selectionLayoutGroup).EndInit();
            ((ISupportInitialize)selectionJsonLayoutItem).EndInit();
            ((ISupportInitialize)containerSelectorLayoutItem).EndInit();
            ((ISupportInitialize)layoutControlGroup).EndInit();
            ((ISupportInitialize)tabsLayoutItem).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

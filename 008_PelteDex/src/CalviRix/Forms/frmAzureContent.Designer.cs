using System;
using System.IO;
using System.Linq;

namespace CalviRix.Forms
{
    partial class frmAzureContent
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeLayout()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAzureContent));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.syncButton = new DevExpress.XtraBars.BarButtonItem();
            this.openFolderButton = new DevExpress.XtraBars.BarButtonItem();
            this.uploadButton = new DevExpress.XtraBars.BarButtonItem();
            this.statusItem = new DevExpress.XtraBars.BarStaticItem();
            this.deleteButton = new DevExpress.XtraBars.BarButtonItem();
            this.renameButton = new DevExpress.XtraBars.BarButtonItem();
            this.copyButton = new DevExpress.XtraBars.BarButtonItem();
            this.FirstActionItem = new DevExpress.XtraBars.BarButtonItem();
            this.SecondActionItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveButton = new DevExpress.XtraBars.BarButtonItem();
            this.settingsButton = new DevExpress.XtraBars.BarButtonItem();
            this.helpButton = new DevExpress.XtraBars.BarButtonItem();
            this.closeButton = new DevExpress.XtraBars.BarButtonItem();
            this.showHiddenItem = new DevExpress.XtraBars.BarCheckItem();
            this.exportButton = new DevExpress.XtraBars.BarButtonItem();
            this.importButton = new DevExpress.XtraBars.BarButtonItem();
            this.refreshListButton = new DevExpress.XtraBars.BarButtonItem();
            this.sourceEditItem = new DevExpress.XtraBars.BarEditItem();
            this.sourceLookUp = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.sourceStatusItem = new DevExpress.XtraBars.BarStaticItem();
            this.lookupButton = new DevExpress.XtraBars.BarButtonItem();
            this.installButton = new DevExpress.XtraBars.BarButtonItem();
            this.uninstallButton = new DevExpress.XtraBars.BarButtonItem();
            this.checkUpdatesButton = new DevExpress.XtraBars.BarButtonItem();
            this.useTxtVersionItem = new DevExpress.XtraBars.BarCheckItem();
            this.aboutButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.toolsPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.viewPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.sourcePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.actionsPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.installPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.statusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.reloadButton = new DevExpress.XtraBars.BarButtonItem();
            this.mainLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.contentTabs = new DevExpress.XtraTab.XtraTabControl();
            this.blobTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.blobLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.ItemGrid = new DevExpress.XtraGrid.GridControl();
            this.blobGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.blobLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.blobGridItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.imagesTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.imagesLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.imagesGrid = new DevExpress.XtraGrid.GridControl();
            this.imagesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.imagesLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.imagesGridItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.installsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.installsLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.installsGrid = new DevExpress.XtraGrid.GridControl();
            this.InstallersView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.installsLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.installsGridItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.mainLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.contentInfoItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceLookUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).BeginInit();
            this.mainLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contentTabs)).BeginInit();
            this.contentTabs.SuspendLayout();
            this.blobTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.blobLayoutControl)).BeginInit();
            this.blobLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.blobGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.blobLayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.blobGridItem)).BeginInit();
            this.imagesTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imagesLayoutControl)).BeginInit();
            this.imagesLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imagesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesLayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesGridItem)).BeginInit();
            this.installsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.installsLayoutControl)).BeginInit();
            this.installsLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.installsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InstallersView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.installsLayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.installsGridItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contentInfoItem)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.syncButton,
            this.openFolderButton,
            this.uploadButton,
            this.statusItem,
            this.deleteButton,
            this.renameButton,
            this.copyButton,
            this.FirstActionItem,
            this.SecondActionItem,
            this.saveButton,
            this.settingsButton,
            this.helpButton,
            this.closeButton,
            this.reloadButton,
            this.showHiddenItem,
            this.exportButton,
            this.importButton,
            this.refreshListButton,
            this.sourceEditItem,
            this.sourceStatusItem,
            this.lookupButton,
            this.installButton,
            this.uninstallButton,
            this.checkUpdatesButton,
            this.useTxtVersionItem,
            this.aboutButton});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 34;
            this.ribbonControl.Name = "ribbonControl1";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage});
            this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.sourceLookUp});
            this.ribbonControl.Size = new System.Drawing.Size(1839, 195);
            this.ribbonControl.StatusBar = this.statusBar;
            this.ribbonControl.Click += new System.EventHandler((sender, e) => {
                return;
            });
            // 
            // syncButton
            // 
            this.syncButton.Caption = "Install Content";
            this.syncButton.Id = 1;
            this.syncButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem1.ImageOptions.SvgImage")));
            this.syncButton.Name = "barButtonItem1";
            this.syncButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.syncButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSettingsClick);
            // 
            // openFolderButton
            // 
            this.openFolderButton.Caption = "Archive Content";
            this.openFolderButton.Id = 2;
            this.openFolderButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem2.ImageOptions.SvgImage")));
            this.openFolderButton.Name = "barButtonItem2";
            this.openFolderButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.openFolderButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDownloadContentClick);
            // 
            // uploadButton
            // 
            this.uploadButton.Caption = "Open ECM";
            this.uploadButton.Id = 3;
            this.uploadButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem3.ImageOptions.SvgImage")));
            this.uploadButton.Name = "barButtonItem3";
            this.uploadButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.uploadButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDownloadImagesClick);
            // 
            // statusItem
            // 
            this.statusItem.Id = 4;
            this.statusItem.Name = "barStaticItem1";
            // 
            // deleteButton
            // 
            this.deleteButton.Caption = "Download Images";
            this.deleteButton.Id = 5;
            this.deleteButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem4.ImageOptions.SvgImage")));
            this.deleteButton.Name = "barButtonItem4";
            this.deleteButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnEndOperationClick);
            // 
            // renameButton
            // 
            this.renameButton.Caption = "Empty Recycle Bin";
            this.renameButton.Id = 6;
            this.renameButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem5.ImageOptions.SvgImage")));
            this.renameButton.Name = "barButtonItem5";
            this.renameButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnUploadClick);
            // 
            // copyButton
            // 
            this.copyButton.Caption = "Open Revit Downloads";
            this.copyButton.Id = 7;
            this.copyButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem6.ImageOptions.SvgImage")));
            this.copyButton.Name = "barButtonItem6";
            this.copyButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDownloadClick);
            // 
            // FirstActionItem
            // 
            this.FirstActionItem.Caption = "Download Rollback Parameters";
            this.FirstActionItem.Id = 8;
            this.FirstActionItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem7.ImageOptions.SvgImage")));
            this.FirstActionItem.Name = "barButtonItem7";
            this.FirstActionItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.FirstActionItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLoadProductsClick);
            // 
            // SecondActionItem
            // 
            this.SecondActionItem.Caption = "Rollback Parameters";
            this.SecondActionItem.Id = 9;
            this.SecondActionItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem8.ImageOptions.SvgImage")));
            this.SecondActionItem.Name = "barButtonItem8";
            this.SecondActionItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.SecondActionItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnMatchImagesClick);
            // 
            // saveButton
            // 
            this.saveButton.Caption = "Configure";
            this.saveButton.Id = 10;
            this.saveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem9.ImageOptions.Image")));
            this.saveButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem9.ImageOptions.LargeImage")));
            this.saveButton.Name = "barButtonItem9";
            this.saveButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.saveButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((sender, e) => {
                if (contentTabs.SelectedTabPageIndex == 0)
                {
                    foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem item in blobItems)
                        item.Selected = true;
                    ItemGrid.RefreshDataSource();
                }
                else if (contentTabs.SelectedTabPageIndex == 1)
                {
                    foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem item in imageItems)
                        item.Selected = true;
                    imagesGrid.RefreshDataSource();
                }
                else if (contentTabs.SelectedTabPageIndex == 2)
                {
                    foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem item in installerItems)
                        item.Selected = true;
                    installsGrid.RefreshDataSource();
                }
                return;
            });
            // 
            // settingsButton
            // 
            this.settingsButton.Caption = "Clear All";
            this.settingsButton.Id = 11;
            this.settingsButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem10.ImageOptions.Image")));
            this.settingsButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem10.ImageOptions.LargeImage")));
            this.settingsButton.Name = "barButtonItem10";
            this.settingsButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.settingsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((sender, e) => {
                if (contentTabs.SelectedTabPageIndex == 0)
                {
                    foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem item in blobItems)
                        item.Selected = false;
                    ItemGrid.RefreshDataSource();
                }
                else if (contentTabs.SelectedTabPageIndex == 1)
                {
                    foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem item in imageItems)
                        item.Selected = false;
                    imagesGrid.RefreshDataSource();
                }
                else if (contentTabs.SelectedTabPageIndex == 2)
                {
                    foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem item in installerItems)
                        item.Selected = false;
                    installsGrid.RefreshDataSource();
                }
                return;
            });
            // 
            // helpButton
            // 
            this.helpButton.Caption = "Select All";
            this.helpButton.Id = 12;
            this.helpButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem11.ImageOptions.SvgImage")));
            this.helpButton.Name = "barButtonItem11";
            this.helpButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.helpButton.SuperTip = superToolTip1;
            this.helpButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SelectItemsWithoutBlob);
            // 
            // closeButton
            // 
            this.closeButton.Caption = "Re-Download Revit";
            this.closeButton.Id = 13;
            this.closeButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem12.ImageOptions.SvgImage")));
            this.closeButton.Name = "barButtonItem12";
            this.closeButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteSelectedBlobs);
            // 
            // showHiddenItem
            // 
            this.showHiddenItem.BindableChecked = true;
            this.showHiddenItem.Caption = "Latest Updates Only";
            this.showHiddenItem.Checked = true;
            this.showHiddenItem.Id = 20;
            this.showHiddenItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("checkShowDetail.ImageOptions.SvgImage")));
            this.showHiddenItem.Name = "checkShowDetail";
            this.showHiddenItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.showHiddenItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler((sender, e) => {
                if (this.showHiddenItem.Checked) {
                    fileFilterEnabled = false;
                } else {
                    fileFilterEnabled = true;
                }
                if (contentTabs.SelectedTabPageIndex == 0)
                {
                    ItemGrid.RefreshDataSource();
                }
                else if (contentTabs.SelectedTabPageIndex == 1)
                {
                    imagesGrid.RefreshDataSource();
                }
                else if (contentTabs.SelectedTabPageIndex == 2)
                {
                    installsGrid.RefreshDataSource();
                }
                return;
            });
            // 
            // exportButton
            // 
            this.exportButton.Caption = "Open Folder";
            this.exportButton.Id = 21;
            this.exportButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem13.ImageOptions.SvgImage")));
            this.exportButton.Name = "barButtonItem13";
            this.exportButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.exportButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((sender, e) =>
            {
                System.Diagnostics.Process.Start(System.IO.Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, ItemVersion));
                return;
            });

            // 
            // importButton
            // 
            this.importButton.Caption = "Open Temp Folder";
            this.importButton.Id = 22;
            this.importButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem14.ImageOptions.SvgImage")));
            this.importButton.Name = "barButtonItem14";
            this.importButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.importButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenLocalImagesFolder);
            // 
            // refreshListButton
            // 
            this.refreshListButton.Caption = "Revit Installer";
            this.refreshListButton.Id = 23;
            this.refreshListButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem15.ImageOptions.SvgImage")));
            this.refreshListButton.Name = "barButtonItem15";
            this.refreshListButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenBlobFolder);
            // 
            // sourceEditItem
            // 
            this.sourceEditItem.Edit = this.sourceLookUp;
            this.sourceEditItem.EditWidth = 150;
            this.sourceEditItem.Id = 24;
            this.sourceEditItem.Name = "barEditItem1";
            this.sourceEditItem.EditValueChanged += new System.EventHandler((sender, e) => {
                return;
            });

            this.sourceEditItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPlaceholderClick);
            // 
            // sourceLookUp
            // 
            this.sourceLookUp.AutoHeight = false;
            this.sourceLookUp.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sourceLookUp.Name = "repositoryItemLookUpEdit1";
            this.sourceLookUp.EditValueChanged += new System.EventHandler(this.OnFolderChanged);
            // 
            // sourceStatusItem
            // 
            this.sourceStatusItem.Caption = "Ready";
            this.sourceStatusItem.Id = 25;
            this.sourceStatusItem.Name = "barStaticItem2";
            // 
            // lookupButton
            // 
            this.lookupButton.Caption = "Revit Installers";
            this.lookupButton.Id = 27;
            this.lookupButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem16.ImageOptions.SvgImage")));
            this.lookupButton.Name = "barButtonItem16";
            this.lookupButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.lookupButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDownloadInstallsClick);
            // 
            // installButton
            // 
            this.installButton.Caption = "Download Installers";
            this.installButton.Id = 28;
            this.installButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem17.ImageOptions.SvgImage")));
            this.installButton.Name = "barButtonItem17";
            this.installButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((sender, e) => {
                try
                {
                    var d = "https://content.example/installers/";
                    DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
                    if (!directoryInfo.Exists) directoryInfo.Create();
                    var count = 0;
                    foreach (var fileRecord in CompactItems)
                    {
                        count++;
                        statusItem.Caption = $"{count} of {CompactItems.Count} - {fileRecord.name}";
                        var fileUrl = $"{fileRecord.id}-{fileRecord.name}";
                        FileInfo downloadFile = new FileInfo(System.IO.Path.Combine(directoryInfo.FullName, fileUrl));

                        Uri fileUri = new Uri("https://content.example/installers/" + fileUrl);
                        var temp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetTempFileName());

                        DownloadFileSafely(fileUri, downloadFile.FullName, temp);
                        System.Windows.Forms.Application.DoEvents();
                    }

                    RefreshContent(true);
                    statusItem.Caption += " - Installers available locally";
                }
                catch (Exception ex)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
                }
                return;
            });
            // 
            // uninstallButton
            // 
            this.uninstallButton.Caption = "Open Folder";
            this.uninstallButton.Id = 29;
            this.uninstallButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem21.ImageOptions.SvgImage")));
            this.uninstallButton.Name = "barButtonItem21";
            this.uninstallButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.uninstallButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((sender, e) => {
                System.Diagnostics.Process.Start(PelteDex.RenraBex.Settings.LocalAzureInstallsFolder);
                return;
            });

            // 
            // checkUpdatesButton
            // 
            this.checkUpdatesButton.Caption = "Open Link";
            this.checkUpdatesButton.Id = 30;
            this.checkUpdatesButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem22.ImageOptions.SvgImage")));
            this.checkUpdatesButton.Name = "barButtonItem22";
            this.checkUpdatesButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem2.Text = "";
            superToolTip2.Items.Add(toolTipItem2);
            this.checkUpdatesButton.SuperTip = superToolTip2;
            this.checkUpdatesButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReadTypeFileVersions);
            // 
            // useTxtVersionItem
            // 
            this.useTxtVersionItem.BindableChecked = true;
            this.useTxtVersionItem.Caption = "Servers";
            this.useTxtVersionItem.Checked = true;
            this.useTxtVersionItem.Id = 31;
            this.useTxtVersionItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barCheckItem1.ImageOptions.SvgImage")));
            this.useTxtVersionItem.Name = "barCheckItem1";
            this.useTxtVersionItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem3.Text = "";
            superToolTip3.Items.Add(toolTipItem3);
            this.useTxtVersionItem.SuperTip = superToolTip3;
            this.useTxtVersionItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveTxtVersionSetting);
            // 
            // aboutButton
            // 
            this.aboutButton.Caption = "  Clear Search";
            this.aboutButton.Id = 33;
            this.aboutButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem24.ImageOptions.Image")));
            this.aboutButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem24.ImageOptions.LargeImage")));
            this.aboutButton.Name = "barButtonItem24";
            this.aboutButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.aboutButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SelectChangedItems);
            // 
            // ribbonPage
            // 
            this.ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup,
            this.toolsPageGroup,
            this.viewPageGroup,
            this.sourcePageGroup,
            this.actionsPageGroup,
            this.installPageGroup});
            this.ribbonPage.Name = "ribbonPage1";
            this.ribbonPage.Text = "ribbonPage1";
            // 
            // ribbonPageGroup
            // 
            this.ribbonPageGroup.ItemLinks.Add(this.deleteButton);
            this.ribbonPageGroup.ItemLinks.Add(this.reloadButton);
            this.ribbonPageGroup.ItemLinks.Add(this.openFolderButton);
            this.ribbonPageGroup.ItemLinks.Add(this.uploadButton);
            this.ribbonPageGroup.ItemLinks.Add(this.lookupButton);
            this.ribbonPageGroup.ItemLinks.Add(this.installButton);
            this.ribbonPageGroup.Name = "install";
            this.ribbonPageGroup.Text = "Download and Archive";
            // 
            // toolsPageGroup
            // 
            this.toolsPageGroup.ItemLinks.Add(this.copyButton);
            this.toolsPageGroup.ItemLinks.Add(this.renameButton);
            this.toolsPageGroup.ItemLinks.Add(this.closeButton);
            this.toolsPageGroup.Name = "archive";
            this.toolsPageGroup.Text = "Rollback Parameters";
            // 
            // viewPageGroup
            // 
            this.viewPageGroup.ItemLinks.Add(this.checkUpdatesButton);
            this.viewPageGroup.ItemLinks.Add(this.FirstActionItem);
            this.viewPageGroup.ItemLinks.Add(this.SecondActionItem);
            this.viewPageGroup.Name = "ecm";
            this.viewPageGroup.Text = "ECM";
            // 
            // sourcePageGroup
            // 
            this.sourcePageGroup.ItemLinks.Add(this.exportButton);
            this.sourcePageGroup.ItemLinks.Add(this.importButton);
            this.sourcePageGroup.ItemLinks.Add(this.uninstallButton);
            this.sourcePageGroup.ItemLinks.Add(this.refreshListButton);
            this.sourcePageGroup.Name = "installers";
            this.sourcePageGroup.Text = "Revit Installers";
            // 
            // actionsPageGroup
            // 
            this.actionsPageGroup.ItemLinks.Add(this.showHiddenItem);
            this.actionsPageGroup.ItemLinks.Add(this.useTxtVersionItem);
            this.actionsPageGroup.ItemLinks.Add(this.sourceStatusItem, true);
            this.actionsPageGroup.ItemLinks.Add(this.sourceEditItem);
            this.actionsPageGroup.ItemLinks.Add(this.syncButton);
            this.actionsPageGroup.Name = "view";
            this.actionsPageGroup.Text = "View";
            // 
            // installPageGroup
            // 
            this.installPageGroup.ItemLinks.Add(this.saveButton);
            this.installPageGroup.ItemLinks.Add(this.settingsButton);
            this.installPageGroup.ItemLinks.Add(this.helpButton);
            this.installPageGroup.ItemLinks.Add(this.aboutButton);
            this.installPageGroup.Name = "revitDownload";
            this.installPageGroup.Text = "Revit Download";
            // 
            // statusBar
            // 
            this.statusBar.ItemLinks.Add(this.statusItem);
            this.statusBar.Location = new System.Drawing.Point(0, 853);
            this.statusBar.Name = "ribbonStatusBar1";
            this.statusBar.Ribbon = this.ribbonControl;
            this.statusBar.Size = new System.Drawing.Size(1839, 30);
            // 
            // reloadButton
            // 
            this.reloadButton.Caption = "Download Path";
            this.reloadButton.Id = 14;
            this.reloadButton.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("revitDownloadButton.ImageOptions.SvgImage")));
            this.reloadButton.Name = "revitDownloadButton";
            toolTipTitleItem1.Text = "Download Path";
            toolTipItem1.Text = "Click this button to set new download path for Revit";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.reloadButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRefreshActiveTabClick);
            // 
            // mainLayoutControl
            // 
            this.mainLayoutControl.Controls.Add(this.contentTabs);
            this.mainLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayoutControl.Location = new System.Drawing.Point(0, 195);
            this.mainLayoutControl.Name = "layoutControl4";
            this.mainLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1538, 297, 812, 500);
            this.mainLayoutControl.Root = this.mainLayoutGroup;
            this.mainLayoutControl.Size = new System.Drawing.Size(1839, 658);
            this.mainLayoutControl.TabIndex = 2;
            this.mainLayoutControl.Text = "layoutControl4";
            // 
            // contentTabs
            // 
            this.contentTabs.Location = new System.Drawing.Point(12, 12);
            this.contentTabs.Name = "xtraTabControl1";
            this.contentTabs.SelectedTabPage = this.blobTabPage;
            this.contentTabs.Size = new System.Drawing.Size(1815, 634);
            this.contentTabs.TabIndex = 4;
            this.contentTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.blobTabPage,
            this.imagesTabPage,
            this.installsTabPage});
            this.contentTabs.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler((sender, e) => this.OnTabChanged(sender, e));
            // 
            // blobTabPage
            // 
            this.blobTabPage.Controls.Add(this.blobLayoutControl);
            this.blobTabPage.Name = "xtraTabPage1";
            this.blobTabPage.Size = new System.Drawing.Size(1813, 603);
            this.blobTabPage.Text = "index";
            // 
            // blobLayoutControl
            // 
            this.blobLayoutControl.Controls.Add(this.ItemGrid);
            this.blobLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blobLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.blobLayoutControl.Name = "layoutControl1";
            this.blobLayoutControl.Root = this.blobLayoutGroup;
            this.blobLayoutControl.Size = new System.Drawing.Size(1813, 603);
            this.blobLayoutControl.TabIndex = 0;
            this.blobLayoutControl.Text = "layoutControl1";
            // 
            // ItemGrid
            // 
            this.ItemGrid.Location = new System.Drawing.Point(12, 12);
            this.ItemGrid.MainView = this.blobGridView;
            this.ItemGrid.MenuManager = this.ribbonControl;
            this.ItemGrid.Name = "gridControl1";
            this.ItemGrid.Size = new System.Drawing.Size(1789, 579);
            this.ItemGrid.TabIndex = 4;
            this.ItemGrid.ToolTipController = this.toolTipController;
            this.ItemGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.blobGridView});
            // 
            // blobGridView
            // 
            this.blobGridView.GridControl = this.ItemGrid;
            this.blobGridView.Name = "gridView1";
            this.blobGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.BlobCellStyle);
            this.blobGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler((sender, e) => {
                var baseObject = this.blobGridView.GetRow(e.RowHandle) as AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem;
                if (baseObject != null)
                {
                    var predicates = new ItemFilterPredicates();
                    this.ApplyRowStyle(e, baseObject);
                    predicates.BaseName = System.IO.Path.GetFileNameWithoutExtension(baseObject.LocalFile.FullName);
                    if (!blobItems.Any(predicates.MatchesLocalName) || !blobItems.Any(predicates.MatchesLocalNameVariant))
                        e.Appearance.BackColor = System.Drawing.Color.LightYellow;
                }
                return;
            });
            this.blobGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.OnPopupMenuShowing);
            this.blobGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.OnRowFilter);
            // 
            // blobLayoutGroup
            // 
            this.blobLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.blobLayoutGroup.GroupBordersVisible = false;
            this.blobLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.blobGridItem});
            this.blobLayoutGroup.Name = "Root";
            this.blobLayoutGroup.Size = new System.Drawing.Size(1813, 603);
            this.blobLayoutGroup.TextVisible = false;
            // 
            // blobGridItem
            // 
            this.blobGridItem.Control = this.ItemGrid;
            this.blobGridItem.Location = new System.Drawing.Point(0, 0);
            this.blobGridItem.Name = "layoutControlItem2";
            this.blobGridItem.Size = new System.Drawing.Size(1793, 583);
            this.blobGridItem.TextSize = new System.Drawing.Size(0, 0);
            this.blobGridItem.TextVisible = false;
            // 
            // imagesTabPage
            // 
            this.imagesTabPage.Controls.Add(this.imagesLayoutControl);
            this.imagesTabPage.Name = "xtraTabPage2";
            this.imagesTabPage.Size = new System.Drawing.Size(1813, 603);
            this.imagesTabPage.Text = "Image Library";
            // 
            // imagesLayoutControl
            // 
            this.imagesLayoutControl.Controls.Add(this.imagesGrid);
            this.imagesLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imagesLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.imagesLayoutControl.Name = "layoutControl2";
            this.imagesLayoutControl.Root = this.imagesLayoutGroup;
            this.imagesLayoutControl.Size = new System.Drawing.Size(1813, 603);
            this.imagesLayoutControl.TabIndex = 0;
            this.imagesLayoutControl.Text = "layoutControl2";
            // 
            // imagesGrid
            // 
            this.imagesGrid.Location = new System.Drawing.Point(12, 12);
            this.imagesGrid.MainView = this.imagesGridView;
            this.imagesGrid.MenuManager = this.ribbonControl;
            this.imagesGrid.Name = "gridControl2";
            this.imagesGrid.Size = new System.Drawing.Size(1789, 579);
            this.imagesGrid.TabIndex = 4;
            this.imagesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.imagesGridView});
            // 
            // imagesGridView
            // 
            this.imagesGridView.GridControl = this.imagesGrid;
            this.imagesGridView.Name = "gridView2";
            this.imagesGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.ImageCellStyle);
            this.imagesGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.OnImageRowStyle);
            this.imagesGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler((sender, e) => { FilterRowByFile(sender, e); return; });
            // 
            // imagesLayoutGroup
            // 
            this.imagesLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.imagesLayoutGroup.GroupBordersVisible = false;
            this.imagesLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.imagesGridItem});
            this.imagesLayoutGroup.Name = "Root";
            this.imagesLayoutGroup.Size = new System.Drawing.Size(1813, 603);
            this.imagesLayoutGroup.TextVisible = false;
            // 
            // imagesGridItem
            // 
            this.imagesGridItem.Control = this.imagesGrid;
            this.imagesGridItem.Location = new System.Drawing.Point(0, 0);
            this.imagesGridItem.Name = "layoutControlItem3";
            this.imagesGridItem.Size = new System.Drawing.Size(1793, 583);
            this.imagesGridItem.TextSize = new System.Drawing.Size(0, 0);
            this.imagesGridItem.TextVisible = false;
            // 
            // installsTabPage
            // 
            this.installsTabPage.Controls.Add(this.installsLayoutControl);
            this.installsTabPage.Name = "xtraTabPage3";
            this.installsTabPage.Size = new System.Drawing.Size(1813, 603);
            this.installsTabPage.Text = "Installers";
            // 
            // installsLayoutControl
            // 
            this.installsLayoutControl.Controls.Add(this.installsGrid);
            this.installsLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.installsLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.installsLayoutControl.Name = "layoutControl3";
            this.installsLayoutControl.Root = this.installsLayoutGroup;
            this.installsLayoutControl.Size = new System.Drawing.Size(1813, 603);
            this.installsLayoutControl.TabIndex = 0;
            this.installsLayoutControl.Text = "layoutControl3";
            // 
            // installsGrid
            // 
            this.installsGrid.Location = new System.Drawing.Point(12, 12);
            this.installsGrid.MainView = this.InstallersView;
            this.installsGrid.MenuManager = this.ribbonControl;
            this.installsGrid.Name = "gridControl3";
            this.installsGrid.Size = new System.Drawing.Size(1789, 579);
            this.installsGrid.TabIndex = 4;
            this.installsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.InstallersView});
            // 
            // InstallersView
            // 
            this.InstallersView.GridControl = this.installsGrid;
            this.InstallersView.Name = "gridView3";
            this.InstallersView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.InstallerCellStyle);
            this.InstallersView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.BlobRowStyle);
            // 
            // installsLayoutGroup
            // 
            this.installsLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.installsLayoutGroup.GroupBordersVisible = false;
            this.installsLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.installsGridItem});
            this.installsLayoutGroup.Name = "Root";
            this.installsLayoutGroup.Size = new System.Drawing.Size(1813, 603);
            this.installsLayoutGroup.TextVisible = false;
            // 
            // installsGridItem
            // 
            this.installsGridItem.Control = this.installsGrid;
            this.installsGridItem.Location = new System.Drawing.Point(0, 0);
            this.installsGridItem.Name = "layoutControlItem1";
            this.installsGridItem.Size = new System.Drawing.Size(1793, 583);
            this.installsGridItem.TextSize = new System.Drawing.Size(0, 0);
            this.installsGridItem.TextVisible = false;
            // 
            // mainLayoutGroup
            // 
            this.mainLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.mainLayoutGroup.GroupBordersVisible = false;
            this.mainLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.contentInfoItem});
            this.mainLayoutGroup.Name = "layoutControlGroup2";
            this.mainLayoutGroup.Size = new System.Drawing.Size(1839, 658);
            this.mainLayoutGroup.TextVisible = false;
            // 
            // contentInfoItem
            // 
            this.contentInfoItem.Control = this.contentTabs;
            this.contentInfoItem.Location = new System.Drawing.Point(0, 0);
            this.contentInfoItem.Name = "layoutControlItem4";
            this.contentInfoItem.Size = new System.Drawing.Size(1819, 638);
            this.contentInfoItem.TextSize = new System.Drawing.Size(0, 0);
            this.contentInfoItem.TextVisible = false;
            // 
            // toolTipController
            // 
            this.toolTipController.AutoPopDelay = 300;
            this.toolTipController.CloseOnClick = DevExpress.Utils.DefaultBoolean.False;
            this.toolTipController.InitialDelay = 100;
            this.toolTipController.ReshowDelay = 1;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler((sender, e) =>
            {
                return;
            });
            // 
            // frmAzureContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7.0F, 17.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1839, 883);
            this.Controls.Add(this.mainLayoutControl);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.ribbonControl);
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("frmAzureContent.IconOptions.Image")));
            this.IsMdiContainer = true;
            this.Name = "frmAzureContent";
            this.Ribbon = this.ribbonControl;
            this.StatusBar = this.statusBar;
            this.Text = "Axis Azure Content Browser";
            this.Load += new System.EventHandler(this.BindControls);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceLookUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).EndInit();
            this.mainLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contentTabs)).EndInit();
            this.contentTabs.ResumeLayout(false);
            this.blobTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.blobLayoutControl)).EndInit();
            this.blobLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.blobGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.blobLayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.blobGridItem)).EndInit();
            this.imagesTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imagesLayoutControl)).EndInit();
            this.imagesLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imagesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesLayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesGridItem)).EndInit();
            this.installsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.installsLayoutControl)).EndInit();
            this.installsLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.installsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InstallersView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.installsLayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.installsGridItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contentInfoItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

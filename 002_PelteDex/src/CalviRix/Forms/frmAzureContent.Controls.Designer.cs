using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using AzureBlobRestAPI;
using DevExpress.XtraBars.Ribbon;

using RestSharp;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.Utils.Controls;
using AzureBlobRestAPI.DataTypes.Classes;
using System.Diagnostics;
using System.IO;
using DevExpress.Utils;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraTab;
using log4net;
using DevExpress.XtraGrid.Views.Grid;

namespace CalviRix.Forms
{
    partial class frmAzureContent
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        { 
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAzureContent));
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.ButtonOpen = new DevExpress.XtraBars.BarButtonItem();
            this.ButtonDownload = new DevExpress.XtraBars.BarButtonItem();
            this.btnAzureBlobHardReset = new DevExpress.XtraBars.BarButtonItem();
            this.statusItem = new DevExpress.XtraBars.BarStaticItem();
            this.barReloadContent = new DevExpress.XtraBars.BarButtonItem();
            this.ButtonUpload = new DevExpress.XtraBars.BarButtonItem();
            this.ButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.ButtonRename = new DevExpress.XtraBars.BarButtonItem();
            this.secondActionItem = new DevExpress.XtraBars.BarButtonItem();
            this.btnImageApiUpdate = new DevExpress.XtraBars.BarButtonItem();
            this.ButtonCopy = new DevExpress.XtraBars.BarButtonItem();
            this.ButtonSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.barDeleteSelectedBlobs = new DevExpress.XtraBars.BarButtonItem();
            this.barExtraItem = new DevExpress.XtraBars.BarButtonItem();
            this.showChangedItem = new DevExpress.XtraBars.BarCheckItem();
            this.ButtonClear = new DevExpress.XtraBars.BarButtonItem();
            this.barBackgroundFileRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.ButtonRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.ButtonSettings = new DevExpress.XtraBars.BarButtonItem();
            this.ButtonInstall = new DevExpress.XtraBars.BarButtonItem();
            this.barIconUpdate = new DevExpress.XtraBars.BarButtonItem();
            this.barToolTips = new DevExpress.XtraBars.BarButtonItem();
            this.useFileVersion = new DevExpress.XtraBars.BarCheckItem();
            this.barTestBtn = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckMissingFile = new DevExpress.XtraBars.BarCheckItem();
            this.ButtonHelp = new DevExpress.XtraBars.BarButtonItem();
            this.creExtractAndBuild = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup9 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup10 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageFile = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            this.imagesGrid = new DevExpress.XtraGrid.GridControl();
            this.imagesView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtraTabPageInstaller = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl4 = new DevExpress.XtraLayout.LayoutControl();
            this.installersGrid = new DevExpress.XtraGrid.GridControl();
            this.filesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl6 = new DevExpress.XtraLayout.LayoutControl();
            this.containerCombo = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.jsonMemo = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.ribbonPageGroup11 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.btnAddAxisImageMetaValues = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.xtraTabPageFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).BeginInit();
            this.layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imagesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.xtraTabPageInstaller.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).BeginInit();
            this.layoutControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.installersGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl6)).BeginInit();
            this.layoutControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.containerCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jsonMemo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ButtonOpen,
            this.ButtonDownload,
            this.btnAzureBlobHardReset,
            this.statusItem,
            this.barReloadContent,
            this.ButtonUpload,
            this.ButtonDelete,
            this.ButtonRename,
            this.secondActionItem,
            this.btnImageApiUpdate,
            this.ButtonCopy,
            this.ButtonSelectAll,
            this.barDeleteSelectedBlobs,
            this.barExtraItem,
            this.showChangedItem,
            this.ButtonClear,
            this.barBackgroundFileRefresh,
            this.ButtonRefresh,
            this.ButtonSettings,
            this.ButtonInstall,
            this.barIconUpdate,
            this.barToolTips,
            this.useFileVersion,
            this.barTestBtn,
            this.barCheckMissingFile,
            this.ButtonHelp,
            this.creExtractAndBuild,
            this.btnAddAxisImageMetaValues});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ribbonControl.MaxItemId = 38;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage});
            this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEdit1});
            this.ribbonControl.Size = new System.Drawing.Size(1839, 195);
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            this.ribbonControl.Click += new System.EventHandler(this.OnViewShown);
            // 
            // ButtonOpen
            // 
            this.ButtonOpen.Caption = "Refresh";
            this.ButtonOpen.Id = 1;
            this.ButtonOpen.Name = "btnAzureBlobRefresh";
            this.ButtonOpen.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.ButtonOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenSettings);
            // 
            // ButtonDownload
            // 
            this.ButtonDownload.Caption = "New Folder";
            this.ButtonDownload.Id = 2;
            this.ButtonDownload.Name = "btnAzureBlobNewFolder";
            this.ButtonDownload.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.ButtonDownload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DownloadContentFiles);
            // 
            // btnAzureBlobHardReset
            // 
            this.btnAzureBlobHardReset.Caption = "Complete Update";
            this.btnAzureBlobHardReset.Id = 3;
            this.btnAzureBlobHardReset.Name = "btnAzureBlobHardReset";
            this.btnAzureBlobHardReset.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.btnAzureBlobHardReset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DownloadImageFiles);
            // 
            // statusItem
            // 
            this.statusItem.Id = 4;
            this.statusItem.Name = "barStaticItem1";
            // 
            // barReloadContent
            // 
            this.barReloadContent.Caption = "Reload";
            this.barReloadContent.Id = 5;
            this.barReloadContent.Name = "barReloadContent";
            this.barReloadContent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((a, b) => {
                RefreshContent(false);
            });
            // 
            // ButtonUpload
            // 
            this.ButtonUpload.Caption = "Show in Folder";
            this.ButtonUpload.Id = 6;
            this.ButtonUpload.Name = "btnAzureBlobDownload";
            this.ButtonUpload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.UploadItems);
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.Caption = "Delete Cache";
            this.ButtonDelete.Id = 7;
            this.ButtonDelete.Name = "btnAzureBlobDelete";
            this.ButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DownloadItems);
            // 
            // ButtonRename
            // 
            this.ButtonRename.Caption = "Delete Selected";
            this.ButtonRename.Id = 8;
            this.ButtonRename.Name = "btnAzureBlobDeleteSelectedData";
            this.ButtonRename.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.ButtonRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((a, b) => {
                UpdateFileMetadata();
            });
            // 
            // secondActionItem
            // 
            this.secondActionItem.Caption = "Open Folder";
            this.secondActionItem.Id = 9;
            this.secondActionItem.Name = "btnAzureImageNavigator";
            this.secondActionItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.secondActionItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AssignImagesToFiles);
            // 
            // btnImageApiUpdate
            // 
            this.btnImageApiUpdate.Caption = "API Update";
            this.btnImageApiUpdate.Id = 10;
            this.btnImageApiUpdate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnImageApiUpdate.ImageOptions.Image")));
            this.btnImageApiUpdate.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnImageApiUpdate.ImageOptions.LargeImage")));
            this.btnImageApiUpdate.Name = "btnImageApiUpdate";
            this.btnImageApiUpdate.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.btnImageApiUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SelectAllItems);
            // 
            // ButtonCopy
            // 
            this.ButtonCopy.Caption = "API Update";
            this.ButtonCopy.Id = 11;
            this.ButtonCopy.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInstallerApiUpdate.ImageOptions.Image")));
            this.ButtonCopy.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnInstallerApiUpdate.ImageOptions.LargeImage")));
            this.ButtonCopy.Name = "btnInstallerApiUpdate";
            this.ButtonCopy.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.ButtonCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((a, b) => {
                var collections = GetItemCollections(true);
                if (collections.Count > 0)
                {
                    foreach (LanvaBexItemCollection collection in collections)
                    {
                        foreach (LanvaBexFileItem file in collection.Files)
                            file.Selected = false;
                        FindGridControlByName(collection.Container)?.RefreshDataSource();
                    }
                }
                else if (tabControl.SelectedTabPage.Text == "Resource Images")
                {
                    foreach (LanvaBexImageItem item in imageItems)
                        item.Selected = false;
                    imagesGrid.RefreshDataSource();
                }
                else if (tabControl.SelectedTabPage.Text == "Axis Installers")
                {
                    foreach (LanvaBexInstallerItem item in installerItems)
                        item.Selected = false;
                    installersGrid.RefreshDataSource();
                }
                RefreshStatusCaption();
            });
            // 
            // ButtonSelectAll
            // 
            this.ButtonSelectAll.Caption = "Add Image";
            this.ButtonSelectAll.Id = 12;
            this.ButtonSelectAll.Name = "btnAddImageItem";
            this.ButtonSelectAll.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            toolTipTitleItem10.Text = "Invert Selection";
            toolTipItem12.Text = "Select the unselected items and clear the selected ones.";
            superToolTip9.Items.Add(toolTipTitleItem10);
            superToolTip9.Items.Add(toolTipItem12);
            this.ButtonSelectAll.SuperTip = superToolTip9;
            this.ButtonSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.InvertItemSelection);
            // 
            // barDeleteSelectedBlobs
            // 
            this.barDeleteSelectedBlobs.Caption = "Delete Blobs";
            this.barDeleteSelectedBlobs.Id = 13;
            this.barDeleteSelectedBlobs.Name = "barDeleteSelectedBlobs";
            this.barDeleteSelectedBlobs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteSelectedBlobs);
            // 
            // barExtraItem
            // 
            this.barExtraItem.Caption = "More";
            this.barExtraItem.Id = 14;
            this.barExtraItem.Name = "barExtraItem";
            this.barExtraItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RefreshGrids);
            // 
            // showChangedItem
            // 
            this.showChangedItem.BindableChecked = true;
            this.showChangedItem.Caption = "Recover Links On Page Change";
            this.showChangedItem.Checked = true;
            this.showChangedItem.Id = 20;
            this.showChangedItem.Name = "barCheckRecoverLinks";
            this.showChangedItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.showChangedItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.ToggleShowChanged);
            // 
            // ButtonClear
            // 
            this.ButtonClear.Caption = "Disable \"In-Use\" Check";
            this.ButtonClear.Id = 21;
            this.ButtonClear.Name = "barInUseCheckEnable";
            this.ButtonClear.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.ButtonClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenLocalContent);
            // 
            // barBackgroundFileRefresh
            // 
            this.barBackgroundFileRefresh.Caption = "Scan for Files";
            this.barBackgroundFileRefresh.Id = 22;
            this.barBackgroundFileRefresh.Name = "barBackgroundFileRefresh";
            this.barBackgroundFileRefresh.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.barBackgroundFileRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenImagesFolder);
            // 
            // ButtonRefresh
            // 
            this.ButtonRefresh.Caption = "Install Selected";
            this.ButtonRefresh.Id = 23;
            this.ButtonRefresh.Name = "barDownloadSelectedInstallerBlocking";
            this.ButtonRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((a, b) => {
                string address = "https://files.example/";
                if (!PelteDex.PluginSettings.Settings.UseAxisFileBlob)
                    address = "https://storage.example/";
                Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
            });
            // 
            // ButtonSettings
            // 
            this.ButtonSettings.Caption = "Add Installer";
            this.ButtonSettings.Id = 27;
            this.ButtonSettings.Name = "barAddAxisInstallerItem";
            this.ButtonSettings.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.ButtonSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DownloadInstallerFiles);
            // 
            // ButtonInstall
            // 
            this.ButtonInstall.Caption = "File Existence Only";
            this.ButtonInstall.Id = 28;
            this.ButtonInstall.Name = "barCheckFileExistenceOnly";
            this.ButtonInstall.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDownloadClick);
            // 
            // barIconUpdate
            // 
            this.barIconUpdate.Caption = "Icons API Update";
            this.barIconUpdate.Id = 29;
            this.barIconUpdate.Name = "barIconUpdate";
            this.barIconUpdate.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.barIconUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenInstallsFolder);
            // 
            // barToolTips
            // 
            this.barToolTips.Caption = "Tool Tips";
            this.barToolTips.Id = 30;
            this.barToolTips.Name = "barToolTips";
            this.barToolTips.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            toolTipItem10.Text = "Show or hide tool tips.";
            superToolTip8.Items.Add(toolTipItem10);
            this.barToolTips.SuperTip = superToolTip8;
            this.barToolTips.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RefreshFamilyTypes);
            // 
            // useFileVersion
            // 
            this.useFileVersion.BindableChecked = true;
            this.useFileVersion.Caption = "Use File Version";
            this.useFileVersion.Checked = true;
            this.useFileVersion.Id = 31;
            this.useFileVersion.Name = "useFileVersion";
            this.useFileVersion.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            toolTipItem11.Text = "Compare items by file version.";
            superToolTip11.Items.Add(toolTipItem11);
            this.useFileVersion.SuperTip = superToolTip11;
            this.useFileVersion.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveSettingsClick);
            // 
            // barTestBtn
            // 
            this.barTestBtn.Caption = "Test";
            this.barTestBtn.Id = 33;
            this.barTestBtn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barTestBtn.ImageOptions.Image")));
            this.barTestBtn.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barTestBtn.ImageOptions.LargeImage")));
            this.barTestBtn.Name = "barTestBtn";
            this.barTestBtn.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.barTestBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler((a, b) => {
                bool HasChanged(LanvaBexItemBase item)
                {
                    if (!item.LocalFile.Exists || item.Blob.Properties == null || item.Blob.Properties.ContentMD5 == null)
                        return false;
                    string remoteHash = BitConverter.ToString(Convert.FromBase64String(item.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
                    string localHash = AzureBlobRestAPI.HelperFunctions.CalculateMD5(item.LocalFile.FullName);
                    return remoteHash != localHash;
                }

                var collections = GetItemCollections(true);
                if (collections.Count > 0)
                {
                    foreach (LanvaBexItemCollection collection in collections)
                    {
                        foreach (LanvaBexFileItem file in collection.Files)
                            file.Selected = HasChanged(file);
                        FindGridControlByName(collection.Container)?.RefreshDataSource();
                    }
                }
                else if (tabControl.SelectedTabPage.Text == "Resource Images")
                {
                    foreach (LanvaBexImageItem item in imageItems)
                        item.Selected = HasChanged(item);
                    imagesGrid.RefreshDataSource();
                }
                else if (tabControl.SelectedTabPage.Text == "Axis Installers")
                {
                    foreach (LanvaBexInstallerItem item in installerItems)
                        item.Selected = HasChanged(item);
                    installersGrid.RefreshDataSource();
                }
                RefreshStatusCaption();
            });
            // 
            // barCheckMissingFile
            // 
            this.barCheckMissingFile.BindableChecked = true;
            this.barCheckMissingFile.Caption = "Check for missing files";
            this.barCheckMissingFile.Checked = true;
            this.barCheckMissingFile.Id = 34;
            this.barCheckMissingFile.Name = "barCheckMissingFile";
            this.barCheckMissingFile.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            toolTipTitleItem9.Text = "Examine Selected";
            toolTipItem9.Text = "Highlight out-of-date data and missing files.";
            superToolTip10.Items.Add(toolTipTitleItem9);
            superToolTip10.Items.Add(toolTipItem9);
            this.barCheckMissingFile.SuperTip = superToolTip10;
            this.barCheckMissingFile.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRefreshClick);
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Caption = "Re-Build from GitHub";
            this.ButtonHelp.Id = 35;
            this.ButtonHelp.Name = "creUpdateFromGitHub";
            this.ButtonHelp.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.ButtonHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnFindClick);
            // 
            // creExtractAndBuild
            // 
            this.creExtractAndBuild.Caption = "Build from Local Cache";
            this.creExtractAndBuild.Id = 36;
            this.creExtractAndBuild.Name = "creExtractAndBuild";
            this.creExtractAndBuild.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.creExtractAndBuild.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnReplaceClick);
            // 
            // ribbonPage
            // 
            this.ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup2,
            this.ribbonPageGroup3,
            this.ribbonPageGroup4,
            this.ribbonPageGroup1,
            this.ribbonPageGroup5,
            this.ribbonPageGroup9,
            this.ribbonPageGroup10,
            this.ribbonPageGroup11});
            this.ribbonPage.Name = "ribbonPage";
            this.ribbonPage.Text = "Media Manager";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.barReloadContent);
            this.ribbonPageGroup2.ItemLinks.Add(this.barExtraItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.ButtonDownload);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnAzureBlobHardReset);
            this.ribbonPageGroup2.ItemLinks.Add(this.ButtonSettings);
            this.ribbonPageGroup2.ItemLinks.Add(this.ButtonInstall);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "General Utils";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.ButtonDelete);
            this.ribbonPageGroup3.ItemLinks.Add(this.ButtonUpload);
            this.ribbonPageGroup3.ItemLinks.Add(this.barDeleteSelectedBlobs);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Image data";
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.barToolTips);
            this.ribbonPageGroup4.ItemLinks.Add(this.ButtonRename);
            this.ribbonPageGroup4.ItemLinks.Add(this.secondActionItem);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "Synchronize";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.ButtonClear);
            this.ribbonPageGroup1.ItemLinks.Add(this.barBackgroundFileRefresh);
            this.ribbonPageGroup1.ItemLinks.Add(this.barIconUpdate);
            this.ribbonPageGroup1.ItemLinks.Add(this.ButtonRefresh);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Settings";
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.ItemLinks.Add(this.showChangedItem);
            this.ribbonPageGroup5.ItemLinks.Add(this.useFileVersion);
            this.ribbonPageGroup5.ItemLinks.Add(this.barCheckMissingFile);
            this.ribbonPageGroup5.ItemLinks.Add(this.ButtonOpen);
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            this.ribbonPageGroup5.Text = "Manage Images";
            // 
            // ribbonPageGroup9
            // 
            this.ribbonPageGroup9.ItemLinks.Add(this.btnImageApiUpdate);
            this.ribbonPageGroup9.ItemLinks.Add(this.ButtonCopy);
            this.ribbonPageGroup9.ItemLinks.Add(this.ButtonSelectAll);
            this.ribbonPageGroup9.ItemLinks.Add(this.barTestBtn);
            this.ribbonPageGroup9.Name = "ribbonPageGroup9";
            this.ribbonPageGroup9.Text = "Manage Installers";
            // 
            // ribbonPageGroup10
            // 
            this.ribbonPageGroup10.ItemLinks.Add(this.creExtractAndBuild);
            this.ribbonPageGroup10.ItemLinks.Add(this.ButtonHelp);
            this.ribbonPageGroup10.Name = "ribbonPageGroup10";
            this.ribbonPageGroup10.Text = "Revit Json  <> CSharp";
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.EditValueChanged += new System.EventHandler((a, b) => {
            });
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.statusItem);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 853);
            this.ribbonStatusBar.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1839, 30);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.tabControl);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 195);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1538, 297, 812, 500);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(1839, 658);
            this.layoutControl1.TabIndex = 2;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(12, 13);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabControl.Name = "tabFileControl";
            this.tabControl.SelectedTabPage = this.xtraTabPageFile;
            this.tabControl.Size = new System.Drawing.Size(1815, 632);
            this.tabControl.TabIndex = 4;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageFile,
            this.xtraTabPageInstaller,
            this.xtraTabPage3});
            this.tabControl.Selected += new DevExpress.XtraTab.TabPageEventHandler(this.OnTabPageSelected);
            this.tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.OnSelectedTabChanged);
            // 
            // xtraTabPageFile
            // 
            this.xtraTabPageFile.Controls.Add(this.layoutControl3);
            this.xtraTabPageFile.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.xtraTabPageFile.Name = "xtraTabPageFile";
            this.xtraTabPageFile.Size = new System.Drawing.Size(1813, 601);
            this.xtraTabPageFile.Text = "Resource Images";
            // 
            // layoutControl3
            // 
            this.layoutControl3.Controls.Add(this.imagesGrid);
            this.layoutControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl3.Location = new System.Drawing.Point(0, 0);
            this.layoutControl3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControl3.Name = "layoutControl3";
            this.layoutControl3.Root = this.layoutControlGroup3;
            this.layoutControl3.Size = new System.Drawing.Size(1813, 601);
            this.layoutControl3.TabIndex = 0;
            this.layoutControl3.Text = "layoutControl3";
            // 
            // imagesGrid
            // 
            this.imagesGrid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.imagesGrid.Location = new System.Drawing.Point(12, 13);
            this.imagesGrid.MainView = this.imagesView;
            this.imagesGrid.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.imagesGrid.MenuManager = this.ribbonControl;
            this.imagesGrid.Name = "gridControl1";
            this.imagesGrid.Size = new System.Drawing.Size(1789, 575);
            this.imagesGrid.TabIndex = 4;
            this.imagesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.imagesView});
            // 
            // imagesView
            // 
            this.imagesView.GridControl = this.imagesGrid;
            this.imagesView.Name = "gridViewFile";
            this.imagesView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler((a, b) => {
                var row = imagesView.GetRow(b.RowHandle) as LanvaBexImageItem;
                if (row != null && b.Column.FieldName.Contains("Local Version File Size"))
                    if (!row.LocalFile.Exists)
                        b.Appearance.ForeColor = Color.LightGray;
            });
            this.imagesView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler((a, b) => {
                var view = imagesView.GetRow(b.RowHandle) as LanvaBexImageItem;
                if (view == null) return;
                ApplyFileStatusColor(b, view);
            });
            this.imagesView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.OnRowFilterRelay);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup3.Name = "Root";
            this.layoutControlGroup3.Size = new System.Drawing.Size(1813, 601);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.imagesGrid;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1793, 579);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // xtraTabPageInstaller
            // 
            this.xtraTabPageInstaller.Controls.Add(this.layoutControl4);
            this.xtraTabPageInstaller.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.xtraTabPageInstaller.Name = "xtraTabPageInstaller";
            this.xtraTabPageInstaller.Size = new System.Drawing.Size(1813, 589);
            this.xtraTabPageInstaller.Text = "Axis Installers";
            // 
            // layoutControl4
            // 
            this.layoutControl4.Controls.Add(this.installersGrid);
            this.layoutControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl4.Location = new System.Drawing.Point(0, 0);
            this.layoutControl4.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControl4.Name = "layoutControl4";
            this.layoutControl4.Root = this.layoutControlGroup4;
            this.layoutControl4.Size = new System.Drawing.Size(1813, 589);
            this.layoutControl4.TabIndex = 0;
            this.layoutControl4.Text = "layoutControl4";
            // 
            // installersGrid
            // 
            this.installersGrid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.installersGrid.Location = new System.Drawing.Point(12, 13);
            this.installersGrid.MainView = this.filesGridView;
            this.installersGrid.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.installersGrid.MenuManager = this.ribbonControl;
            this.installersGrid.Name = "gridInstallerData";
            this.installersGrid.Size = new System.Drawing.Size(1789, 563);
            this.installersGrid.TabIndex = 4;
            this.installersGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.filesGridView});
            // 
            // filesGridView
            // 
            this.filesGridView.GridControl = this.installersGrid;
            this.filesGridView.Name = "gridViewInstaller";
            this.filesGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler((a, b) => {
                var row = filesGridView.GetRow(b.RowHandle) as LanvaBexInstallerItem;
                if (row != null && b.Column.FieldName.Contains("Local Version File Size"))
                    if (!row.LocalFile.Exists)
                        b.Appearance.ForeColor = Color.LightGray;
            });
            this.filesGridView.RowStyle += gridViewInstaller_RowStyle;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutControlGroup4.Name = "Root";
            this.layoutControlGroup4.Size = new System.Drawing.Size(1813, 589);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.installersGrid;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(1793, 567);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.layoutControl6);
            this.xtraTabPage3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(1813, 589);
            this.xtraTabPage3.Text = "Commit Info";
            // 
            // layoutControl6
            // 
            this.layoutControl6.Controls.Add(this.containerCombo);
            this.layoutControl6.Controls.Add(this.jsonMemo);
            this.layoutControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl6.Location = new System.Drawing.Point(0, 0);
            this.layoutControl6.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControl6.Name = "layoutControl6";
            this.layoutControl6.Root = this.layoutControlGroup6;
            this.layoutControl6.Size = new System.Drawing.Size(1813, 589);
            this.layoutControl6.TabIndex = 0;
            this.layoutControl6.Text = "layoutControl6";
            // 
            // containerCombo
            // 
            this.containerCombo.Location = new System.Drawing.Point(12, 13);
            this.containerCombo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.containerCombo.MenuManager = this.ribbonControl;
            this.containerCombo.Name = "cboxCommitType";
            this.containerCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.containerCombo.Properties.IncrementalSearch = true;
            this.containerCombo.Size = new System.Drawing.Size(1789, 24);
            this.containerCombo.StyleController = this.layoutControl6;
            this.containerCombo.TabIndex = 5;
            // 
            // jsonMemo
            // 
            this.jsonMemo.Location = new System.Drawing.Point(12, 41);
            this.jsonMemo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.jsonMemo.MenuManager = this.ribbonControl;
            this.jsonMemo.Name = "memoDetail";
            this.jsonMemo.Size = new System.Drawing.Size(1789, 535);
            this.jsonMemo.StyleController = this.layoutControl6;
            this.jsonMemo.TabIndex = 4;
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup6.GroupBordersVisible = false;
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlItem4});
            this.layoutControlGroup6.Name = "Root";
            this.layoutControlGroup6.Size = new System.Drawing.Size(1813, 589);
            this.layoutControlGroup6.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.jsonMemo;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 28);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(1793, 539);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.containerCombo;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(1793, 28);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1839, 658);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.tabControl;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(1819, 636);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // toolTipController1
            // 
            this.toolTipController1.AutoPopDelay = 300;
            this.toolTipController1.CloseOnClick = DevExpress.Utils.DefaultBoolean.True;
            this.toolTipController1.InitialDelay = 100;
            this.toolTipController1.ReshowDelay = 1;
            this.toolTipController1.GetActiveObjectInfo += (a, b) => {
            };
            // 
            // ribbonPageGroup11
            // 
            this.ribbonPageGroup11.ItemLinks.Add(this.btnAddAxisImageMetaValues);
            this.ribbonPageGroup11.Name = "ribbonPageGroup11";
            this.ribbonPageGroup11.Text = "Image Data";
            // 
            // btnAddAxisImageMetaValues
            // 
            this.btnAddAxisImageMetaValues.Caption = "Cache Image Data";
            this.btnAddAxisImageMetaValues.Id = 37;
            this.btnAddAxisImageMetaValues.Name = "btnAddAxisImageMetaValues";
            this.btnAddAxisImageMetaValues.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.btnAddAxisImageMetaValues.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDownalAll_ItemClick);
            // 
            // frmAzureContent
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1839, 883);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("frmAzureContent.IconOptions.Image")));
            this.IsMdiContainer = true;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "frmAzureContent";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "API Controller";
            this.Load += new System.EventHandler(this.LoadAzureBlobTabs);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.xtraTabPageFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).EndInit();
            this.layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imagesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.xtraTabPageInstaller.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).EndInit();
            this.layoutControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.installersGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl6)).EndInit();
            this.layoutControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.containerCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jsonMemo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private BarButtonItem ButtonOpen;
        private BarButtonItem ButtonDownload;
        private BarButtonItem btnAzureBlobHardReset;
        private BarStaticItem statusItem;
        private BarButtonItem barReloadContent;
        private BarButtonItem ButtonUpload;
        private BarButtonItem ButtonDelete;
        private BarButtonItem ButtonRename;
        private BarButtonItem secondActionItem;
        private BarButtonItem btnImageApiUpdate;
        private BarButtonItem ButtonCopy;
        private BarButtonItem ButtonSelectAll;
        private BarButtonItem barDeleteSelectedBlobs;
        private BarButtonItem barExtraItem;
        private BarCheckItem showChangedItem;
        private BarButtonItem ButtonClear;
        private BarButtonItem barBackgroundFileRefresh;
        private BarButtonItem ButtonRefresh;
        private BarButtonItem ButtonSettings;
        private RibbonPageGroup ribbonPageGroup5;
        private RibbonPageGroup ribbonPageGroup9;
        private RibbonPageGroup ribbonPageGroup10;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageFile;
        private DevExpress.XtraLayout.LayoutControl layoutControl3;
        private DevExpress.XtraGrid.GridControl imagesGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView imagesView;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraLayout.LayoutControl layoutControl6;
        private DevExpress.XtraEditors.CheckedComboBoxEdit containerCombo;
        private DevExpress.XtraEditors.MemoEdit jsonMemo;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraGrid.GridControl installersGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView filesGridView;
        private DevExpress.XtraLayout.LayoutControl layoutControl4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageInstaller;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private BarButtonItem ButtonInstall;
        private BarButtonItem barIconUpdate;
        private BarButtonItem barToolTips;
        private BarCheckItem useFileVersion;
        private BarButtonItem barTestBtn;
        private RibbonPage ribbonPage;
        private RibbonPageGroup ribbonPageGroup2;
        private RibbonPageGroup ribbonPageGroup3;
        private RibbonPageGroup ribbonPageGroup4;
        private RibbonPageGroup ribbonPageGroup1;
        private RibbonPageGroup ribbonPageGroup11;
        private BarButtonItem btnAddAxisImageMetaValues;
        private BarCheckItem barCheckMissingFile;
        private BarButtonItem ButtonHelp;
        private BarButtonItem creExtractAndBuild;
    }
}

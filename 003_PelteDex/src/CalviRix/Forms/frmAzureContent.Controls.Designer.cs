using System;
using System.Collections.Generic;
using System.Linq;

namespace CalviRix.Forms
{
	public partial class frmAzureContent : global::DevExpress.XtraBars.Ribbon.RibbonForm
	{
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmAzureContent));
			DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
			this.ribbonControl = new global::DevExpress.XtraBars.Ribbon.RibbonControl();
			this.BarItemOne = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton01 = new global::DevExpress.XtraBars.BarButtonItem();
			this.BarItemTwo = new global::DevExpress.XtraBars.BarButtonItem();
			this.statusItem = new global::DevExpress.XtraBars.BarStaticItem();
			this.ToolbarButton03 = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton04 = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton05 = new global::DevExpress.XtraBars.BarButtonItem();
			this.BarItemThree = new global::DevExpress.XtraBars.BarButtonItem();
			this.BarItemFour = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton08 = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton09 = new global::DevExpress.XtraBars.BarButtonItem();
			this.BarItemFive = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton07 = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton02 = new global::DevExpress.XtraBars.BarButtonItem();
			this.HideMissingFilesItem = new global::DevExpress.XtraBars.BarCheckItem();
			this.ToolbarButton11 = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton12 = new global::DevExpress.XtraBars.BarButtonItem();
			this.BarItemSix = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton06 = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton13 = new global::DevExpress.XtraBars.BarButtonItem();
			this.BarItemSeven = new global::DevExpress.XtraBars.BarButtonItem();
			this.ToolbarButton14 = new global::DevExpress.XtraBars.BarButtonItem();
			this.useTxtVersionItem = new global::DevExpress.XtraBars.BarCheckItem();
			this.ToolbarButton10 = new global::DevExpress.XtraBars.BarButtonItem();
			this.filterCheck = new global::DevExpress.XtraBars.BarCheckItem();
			this.BarItemEight = new global::DevExpress.XtraBars.BarButtonItem();
			this.BarItemNine = new global::DevExpress.XtraBars.BarButtonItem();
			this.ribbonPage = new global::DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.imageToolsPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.viewPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.toolsPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.filePageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.imagesPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.allContainersPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.containerLookUp = new global::DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.ribbonStatusBar = new global::DevExpress.XtraBars.Ribbon.RibbonStatusBar();
			this.mainLayoutControl = new global::DevExpress.XtraLayout.LayoutControl();
			this.ContentTabControl = new global::DevExpress.XtraTab.XtraTabControl();
			this.azureContentTabPage = new global::DevExpress.XtraTab.XtraTabPage();
			this.azureLayoutControl = new global::DevExpress.XtraLayout.LayoutControl();
			this.imageGrid = new global::DevExpress.XtraGrid.GridControl();
			this.imageGridView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
			this.azureLayoutGroup = new global::DevExpress.XtraLayout.LayoutControlGroup();
			this.azureGridLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
			this.imagesTabPage = new global::DevExpress.XtraTab.XtraTabPage();
			this.imagesLayoutControl = new global::DevExpress.XtraLayout.LayoutControl();
			this.installGrid = new global::DevExpress.XtraGrid.GridControl();
			this.installView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
			this.imagesLayoutGroup = new global::DevExpress.XtraLayout.LayoutControlGroup();
			this.imagesGridLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
			this.installerTabPage = new global::DevExpress.XtraTab.XtraTabPage();
			this.installerLayoutControl = new global::DevExpress.XtraLayout.LayoutControl();
			this.itemCombo = new global::DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.jsonMemo = new global::DevExpress.XtraEditors.MemoEdit();
			this.installerLayoutGroup = new global::DevExpress.XtraLayout.LayoutControlGroup();
			this.installerNotesItem = new global::DevExpress.XtraLayout.LayoutControlItem();
			this.installerContainerItem = new global::DevExpress.XtraLayout.LayoutControlItem();
			this.mainLayoutGroup = new global::DevExpress.XtraLayout.LayoutControlGroup();
			this.azureEditorLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
			this.toolTipController = new global::DevExpress.Utils.ToolTipController(this.components);
			this.installerPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ToolbarButton15 = new global::DevExpress.XtraBars.BarButtonItem();
			((global::System.ComponentModel.ISupportInitialize)this.ribbonControl).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.containerLookUp).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.mainLayoutControl).BeginInit();
			this.mainLayoutControl.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.ContentTabControl).BeginInit();
			this.ContentTabControl.SuspendLayout();
			this.azureContentTabPage.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.azureLayoutControl).BeginInit();
			this.azureLayoutControl.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.imageGrid).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.imageGridView).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.azureLayoutGroup).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.azureGridLayoutItem).BeginInit();
			this.imagesTabPage.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.imagesLayoutControl).BeginInit();
			this.imagesLayoutControl.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.installGrid).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.installView).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.imagesLayoutGroup).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.imagesGridLayoutItem).BeginInit();
			this.installerTabPage.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.installerLayoutControl).BeginInit();
			this.installerLayoutControl.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.itemCombo.Properties).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.jsonMemo.Properties).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.installerLayoutGroup).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.installerNotesItem).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.installerContainerItem).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.mainLayoutGroup).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.azureEditorLayoutItem).BeginInit();
			this.SuspendLayout();
			// 
			// ribbonControl
			// 
			this.ribbonControl.ExpandCollapseItem.Id = 0;
			this.ribbonControl.Items.AddRange(new global::DevExpress.XtraBars.BarItem[] {
				this.ribbonControl.ExpandCollapseItem,
				this.BarItemOne,
				this.ToolbarButton01,
				this.BarItemTwo,
				this.statusItem,
				this.ToolbarButton03,
				this.ToolbarButton04,
				this.ToolbarButton05,
				this.BarItemThree,
				this.BarItemFour,
				this.ToolbarButton08,
				this.ToolbarButton09,
				this.BarItemFive,
				this.ToolbarButton07,
				this.ToolbarButton02,
				this.HideMissingFilesItem,
				this.ToolbarButton11,
				this.ToolbarButton12,
				this.BarItemSix,
				this.ToolbarButton06,
				this.ToolbarButton13,
				this.BarItemSeven,
				this.ToolbarButton14,
				this.useTxtVersionItem,
				this.ToolbarButton10,
				this.filterCheck,
				this.BarItemEight,
				this.BarItemNine,
				this.ToolbarButton15});
			this.ribbonControl.Location = new global::System.Drawing.Point(0, 0);
			this.ribbonControl.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.ribbonControl.MaxItemId = 38;
			this.ribbonControl.Name = "ribbonControl";
			this.ribbonControl.Pages.AddRange(new global::DevExpress.XtraBars.Ribbon.RibbonPage[] {
				this.ribbonPage});
			this.ribbonControl.RepositoryItems.AddRange(new global::DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.containerLookUp});
			this.ribbonControl.Size = new global::System.Drawing.Size(1839, 195);
			this.ribbonControl.StatusBar = this.ribbonStatusBar;
			this.ribbonControl.Click += new global::System.EventHandler(this.OnViewRefresh);
			// 
			// BarItemOne
			// 
			this.BarItemOne.Caption = "Settings";
			this.BarItemOne.Id = 1;
			this.BarItemOne.Name = "BarItemOne";
			this.BarItemOne.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.BarItemOne.ItemClick += (_, __) =>
			{
				var frm = new frmAzureContentSettings(this.useRedisCache, this.containers.ToList());
				if (frm.ShowDialog(this) == global::System.Windows.Forms.DialogResult.OK)
				{
					this.useRedisCache = frm.GetUseRedisCache();
					this.RefreshAzureContent(true);
				}
			};
			// 
			// ToolbarButton01
			// 
			this.ToolbarButton01.Caption = "Clear Local \r\nCache";
			this.ToolbarButton01.Id = 2;
			this.ToolbarButton01.Name = "ToolbarButton01";
			this.ToolbarButton01.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.ToolbarButton01.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.DownloadContent);
			// 
			// BarItemTwo
			// 
			this.BarItemTwo.Caption = "Exit";
			this.BarItemTwo.Id = 3;
			this.BarItemTwo.Name = "BarItemTwo";
			this.BarItemTwo.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.BarItemTwo.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.DownloadImages);
			// 
			// statusItem
			// 
			this.statusItem.Id = 4;
			this.statusItem.Name = "statusItem";
			// 
			// ToolbarButton03
			// 
			this.ToolbarButton03.Caption = "Axis Revit Addin";
			this.ToolbarButton03.Id = 5;
			this.ToolbarButton03.Name = "ToolbarButton03";
			this.ToolbarButton03.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.OnReloadClicked);
			// 
			// ToolbarButton04
			// 
			this.ToolbarButton04.Caption = "Axis Dynamo Document";
			this.ToolbarButton04.Id = 6;
			this.ToolbarButton04.Name = "ToolbarButton04";
			this.ToolbarButton04.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.UploadSelected);
			// 
			// ToolbarButton05
			// 
			this.ToolbarButton05.Caption = "Axis ToolBox Settings";
			this.ToolbarButton05.Id = 7;
			this.ToolbarButton05.Name = "ToolbarButton05";
			this.ToolbarButton05.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.DownloadSelected);
			// 
			// BarItemThree
			// 
			this.BarItemThree.Caption = "Axis Revit Startup (Template)";
			this.BarItemThree.Id = 8;
			this.BarItemThree.Name = "BarItemThree";
			this.BarItemThree.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.BarItemThree.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.OnRefreshItemClick);
			// 
			// BarItemFour
			// 
			this.BarItemFour.Caption = "MiviVel Revit Startup (Template)";
			this.BarItemFour.Id = 9;
			this.BarItemFour.Name = "BarItemFour";
			this.BarItemFour.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.BarItemFour.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.OnAssignImagesClick);
			// 
			// ToolbarButton08
			// 
			this.ToolbarButton08.Caption = "Open Folder";
			this.ToolbarButton08.Id = 10;
			this.ToolbarButton08.ImageOptions.Image = (global::System.Drawing.Image)resources.GetObject("ltu.ImageOptions.Image");
			this.ToolbarButton08.ImageOptions.LargeImage = (global::System.Drawing.Image)resources.GetObject("ltu.ImageOptions.LargeImage");
			this.ToolbarButton08.Name = "ToolbarButton08";
			this.ToolbarButton08.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.ToolbarButton08.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.SelectAll);
			// 
			// ToolbarButton09
			// 
			this.ToolbarButton09.Caption = "Local Images\r\nCash Cleanup";
			this.ToolbarButton09.Id = 11;
			this.ToolbarButton09.ImageOptions.Image = (global::System.Drawing.Image)resources.GetObject("ltv.ImageOptions.Image");
			this.ToolbarButton09.ImageOptions.LargeImage = (global::System.Drawing.Image)resources.GetObject("ltv.ImageOptions.LargeImage");
			this.ToolbarButton09.Name = "ToolbarButton09";
			this.ToolbarButton09.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.ToolbarButton09.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.DeselectAll);
			// 
			// BarItemFive
			// 
			this.BarItemFive.Caption = "Azure Cloud\r\nCleanup";
			this.BarItemFive.Id = 12;
			this.BarItemFive.Name = "BarItemFive";
			this.BarItemFive.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipTitleItem12.Text = "Azure Cloud\r\nCleanup";
			toolTipItem12.Text = "Azure Cloud\r\nStorage";
			superToolTip9.Items.Add(toolTipTitleItem12);
			superToolTip9.Items.Add(toolTipItem12);
			this.BarItemFive.SuperTip = superToolTip9;
			this.BarItemFive.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.InvertSelection);
			// 
			// ToolbarButton07
			// 
			this.ToolbarButton07.Caption = "MiviVel Dynamo Document";
			this.ToolbarButton07.Id = 13;
			this.ToolbarButton07.Name = "ToolbarButton07";
			this.ToolbarButton07.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.DeleteSelected);
			// 
			// ToolbarButton02
			// 
			this.ToolbarButton02.Caption = "Toggle\r\nProject Version";
			this.ToolbarButton02.Id = 14;
			this.ToolbarButton02.Name = "ToolbarButton02";
			this.ToolbarButton02.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.RefreshData2);
			// 
			// HideMissingFilesItem
			// 
			this.HideMissingFilesItem.BindableChecked = true;
			this.HideMissingFilesItem.Caption = "Display only\r\nUpdated Blobs";
			this.HideMissingFilesItem.Checked = true;
			this.HideMissingFilesItem.Id = 20;
			this.HideMissingFilesItem.Name = "HideMissingFilesItem";
			this.HideMissingFilesItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.HideMissingFilesItem.CheckedChanged += new global::DevExpress.XtraBars.ItemClickEventHandler(this.ToggleHideMissingFiles);
			// 
			// ToolbarButton11
			// 
			this.ToolbarButton11.Caption = "Show Local \r\nImages Folder";
			this.ToolbarButton11.Id = 21;
			this.ToolbarButton11.Name = "ToolbarButton11";
			this.ToolbarButton11.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.ToolbarButton11.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.OpenLocalContentFolder);
			// 
			// ToolbarButton12
			// 
			this.ToolbarButton12.Caption = "Show Cloud\r\nImages Folder";
			this.ToolbarButton12.Id = 22;
			this.ToolbarButton12.Name = "ToolbarButton12";
			this.ToolbarButton12.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.ToolbarButton12.ItemClick += (_, __) => System.Diagnostics.Process.Start("explorer.exe", global::PelteDex.PluginSettings.Settings.LocalAzureImagesFolder);
			// 
			// BarItemSix
			// 
			this.BarItemSix.Caption = "View Azure Blob\r\nStorage";
			this.BarItemSix.Id = 23;
			this.BarItemSix.Name = "BarItemSix";
			this.BarItemSix.ItemClick += (_, __) =>
			{
				string sCloudURL = "https://cloud-images.example/";
				if (global::PelteDex.PluginSettings.Settings.UseAxisFileBlob == false)
				{
					sCloudURL = "https://legacy-cloud-images.example/";
				}
				System.Diagnostics.Process.Start(new global::System.Diagnostics.ProcessStartInfo(sCloudURL) { UseShellExecute = true });
			};
			// 
			// ToolbarButton06
			// 
			this.ToolbarButton06.Caption = "Backup Settings";
			this.ToolbarButton06.Id = 27;
			this.ToolbarButton06.Name = "ToolbarButton06";
			this.ToolbarButton06.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.ToolbarButton06.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.DownloadInstalls);
			// 
			// ToolbarButton13
			// 
			this.ToolbarButton13.Caption = "Cinema 4D Plugin (Coming Soon)";
			this.ToolbarButton13.Id = 28;
			this.ToolbarButton13.Name = "ToolbarButton13";
			this.ToolbarButton13.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.DownloadAzureImages);
			// 
			// BarItemSeven
			// 
			this.BarItemSeven.Caption = "Axis Cinema4D Import";
			this.BarItemSeven.Id = 29;
			this.BarItemSeven.Name = "BarItemSeven";
			this.BarItemSeven.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.BarItemSeven.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.OpenInstallsFolder);
			// 
			// ToolbarButton14
			// 
			this.ToolbarButton14.Caption = "View Axis Settings\nAll Users";
			this.ToolbarButton14.Id = 30;
			this.ToolbarButton14.Name = "ToolbarButton14";
			this.ToolbarButton14.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem13.Text = "Allow user to view all Axis Settings files they are hosted locally and on the Axis" +
	" Cloud Azure storage (will be created locally if not found)";
			superToolTip10.Items.Add(toolTipItem13);
			this.ToolbarButton14.SuperTip = superToolTip10;
			this.ToolbarButton14.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.LoadFamilyTypeVersions);
			// 
			// useTxtVersionItem
			// 
			this.useTxtVersionItem.BindableChecked = true;
			this.useTxtVersionItem.Caption = "Use Axis\r\nFile Blob";
			this.useTxtVersionItem.Checked = true;
			this.useTxtVersionItem.Id = 31;
			this.useTxtVersionItem.Name = "useTxtVersionItem";
			this.useTxtVersionItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem14.Text = "Toggles between using the \r\nAxis File Blob or the \r\nunsupported Revit SDK";
			superToolTip11.Items.Add(toolTipItem14);
			this.useTxtVersionItem.SuperTip = superToolTip11;
			this.useTxtVersionItem.CheckedChanged += new global::DevExpress.XtraBars.ItemClickEventHandler(this.SaveTxtVersionSetting);
			// 
			// ToolbarButton10
			// 
			this.ToolbarButton10.Caption = "No Updated\r\nImages";
			this.ToolbarButton10.Id = 33;
			this.ToolbarButton10.ImageOptions.Image = (global::System.Drawing.Image)resources.GetObject("lut.ImageOptions.Image");
			this.ToolbarButton10.ImageOptions.LargeImage = (global::System.Drawing.Image)resources.GetObject("lut.ImageOptions.LargeImage");
			this.ToolbarButton10.Name = "ToolbarButton10";
			this.ToolbarButton10.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.ToolbarButton10.ItemClick += (_, __) =>
			{
				List<AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection> dialogBlobContainers = this.GetTargetItemCollections(true);

				AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemBase blobItem;
				if (dialogBlobContainers.Count > 0)
				{
					foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection dlgBlobContainer in dialogBlobContainers)
					{
						foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem blobItemTemp in dlgBlobContainer.Files)
						{
							blobItem = blobItemTemp;
							bool bValid = blobItem.LocalFile.Exists && blobItem.Blob.Properties != null && blobItem.Blob.Properties.ContentMD5 != null;
							string sHashCloud = string.Empty;
							string sHashLocal = string.Empty;
							if (bValid)
							{
								sHashCloud = BitConverter.ToString(Convert.FromBase64String(blobItem.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
								sHashLocal = AzureBlobRestAPI.HelperFunctions.CalculateMD5(blobItem?.LocalFile.FullName);
								if (sHashLocal != sHashCloud)
								{
									blobItem.Selected = true;
								}
								else
								{
									blobItem.Selected = false;
								}
							}
							else { blobItem.Selected = false; }
						}
						var control = FindGridControlByName(dlgBlobContainer.Container);
						control?.RefreshDataSource();
					}
				}
				else if (ContentTabControl.SelectedTabPage.Text == "Axis_Revit_Addin_Assets")
				{
					foreach (var blobItem1 in this.imageItems)
					{
						bool bValid = blobItem1.LocalFile.Exists && blobItem1.Blob.Properties != null && blobItem1.Blob.Properties.ContentMD5 != null;
						string sHashCloud = string.Empty;
						string sHashLocal = string.Empty;
						if (bValid)
						{
							sHashCloud = BitConverter.ToString(Convert.FromBase64String(blobItem1.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
							sHashLocal = AzureBlobRestAPI.HelperFunctions.CalculateMD5(blobItem1.LocalFile.FullName);
							if (sHashLocal != sHashCloud)
							{
								blobItem1.Selected = true;
							}
							else
							{
								blobItem1.Selected = false;
							}
						}
						else { blobItem1.Selected = false; }
					}
					imageGrid.RefreshDataSource();
				}
				else if (ContentTabControl.SelectedTabPage.Text == "Axis_Revit_Images")
				{
					foreach (var blobItem1 in this.installerItems)
					{
						bool bValid = blobItem1.LocalFile.Exists && blobItem1.Blob.Properties != null && blobItem1.Blob.Properties.ContentMD5 != null;
						string sHashCloud = string.Empty;
						string sHashLocal = string.Empty;
						if (bValid)
						{
							sHashCloud = BitConverter.ToString(Convert.FromBase64String(blobItem1.Blob.Properties.ContentMD5)).Replace("-", string.Empty).ToLowerInvariant();
							sHashLocal = AzureBlobRestAPI.HelperFunctions.CalculateMD5(blobItem1.LocalFile.FullName);
							if (sHashLocal != sHashCloud)
							{
								blobItem1.Selected = true;
							}
							else
							{
								blobItem1.Selected = false;
							}
						}
						else { blobItem1.Selected = false; }
					}
					installGrid.RefreshDataSource();
				}
				this.RefreshStatus();
			};
			// 
			// filterCheck
			// 
			this.filterCheck.BindableChecked = true;
			this.filterCheck.Caption = "Backup Settings\r\non Load";
			this.filterCheck.Checked = true;
			this.filterCheck.Id = 34;
			this.filterCheck.Name = "filterCheck";
			this.filterCheck.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipTitleItem13.Text = "Backup Settings on Plugin Load";
			toolTipItem15.Text = "Creates a backup of the settings directory on plugin load";
			superToolTip12.Items.Add(toolTipTitleItem13);
			superToolTip12.Items.Add(toolTipItem15);
			this.filterCheck.SuperTip = superToolTip12;
			this.filterCheck.CheckedChanged += new global::DevExpress.XtraBars.ItemClickEventHandler(this.OnRefreshItemClick2);
			// 
			// BarItemEight
			// 
			this.BarItemEight.Caption = "Exit Axis Cloud ";
			this.BarItemEight.Id = 35;
			this.BarItemEight.Name = "BarItemEight";
			this.BarItemEight.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.BarItemEight.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.ShowFindTab);
			// 
			// BarItemNine
			// 
			this.BarItemNine.Caption = "About";
			this.BarItemNine.Id = 36;
			this.BarItemNine.Name = "BarItemNine";
			this.BarItemNine.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.BarItemNine.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.ShowReplaceTab);
			// 
			// ribbonPage
			// 
			this.ribbonPage.Groups.AddRange(new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
				this.ribbonPageGroup,
				this.imageToolsPageGroup,
				this.viewPageGroup,
				this.toolsPageGroup,
				this.filePageGroup,
				this.imagesPageGroup,
				this.allContainersPageGroup,
				this.installerPageGroup});
			this.ribbonPage.Name = "ribbonPage";
			this.ribbonPage.Text = "Axis Azure Cloud";
			// 
			// ribbonPageGroup
			// 
			this.ribbonPageGroup.ItemLinks.Add(this.ToolbarButton03);
			this.ribbonPageGroup.ItemLinks.Add(this.ToolbarButton02);
			this.ribbonPageGroup.ItemLinks.Add(this.ToolbarButton01);
			this.ribbonPageGroup.ItemLinks.Add(this.BarItemTwo);
			this.ribbonPageGroup.ItemLinks.Add(this.ToolbarButton06);
			this.ribbonPageGroup.ItemLinks.Add(this.ToolbarButton13);
			this.ribbonPageGroup.Name = "ribbonPageGroup";
			this.ribbonPageGroup.Text = "Revit";
			// 
			// imageToolsPageGroup
			// 
			this.imageToolsPageGroup.ItemLinks.Add(this.ToolbarButton05);
			this.imageToolsPageGroup.ItemLinks.Add(this.ToolbarButton04);
			this.imageToolsPageGroup.ItemLinks.Add(this.ToolbarButton07);
			this.imageToolsPageGroup.Name = "imageToolsPageGroup";
			this.imageToolsPageGroup.Text = "Dynamo";
			// 
			// viewPageGroup
			// 
			this.viewPageGroup.ItemLinks.Add(this.ToolbarButton14);
			this.viewPageGroup.ItemLinks.Add(this.BarItemThree);
			this.viewPageGroup.ItemLinks.Add(this.BarItemFour);
			this.viewPageGroup.Name = "viewPageGroup";
			this.viewPageGroup.Text = "Templates";
			// 
			// toolsPageGroup
			// 
			this.toolsPageGroup.ItemLinks.Add(this.ToolbarButton11);
			this.toolsPageGroup.ItemLinks.Add(this.ToolbarButton12);
			this.toolsPageGroup.ItemLinks.Add(this.BarItemSeven);
			this.toolsPageGroup.ItemLinks.Add(this.BarItemSix);
			this.toolsPageGroup.Name = "toolsPageGroup";
			this.toolsPageGroup.Text = "Axis File Blob\r\n";
			// 
			// filePageGroup
			// 
			this.filePageGroup.ItemLinks.Add(this.HideMissingFilesItem);
			this.filePageGroup.ItemLinks.Add(this.useTxtVersionItem);
			this.filePageGroup.ItemLinks.Add(this.filterCheck);
			this.filePageGroup.ItemLinks.Add(this.BarItemOne);
			this.filePageGroup.Name = "filePageGroup";
			this.filePageGroup.Text = "Settings";
			// 
			// imagesPageGroup
			// 
			this.imagesPageGroup.ItemLinks.Add(this.ToolbarButton08);
			this.imagesPageGroup.ItemLinks.Add(this.ToolbarButton09);
			this.imagesPageGroup.ItemLinks.Add(this.BarItemFive);
			this.imagesPageGroup.ItemLinks.Add(this.ToolbarButton10);
			this.imagesPageGroup.Name = "imagesPageGroup";
			this.imagesPageGroup.Text = "Attachments";
			// 
			// allContainersPageGroup
			// 
			this.allContainersPageGroup.ItemLinks.Add(this.BarItemNine);
			this.allContainersPageGroup.ItemLinks.Add(this.BarItemEight);
			this.allContainersPageGroup.Name = "allContainersPageGroup";
			this.allContainersPageGroup.Text = "About";
			// 
			// containerLookUp
			// 
			this.containerLookUp.AutoHeight = false;
			this.containerLookUp.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
			new global::DevExpress.XtraEditors.Controls.EditorButton(global::DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.containerLookUp.Name = "containerLookUp";
			this.containerLookUp.EditValueChanged += new global::System.EventHandler(this.HandleUnusedEvent);
			// 
			// ribbonStatusBar
			// 
			this.ribbonStatusBar.ItemLinks.Add(this.statusItem);
			this.ribbonStatusBar.Location = new global::System.Drawing.Point(0, 853);
			this.ribbonStatusBar.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.ribbonStatusBar.Name = "ribbonStatusBar";
			this.ribbonStatusBar.Ribbon = this.ribbonControl;
			this.ribbonStatusBar.Size = new global::System.Drawing.Size(1839, 30);
			// 
			// mainLayoutControl
			// 
			this.mainLayoutControl.Controls.Add(this.ContentTabControl);
			this.mainLayoutControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.mainLayoutControl.Location = new global::System.Drawing.Point(0, 195);
			this.mainLayoutControl.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.mainLayoutControl.Name = "mainLayoutControl";
			this.mainLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new global::System.Drawing.Rectangle(1538, 297, 812, 500);
			this.mainLayoutControl.Root = this.mainLayoutGroup;
			this.mainLayoutControl.Size = new global::System.Drawing.Size(1839, 658);
			this.mainLayoutControl.TabIndex = 2;
			this.mainLayoutControl.Text = "mainLayoutControl";
			// 
			// ContentTabControl
			// 
			this.ContentTabControl.Location = new global::System.Drawing.Point(12, 13);
			this.ContentTabControl.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.ContentTabControl.Name = "ContentTabControl";
			this.ContentTabControl.SelectedTabPage = this.azureContentTabPage;
			this.ContentTabControl.Size = new global::System.Drawing.Size(1815, 632);
			this.ContentTabControl.TabIndex = 4;
			this.ContentTabControl.TabPages.AddRange(new global::DevExpress.XtraTab.XtraTabPage[] {
				this.azureContentTabPage,
				this.imagesTabPage,
				this.installerTabPage});
			this.ContentTabControl.Selected += (_, __) => { this.RefreshStatus(); };
			this.ContentTabControl.SelectedPageChanged += this.OnTabSelectedChanged2;
			// 
			// azureContentTabPage
			// 
			this.azureContentTabPage.Controls.Add(this.azureLayoutControl);
			this.azureContentTabPage.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.azureContentTabPage.Name = "azureContentTabPage";
			this.azureContentTabPage.Size = new global::System.Drawing.Size(1813, 601);
			this.azureContentTabPage.Text = "Axis_Revit_Addin_Assets";
			// 
			// azureLayoutControl
			// 
			this.azureLayoutControl.Controls.Add(this.imageGrid);
			this.azureLayoutControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.azureLayoutControl.Location = new global::System.Drawing.Point(0, 0);
			this.azureLayoutControl.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.azureLayoutControl.Name = "layoutControl2";
			this.azureLayoutControl.Root = this.azureLayoutGroup;
			this.azureLayoutControl.Size = new global::System.Drawing.Size(1813, 601);
			this.azureLayoutControl.TabIndex = 0;
			this.azureLayoutControl.Text = "layoutControl2";
			// 
			// imageGrid
			// 
			this.imageGrid.EmbeddedNavigator.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.imageGrid.Location = new global::System.Drawing.Point(12, 13);
			this.imageGrid.MainView = this.imageGridView;
			this.imageGrid.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.imageGrid.MenuManager = this.ribbonControl;
			this.imageGrid.Name = "imageGrid";
			this.imageGrid.Size = new global::System.Drawing.Size(1789, 575);
			this.imageGrid.TabIndex = 4;
			this.imageGrid.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.imageGridView});
			// 
			// imageGridView
			// 
			this.imageGridView.GridControl = this.imageGrid;
			this.imageGridView.Name = "imageGridView";
			this.imageGridView.RowCellStyle += this.ApplyImageCellStyle;
			this.imageGridView.RowStyle += this.ApplyImageRowStyle;
			this.imageGridView.CustomRowFilter += this.OnInstallerRowFilter;
			// 
			// azureLayoutGroup
			// 
			this.azureLayoutGroup.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
			this.azureLayoutGroup.GroupBordersVisible = false;
			this.azureLayoutGroup.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
				this.azureGridLayoutItem});
			this.azureLayoutGroup.Name = "Root";
			this.azureLayoutGroup.Size = new global::System.Drawing.Size(1813, 601);
			this.azureLayoutGroup.TextVisible = false;
			// 
			// azureGridLayoutItem
			// 
			this.azureGridLayoutItem.Control = this.imageGrid;
			this.azureGridLayoutItem.Location = new global::System.Drawing.Point(0, 0);
			this.azureGridLayoutItem.Name = "azureGridLayoutItem";
			this.azureGridLayoutItem.Size = new global::System.Drawing.Size(1793, 579);
			this.azureGridLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
			this.azureGridLayoutItem.TextVisible = false;
			// 
			// imagesTabPage
			// 
			this.imagesTabPage.Controls.Add(this.imagesLayoutControl);
			this.imagesTabPage.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.imagesTabPage.Name = "imagesTabPage";
			this.imagesTabPage.Size = new global::System.Drawing.Size(1813, 589);
			this.imagesTabPage.Text = "Axis_Revit_Images";
			// 
			// imagesLayoutControl
			// 
			this.imagesLayoutControl.Controls.Add(this.installGrid);
			this.imagesLayoutControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.imagesLayoutControl.Location = new global::System.Drawing.Point(0, 0);
			this.imagesLayoutControl.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.imagesLayoutControl.Name = "layoutControl1";
			this.imagesLayoutControl.Root = this.imagesLayoutGroup;
			this.imagesLayoutControl.Size = new global::System.Drawing.Size(1813, 589);
			this.imagesLayoutControl.TabIndex = 0;
			this.imagesLayoutControl.Text = "layoutControl1";
			// 
			// installGrid
			// 
			this.installGrid.EmbeddedNavigator.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.installGrid.Location = new global::System.Drawing.Point(12, 13);
			this.installGrid.MainView = this.installView;
			this.installGrid.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.installGrid.MenuManager = this.ribbonControl;
			this.installGrid.Name = "installGrid";
			this.installGrid.Size = new global::System.Drawing.Size(1789, 563);
			this.installGrid.TabIndex = 4;
			this.installGrid.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.installView});
			// 
			// installView
			// 
			this.installView.GridControl = this.installGrid;
			this.installView.Name = "installView";
			this.installView.RowCellStyle += this.ApplyInstallerCellStyle;
			this.installView.RowStyle += this.ApplyFileRowColors;
			// 
			// imagesLayoutGroup
			// 
			this.imagesLayoutGroup.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
			this.imagesLayoutGroup.GroupBordersVisible = false;
			this.imagesLayoutGroup.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
				this.imagesGridLayoutItem});
			this.imagesLayoutGroup.Name = "Root";
			this.imagesLayoutGroup.Size = new global::System.Drawing.Size(1813, 589);
			this.imagesLayoutGroup.TextVisible = false;
			// 
			// imagesGridLayoutItem
			// 
			this.imagesGridLayoutItem.Control = this.installGrid;
			this.imagesGridLayoutItem.Location = new global::System.Drawing.Point(0, 0);
			this.imagesGridLayoutItem.Name = "imagesGridLayoutItem";
			this.imagesGridLayoutItem.Size = new global::System.Drawing.Size(1793, 567);
			this.imagesGridLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
			this.imagesGridLayoutItem.TextVisible = false;
			// 
			// installerTabPage
			// 
			this.installerTabPage.Controls.Add(this.installerLayoutControl);
			this.installerTabPage.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.installerTabPage.Name = "installerTabPage";
			this.installerTabPage.Size = new global::System.Drawing.Size(1813, 589);
			this.installerTabPage.Text = "Axis_Cloud_About";
			// 
			// installerLayoutControl
			// 
			this.installerLayoutControl.Controls.Add(this.itemCombo);
			this.installerLayoutControl.Controls.Add(this.jsonMemo);
			this.installerLayoutControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.installerLayoutControl.Location = new global::System.Drawing.Point(0, 0);
			this.installerLayoutControl.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.installerLayoutControl.Name = "layoutControl3";
			this.installerLayoutControl.Root = this.installerLayoutGroup;
			this.installerLayoutControl.Size = new global::System.Drawing.Size(1813, 589);
			this.installerLayoutControl.TabIndex = 0;
			this.installerLayoutControl.Text = "layoutControl3";
			// 
			// itemCombo
			// 
			this.itemCombo.Location = new global::System.Drawing.Point(12, 13);
			this.itemCombo.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.itemCombo.MenuManager = this.ribbonControl;
			this.itemCombo.Name = "itemCombo";
			this.itemCombo.Properties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
				new global::DevExpress.XtraEditors.Controls.EditorButton(global::DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.itemCombo.Properties.IncrementalSearch = true;
			this.itemCombo.Size = new global::System.Drawing.Size(1789, 24);
			this.itemCombo.StyleController = this.installerLayoutControl;
			this.itemCombo.TabIndex = 5;
			// 
			// jsonMemo
			// 
			this.jsonMemo.Location = new global::System.Drawing.Point(12, 41);
			this.jsonMemo.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.jsonMemo.MenuManager = this.ribbonControl;
			this.jsonMemo.Name = "jsonMemo";
			this.jsonMemo.Size = new global::System.Drawing.Size(1789, 535);
			this.jsonMemo.StyleController = this.installerLayoutControl;
			this.jsonMemo.TabIndex = 4;
			// 
			// installerLayoutGroup
			// 
			this.installerLayoutGroup.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
			this.installerLayoutGroup.GroupBordersVisible = false;
			this.installerLayoutGroup.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
				this.installerNotesItem,
				this.installerContainerItem});
			this.installerLayoutGroup.Name = "Root";
			this.installerLayoutGroup.Size = new global::System.Drawing.Size(1813, 589);
			this.installerLayoutGroup.TextVisible = false;
			// 
			// installerNotesItem
			// 
			this.installerNotesItem.Control = this.jsonMemo;
			this.installerNotesItem.Location = new global::System.Drawing.Point(0, 28);
			this.installerNotesItem.Name = "installerNotesItem";
			this.installerNotesItem.Size = new global::System.Drawing.Size(1793, 539);
			this.installerNotesItem.TextSize = new global::System.Drawing.Size(0, 0);
			this.installerNotesItem.TextVisible = false;
			// 
			// installerContainerItem
			// 
			this.installerContainerItem.Control = this.itemCombo;
			this.installerContainerItem.Location = new global::System.Drawing.Point(0, 0);
			this.installerContainerItem.Name = "installerContainerItem";
			this.installerContainerItem.Size = new global::System.Drawing.Size(1793, 28);
			this.installerContainerItem.TextSize = new global::System.Drawing.Size(0, 0);
			this.installerContainerItem.TextVisible = false;
			// 
			// mainLayoutGroup
			// 
			this.mainLayoutGroup.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
			this.mainLayoutGroup.GroupBordersVisible = false;
			this.mainLayoutGroup.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
				this.azureEditorLayoutItem});
			this.mainLayoutGroup.Name = "Root";
			this.mainLayoutGroup.Size = new global::System.Drawing.Size(1839, 658);
			this.mainLayoutGroup.TextVisible = false;
			// 
			// azureEditorLayoutItem
			// 
			this.azureEditorLayoutItem.Control = this.ContentTabControl;
			this.azureEditorLayoutItem.Location = new global::System.Drawing.Point(0, 0);
			this.azureEditorLayoutItem.Name = "azureEditorLayoutItem";
			this.azureEditorLayoutItem.Size = new global::System.Drawing.Size(1819, 636);
			this.azureEditorLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
			this.azureEditorLayoutItem.TextVisible = false;
			// 
			// toolTipController
			// 
			this.toolTipController.AutoPopDelay = 300;
			this.toolTipController.CloseOnClick = global::DevExpress.Utils.DefaultBoolean.True;
			this.toolTipController.InitialDelay = 100;
			this.toolTipController.ReshowDelay = 1;
			this.toolTipController.GetActiveObjectInfo += (_, __) => { };
			// 
			// installerPageGroup
			// 
			this.installerPageGroup.ItemLinks.Add(this.ToolbarButton15);
			this.installerPageGroup.Name = "installerPageGroup";
			this.installerPageGroup.Text = "Azure Content";
			// 
			// ToolbarButton15
			// 
			this.ToolbarButton15.Caption = "Delete Selected\r\nImages";
			this.ToolbarButton15.Id = 37;
			this.ToolbarButton15.Name = "ToolbarButton15";
			this.ToolbarButton15.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.ToolbarButton15.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.RefreshAsync);
			// 
			// frmAzureContent
			// 
			this.Appearance.Options.UseFont = true;
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new global::System.Drawing.Size(1839, 883);
			this.Controls.Add(this.mainLayoutControl);
			this.Controls.Add(this.ribbonStatusBar);
			this.Controls.Add(this.ribbonControl);
			this.IconOptions.Image = (global::System.Drawing.Image)resources.GetObject("frmAzureContent.IconOptions.Image");
			this.IsMdiContainer = true;
			this.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
			this.Name = "frmAzureContent";
			this.Ribbon = this.ribbonControl;
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
			this.StatusBar = this.ribbonStatusBar;
			this.Text = "Axis Revit.Net 2.0 Azure Content Viewer";
			this.Load += new global::System.EventHandler(this.PopulateTabs);
			((global::System.ComponentModel.ISupportInitialize)this.ribbonControl).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.containerLookUp).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.mainLayoutControl).EndInit();
			this.mainLayoutControl.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)this.ContentTabControl).EndInit();
			this.ContentTabControl.ResumeLayout(false);
			this.azureContentTabPage.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)this.azureLayoutControl).EndInit();
			this.azureLayoutControl.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)this.imageGrid).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.imageGridView).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.azureLayoutGroup).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.azureGridLayoutItem).EndInit();
			this.imagesTabPage.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)this.imagesLayoutControl).EndInit();
			this.imagesLayoutControl.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)this.installGrid).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.installView).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.imagesLayoutGroup).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.imagesGridLayoutItem).EndInit();
			this.installerTabPage.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)this.installerLayoutControl).EndInit();
			this.installerLayoutControl.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)this.itemCombo.Properties).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.jsonMemo.Properties).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.installerLayoutGroup).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.installerNotesItem).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.installerContainerItem).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.mainLayoutGroup).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.azureEditorLayoutItem).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

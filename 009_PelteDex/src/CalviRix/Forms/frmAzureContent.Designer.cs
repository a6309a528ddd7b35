namespace CalviRix.Forms
{
    partial class frmAzureContent
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAzureContent));
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonDownloadImages = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDownloadContent = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonDeleteLocal = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonUpload = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDelelteRemote = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonOpenContentFolder = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonOpenImagesFolder = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDeleteLocalImages = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem2 = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItem15 = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupInstallers = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupImages = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.layoutControlMain = new DevExpress.XtraLayout.LayoutControl();
            this.tabControlMain = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageContent = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControlContent = new DevExpress.XtraLayout.LayoutControl();
            this.gridControlContent = new DevExpress.XtraGrid.GridControl();
            this.gridViewContent = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.layoutControlGroupContent = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemContent = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabPageInstallers = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControlInstallers = new DevExpress.XtraLayout.LayoutControl();
            this.gridControlInstallers = new DevExpress.XtraGrid.GridControl();
            this.gridViewInstallers = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlGroupInstallers = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemInstallers = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabPageImages = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControlImages = new DevExpress.XtraLayout.LayoutControl();
            this.gridControlImages = new DevExpress.XtraGrid.GridControl();
            this.gridViewImages = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlGroupImages = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemImages = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabPageConsole = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControlConsole = new DevExpress.XtraLayout.LayoutControl();
            this.comboBoxEditInstallerType = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.memoEditConsole = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControlGroupConsole = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemConsole = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemInstallerTypes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemMain = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlMain)).BeginInit();
            this.layoutControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlMain)).BeginInit();
            this.tabControlMain.SuspendLayout();
            this.tabPageContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlContent)).BeginInit();
            this.layoutControlContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemContent)).BeginInit();
            this.tabPageInstallers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlInstallers)).BeginInit();
            this.layoutControlInstallers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlInstallers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewInstallers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupInstallers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemInstallers)).BeginInit();
            this.tabPageImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlImages)).BeginInit();
            this.layoutControlImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemImages)).BeginInit();
            this.tabPageConsole.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlConsole)).BeginInit();
            this.layoutControlConsole.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditInstallerType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditConsole.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupConsole)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemConsole)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemInstallerTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMain)).BeginInit();
            this.SuspendLayout();
            // ribbonControl
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.barButtonDownloadImages,
            this.barButtonDownloadContent,
            this.barButtonItem1,
            this.barStaticItem1,
            this.barButtonDeleteLocal,
            this.barButtonExpandAll,
            this.barButtonCollapseAll,
            this.barButtonItem3,
            this.barButtonUpload,
            this.barButtonDelelteRemote,
            this.barButtonItem4,
            this.barButtonItem6,
            this.barButtonItem7,
            this.barButtonItem8,
            this.barCheckItem1,
            this.barButtonItem9,
            this.barButtonItem10,
            this.barButtonOpenContentFolder,
            this.barEditItem1,
            this.barStaticItem2,
            this.barButtonItem11,
            this.barButtonOpenImagesFolder,
            this.barButtonItem13,
            this.barButtonDeleteLocalImages,
            this.barCheckItem2,
            this.barButtonItem15});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ribbonControl.MaxItemId = 34;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage});
            this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEdit1});
            this.ribbonControl.Size = new System.Drawing.Size(1839, 195);
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            this.ribbonControl.Click += new System.EventHandler(this.ribbonControl_Click);
            // barButtonDownloadImages
            this.barButtonDownloadImages.Caption = "Download Images";
            this.barButtonDownloadImages.Id = 1;
            this.barButtonDownloadImages.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonDownloadImages.ImageOptions.SvgImage")));
            this.barButtonDownloadImages.Name = "barButtonDownloadImages";
            this.barButtonDownloadImages.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonDownloadImages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDownloadImages_ItemClick);
            // barButtonDownloadContent
            this.barButtonDownloadContent.Caption = "Download Content";
            this.barButtonDownloadContent.Id = 2;
            this.barButtonDownloadContent.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonDownloadContent.ImageOptions.SvgImage")));
            this.barButtonDownloadContent.Name = "barButtonDownloadContent";
            this.barButtonDownloadContent.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonDownloadContent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDownloadContent_ItemClick);
            // barButtonItem1
            this.barButtonItem1.Caption = "Download Installers";
            this.barButtonItem1.Id = 3;
            this.barButtonItem1.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem1.ImageOptions.SvgImage")));
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonInstallers_ItemClick);
            // barStaticItem1
            this.barStaticItem1.Id = 4;
            this.barStaticItem1.Name = "barStaticItem1";
            // barButtonDeleteLocal
            this.barButtonDeleteLocal.Caption = "Delete local";
            this.barButtonDeleteLocal.Id = 5;
            this.barButtonDeleteLocal.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonDeleteLocal.ImageOptions.SvgImage")));
            this.barButtonDeleteLocal.Name = "barButtonDeleteLocal";
            this.barButtonDeleteLocal.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDeleteLocal_ItemClick);
            // barButtonExpandAll
            this.barButtonExpandAll.Caption = "Exapnd All";
            this.barButtonExpandAll.Id = 6;
            this.barButtonExpandAll.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonExpandAll.ImageOptions.SvgImage")));
            this.barButtonExpandAll.Name = "barButtonExpandAll";
            this.barButtonExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExpandAll_ItemClick);
            // barButtonCollapseAll
            this.barButtonCollapseAll.Caption = "Collapse All";
            this.barButtonCollapseAll.Id = 7;
            this.barButtonCollapseAll.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonCollapseAll.ImageOptions.SvgImage")));
            this.barButtonCollapseAll.Name = "barButtonCollapseAll";
            this.barButtonCollapseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCollapseAll_ItemClick);
            // barButtonItem3
            this.barButtonItem3.Caption = "Update Azure Statistics on Images";
            this.barButtonItem3.Id = 8;
            this.barButtonItem3.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem3.ImageOptions.SvgImage")));
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem3_ItemClick);
            // barButtonUpload
            this.barButtonUpload.Caption = "Upload";
            this.barButtonUpload.Id = 9;
            this.barButtonUpload.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonUpload.ImageOptions.SvgImage")));
            this.barButtonUpload.Name = "barButtonUpload";
            this.barButtonUpload.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonUpload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonUpload_ItemClick);
            // barButtonDelelteRemote
            this.barButtonDelelteRemote.Caption = "Delete Remote";
            this.barButtonDelelteRemote.Id = 10;
            this.barButtonDelelteRemote.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonDelelteRemote.ImageOptions.Image")));
            this.barButtonDelelteRemote.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonDelelteRemote.ImageOptions.LargeImage")));
            this.barButtonDelelteRemote.Name = "barButtonDelelteRemote";
            this.barButtonDelelteRemote.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonDelelteRemote.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDelelteRemote_ItemClick);
            // barButtonItem4
            this.barButtonItem4.Caption = "Azure Manager";
            this.barButtonItem4.Id = 11;
            this.barButtonItem4.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem4.ImageOptions.Image")));
            this.barButtonItem4.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem4.ImageOptions.LargeImage")));
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem4_ItemClick);
            // barButtonItem6
            this.barButtonItem6.Caption = "Purge local and download latest";
            this.barButtonItem6.Id = 12;
            this.barButtonItem6.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem6.ImageOptions.SvgImage")));
            this.barButtonItem6.Name = "barButtonItem6";
            this.barButtonItem6.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem3.Text = StringLookup.GetString(-242911051);
            toolTipItem3.Text = StringLookup.GetString(-242911026);
            superToolTip2.Items.Add(toolTipTitleItem3);
            superToolTip2.Items.Add(toolTipItem3);
            this.barButtonItem6.SuperTip = superToolTip2;
            this.barButtonItem6.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem6_ItemClick);
            // barButtonItem7
            this.barButtonItem7.Caption = "Download";
            this.barButtonItem7.Id = 13;
            this.barButtonItem7.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem7.ImageOptions.SvgImage")));
            this.barButtonItem7.Name = "barButtonItem7";
            this.barButtonItem7.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem7_ItemClick);
            // barButtonItem8
            this.barButtonItem8.Caption = "Purge";
            this.barButtonItem8.Id = 14;
            this.barButtonItem8.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem8.ImageOptions.SvgImage")));
            this.barButtonItem8.Name = "barButtonItem8";
            this.barButtonItem8.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem8_ItemClick);
            // barCheckItem1
            this.barCheckItem1.BindableChecked = true;
            this.barCheckItem1.Caption = "Enable Images";
            this.barCheckItem1.Checked = true;
            this.barCheckItem1.Id = 20;
            this.barCheckItem1.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barCheckItem1.ImageOptions.SvgImage")));
            this.barCheckItem1.Name = "barCheckItem1";
            this.barCheckItem1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barCheckItem1.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem1_CheckedChanged);
            // barButtonItem9
            this.barButtonItem9.Caption = "Install Prettify";
            this.barButtonItem9.Id = 21;
            this.barButtonItem9.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem9.ImageOptions.SvgImage")));
            this.barButtonItem9.Name = "barButtonItem9";
            this.barButtonItem9.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem9.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem9_ItemClick);
            // barButtonItem10
            this.barButtonItem10.Caption = "Open Content";
            this.barButtonItem10.Id = 22;
            this.barButtonItem10.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem10.ImageOptions.SvgImage")));
            this.barButtonItem10.Name = "barButtonItem10";
            this.barButtonItem10.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem10.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem10_ItemClick);
            // barButtonOpenContentFolder
            this.barButtonOpenContentFolder.Caption = "Open Folder";
            this.barButtonOpenContentFolder.Id = 23;
            this.barButtonOpenContentFolder.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonOpenContentFolder.ImageOptions.SvgImage")));
            this.barButtonOpenContentFolder.Name = "barButtonOpenContentFolder";
            this.barButtonOpenContentFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonOpenContentFolder_ItemClick);
            // barEditItem1
            this.barEditItem1.Edit = this.repositoryItemLookUpEdit1;
            this.barEditItem1.EditWidth = 150;
            this.barEditItem1.Id = 24;
            this.barEditItem1.Name = "barEditItem1";
            this.barEditItem1.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
            this.barEditItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barEditItem1_ItemClick);
            // repositoryItemLookUpEdit1
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEdit1_EditValueChanged);
            // barStaticItem2
            this.barStaticItem2.Caption = StringLookup.GetString(-242924122);
            this.barStaticItem2.Id = 25;
            this.barStaticItem2.Name = "barStaticItem2";
            // barButtonItem11
            this.barButtonItem11.Caption = "Delete Remote";
            this.barButtonItem11.Id = 27;
            this.barButtonItem11.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem11.ImageOptions.SvgImage")));
            this.barButtonItem11.Name = "barButtonItem11";
            this.barButtonItem11.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem11.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem11_ItemClick);
            // barButtonOpenImagesFolder
            this.barButtonOpenImagesFolder.Caption = "Open Folder";
            this.barButtonOpenImagesFolder.Id = 28;
            this.barButtonOpenImagesFolder.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonOpenImagesFolder.ImageOptions.SvgImage")));
            this.barButtonOpenImagesFolder.Name = "barButtonOpenImagesFolder";
            this.barButtonOpenImagesFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem10_ItemClick);
            // barButtonItem13
            this.barButtonItem13.Caption = "Download";
            this.barButtonItem13.Id = 29;
            this.barButtonItem13.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem13.ImageOptions.SvgImage")));
            this.barButtonItem13.Name = "barButtonItem13";
            this.barButtonItem13.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem13.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem13_ItemClick);
            // barButtonDeleteLocalImages
            this.barButtonDeleteLocalImages.Caption = "Delete local";
            this.barButtonDeleteLocalImages.Id = 30;
            this.barButtonDeleteLocalImages.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonDeleteLocalImages.ImageOptions.SvgImage")));
            this.barButtonDeleteLocalImages.Name = "barButtonDeleteLocalImages";
            this.barButtonDeleteLocalImages.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem4.Text = StringLookup.GetString(-242923646);
            superToolTip3.Items.Add(toolTipItem4);
            this.barButtonDeleteLocalImages.SuperTip = superToolTip3;
            this.barButtonDeleteLocalImages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem12_ItemClick);
            // barCheckItem2
            this.barCheckItem2.BindableChecked = true;
            this.barCheckItem2.Caption = "Show Duplicates";
            this.barCheckItem2.Checked = true;
            this.barCheckItem2.Id = 31;
            this.barCheckItem2.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barCheckItem2.ImageOptions.SvgImage")));
            this.barCheckItem2.Name = "barCheckItem2";
            this.barCheckItem2.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem5.Text = StringLookup.GetString(-242923744);
            superToolTip4.Items.Add(toolTipItem5);
            this.barCheckItem2.SuperTip = superToolTip4;
            this.barCheckItem2.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem2_CheckedChanged);
            // barButtonItem15
            this.barButtonItem15.Caption = "Open Folder";
            this.barButtonItem15.Id = 33;
            this.barButtonItem15.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem15.ImageOptions.Image")));
            this.barButtonItem15.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem15.ImageOptions.LargeImage")));
            this.barButtonItem15.Name = "barButtonItem15";
            this.barButtonItem15.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem15.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem15_ItemClick);
            // ribbonPage
            this.ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroupInstallers,
            this.ribbonPageGroup4,
            this.ribbonPageGroup5,
            this.ribbonPageGroup2,
            this.ribbonPageGroupImages});
            this.ribbonPage.Name = "ribbonPage";
            this.ribbonPage.Text = "Azure Content";
            // ribbonPageGroup1
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonDeleteLocal);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem8);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonDownloadContent);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem1);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem11);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonOpenImagesFolder);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Content";
            // ribbonPageGroupInstallers
            this.ribbonPageGroupInstallers.ItemLinks.Add(this.barButtonCollapseAll);
            this.ribbonPageGroupInstallers.ItemLinks.Add(this.barButtonExpandAll);
            this.ribbonPageGroupInstallers.ItemLinks.Add(this.barButtonItem7);
            this.ribbonPageGroupInstallers.Name = "ribbonPageGroupInstallers";
            this.ribbonPageGroupInstallers.Text = "Installers";
            // ribbonPageGroup4
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonDeleteLocalImages);
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonItem3);
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonUpload);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "Azure Operations";
            // ribbonPageGroup5
            this.ribbonPageGroup5.ItemLinks.Add(this.barButtonItem9);
            this.ribbonPageGroup5.ItemLinks.Add(this.barButtonItem10);
            this.ribbonPageGroup5.ItemLinks.Add(this.barButtonItem13);
            this.ribbonPageGroup5.ItemLinks.Add(this.barButtonOpenContentFolder);
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            this.ribbonPageGroup5.Text = "Download";
            // ribbonPageGroup2
            this.ribbonPageGroup2.ItemLinks.Add(this.barCheckItem1);
            this.ribbonPageGroup2.ItemLinks.Add(this.barCheckItem2);
            this.ribbonPageGroup2.ItemLinks.Add(this.barStaticItem2, true);
            this.ribbonPageGroup2.ItemLinks.Add(this.barEditItem1);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonDownloadImages);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Actions";
            // ribbonPageGroupImages
            this.ribbonPageGroupImages.ItemLinks.Add(this.barButtonDelelteRemote);
            this.ribbonPageGroupImages.ItemLinks.Add(this.barButtonItem4);
            this.ribbonPageGroupImages.ItemLinks.Add(this.barButtonItem6);
            this.ribbonPageGroupImages.ItemLinks.Add(this.barButtonItem15);
            this.ribbonPageGroupImages.Name = "ribbonPageGroupImages";
            this.ribbonPageGroupImages.Text = "Images";
            // ribbonStatusBar
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItem1);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 853);
            this.ribbonStatusBar.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1839, 30);
            // layoutControlMain
            this.layoutControlMain.Controls.Add(this.tabControlMain);
            this.layoutControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlMain.Location = new System.Drawing.Point(0, 195);
            this.layoutControlMain.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControlMain.Name = "layoutControlMain";
            this.layoutControlMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1538, 297, 812, 500);
            this.layoutControlMain.Root = this.layoutControlGroupMain;
            this.layoutControlMain.Size = new System.Drawing.Size(1839, 658);
            this.layoutControlMain.TabIndex = 2;
            this.layoutControlMain.Text = "layoutControlMain";
            // tabControlMain
            this.tabControlMain.Location = new System.Drawing.Point(14, 16);
            this.tabControlMain.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedTabPage = this.tabPageContent;
            this.tabControlMain.Size = new System.Drawing.Size(1811, 626);
            this.tabControlMain.TabIndex = 4;
            this.tabControlMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageContent,
            this.tabPageInstallers,
            this.tabPageImages,
            this.tabPageConsole});
            this.tabControlMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControlMain_TabIndexChanged);
            // tabPageContent
            this.tabPageContent.Controls.Add(this.layoutControlContent);
            this.tabPageContent.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPageContent.Name = "tabPageContent";
            this.tabPageContent.Size = new System.Drawing.Size(2261, 744);
            this.tabPageContent.Text = "Content";
            // layoutControlContent
            this.layoutControlContent.Controls.Add(this.gridControlContent);
            this.layoutControlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlContent.Location = new System.Drawing.Point(0, 0);
            this.layoutControlContent.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControlContent.Name = "layoutControlContent";
            this.layoutControlContent.Root = this.layoutControlGroupContent;
            this.layoutControlContent.Size = new System.Drawing.Size(2261, 744);
            this.layoutControlContent.TabIndex = 0;
            this.layoutControlContent.Text = "layoutControlContent";
            // gridControlContent
            // gridControlContent.EmbeddedNavigator
            this.gridControlContent.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gridControlContent.Location = new System.Drawing.Point(14, 16);
            this.gridControlContent.MainView = this.gridViewContent;
            this.gridControlContent.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gridControlContent.MenuManager = this.ribbonControl;
            this.gridControlContent.Name = "gridControlContent";
            this.gridControlContent.Size = new System.Drawing.Size(2233, 712);
            this.gridControlContent.TabIndex = 4;
            this.gridControlContent.ToolTipController = this.toolTipController;
            this.gridControlContent.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewContent});
            // gridViewContent
            this.gridViewContent.GridControl = this.gridControlContent;
            this.gridViewContent.Name = "gridViewContent";
            this.gridViewContent.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewContent_RowCellStyle);
            this.gridViewContent.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewContent_RowStyle);
            this.gridViewContent.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewContent_PopupMenuShowing);
            this.gridViewContent.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewContentInstallers_CustomRowFilter);
            // toolTipController
            this.toolTipController.AutoPopDelay = 300;
            this.toolTipController.CloseOnClick = DevExpress.Utils.DefaultBoolean.True;
            this.toolTipController.InitialDelay = 100;
            this.toolTipController.ReshowDelay = 1;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // layoutControlGroupContent
            this.layoutControlGroupContent.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupContent.GroupBordersVisible = false;
            this.layoutControlGroupContent.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemContent});
            this.layoutControlGroupContent.Name = "Root";
            this.layoutControlGroupContent.Size = new System.Drawing.Size(2261, 744);
            this.layoutControlGroupContent.TextVisible = false;
            // layoutControlItemContent
            this.layoutControlItemContent.Control = this.gridControlContent;
            this.layoutControlItemContent.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemContent.Name = "layoutControlItem1";
            this.layoutControlItemContent.Size = new System.Drawing.Size(2237, 718);
            this.layoutControlItemContent.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemContent.TextVisible = false;
            // tabPageInstallers
            this.tabPageInstallers.Controls.Add(this.layoutControlInstallers);
            this.tabPageInstallers.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPageInstallers.Name = "tabPageInstallers";
            this.tabPageInstallers.Size = new System.Drawing.Size(2261, 744);
            this.tabPageInstallers.Text = "Installers ";
            // layoutControlInstallers
            this.layoutControlInstallers.Controls.Add(this.gridControlInstallers);
            this.layoutControlInstallers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlInstallers.Location = new System.Drawing.Point(0, 0);
            this.layoutControlInstallers.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControlInstallers.Name = "layoutControlInstallers";
            this.layoutControlInstallers.Root = this.layoutControlGroupInstallers;
            this.layoutControlInstallers.Size = new System.Drawing.Size(2261, 744);
            this.layoutControlInstallers.TabIndex = 0;
            this.layoutControlInstallers.Text = "layoutControlInstallers";
            // gridControlInstallers
            // gridControlInstallers.EmbeddedNavigator
            this.gridControlInstallers.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gridControlInstallers.Location = new System.Drawing.Point(14, 16);
            this.gridControlInstallers.MainView = this.gridViewInstallers;
            this.gridControlInstallers.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gridControlInstallers.MenuManager = this.ribbonControl;
            this.gridControlInstallers.Name = "gridControlInstallers";
            this.gridControlInstallers.Size = new System.Drawing.Size(2233, 712);
            this.gridControlInstallers.TabIndex = 4;
            this.gridControlInstallers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewInstallers});
            // gridViewInstallers
            this.gridViewInstallers.GridControl = this.gridControlInstallers;
            this.gridViewInstallers.Name = "gridViewInstallers";
            this.gridViewInstallers.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewInstallers_RowCellStyle);
            this.gridViewInstallers.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewInstallers_RowStyle);
            this.gridViewInstallers.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewInstallers_CustomRowFilter);
            // layoutControlGroupInstallers
            this.layoutControlGroupInstallers.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupInstallers.GroupBordersVisible = false;
            this.layoutControlGroupInstallers.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemInstallers});
            this.layoutControlGroupInstallers.Name = "Root";
            this.layoutControlGroupInstallers.Size = new System.Drawing.Size(2261, 744);
            this.layoutControlGroupInstallers.TextVisible = false;
            // layoutControlItemInstallers
            this.layoutControlItemInstallers.Control = this.gridControlInstallers;
            this.layoutControlItemInstallers.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemInstallers.Name = "layoutControlItem1";
            this.layoutControlItemInstallers.Size = new System.Drawing.Size(2237, 718);
            this.layoutControlItemInstallers.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemInstallers.TextVisible = false;
            // tabPageImages
            this.tabPageImages.Controls.Add(this.layoutControlImages);
            this.tabPageImages.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPageImages.Name = "tabPageImages";
            this.tabPageImages.Size = new System.Drawing.Size(2261, 744);
            this.tabPageImages.Text = "Images";
            // layoutControlImages
            this.layoutControlImages.Controls.Add(this.gridControlImages);
            this.layoutControlImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlImages.Location = new System.Drawing.Point(0, 0);
            this.layoutControlImages.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControlImages.Name = "layoutControlImages";
            this.layoutControlImages.Root = this.layoutControlGroupImages;
            this.layoutControlImages.Size = new System.Drawing.Size(2261, 744);
            this.layoutControlImages.TabIndex = 0;
            this.layoutControlImages.Text = "layoutControlImages";
            // gridControlImages
            // gridControlImages.EmbeddedNavigator
            this.gridControlImages.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gridControlImages.Location = new System.Drawing.Point(14, 16);
            this.gridControlImages.MainView = this.gridViewImages;
            this.gridControlImages.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gridControlImages.MenuManager = this.ribbonControl;
            this.gridControlImages.Name = "gridControlImages";
            this.gridControlImages.Size = new System.Drawing.Size(2233, 712);
            this.gridControlImages.TabIndex = 4;
            this.gridControlImages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewImages});
            // gridViewImages
            this.gridViewImages.GridControl = this.gridControlImages;
            this.gridViewImages.Name = "gridViewImages";
            this.gridViewImages.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler((s, e) => {
                var item = gridViewInstallers.GetRow(e.RowHandle) as AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem;

                if (item != null && e.Column.FieldName.Contains("Image"))
                {
                    if (!item.LocalFile.Exists)
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.LightGray;
                    }
                }
            });
            this.gridViewImages.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewImages_RowStyle);
            // layoutControlGroupImages
            this.layoutControlGroupImages.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupImages.GroupBordersVisible = false;
            this.layoutControlGroupImages.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemImages});
            this.layoutControlGroupImages.Name = "Root";
            this.layoutControlGroupImages.Size = new System.Drawing.Size(2261, 744);
            this.layoutControlGroupImages.TextVisible = false;
            // layoutControlItemImages
            this.layoutControlItemImages.Control = this.gridControlImages;
            this.layoutControlItemImages.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemImages.Name = "layoutControlItem1";
            this.layoutControlItemImages.Size = new System.Drawing.Size(2237, 718);
            this.layoutControlItemImages.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemImages.TextVisible = false;
            // tabPageConsole
            this.tabPageConsole.Controls.Add(this.layoutControlConsole);
            this.tabPageConsole.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPageConsole.Name = "tabPageConsole";
            this.tabPageConsole.Size = new System.Drawing.Size(1809, 595);
            this.tabPageConsole.Text = "Console";
            // layoutControlConsole
            this.layoutControlConsole.Controls.Add(this.comboBoxEditInstallerType);
            this.layoutControlConsole.Controls.Add(this.memoEditConsole);
            this.layoutControlConsole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlConsole.Location = new System.Drawing.Point(0, 0);
            this.layoutControlConsole.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControlConsole.Name = "layoutControlConsole";
            this.layoutControlConsole.Root = this.layoutControlGroupConsole;
            this.layoutControlConsole.Size = new System.Drawing.Size(1809, 595);
            this.layoutControlConsole.TabIndex = 0;
            this.layoutControlConsole.Text = "layoutControlConsole";
            // comboBoxEditInstallerType
            this.comboBoxEditInstallerType.Location = new System.Drawing.Point(14, 16);
            this.comboBoxEditInstallerType.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.comboBoxEditInstallerType.MenuManager = this.ribbonControl;
            this.comboBoxEditInstallerType.Name = "comboBoxEditInstallerType";
            this.comboBoxEditInstallerType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditInstallerType.Properties.IncrementalSearch = true;
            this.comboBoxEditInstallerType.Size = new System.Drawing.Size(1781, 24);
            this.comboBoxEditInstallerType.StyleController = this.layoutControlConsole;
            this.comboBoxEditInstallerType.TabIndex = 5;
            // memoEditConsole
            this.memoEditConsole.Location = new System.Drawing.Point(14, 46);
            this.memoEditConsole.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.memoEditConsole.MenuManager = this.ribbonControl;
            this.memoEditConsole.Name = "memoEditConsole";
            this.memoEditConsole.Size = new System.Drawing.Size(1781, 533);
            this.memoEditConsole.StyleController = this.layoutControlConsole;
            this.memoEditConsole.TabIndex = 4;
            // layoutControlGroupConsole
            this.layoutControlGroupConsole.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupConsole.GroupBordersVisible = false;
            this.layoutControlGroupConsole.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemConsole,
            this.layoutControlItemInstallerTypes});
            this.layoutControlGroupConsole.Name = "Root";
            this.layoutControlGroupConsole.Size = new System.Drawing.Size(1809, 595);
            this.layoutControlGroupConsole.TextVisible = false;
            // layoutControlItemConsole
            this.layoutControlItemConsole.Control = this.memoEditConsole;
            this.layoutControlItemConsole.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItemConsole.Name = "layoutControlItem1";
            this.layoutControlItemConsole.Size = new System.Drawing.Size(1785, 539);
            this.layoutControlItemConsole.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemConsole.TextVisible = false;
            // layoutControlItemInstallerTypes
            this.layoutControlItemInstallerTypes.Control = this.comboBoxEditInstallerType;
            this.layoutControlItemInstallerTypes.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemInstallerTypes.Name = "layoutControlItemInstallerTypes";
            this.layoutControlItemInstallerTypes.Size = new System.Drawing.Size(1785, 30);
            this.layoutControlItemInstallerTypes.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemInstallerTypes.TextVisible = false;
            // layoutControlGroupMain
            this.layoutControlGroupMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupMain.GroupBordersVisible = false;
            this.layoutControlGroupMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemMain});
            this.layoutControlGroupMain.Name = "Root";
            this.layoutControlGroupMain.Size = new System.Drawing.Size(1839, 658);
            this.layoutControlGroupMain.TextVisible = false;
            // layoutControlItemMain
            this.layoutControlItemMain.Control = this.tabControlMain;
            this.layoutControlItemMain.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemMain.Name = "layoutControlItem1";
            this.layoutControlItemMain.Size = new System.Drawing.Size(1815, 632);
            this.layoutControlItemMain.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemMain.TextVisible = false;
            // frmAzureContent
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1839, 883);
            this.Controls.Add(this.layoutControlMain);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("frmAzureContent.IconOptions.Image")));
            this.IsMdiContainer = true;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "frmAzureContent";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "Azure Content Manager";
            this.Load += new System.EventHandler(this.frmAzureContent_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlMain)).EndInit();
            this.layoutControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlMain)).EndInit();
            this.tabControlMain.ResumeLayout(false);
            this.tabPageContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlContent)).EndInit();
            this.layoutControlContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemContent)).EndInit();
            this.tabPageInstallers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlInstallers)).EndInit();
            this.layoutControlInstallers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlInstallers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewInstallers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupInstallers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemInstallers)).EndInit();
            this.tabPageImages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlImages)).EndInit();
            this.layoutControlImages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemImages)).EndInit();
            this.tabPageConsole.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlConsole)).EndInit();
            this.layoutControlConsole.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditInstallerType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditConsole.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupConsole)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemConsole)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemInstallerTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void barButtonDownloadContent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(System.IO.Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, containerName));
                directory.Create();
                int count = 0;
                if (directory.Exists)
                {
                    foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem item in contentItems)
                    {
                        count++;
                        this.barStaticItem1.Caption = string.Format(StringLookup.GetString(-242912979), count, contentItems.Count, item.BlobName);
                        if (!string.IsNullOrEmpty(item.BlobName))
                        {
                            bool skipped = false;
                            item.Metadata = AzureBlobRestAPI.HelperFunctions.DownloadBlob(containerName, item, out skipped, null);
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    RefreshGrid(false);
                    this.barStaticItem1.Caption = this.barStaticItem1.Caption + StringLookup.GetString(-242912961);
                }
            }
            catch (System.Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }
        }

        private void barButtonDeleteLocal_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            RefreshGrid(false);
        }

        private void barButtonUpload_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            System.Collections.Generic.Dictionary<string, string> imagesById = new System.Collections.Generic.Dictionary<string, string>();
            foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem image in imageItems)
            {
                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(image.LocalFile.Name, StringLookup.GetString(-242913121));
                if (!match.Success)
                {
                    continue;
                }
                if (!imagesById.ContainsKey(match.Value))
                {
                    imagesById.Add(match.Value, image.BlobName);
                }
            }
            foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem item in contentItems)
            {
                if (item.Id == null)
                {
                    item.Id = GetIdFromFile(item.LocalFile).ToString();
                }
                if (string.IsNullOrEmpty(item.Image) && !string.IsNullOrEmpty(item.Id))
                {
                    string blobName = string.Empty;
                    if (imagesById.TryGetValue(item.Id, out blobName))
                    {
                        item.Image = blobName;
                    }
                }
            }
            this.gridViewContent.RefreshData();
        }

        private void barButtonItem9_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            System.Diagnostics.Process.Start(System.IO.Path.Combine(PelteDex.RenraBex.Settings.LocalAzureContentFolder, containerName));
        }

        private void barButtonItem10_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            System.Diagnostics.Process.Start(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
        }

        private void barButtonOpenImagesFolder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                string extension = StringLookup.GetString(-242912565);
                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(PelteDex.RenraBex.Settings.LocalAzureImagesFolder);
                directory.Create();
                if (directory.Exists)
                {
                    int count = 0;
                    foreach (TelnoBex.PIAAPI.Classes.DataSource.ItemCompact product in productItems)
                    {
                        count++;
                        this.barStaticItem1.Caption = string.Format(StringLookup.GetString(-242912979), count, productItems.Count, product.name);
                        string fileName = string.Format(StringLookup.GetString(-242996595), product.id, extension);
                        System.IO.FileInfo localFile = new System.IO.FileInfo(System.IO.Path.Combine(directory.FullName, fileName));
                        System.Uri uri = new System.Uri(StringLookup.GetString(-242948374) + fileName);
                        string tempFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetTempFileName());
                        DownloadFile(uri, localFile.FullName, tempFile);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    RefreshGrid(true);
                    this.barStaticItem1.Caption = this.barStaticItem1.Caption + StringLookup.GetString(-242912961);
                }
            }
            catch (System.Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }
        }

        private void barCheckItem2_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            PelteDex.RenraBex.Settings.Load();
            PelteDex.RenraBex.Settings.UseTxtVersion = this.barCheckItem2.Checked;
            PelteDex.RenraBex.Settings.Save();
        }
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using PelteDex.RenraBex;
using PelteDex.CommonForms;
using TelnoBex;
using TelnoBex.Classes;
using log4net;
using log4net.Appender;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ZalbeNo));
	        ribbonControl1 = new RibbonControl();
	        barAndDockingController1 = new BarAndDockingController(components);
	        update_ribbon_btn = new BarButtonItem();
	        selectall_ribbon_btn = new BarButtonItem();
	        close_ribbon_btn = new BarButtonItem();
	        update_family_ribbon_btn = new BarButtonItem();
	        rescan_ribbon_btn = new BarButtonItem();
	        support_ribbon_btn = new BarButtonItem();
	        barButtonItem1 = new BarButtonItem();
	        barButtonItem2 = new BarButtonItem();
	        exportexcel_ribbon_btn = new BarButtonItem();
	        refreshtable_ribbon_btn = new BarButtonItem();
	        letmeselect_ribbon_btn = new BarButtonItem();
	        barButtonRescan = new BarButtonItem();
	        ribbonPage1 = new RibbonPage();
	        ribbonPageGroup1 = new RibbonPageGroup();
	        ribbonPageGroup6 = new RibbonPageGroup();
	        ribbonPageGroup7 = new RibbonPageGroup();
	        ribbonPageGroup3 = new RibbonPageGroup();
	        ribbonPageGroup2 = new RibbonPageGroup();
	        ribbonStatusBar1 = new RibbonStatusBar();
	        wrapper = new DevExpress.XtraLayout.LayoutControl();
	        productsTreeList = new DevExpress.XtraTreeList.TreeList();
	        repositoryItemLookUpEdit6 = new RepositoryItemLookUpEdit();
	        repositoryItemButtonChooseCategory = new RepositoryItemButtonEdit();
	        layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
	        labelControl1 = new DevExpress.XtraEditors.LabelControl();
	        Root = new DevExpress.XtraLayout.LayoutControlGroup();
	        layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
	        emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
	        lookUpEditCategoryFilter = new LookUpEdit();
	        gridControl = new GridControl();
	        gridView1 = new GridView();
	        repositoryItemLookUpEdit1 = new RepositoryItemLookUpEdit();
	        repositoryItemTextEdit1 = new RepositoryItemTextEdit();
	        repositoryItemComboBoxReplace = new RepositoryItemComboBox();
	        repositoryItemCheckEditLinked = new RepositoryItemCheckEdit();
	        repositoryItemCheckEditIgnore = new RepositoryItemCheckEdit();
	        repositoryItemCheckEditCreateNew = new RepositoryItemCheckEdit();
	        layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
	        wrapperItem = new DevExpress.XtraLayout.LayoutControlItem();
	        CategoryCombo = new DevExpress.XtraLayout.LayoutControlItem();
	        loadingGroup = new DevExpress.XtraLayout.LayoutControlGroup();
	        loadingGroupItem = new DevExpress.XtraLayout.LayoutControlItem();
	        productsTreeListItem = new DevExpress.XtraLayout.LayoutControlItem();
	        splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(WaitForm1), true, true);
	        saveExcel = new XtraSaveFileDialog(components);
	        ((ISupportInitialize)ribbonControl1).BeginInit();
	        ((ISupportInitialize)barAndDockingController1).BeginInit();
	        ((ISupportInitialize)wrapper).BeginInit();
	        ((Control)wrapper).SuspendLayout();
	        ((ISupportInitialize)productsTreeList).BeginInit();
	        ((ISupportInitialize)repositoryItemLookUpEdit6).BeginInit();
	        ((ISupportInitialize)repositoryItemButtonChooseCategory).BeginInit();
	        ((ISupportInitialize)layoutControl1).BeginInit();
	        ((Control)layoutControl1).SuspendLayout();
	        ((ISupportInitialize)Root).BeginInit();
	        ((ISupportInitialize)layoutControlItem15).BeginInit();
	        ((ISupportInitialize)emptySpaceItem3).BeginInit();
	        ((ISupportInitialize)lookUpEditCategoryFilter.Properties).BeginInit();
	        ((ISupportInitialize)gridControl).BeginInit();
	        ((ISupportInitialize)gridView1).BeginInit();
	        ((ISupportInitialize)repositoryItemLookUpEdit1).BeginInit();
	        ((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
	        ((ISupportInitialize)repositoryItemComboBoxReplace).BeginInit();
	        ((ISupportInitialize)repositoryItemCheckEditLinked).BeginInit();
	        ((ISupportInitialize)repositoryItemCheckEditIgnore).BeginInit();
	        ((ISupportInitialize)repositoryItemCheckEditCreateNew).BeginInit();
	        ((ISupportInitialize)layoutControlGroup1).BeginInit();
	        ((ISupportInitialize)wrapperItem).BeginInit();
	        ((ISupportInitialize)CategoryCombo).BeginInit();
	        ((ISupportInitialize)loadingGroup).BeginInit();
	        ((ISupportInitialize)loadingGroupItem).BeginInit();
	        ((ISupportInitialize)productsTreeListItem).BeginInit();
	        ((Control)this).SuspendLayout();
	        // 
	        // ribbonControl1
	        // 
	        ribbonControl1.Controller = barAndDockingController1;
	        ribbonControl1.ExpandCollapseItem.Id = 0;
	        ribbonControl1.Items.AddRange(new BarItem[] {
	            ribbonControl1.ExpandCollapseItem,
	            update_ribbon_btn,
	            selectall_ribbon_btn,
	            close_ribbon_btn,
	            update_family_ribbon_btn,
	            rescan_ribbon_btn,
	            support_ribbon_btn,
	            barButtonItem1,
	            barButtonItem2,
	            exportexcel_ribbon_btn,
	            refreshtable_ribbon_btn,
	            letmeselect_ribbon_btn,
	            barButtonRescan});
	        ((Control)ribbonControl1).Location = new Point(0, 0);
	        ribbonControl1.MaxItemId = 13;
	        ((Control)ribbonControl1).Name = "ribbonControl1";
	        ribbonControl1.Pages.AddRange(new RibbonPage[] {
	            ribbonPage1});
	        ribbonControl1.ShowApplicationButton = DefaultBoolean.False;
	        ribbonControl1.ShowExpandCollapseButton = DefaultBoolean.False;
	        ribbonControl1.ShowPageHeadersMode = ShowPageHeadersMode.Show;
	        ribbonControl1.ShowQatLocationSelector = false;
	        ribbonControl1.ShowToolbarCustomizeItem = false;
	        ((Control)ribbonControl1).Size = new System.Drawing.Size(974, 162);
	        ribbonControl1.StatusBar = ribbonStatusBar1;
	        ribbonControl1.Toolbar.ShowCustomizeItem = false;
	        // 
	        // barAndDockingController1
	        // 
	        barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
	        // 
	        // update_ribbon_btn
	        // 
	        update_ribbon_btn.Caption = "Update Family Symbols";
	        update_ribbon_btn.Id = 1;
	        update_ribbon_btn.ImageOptions.Image = Properties.Resources.Update_Products_Ribbon_btn1_16x16;
	        update_ribbon_btn.ImageOptions.LargeImage = Properties.Resources.Update_Products_Ribbon_btn1_32x32;
	        update_ribbon_btn.Name = "update_ribbon_btn";
	        update_ribbon_btn.ItemClick += (a, b) => {
	            gridView1.PostEditor();
	            gridView1.CloseEditor();
	            gridView1.UpdateCurrentRow();
	            BindingList<ProductNew> products = GetSelectedProducts(this);
	            if (products.Count > 5 && XtraMessageBox.Show("More than five products will be updated. Do you want to continue?", "Update Family Symbols", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
	                return;
	            UpdateFamilySymbols(products);
	            method = Method.Load;
	            LoadProducts();
	            pendingChanges.Clear();
	        };
	        // 
	        // selectall_ribbon_btn
	        // 
	        selectall_ribbon_btn.Caption = "selectall_ribbon_btn";
	        selectall_ribbon_btn.Id = 2;
	        selectall_ribbon_btn.Name = "selectall_ribbon_btn";
	        selectall_ribbon_btn.Visibility = BarItemVisibility.Never;
	        selectall_ribbon_btn.ItemClick += new ItemClickEventHandler(SelectAll_ItemClick);
	        // 
	        // close_ribbon_btn
	        // 
	        close_ribbon_btn.Caption = "Close";
	        close_ribbon_btn.Id = 3;
	        close_ribbon_btn.ImageOptions.Image = Properties.Resources.Close_Ribbon_btn2_32x32;
	        close_ribbon_btn.ImageOptions.LargeImage = Properties.Resources.Close_Ribbon_btn2_32x32;
	        close_ribbon_btn.Name = "close_ribbon_btn";
	        close_ribbon_btn.RibbonStyle = RibbonItemStyles.Large;
	        close_ribbon_btn.Visibility = BarItemVisibility.Never;
	        close_ribbon_btn.ItemClick += new ItemClickEventHandler(Close_ItemClick);
	        // 
	        // update_family_ribbon_btn
	        // 
	        update_family_ribbon_btn.Caption = "Update Families";
	        update_family_ribbon_btn.Id = 4;
	        update_family_ribbon_btn.ImageOptions.Image = Properties.Resources.Update_Product_Family_ribbon_btn1_16x16;
	        update_family_ribbon_btn.ImageOptions.LargeImage = Properties.Resources.Update_Product_Family_ribbon_btn1_32x32;
	        update_family_ribbon_btn.Name = "update_product_family_btn";
	        update_family_ribbon_btn.RibbonStyle = RibbonItemStyles.Large;
	        update_family_ribbon_btn.ItemClick += new ItemClickEventHandler(UpdateFamily_ItemClick);
	        // 
	        // rescan_ribbon_btn
	        // 
	        rescan_ribbon_btn.Caption = "Rescan Project";
	        rescan_ribbon_btn.Id = 5;
	        rescan_ribbon_btn.ImageOptions.Image = Properties.Resources.Rescan_Project_Ribbon_btn1_16x16;
	        rescan_ribbon_btn.ImageOptions.LargeImage = Properties.Resources.Rescan_Project_Ribbon_btn1_32x32;
	        rescan_ribbon_btn.Name = "rescan_ribbon_btn";
	        rescan_ribbon_btn.RibbonStyle = RibbonItemStyles.Large;
	        rescan_ribbon_btn.ItemClick += new ItemClickEventHandler(Rescan_ItemClick);
	        // 
	        // support_ribbon_btn
	        // 
	        support_ribbon_btn.Caption = "Report An Issue";
	        support_ribbon_btn.Id = 6;
	        support_ribbon_btn.ImageOptions.Image = Properties.Resources.Report_An_Issue_Ribbon_btn1_16x16;
	        support_ribbon_btn.ImageOptions.LargeImage = Properties.Resources.Report_An_Issue_Ribbon_btn1_32x32;
	        support_ribbon_btn.Name = "reportIssue";
	        support_ribbon_btn.RibbonStyle = RibbonItemStyles.Large;
	        support_ribbon_btn.ItemClick += (a, b) => {
	            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	            log.Info("Report an issue requested.");
	            string logCopyPath = string.Empty;
	            try
	            {
	                FileAppender appender = log.Logger.Repository.GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();
	                if (appender != null)
	                {
	                    FileInfo logFile = new FileInfo(appender.File);
	                    if (logFile.Exists)
	                    {
	                        FileInfo logCopy = logFile.CopyTo(appender.File.Replace(".log", DateTime.UtcNow.ToString("yyyyMMddHHmmss") + ".log"));
	                        if (logCopy.Exists)
	                            logCopyPath = logCopy.FullName;
	                    }
	                }
	            }
	            catch (Exception ex)
	            {
	                log.Error("Could not copy the log file: " + ex.Message);
	            }
	            SupportForm supportForm = new SupportForm(CommandData, logCopyPath);
	            if (supportForm.ShowDialog(this) == DialogResult.OK)
	            {
	                SupportRequest request = new SupportRequest();
	                request.Email = supportForm.Email.Text;
	                request.Name = supportForm.CustomerName.Text;
	                request.Subject = supportForm.Subject.Text;
	                request.Description = supportForm.Description.Text + Environment.NewLine + Environment.NewLine + supportForm.AdditionalInformation.Text;
	                request.Attatchment = supportForm.AttatchmentPath.Text;
	                if (API.PostSupportRequest(request) == HttpStatusCode.Accepted)
	                    XtraMessageBox.Show("Your support request has been sent.");
	            }
	        };
	        // 
	        // barButtonItem1
	        // 
	        barButtonItem1.Caption = "barButtonItem1";
	        barButtonItem1.Id = 7;
	        barButtonItem1.Name = "barButtonItem1";
	        barButtonItem1.Visibility = BarItemVisibility.Never;
	        barButtonItem1.ItemClick += new ItemClickEventHandler(BarButtonItem1_ItemClick);
	        // 
	        // barButtonItem2
	        // 
	        barButtonItem2.Caption = "barButtonItem2";
	        barButtonItem2.Id = 8;
	        barButtonItem2.Name = "barButtonItem2";
	        barButtonItem2.Visibility = BarItemVisibility.Never;
	        barButtonItem2.ItemClick += new ItemClickEventHandler(BarButtonItem2_ItemClick);
	        // 
	        // exportexcel_ribbon_btn
	        // 
	        exportexcel_ribbon_btn.Caption = "Export To Excel";
	        exportexcel_ribbon_btn.Id = 9;
	        exportexcel_ribbon_btn.ImageOptions.Image = Properties.Resources.Export_Excel_Ribbon_btn1_16x16;
	        exportexcel_ribbon_btn.ImageOptions.LargeImage = Properties.Resources.Export_Excel_Ribbon_btn1_32x32;
	        exportexcel_ribbon_btn.Name = "exportexcel_btn";
	        exportexcel_ribbon_btn.ItemClick += new ItemClickEventHandler(ExportExcel_ItemClick);
	        // 
	        // refreshtable_ribbon_btn
	        // 
	        refreshtable_ribbon_btn.Caption = "Select in Table";
	        refreshtable_ribbon_btn.Id = 10;
	        refreshtable_ribbon_btn.ImageOptions.Image = Properties.Resources.Select_All_Ribbon_btn1_16x16;
	        refreshtable_ribbon_btn.ImageOptions.LargeImage = Properties.Resources.Select_All_Ribbon_btn1_32x32;
	        refreshtable_ribbon_btn.Name = "refreshtable_ribbon_btn";
	        refreshtable_ribbon_btn.RibbonStyle = RibbonItemStyles.Large;
	        refreshtable_ribbon_btn.ItemClick += new ItemClickEventHandler(RefreshTable_ItemClick);
	        // 
	        // letmeselect_ribbon_btn
	        // 
	        letmeselect_ribbon_btn.Caption = "Select Family Symbols";
	        letmeselect_ribbon_btn.Id = 11;
	        letmeselect_ribbon_btn.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("letmeselect_ribbon_btn.ImageOptions.Image");
	        letmeselect_ribbon_btn.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("letmeselect_ribbon_btn.ImageOptions.LargeImage");
	        letmeselect_ribbon_btn.Name = "letmeselect_ribbon_btn";
	        letmeselect_ribbon_btn.RibbonStyle = RibbonItemStyles.Large;
	        letmeselect_ribbon_btn.ItemClick += (a, b) => SelectFamilySymbols();
	        // 
	        // barButtonRescan
	        // 
	        barButtonRescan.Caption = "Rescan Selection";
	        barButtonRescan.Id = 12;
	        barButtonRescan.ImageOptions.Image = Properties.Resources.Rescan_Project_Ribbon_btn1_32x32;
	        barButtonRescan.Name = "barButtonRescan";
	        barButtonRescan.RibbonStyle = RibbonItemStyles.Large;
	        barButtonRescan.ItemClick += new ItemClickEventHandler(RescanSelection_ItemClick);
	        // 
	        // ribbonPage1
	        // 
	        ribbonPage1.Groups.AddRange(new RibbonPageGroup[] {
	            ribbonPageGroup1,
	            ribbonPageGroup6,
	            ribbonPageGroup7,
	            ribbonPageGroup3,
	            ribbonPageGroup2});
	        ribbonPage1.Name = "ribbonPage1";
	        ribbonPage1.Text = "ribbonPage1";
	        // 
	        // ribbonPageGroup1
	        // 
	        ribbonPageGroup1.CaptionButtonVisible = DefaultBoolean.False;
	        ribbonPageGroup1.ItemLinks.Add(close_ribbon_btn);
	        ribbonPageGroup1.ItemLinks.Add(selectall_ribbon_btn);
	        ribbonPageGroup1.ItemLinks.Add(barButtonItem1);
	        ribbonPageGroup1.ItemLinks.Add(barButtonItem2);
	        ribbonPageGroup1.ItemLinks.Add(refreshtable_ribbon_btn);
	        ribbonPageGroup1.ItemLinks.Add(letmeselect_ribbon_btn);
	        ribbonPageGroup1.Name = "ribbonPageGroup1";
	        ribbonPageGroup1.State = RibbonPageGroupState.Expanded;
	        ribbonPageGroup1.Text = "Update";
	        // 
	        // ribbonPageGroup6
	        // 
	        ribbonPageGroup6.ItemLinks.Add(rescan_ribbon_btn);
	        ribbonPageGroup6.ItemLinks.Add(barButtonRescan);
	        ribbonPageGroup6.Name = "ribbonPageGroup6";
	        ribbonPageGroup6.Text = "Rescan";
	        // 
	        // ribbonPageGroup7
	        // 
	        ribbonPageGroup7.ItemLinks.Add(update_family_ribbon_btn);
	        ribbonPageGroup7.ItemLinks.Add(update_ribbon_btn);
	        ribbonPageGroup7.Name = "ribbonPageGroup7";
	        ribbonPageGroup7.Text = "Update Family Symbols";
	        // 
	        // ribbonPageGroup3
	        // 
	        ribbonPageGroup3.ItemLinks.Add(exportexcel_ribbon_btn);
	        ribbonPageGroup3.Name = "ribbonPageGroup3";
	        ribbonPageGroup3.Text = "Reporting";
	        // 
	        // ribbonPageGroup2
	        // 
	        ribbonPageGroup2.AllowTextClipping = false;
	        ribbonPageGroup2.CaptionButtonVisible = DefaultBoolean.False;
	        ribbonPageGroup2.ItemLinks.Add(support_ribbon_btn);
	        ribbonPageGroup2.Name = "ribbonPageGroup2";
	        ribbonPageGroup2.Text = "Support";
	        // 
	        // ribbonStatusBar1
	        // 
	        ((Control)ribbonStatusBar1).Location = new Point(0, 693);
	        ((Control)ribbonStatusBar1).Name = "ribbonStatusBar1";
	        ribbonStatusBar1.Ribbon = ribbonControl1;
	        ((Control)ribbonStatusBar1).Size = new System.Drawing.Size(974, 26);
	        // 
	        // wrapper
	        // 
	        wrapper.AllowCustomization = false;
	        ((Control)wrapper).BackColor = Color.White;
	        ((Control)wrapper).Controls.Add((Control)productsTreeList);
	        ((Control)wrapper).Controls.Add((Control)layoutControl1);
	        ((Control)wrapper).Controls.Add((Control)lookUpEditCategoryFilter);
	        ((Control)wrapper).Controls.Add((Control)gridControl);
	        ((Control)wrapper).Dock = DockStyle.Fill;
	        ((Control)wrapper).Location = new Point(0, 162);
	        ((Control)wrapper).Name = "wrapper";
	        wrapper.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(863, 167, 650, 400);
	        wrapper.Root = layoutControlGroup1;
	        ((Control)wrapper).Size = new System.Drawing.Size(974, 531);
	        ((Control)wrapper).TabIndex = 2;
	        ((Control)wrapper).Text = "wrapper";
	        // 
	        // productsTreeList
	        // 
	        ((Control)productsTreeList).Location = new Point(2, 26);
	        ((DevExpress.XtraEditors.Container.EditorContainer)productsTreeList).MenuManager = ribbonControl1;
	        ((Control)productsTreeList).Name = "productsTreeList";
	        productsTreeList.OptionsBehavior.AllowIndeterminateCheckState = true;
	        productsTreeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
	        productsTreeList.OptionsFind.AlwaysVisible = true;
	        productsTreeList.OptionsMenu.ShowAutoFilterRowItem = false;
	        productsTreeList.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
	        productsTreeList.OptionsView.RootCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Check;
	        productsTreeList.OptionsView.ShowVertLines = false;
	        ((DevExpress.XtraEditors.Container.EditorContainer)productsTreeList).RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
	            repositoryItemLookUpEdit6,
	            repositoryItemButtonChooseCategory});
	        productsTreeList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
	        ((Control)productsTreeList).Size = new System.Drawing.Size(970, 122);
	        ((Control)productsTreeList).TabIndex = 8;
	        productsTreeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(ProductsTreeList_CustomNodeCellEdit);
	        productsTreeList.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(ProductsTreeList_NodeChanged);
	        productsTreeList.CustomColumnDisplayText += new DevExpress.XtraTreeList.CustomColumnDisplayTextEventHandler(ProductsTreeList_CustomColumnDisplayText);
	        productsTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(ProductsTreeList_CustomDrawNodeCell);
	        productsTreeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(ProductsTreeList_CellValueChanged);
	        // 
	        // repositoryItemLookUpEdit6
	        // 
	        repositoryItemLookUpEdit6.AllowGlyphSkinning = DefaultBoolean.True;
	        repositoryItemLookUpEdit6.AutoHeight = false;
	        EditorButtonImageOptions repositoryItemLookUpEdit6_Button1ImageOptions = new EditorButtonImageOptions();
	        SerializableAppearanceObject repositoryItemLookUpEdit6_Button1Appearance = new SerializableAppearanceObject();
	        SerializableAppearanceObject repositoryItemLookUpEdit6_Button1AppearanceHovered = new SerializableAppearanceObject();
	        SerializableAppearanceObject repositoryItemLookUpEdit6_Button1AppearancePressed = new SerializableAppearanceObject();
	        SerializableAppearanceObject repositoryItemLookUpEdit6_Button1AppearanceDisabled = new SerializableAppearanceObject();
	        repositoryItemLookUpEdit6_Button1ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
	        repositoryItemLookUpEdit6_Button1ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemLookUpEdit6_Button1ImageOptions.Image")));
	        repositoryItemLookUpEdit6.Buttons.AddRange(new EditorButton[] {
	            new EditorButton(ButtonPredefines.Combo),
	            new EditorButton(ButtonPredefines.Glyph, string.Empty, -1, true, true, true, repositoryItemLookUpEdit6_Button1ImageOptions, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), repositoryItemLookUpEdit6_Button1Appearance, repositoryItemLookUpEdit6_Button1AppearanceHovered, repositoryItemLookUpEdit6_Button1AppearancePressed, repositoryItemLookUpEdit6_Button1AppearanceDisabled, string.Empty, null, null, DevExpress.Utils.ToolTipAnchor.Default)});
	        repositoryItemLookUpEdit6.ContextImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
	        repositoryItemLookUpEdit6.Name = "repositoryItemLookUpEdit6";
	        repositoryItemLookUpEdit6.NullText = string.Empty;
	        repositoryItemLookUpEdit6.SelectionChanged += new System.EventHandler<PopupSelectionChangedEventArgs>(RepositoryItemLookUpEdit6_SelectionChanged);
	        repositoryItemLookUpEdit6.ButtonClick += new ButtonPressedEventHandler(SymbolsCombo_Edit);
	        repositoryItemLookUpEdit6.EditValueChanged += new System.EventHandler(RepositoryItemLookUpEdit6_EditValueChanged);
	        // 
	        // repositoryItemButtonChooseCategory
	        // 
	        repositoryItemButtonChooseCategory.Appearance.Options.UseImage = true;
	        repositoryItemButtonChooseCategory.AutoHeight = false;
	        EditorButtonImageOptions repositoryItemButtonEdit2_Button1ImageOptions = new EditorButtonImageOptions();
	        SerializableAppearanceObject repositoryItemButtonEdit2_Button1Appearance = new SerializableAppearanceObject();
	        SerializableAppearanceObject repositoryItemButtonEdit2_Button1AppearanceHovered = new SerializableAppearanceObject();
	        SerializableAppearanceObject repositoryItemButtonEdit2_Button1AppearancePressed = new SerializableAppearanceObject();
	        SerializableAppearanceObject repositoryItemButtonEdit2_Button1AppearanceDisabled = new SerializableAppearanceObject();
	        repositoryItemButtonEdit2_Button1ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemButtonEdit2_Button1ImageOptions.Image")));
	        repositoryItemButtonEdit2_Button1Appearance.Options.UseImage = true;
	        repositoryItemButtonEdit2_Button1AppearanceHovered.Options.UseImage = true;
	        repositoryItemButtonEdit2_Button1AppearancePressed.Options.UseImage = true;
	        repositoryItemButtonEdit2_Button1AppearanceDisabled.Options.UseImage = true;
	        repositoryItemButtonChooseCategory.Buttons.AddRange(new EditorButton[] {
	            new EditorButton(ButtonPredefines.Glyph, "Edit", -1, true, true, false, repositoryItemButtonEdit2_Button1ImageOptions, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), repositoryItemButtonEdit2_Button1Appearance, repositoryItemButtonEdit2_Button1AppearanceHovered, repositoryItemButtonEdit2_Button1AppearancePressed, repositoryItemButtonEdit2_Button1AppearanceDisabled, string.Empty, null, null, DevExpress.Utils.ToolTipAnchor.Default)});
	        repositoryItemButtonChooseCategory.Name = "repositoryItemButtonChooseCategory";
	        repositoryItemButtonChooseCategory.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
	        repositoryItemButtonChooseCategory.CustomDrawButton += new DevExpress.XtraEditors.Controls.CustomDrawButtonEventHandler(CategorySelection_Edit_CustomDrawButton);
	        repositoryItemButtonChooseCategory.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(SymbolsCombo_Edit);
	        // 
	        // layoutControl1
	        // 
	        layoutControl1.AllowCustomization = false;
	        ((Control)layoutControl1).Controls.Add((Control)labelControl1);
	        ((Control)layoutControl1).Location = new Point(3, 375);
	        ((Control)layoutControl1).Name = "layoutControl1";
	        layoutControl1.Root = Root;
	        ((Control)layoutControl1).Size = new System.Drawing.Size(968, 153);
	        ((Control)layoutControl1).TabIndex = 7;
	        ((Control)layoutControl1).Text = "layoutControl1";
	        // 
	        // labelControl1
	        // 
	        labelControl1.AllowHtmlString = true;
	        labelControl1.AutoSizeMode = LabelAutoSizeMode.Vertical;
	        labelControl1.ImageAlignToText = ImageAlignToText.LeftCenter;
	        labelControl1.ImageOptions.Alignment = ContentAlignment.MiddleLeft;
	        labelControl1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("labelControl1.ImageOptions.Image")));
	        ((Control)labelControl1).Location = new Point(2, 2);
	        ((Control)labelControl1).Name = "labelControl1";
	        ((Control)labelControl1).Size = new System.Drawing.Size(964, 20);
	        labelControl1.StyleController = layoutControl1;
	        ((Control)labelControl1).TabIndex = 6;
	        labelControl1.Text = "Indicates a default symbol, edit the table to select a different symbol.";
	        // 
	        // Root
	        // 
	        Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
	        Root.GroupBordersVisible = false;
	        Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
	            layoutControlItem15,
	            emptySpaceItem3});
	        Root.Name = "Root";
	        Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
	        Root.Size = new System.Drawing.Size(968, 153);
	        Root.TextVisible = false;
	        // 
	        // layoutControlItem15
	        // 
	        layoutControlItem15.Control = labelControl1;
	        layoutControlItem15.Location = new Point(0, 0);
	        layoutControlItem15.Name = "layoutControlItem15";
	        layoutControlItem15.Size = new System.Drawing.Size(968, 24);
	        layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
	        layoutControlItem15.TextVisible = false;
	        // 
	        // emptySpaceItem3
	        // 
	        emptySpaceItem3.AllowHotTrack = false;
	        emptySpaceItem3.Location = new Point(0, 24);
	        emptySpaceItem3.Name = "emptySpaceItem3";
	        emptySpaceItem3.Size = new System.Drawing.Size(968, 129);
	        emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
	        // 
	        // lookUpEditCategoryFilter
	        // 
	        ((Control)lookUpEditCategoryFilter).Location = new Point(101, 2);
	        ((DevExpress.XtraEditors.BaseEdit)lookUpEditCategoryFilter).MenuManager = ribbonControl1;
	        ((Control)lookUpEditCategoryFilter).Name = "lookUpEditCategoryFilter";
	        lookUpEditCategoryFilter.Properties.Buttons.AddRange(new EditorButton[] {
	            new EditorButton(ButtonPredefines.Combo)});
	        ((Control)lookUpEditCategoryFilter).Size = new System.Drawing.Size(871, 20);
	        ((DevExpress.XtraEditors.BaseControl)lookUpEditCategoryFilter).StyleController = wrapper;
	        ((Control)lookUpEditCategoryFilter).TabIndex = 5;
	        // 
	        // gridControl
	        // 
	        ((Control)gridControl).Location = new Point(2, 152);
	        gridControl.MainView = gridView1;
	        ((DevExpress.XtraEditors.Container.EditorContainer)gridControl).MenuManager = ribbonControl1;
	        ((Control)gridControl).Name = "gridControl";
	        ((DevExpress.XtraEditors.Container.EditorContainer)gridControl).RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
	            repositoryItemLookUpEdit1,
	            repositoryItemTextEdit1,
	            repositoryItemComboBoxReplace,
	            repositoryItemCheckEditLinked,
	            repositoryItemCheckEditIgnore,
	            repositoryItemCheckEditCreateNew});
	        ((Control)gridControl).Size = new System.Drawing.Size(970, 218);
	        ((Control)gridControl).TabIndex = 4;
	        gridControl.ViewCollection.AddRange(new BaseView[] {
	            gridView1});
	        gridView1.GridControl = gridControl;
	        gridView1.Name = "gridView1";
	        gridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
	        gridView1.OptionsDetail.EnableMasterViewMode = false;
	        gridView1.OptionsView.AutoCalcPreviewLineCount = true;
	        gridView1.OptionsView.ColumnAutoWidth = false;
	        gridView1.OptionsView.ShowPreview = true;
	        gridView1.CustomDrawGroupPanel += new DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler(GridView_CustomDrawGroupPanel);
	        gridView1.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(GridView_CustomDrawColumnHeader);
	        gridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(GridView_CustomDrawRowIndicator);
	        gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
	        gridView1.CustomDrawRowFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(GridView_CustomDrawRowFooterCell);
	        gridView1.CustomDrawFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(GridView_CustomDrawFooterCell);
	        gridView1.CustomDrawRowPreview += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(GridView_CustomDrawRowPreview);
	        gridView1.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(GridView_CustomDrawGroupRow);
	        gridView1.CustomDrawGroupRowCell += new DevExpress.XtraGrid.Views.Base.RowGroupRowCellEventHandler(GridView_CustomDrawGroupRowCell);
	        gridView1.CustomDrawRowFooter += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(GridView_CustomDrawRowFooter);
	        gridView1.CustomDrawFooter += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(GridView_CustomDrawFooter);
	        gridView1.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(GridView_CustomRowCellEdit);
	        gridView1.CustomDrawViewCaption += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(GridView_CustomDrawViewCaption);
	        gridView1.InitNewRow += (a, b) => {
	            GridView view = a as GridView;
	            ProductNew product = view.GetRow(b.RowHandle) as ProductNew;
	            FamilySymbolSelection first = product.SymbolNames.FirstOrDefault();
	            if (first == null) return;
	            view.SetRowCellValue(b.RowHandle, view.Columns["SelectedSymbol"], first);
	        };
	        gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
	        gridView1.CellValueChanged += (a, b) => {
	            gridView1.UpdateCurrentRow();
	            LoadProducts();
	        };
	        gridView1.CustomDrawFilterPanel += new DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventHandler(GridView_CustomDrawFilterPanel);
	        // 
	        // repositoryItemLookUpEdit1
	        // 
	        repositoryItemLookUpEdit1.AutoHeight = false;
	        repositoryItemLookUpEdit1.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
	        EditorButtonImageOptions repositoryItemLookUpEdit1_Button1ImageOptions = new EditorButtonImageOptions();
	        SerializableAppearanceObject repositoryItemLookUpEdit1_Button1Appearance = new SerializableAppearanceObject();
	        SerializableAppearanceObject repositoryItemLookUpEdit1_Button1AppearanceHovered = new SerializableAppearanceObject();
	        SerializableAppearanceObject repositoryItemLookUpEdit1_Button1AppearancePressed = new SerializableAppearanceObject();
	        SerializableAppearanceObject repositoryItemLookUpEdit1_Button1AppearanceDisabled = new SerializableAppearanceObject();
	        repositoryItemLookUpEdit1_Button1ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemLookUpEdit1_Button1ImageOptions.Image")));
	        repositoryItemLookUpEdit1.Buttons.AddRange(new EditorButton[] {
	            new EditorButton(ButtonPredefines.Combo),
	            new EditorButton(ButtonPredefines.Glyph, string.Empty, -1, true, true, false, repositoryItemLookUpEdit1_Button1ImageOptions, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), repositoryItemLookUpEdit1_Button1Appearance, repositoryItemLookUpEdit1_Button1AppearanceHovered, repositoryItemLookUpEdit1_Button1AppearancePressed, repositoryItemLookUpEdit1_Button1AppearanceDisabled, string.Empty, "clear", null, DevExpress.Utils.ToolTipAnchor.Default)});
	        repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
	        repositoryItemLookUpEdit1.NullText = string.Empty;
	        repositoryItemLookUpEdit1.Popup += new EventHandler(RepositoryItemLookUpEdit1_Popup);
	        repositoryItemLookUpEdit1.ButtonClick += (a, b) => {
	            if (b.Button.Kind == ButtonPredefines.Glyph)
	                TagGroup_ButtonClick(a, b);
	        };
	        repositoryItemLookUpEdit1.EditValueChanged += new EventHandler(NewTagGroup_EditValueChanged);
	        // 
	        // repositoryItemTextEdit1
	        // 
	        repositoryItemTextEdit1.AutoHeight = false;
	        repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
	        repositoryItemTextEdit1.ReadOnly = true;
	        // 
	        // repositoryItemComboBoxReplace
	        // 
	        repositoryItemComboBoxReplace.AutoHeight = false;
	        repositoryItemComboBoxReplace.Buttons.AddRange(new EditorButton[] {
	            new EditorButton(ButtonPredefines.Combo)});
	        repositoryItemComboBoxReplace.Name = "repositoryItemComboBoxReplace";
	        repositoryItemComboBoxReplace.EditValueChanged += new EventHandler(Replace_EditValueChanged);
	        // 
	        // repositoryItemCheckEditLinked
	        // 
	        repositoryItemCheckEditLinked.AutoHeight = false;
	        repositoryItemCheckEditLinked.Name = "repositoryItemCheckEditLinked";
	        repositoryItemCheckEditLinked.EditValueChanged += new EventHandler(LinkedCheckBox_EditValueChanged);
	        // 
	        // repositoryItemCheckEditIgnore
	        // 
	        repositoryItemCheckEditIgnore.AutoHeight = false;
	        repositoryItemCheckEditIgnore.Name = "repositoryItemCheckEditIgnore";
	        repositoryItemCheckEditIgnore.ReadOnly = true;
	        // 
	        // repositoryItemCheckEditCreateNew
	        // 
	        repositoryItemCheckEditCreateNew.AutoHeight = false;
	        repositoryItemCheckEditCreateNew.Name = "repositoryItemCheckEditCreateNew";
	        // 
	        // layoutControlGroup1
	        // 
	        layoutControlGroup1.AppearanceGroup.ForeColor = Color.White;
	        layoutControlGroup1.AppearanceGroup.Options.UseBorderColor = true;
	        layoutControlGroup1.AppearanceGroup.Options.UseForeColor = true;
	        layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
	        layoutControlGroup1.GroupBordersVisible = false;
	        layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
	            wrapperItem,
	            CategoryCombo,
	            loadingGroup,
	            productsTreeListItem});
	        layoutControlGroup1.Name = "Root";
	        layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
	        layoutControlGroup1.Size = new System.Drawing.Size(974, 531);
	        layoutControlGroup1.TextVisible = false;
	        // 
	        // wrapperItem
	        // 
	        wrapperItem.Control = gridControl;
	        wrapperItem.Location = new Point(0, 150);
	        wrapperItem.Name = "wrapperItem";
	        wrapperItem.Size = new System.Drawing.Size(974, 222);
	        wrapperItem.TextSize = new System.Drawing.Size(0, 0);
	        wrapperItem.TextVisible = false;
	        wrapperItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
	        // 
	        // CategoryCombo
	        // 
	        CategoryCombo.Control = lookUpEditCategoryFilter;
	        CategoryCombo.Location = new Point(0, 0);
	        CategoryCombo.Name = "CategoryCombo";
	        CategoryCombo.Size = new System.Drawing.Size(974, 24);
	        CategoryCombo.TextSize = new System.Drawing.Size(87, 13);
	        CategoryCombo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
	        // 
	        // loadingGroup
	        // 
	        loadingGroup.AllowDrawBackground = false;
	        loadingGroup.AppearanceGroup.BackColor = Color.White;
	        loadingGroup.AppearanceGroup.BackColor2 = Color.White;
	        loadingGroup.AppearanceGroup.BorderColor = Color.Red;
	        loadingGroup.AppearanceGroup.Options.UseBackColor = true;
	        loadingGroup.AppearanceGroup.Options.UseBorderColor = true;
	        loadingGroup.AppearanceGroup.Options.UseForeColor = true;
	        loadingGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
	            loadingGroupItem});
	        loadingGroup.Location = new Point(0, 372);
	        loadingGroup.Name = "loadingGroup";
	        loadingGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
	        loadingGroup.Size = new System.Drawing.Size(974, 159);
	        loadingGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
	        loadingGroup.TextVisible = false;
	        loadingGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
	        // 
	        // loadingGroupItem
	        // 
	        loadingGroupItem.Control = layoutControl1;
	        loadingGroupItem.Location = new Point(0, 0);
	        loadingGroupItem.Name = "loadingGroupItem";
	        loadingGroupItem.Size = new System.Drawing.Size(972, 157);
	        loadingGroupItem.TextSize = new System.Drawing.Size(0, 0);
	        loadingGroupItem.TextVisible = false;
	        loadingGroupItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
	        // 
	        // productsTreeListItem
	        // 
	        productsTreeListItem.Control = productsTreeList;
	        productsTreeListItem.Location = new Point(0, 24);
	        productsTreeListItem.Name = "productsTreeListItem";
	        productsTreeListItem.Size = new System.Drawing.Size(974, 126);
	        productsTreeListItem.TextSize = new System.Drawing.Size(0, 0);
	        productsTreeListItem.TextVisible = false;
	        // 
	        // splashScreenManager1
	        // 
	        splashScreenManager1.ClosingDelay = 500;
	        // 
	        // saveExcel
	        // 
	        saveExcel.Filter = "Excel|*.xlsx";
	        saveExcel.FileOk += new System.ComponentModel.CancelEventHandler(SaveExcel_FileOk);
	        // 
	        // ZalbeNo
	        // 
	        Appearance.BackColor = System.Drawing.SystemColors.Control;
	        Appearance.Options.UseBackColor = true;
	        AutoScaleDimensions = new SizeF(6F, 13F);
	        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        ClientSize = new System.Drawing.Size(974, 719);
	        Controls.Add(wrapper);
	        Controls.Add(ribbonStatusBar1);
	        Controls.Add(ribbonControl1);
	        IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.IconOptions.Icon")));
	        MinimumSize = new System.Drawing.Size(558, 473);
	        Name = "ZalbeNo";
	        Ribbon = ribbonControl1;
	        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	        StatusBar = ribbonStatusBar1;
	        Text = "ZalbeNo";
	        Load += new System.EventHandler(ZalbeNo_Load);
	        Shown += new System.EventHandler(ZalbeNo_Shown);
	        ((ISupportInitialize)ribbonControl1).EndInit();
	        ((ISupportInitialize)barAndDockingController1).EndInit();
	        ((ISupportInitialize)wrapper).EndInit();
	        ((Control)wrapper).ResumeLayout(false);
	        ((ISupportInitialize)productsTreeList).EndInit();
	        ((ISupportInitialize)repositoryItemLookUpEdit6).EndInit();
	        ((ISupportInitialize)repositoryItemButtonChooseCategory).EndInit();
	        ((ISupportInitialize)layoutControl1).EndInit();
	        ((Control)layoutControl1).ResumeLayout(false);
	        ((ISupportInitialize)Root).EndInit();
	        ((ISupportInitialize)layoutControlItem15).EndInit();
	        ((ISupportInitialize)emptySpaceItem3).EndInit();
	        ((ISupportInitialize)lookUpEditCategoryFilter.Properties).EndInit();
	        ((ISupportInitialize)gridControl).EndInit();
	        ((ISupportInitialize)gridView1).EndInit();
	        ((ISupportInitialize)repositoryItemLookUpEdit1).EndInit();
	        ((ISupportInitialize)repositoryItemTextEdit1).EndInit();
	        ((ISupportInitialize)repositoryItemComboBoxReplace).EndInit();
	        ((ISupportInitialize)repositoryItemCheckEditLinked).EndInit();
	        ((ISupportInitialize)repositoryItemCheckEditIgnore).EndInit();
	        ((ISupportInitialize)repositoryItemCheckEditCreateNew).EndInit();
	        ((ISupportInitialize)layoutControlGroup1).EndInit();
	        ((ISupportInitialize)wrapperItem).EndInit();
	        ((ISupportInitialize)CategoryCombo).EndInit();
	        ((ISupportInitialize)loadingGroup).EndInit();
	        ((ISupportInitialize)loadingGroupItem).EndInit();
	        ((ISupportInitialize)productsTreeListItem).EndInit();
	        ((Control)this).ResumeLayout(false);
	        ((Control)this).PerformLayout();
	    }
    }
}

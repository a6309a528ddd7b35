namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    partial class SiteDesignerSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions16 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject41 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject42 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject43 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject44 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions17 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject45 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject46 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject47 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject48 = new DevExpress.Utils.SerializableAppearanceObject();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.clearSettingsBtn = new DevExpress.XtraBars.BarButtonItem();
            this.sdImportBtn = new DevExpress.XtraBars.BarButtonItem();
            this.exportFamilyBtn = new DevExpress.XtraBars.BarButtonItem();
            this.viewTemplateLookup = new DevExpress.XtraBars.BarEditItem();
            this.repositoryViewTemplate = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.btnLaunchProductBrowser = new DevExpress.XtraBars.BarButtonItem();
            this.btnManualChangeMapping = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeleteMapping = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.hyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.cameraRepository = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryViewTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.clearSettingsBtn,
            this.sdImportBtn,
            this.exportFamilyBtn,
            this.viewTemplateLookup,
            this.btnLaunchProductBrowser,
            this.btnManualChangeMapping,
            this.btnDeleteMapping});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 10;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryViewTemplate});
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl.Size = new System.Drawing.Size(1185, 158);
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            // 
            // clearSettingsBtn
            // 
            this.clearSettingsBtn.Caption = "Clear Mappings";
            this.clearSettingsBtn.Hint = "Clears all of the current product mappings to blocks.";
            this.clearSettingsBtn.Id = 1;
            this.clearSettingsBtn.ImageOptions.Image = global::PelteDex.Properties.Resources.Site_Designer_Clear_32x32_yellow;
            this.clearSettingsBtn.Name = "clearSettingsBtn";
            this.clearSettingsBtn.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.clearSettingsBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.clearMappingsBtn_ItemClick);
            // 
            // sdImportBtn
            // 
            this.sdImportBtn.Caption = "Import";
            this.sdImportBtn.Hint = "Imports and overwrites Site Designer data from a Revit Project.  Will be reset w" +
    "hen a new project is opened.";
            this.sdImportBtn.Id = 2;
            this.sdImportBtn.ImageOptions.Image = global::PelteDex.Properties.Resources.Site_Designer_Import_32x32_yellow;
            this.sdImportBtn.Name = "sdImportBtn";
            this.sdImportBtn.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.sdImportBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.sdExportBtn_ItemClick);
            // 
            // exportFamilyBtn
            // 
            this.exportFamilyBtn.Caption = "Export";
            this.exportFamilyBtn.Hint = "Export .site file of the current Site Designer project settings.";
            this.exportFamilyBtn.Id = 3;
            this.exportFamilyBtn.ImageOptions.Image = global::PelteDex.Properties.Resources.Site_Designer_Export_32x32_yellow;
            this.exportFamilyBtn.Name = "exportFamilyBtn";
            this.exportFamilyBtn.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.exportFamilyBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportFamilyBtn_ItemClick);
            // 
            // viewTemplateLookup
            // 
            this.viewTemplateLookup.CaptionAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.viewTemplateLookup.Edit = this.repositoryViewTemplate;
            this.viewTemplateLookup.EditWidth = 200;
            this.viewTemplateLookup.Id = 5;
            this.viewTemplateLookup.Name = "viewTemplateLookup";
            // 
            // repositoryViewTemplate
            // 
            this.repositoryViewTemplate.AutoHeight = false;
            this.repositoryViewTemplate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryViewTemplate.Name = "repositoryViewTemplate";
            // 
            // btnLaunchProductBrowser
            // 
            this.btnLaunchProductBrowser.Caption = "Launch Product Browser";
            this.btnLaunchProductBrowser.Id = 7;
            this.btnLaunchProductBrowser.ImageOptions.Image = global::PelteDex.Properties.Resources.Product_Selector_32x32;
            this.btnLaunchProductBrowser.Name = "btnLaunchProductBrowser";
            this.btnLaunchProductBrowser.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem1.Text = "Launch Product Browser";
            toolTipItem1.Text = "Used to change the product mapping for this biw.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.btnLaunchProductBrowser.SuperTip = superToolTip1;
            this.btnLaunchProductBrowser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.productBrowserBtn_ItemClick);
            // 
            // btnManualChangeMapping
            // 
            this.btnManualChangeMapping.Caption = "Map";
            this.btnManualChangeMapping.Id = 8;
            this.btnManualChangeMapping.ImageOptions.Image = global::PelteDex.Properties.Resources.Place_Ribbon_btn1_32x32;
            this.btnManualChangeMapping.Name = "btnManualChangeMapping";
            this.btnManualChangeMapping.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem2.Text = "Select Mapping";
            toolTipItem2.Text = "Used to change the product mapping manually.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.btnManualChangeMapping.SuperTip = superToolTip2;
            this.btnManualChangeMapping.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnManualChangeMapping_ItemClick);
            // 
            // btnDeleteMapping
            // 
            this.btnDeleteMapping.Caption = "Delete";
            this.btnDeleteMapping.Id = 9;
            this.btnDeleteMapping.ImageOptions.Image = global::PelteDex.Properties.Resources.Delete_32x32_yellow;
            this.btnDeleteMapping.Name = "btnDeleteMapping";
            this.btnDeleteMapping.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem3.Text = "Delete Mapping(s)";
            toolTipItem3.Text = "Deletes the selected mapping(s).";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.btnDeleteMapping.SuperTip = superToolTip3;
            this.btnDeleteMapping.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteMapping_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup3,
            this.ribbonPageGroup2});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "File";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.exportFamilyBtn);
            this.ribbonPageGroup1.ItemLinks.Add(this.sdImportBtn);
            this.ribbonPageGroup1.ItemLinks.Add(this.clearSettingsBtn);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "File";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.btnManualChangeMapping);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnLaunchProductBrowser);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnDeleteMapping);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Map Cameras";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.viewTemplateLookup);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Filter Cameras";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 644);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1185, 24);
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.gridControl);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 158);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(1185, 486);
            this.layoutControl.TabIndex = 2;
            this.layoutControl.Text = "layoutControl";
            // 
            // gridControl
            // 
            this.gridControl.Location = new System.Drawing.Point(12, 12);
            this.gridControl.MainView = this.gridView1;
            this.gridControl.MenuManager = this.ribbonControl;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.hyperLinkEdit1,
            this.cameraRepository});
            this.gridControl.Size = new System.Drawing.Size(1161, 462);
            this.gridControl.TabIndex = 5;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView1_CustomUnboundColumnData);
            // 
            // hyperLinkEdit1
            // 
            this.hyperLinkEdit1.AutoHeight = false;
            this.hyperLinkEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions16, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject41, serializableAppearanceObject42, serializableAppearanceObject43, serializableAppearanceObject44, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions17, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject45, serializableAppearanceObject46, serializableAppearanceObject47, serializableAppearanceObject48, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.hyperLinkEdit1.Name = "hyperLinkEdit1";
            // 
            // cameraRepository
            // 
            this.cameraRepository.AutoHeight = false;
            this.cameraRepository.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cameraRepository.Name = "cameraRepository";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1185, 486);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1165, 466);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // SiteDesignerSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1185, 668);
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.IconOptions.Image = global::PelteDex.Properties.Resources.Site_Designer_Settings_32x32_yellow;
            this.Name = "SiteDesignerSettingsForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "Site Designer Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SiteDesignerSettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.layoutView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryViewTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraRepository)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.BarButtonItem clearSettingsBtn;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraBars.BarButtonItem sdImportBtn;
        private DevExpress.XtraBars.BarButtonItem exportFamilyBtn;
        private DevExpress.XtraBars.BarEditItem viewTemplateLookup;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryViewTemplate;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit hyperLinkEdit1;
        private DevExpress.XtraBars.BarButtonItem btnLaunchProductBrowser;
        private DevExpress.XtraBars.BarButtonItem btnManualChangeMapping;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.BarButtonItem btnDeleteMapping;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit cameraRepository;
    }
}

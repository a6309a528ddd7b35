namespace PelteDex.CommonForms
{
    partial class xtraFormCategorySelector
    {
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

        #region DevExpresss Form Designer
        //
        // Initialize DevExpresss Forms
        //
        private void InitializeComponent()
        {
            lcMain = new DevExpress.XtraLayout.LayoutControl();
            tbcCategories = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            tlModelObstacles = new DevExpress.XtraTreeList.TreeList();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            tlSubZones = new DevExpress.XtraTreeList.TreeList();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            lcgRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            btnUncheckAll = new DevExpress.XtraEditors.SimpleButton();
            btnCheckAll = new DevExpress.XtraEditors.SimpleButton();
            layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            btnResetToDefaults = new DevExpress.XtraEditors.SimpleButton();
            layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            tlSelection2 = new DevExpress.XtraTreeList.TreeList();
            tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            tlSelection1 = new DevExpress.XtraTreeList.TreeList();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)lcMain).BeginInit();
            ((System.Windows.Forms.Control)lcMain).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tbcCategories).BeginInit();
            ((System.Windows.Forms.Control)tbcCategories).SuspendLayout();
            ((System.Windows.Forms.Control)xtraTabPage1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            ((System.Windows.Forms.Control)layoutControl1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tlModelObstacles).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.Windows.Forms.Control)xtraTabPage2).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl2).BeginInit();
            ((System.Windows.Forms.Control)layoutControl2).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tlSubZones).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgRoot).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tlSelection2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabbedControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tlSelection1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            base.SuspendLayout();
            // 
            // lcMain
            // 
            lcMain.AllowCustomization = false;
            ((System.Windows.Forms.Control)lcMain).Controls.Add(tbcCategories);
            ((System.Windows.Forms.Control)lcMain).Controls.Add(btnCancel);
            ((System.Windows.Forms.Control)lcMain).Controls.Add(btnOk);
            ((System.Windows.Forms.Control)lcMain).Controls.Add(btnUncheckAll);
            ((System.Windows.Forms.Control)lcMain).Controls.Add(btnCheckAll);
            ((System.Windows.Forms.Control)lcMain).Controls.Add(btnResetToDefaults);
            ((System.Windows.Forms.Control)lcMain).Controls.Add(tlSelection2);
            ((System.Windows.Forms.Control)lcMain).Controls.Add(tlSelection1);
            ((System.Windows.Forms.Control)lcMain).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)lcMain).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)lcMain).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            ((System.Windows.Forms.Control)lcMain).Name = "lcMain";
            lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1035, 338, 1125, 576);
            lcMain.Root = lcgRoot;
            ((System.Windows.Forms.Control)lcMain).Size = new System.Drawing.Size(498, 368);
            ((System.Windows.Forms.Control)lcMain).TabIndex = 0;
            ((System.Windows.Forms.Control)lcMain).Text = "lcMain";
            // 
            // tbcCategories
            // 
            ((System.Windows.Forms.Control)tbcCategories).Location = new System.Drawing.Point(12, 176);
            ((System.Windows.Forms.Control)tbcCategories).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            ((System.Windows.Forms.Control)tbcCategories).Name = "xtraTabControl1";
            tbcCategories.SelectedTabPage = xtraTabPage1;
            ((System.Windows.Forms.Control)tbcCategories).Size = new System.Drawing.Size(474, 153);
            ((System.Windows.Forms.Control)tbcCategories).TabIndex = 10;
            tbcCategories.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage1, xtraTabPage2 });
            // 
            // xtraTabPage1
            // 
            ((System.Windows.Forms.Control)xtraTabPage1).Controls.Add(layoutControl1);
            ((System.Windows.Forms.Control)xtraTabPage1).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            ((System.Windows.Forms.Control)xtraTabPage1).Name = "xtraTabPage1";
            xtraTabPage1.Size = new System.Drawing.Size(472, 128);
            ((System.Windows.Forms.Control)xtraTabPage1).Text = "Model Obstacles";
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            ((System.Windows.Forms.Control)layoutControl1).Controls.Add(tlModelObstacles);
            ((System.Windows.Forms.Control)layoutControl1).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)layoutControl1).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)layoutControl1).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            ((System.Windows.Forms.Control)layoutControl1).Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1677, 511, 650, 400);
            layoutControl1.Root = layoutControlGroup1;
            ((System.Windows.Forms.Control)layoutControl1).Size = new System.Drawing.Size(472, 128);
            ((System.Windows.Forms.Control)layoutControl1).TabIndex = 0;
            ((System.Windows.Forms.Control)layoutControl1).Text = "layoutControl1";
            // 
            // tlModelObstacles
            // 
            ((System.Windows.Forms.Control)tlModelObstacles).Location = new System.Drawing.Point(12, 12);
            ((System.Windows.Forms.Control)tlModelObstacles).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            tlModelObstacles.MinWidth = 17;
            ((System.Windows.Forms.Control)tlModelObstacles).Name = "tlModelObstacles";
            ((System.Windows.Forms.Control)tlModelObstacles).Size = new System.Drawing.Size(448, 104);
            ((System.Windows.Forms.Control)tlModelObstacles).TabIndex = 7;
            tlModelObstacles.TreeLevelWidth = 15;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.AllowCustomizeChildren = false;
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem3 });
            layoutControlGroup1.Name = "lcgRoot";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup1).Size = new System.Drawing.Size(472, 128);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = tlModelObstacles;
            layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            layoutControlItem3.Name = "layoutControlItem1";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).Size = new System.Drawing.Size(452, 108);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).TextVisible = false;
            // 
            // xtraTabPage2
            // 
            ((System.Windows.Forms.Control)xtraTabPage2).Controls.Add(layoutControl2);
            ((System.Windows.Forms.Control)xtraTabPage2).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            ((System.Windows.Forms.Control)xtraTabPage2).Name = "xtraTabPage2";
            xtraTabPage2.Size = new System.Drawing.Size(472, 160);
            ((System.Windows.Forms.Control)xtraTabPage2).Text = "Sub-Zones";
            // 
            // layoutControl2
            // 
            layoutControl2.AllowCustomization = false;
            ((System.Windows.Forms.Control)layoutControl2).Controls.Add(tlSubZones);
            ((System.Windows.Forms.Control)layoutControl2).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)layoutControl2).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)layoutControl2).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            ((System.Windows.Forms.Control)layoutControl2).Name = "layoutControl2";
            layoutControl2.Root = layoutControlGroup2;
            ((System.Windows.Forms.Control)layoutControl2).Size = new System.Drawing.Size(472, 160);
            ((System.Windows.Forms.Control)layoutControl2).TabIndex = 0;
            ((System.Windows.Forms.Control)layoutControl2).Text = "layoutControl2";
            // 
            // tlSubZones
            // 
            ((System.Windows.Forms.Control)tlSubZones).Location = new System.Drawing.Point(12, 12);
            ((System.Windows.Forms.Control)tlSubZones).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            tlSubZones.MinWidth = 17;
            ((System.Windows.Forms.Control)tlSubZones).Name = "tlSubZones";
            ((System.Windows.Forms.Control)tlSubZones).Size = new System.Drawing.Size(448, 136);
            ((System.Windows.Forms.Control)tlSubZones).TabIndex = 4;
            tlSubZones.TreeLevelWidth = 15;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.AllowCustomizeChildren = false;
            layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem4 });
            layoutControlGroup2.Name = "lcgRoot";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup2).Size = new System.Drawing.Size(472, 160);
            layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = tlSubZones;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem2";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).Size = new System.Drawing.Size(452, 140);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).TextVisible = false;
            // 
            // lcgRoot
            // 
            lcgRoot.AllowCustomizeChildren = false;
            lcgRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcgRoot.GroupBordersVisible = false;
            lcgRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem5, layoutControlItem10, layoutControlItem11, emptySpaceItem2, emptySpaceItem3, layoutControlItem17, layoutControlItem18, layoutControlItem20, emptySpaceItem1, tabbedControlGroup1 });
            lcgRoot.Name = "lcgRoot";
            ((DevExpress.XtraLayout.BaseLayoutItem)lcgRoot).Size = new System.Drawing.Size(498, 368);
            lcgRoot.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            ((DevExpress.XtraLayout.LayoutControlItem)emptySpaceItem1).AllowHotTrack = false;
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem1).AppearanceItemCaption.Options.UseFont = true;
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem1).CustomizationFormText = "emptySpaceItem2";
            emptySpaceItem1.Location = new System.Drawing.Point(140, 321);
            emptySpaceItem1.MaxSize = new System.Drawing.Size(13, 27);
            emptySpaceItem1.MinSize = new System.Drawing.Size(13, 27);
            emptySpaceItem1.Name = "emptySpaceItem2";
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem1).Size = new System.Drawing.Size(13, 27);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem1).TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = tbcCategories;
            layoutControlItem5.Location = new System.Drawing.Point(0, 164);
            layoutControlItem5.Name = "LayoutControlItemTabsCollidableCategories";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).Size = new System.Drawing.Size(478, 157);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).Text = "LayoutControlItemTabsCollidableCategories";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).TextVisible = false;
            // 
            // btnCancel
            // 
            ((DevExpress.XtraEditors.BaseButton)btnCancel).DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ((System.Windows.Forms.Control)btnCancel).Location = new System.Drawing.Point(340, 333);
            ((System.Windows.Forms.Control)btnCancel).Name = "btnCancel";
            ((System.Windows.Forms.Control)btnCancel).Size = new System.Drawing.Size(66, 23);
            btnCancel.StyleController = lcMain;
            ((System.Windows.Forms.Control)btnCancel).TabIndex = 5;
            ((System.Windows.Forms.Control)btnCancel).Text = "Cancel";
            // 
            // btnOk
            // 
            ((DevExpress.XtraEditors.BaseButton)btnOk).DialogResult = System.Windows.Forms.DialogResult.OK;
            ((System.Windows.Forms.Control)btnOk).Location = new System.Drawing.Point(420, 333);
            ((System.Windows.Forms.Control)btnOk).Name = "btnOk";
            ((System.Windows.Forms.Control)btnOk).Size = new System.Drawing.Size(66, 23);
            btnOk.StyleController = lcMain;
            ((System.Windows.Forms.Control)btnOk).TabIndex = 6;
            ((System.Windows.Forms.Control)btnOk).Text = "OK";
            ((DevExpress.XtraEditors.BaseControl)btnOk).Click += new System.EventHandler(Button3_Click);
            // 
            // layoutControlItem10
            // 
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            layoutControlItem10.Control = btnCancel;
            layoutControlItem10.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).CustomizationFormText = "LayoutControlItemCancel";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).Location = new System.Drawing.Point(328, 321);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).MaxSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).MinSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).Name = "LayoutControlItemCancel";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).Size = new System.Drawing.Size(70, 27);
            layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).Text = "LayoutControlItemCancel";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).TextLocation = DevExpress.Utils.Locations.Left;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem10).TextVisible = false;
            // 
            // layoutControlItem11
            // 
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            layoutControlItem11.Control = btnOk;
            layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).CustomizationFormText = "LayoutControlItemOK";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).Location = new System.Drawing.Point(408, 321);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).MaxSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).MinSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).Name = "LayoutControlItemOK";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).Size = new System.Drawing.Size(70, 27);
            layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).Text = "LayoutControlItemOK";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).TextLocation = DevExpress.Utils.Locations.Left;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem11).TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            ((DevExpress.XtraLayout.LayoutControlItem)emptySpaceItem2).AllowHotTrack = false;
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem2).AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem2).CustomizationFormText = "emptySpaceItem3";
            emptySpaceItem2.Location = new System.Drawing.Point(398, 321);
            emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 27);
            emptySpaceItem2.MinSize = new System.Drawing.Size(10, 27);
            emptySpaceItem2.Name = "buttonGap2";
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem2).Size = new System.Drawing.Size(10, 27);
            emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem2).Text = "emptySpaceItem3";
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem2).TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            ((DevExpress.XtraLayout.LayoutControlItem)emptySpaceItem3).AllowHotTrack = false;
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem3).AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem3).CustomizationFormText = "emptySpaceItem2";
            emptySpaceItem3.Location = new System.Drawing.Point(223, 321);
            emptySpaceItem3.Name = "emptySpaceItem2";
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem3).Size = new System.Drawing.Size(105, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem3).Text = "emptySpaceItem2";
            ((DevExpress.XtraLayout.BaseLayoutItem)emptySpaceItem3).TextSize = new System.Drawing.Size(0, 0);
            // 
            // btnUncheckAll
            // 
            ((System.Windows.Forms.Control)btnUncheckAll).Location = new System.Drawing.Point(12, 333);
            ((System.Windows.Forms.Control)btnUncheckAll).Name = "btnUncheckAll";
            ((System.Windows.Forms.Control)btnUncheckAll).Size = new System.Drawing.Size(66, 23);
            btnUncheckAll.StyleController = lcMain;
            ((System.Windows.Forms.Control)btnUncheckAll).TabIndex = 5;
            ((System.Windows.Forms.Control)btnUncheckAll).Text = "&Uncheck All";
            ((DevExpress.XtraEditors.BaseControl)btnUncheckAll).Click += new System.EventHandler(OnCheckAllButtonClick);
            // 
            // btnCheckAll
            // 
            ((System.Windows.Forms.Control)btnCheckAll).Location = new System.Drawing.Point(82, 333);
            ((System.Windows.Forms.Control)btnCheckAll).Name = "btnCheckAll";
            ((System.Windows.Forms.Control)btnCheckAll).Size = new System.Drawing.Size(66, 23);
            btnCheckAll.StyleController = lcMain;
            ((System.Windows.Forms.Control)btnCheckAll).TabIndex = 6;
            ((System.Windows.Forms.Control)btnCheckAll).Text = "&Check All";
            ((DevExpress.XtraEditors.BaseControl)btnCheckAll).Click += new System.EventHandler(OnCheckNoneButtonClick);
            // 
            // layoutControlItem17
            // 
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            layoutControlItem17.Control = btnUncheckAll;
            layoutControlItem17.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).CustomizationFormText = "LayoutControlItemCancel";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).Location = new System.Drawing.Point(0, 321);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).MaxSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).MinSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).Name = "LayoutControlItemUncheckAll";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).Size = new System.Drawing.Size(70, 27);
            layoutControlItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).Text = "LayoutControlItemCancel";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).TextLocation = DevExpress.Utils.Locations.Left;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem17).TextVisible = false;
            // 
            // layoutControlItem18
            // 
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            layoutControlItem18.Control = btnCheckAll;
            layoutControlItem18.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).CustomizationFormText = "LayoutControlItemOK";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).Location = new System.Drawing.Point(70, 321);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).MaxSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).MinSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).Name = "LayoutControlItemCheckAll";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).Size = new System.Drawing.Size(70, 27);
            layoutControlItem18.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).Text = "LayoutControlItemOK";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).TextLocation = DevExpress.Utils.Locations.Left;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem18).TextVisible = false;
            // 
            // btnResetToDefaults
            // 
            ((System.Windows.Forms.Control)btnResetToDefaults).Location = new System.Drawing.Point(165, 333);
            ((System.Windows.Forms.Control)btnResetToDefaults).Name = "btnResetToDefaults";
            ((System.Windows.Forms.Control)btnResetToDefaults).Size = new System.Drawing.Size(66, 23);
            btnResetToDefaults.StyleController = lcMain;
            ((System.Windows.Forms.Control)btnResetToDefaults).TabIndex = 5;
            ((System.Windows.Forms.Control)btnResetToDefaults).Text = "&Reset";
            ((DevExpress.XtraEditors.BaseControl)btnResetToDefaults).Click += new System.EventHandler(OnCheckDefaultButtonClick);
            // 
            // layoutControlItem20
            // 
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            layoutControlItem20.Control = btnResetToDefaults;
            layoutControlItem20.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).CustomizationFormText = "LayoutControlItemCancel";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).Location = new System.Drawing.Point(153, 321);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).MaxSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).MinSize = new System.Drawing.Size(70, 27);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).Name = "LayoutControlItemCheckDefault";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).Size = new System.Drawing.Size(70, 27);
            layoutControlItem20.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).Text = "LayoutControlItemCancel";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).TextLocation = DevExpress.Utils.Locations.Left;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem20).TextVisible = false;
            // 
            // tlSelection2
            // 
            ((System.Windows.Forms.Control)tlSelection2).Location = new System.Drawing.Point(24, 47);
            ((System.Windows.Forms.Control)tlSelection2).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            tlSelection2.MinWidth = 17;
            ((System.Windows.Forms.Control)tlSelection2).Name = "tlSelection2";
            ((System.Windows.Forms.Control)tlSelection2).Size = new System.Drawing.Size(450, 113);
            ((System.Windows.Forms.Control)tlSelection2).TabIndex = 7;
            tlSelection2.TreeLevelWidth = 15;
            // 
            // tabbedControlGroup1
            // 
            ((DevExpress.XtraLayout.BaseLayoutItem)tabbedControlGroup1).Location = new System.Drawing.Point(0, 0);
            tabbedControlGroup1.Name = "tabbedControlGroup1";
            ((DevExpress.XtraLayout.TabbedGroup)tabbedControlGroup1).SelectedTabPage = layoutControlGroup3;
            ((DevExpress.XtraLayout.BaseLayoutItem)tabbedControlGroup1).Size = new System.Drawing.Size(478, 164);
            tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup3, layoutControlGroup4 });
            ((DevExpress.XtraLayout.BaseLayoutItem)tabbedControlGroup1).Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem6 });
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup3).Location = new System.Drawing.Point(0, 0);
            layoutControlGroup3.Name = "layoutControlGroup2";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup3).Size = new System.Drawing.Size(454, 117);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup3).Text = "Model Obstacles";
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = tlSelection2;
            layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem6).CustomizationFormText = "layoutControlItem1";
            layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            layoutControlItem6.Name = "LayoutControlItemCancel";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem6).Size = new System.Drawing.Size(454, 117);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem6).Text = "layoutControlItem1";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem6).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem6).TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem7 });
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup4).Location = new System.Drawing.Point(0, 0);
            layoutControlGroup4.Name = "LayoutControlItemSubZones";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup4).Size = new System.Drawing.Size(454, 117);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup4).Text = "Sub-Zones";
            // 
            // tlSelection1
            // 
            ((System.Windows.Forms.Control)tlSelection1).Location = new System.Drawing.Point(24, 47);
            ((System.Windows.Forms.Control)tlSelection1).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            tlSelection1.MinWidth = 17;
            ((System.Windows.Forms.Control)tlSelection1).Name = "tlSelection1";
            ((System.Windows.Forms.Control)tlSelection1).Size = new System.Drawing.Size(450, 113);
            ((System.Windows.Forms.Control)tlSelection1).TabIndex = 4;
            tlSelection1.TreeLevelWidth = 15;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = tlSelection1;
            layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem7).CustomizationFormText = "layoutControlItem2";
            layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            layoutControlItem7.Name = "LayoutControlItemOK";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem7).Size = new System.Drawing.Size(454, 117);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem7).Text = "layoutControlItem2";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem7).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem7).TextVisible = false;
            // 
            // xtraFormCategorySelector
            // 
            ((DevExpress.XtraEditors.XtraForm)this).AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            ((System.Windows.Forms.Form)this).AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ((System.Windows.Forms.Form)this).ClientSize = new System.Drawing.Size(498, 368);
            ((System.Windows.Forms.Control)this).Controls.Add(lcMain);
            ((System.Windows.Forms.Form)this).FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            ((DevExpress.XtraEditors.XtraForm)this).IconOptions.Image = global::PelteDex.Properties.Resources.Collision_Detection_32x32;
            ((System.Windows.Forms.Form)this).IsMdiContainer = true;
            ((System.Windows.Forms.Control)this).Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            ((System.Windows.Forms.Form)this).MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 400);
            ((System.Windows.Forms.Form)this).MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            ((System.Windows.Forms.Control)this).Name = "xtraFormCategorySelector";
            ((System.Windows.Forms.Form)this).StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.Windows.Forms.Control)this).Text = "Collision Detection Categories (Model Obstacles)";
            ((System.Windows.Forms.Form)this).Load += new System.EventHandler(XtraFormCategorySelector_Load);
            ((System.ComponentModel.ISupportInitialize)lcMain).EndInit();
            ((System.Windows.Forms.Control)lcMain).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tbcCategories).EndInit();
            ((System.Windows.Forms.Control)tbcCategories).ResumeLayout(false);
            ((System.Windows.Forms.Control)xtraTabPage1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            ((System.Windows.Forms.Control)layoutControl1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tlModelObstacles).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.Windows.Forms.Control)xtraTabPage2).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl2).EndInit();
            ((System.Windows.Forms.Control)layoutControl2).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tlSubZones).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcgRoot).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).EndInit();
            ((System.ComponentModel.ISupportInitialize)tlSelection2).EndInit();
            ((System.ComponentModel.ISupportInitialize)tabbedControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).EndInit();
            ((System.ComponentModel.ISupportInitialize)tlSelection1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.Windows.Forms.Control)this).ResumeLayout(false);
        }

        #endregion

        // Local Object Requirements
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup lcgRoot;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraTreeList.TreeList tlModelObstacles;
        private DevExpress.XtraTab.XtraTabControl tbcCategories;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraTreeList.TreeList tlSubZones;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnUncheckAll;
        private DevExpress.XtraEditors.SimpleButton btnCheckAll;
        private DevExpress.XtraEditors.SimpleButton btnResetToDefaults;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraTreeList.TreeList tlSelection2;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraTreeList.TreeList tlSelection1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private System.Collections.Generic.List<int> _intCurrentSelection = new System.Collections.Generic.List<int>();
        // Required Classes
        private Autodesk.Revit.DB.Document _cDoc = null;
        private System.ComponentModel.IContainer components = null;
    }
}

namespace CalviRix.Forms
{
    partial class frmFamilyUpdate
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FamilyUpdaterConfiguration _config = new FamilyUpdaterConfiguration();

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFamilyUpdate));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.xtraTabPage3 = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage2 = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.TargetFamilyName = new DevExpress.XtraEditors.TextEdit();
            this.SpecifyFamilyNameEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.CleanupBackupFiles = new DevExpress.XtraEditors.CheckEdit();
            this.SourceFamily = new DevExpress.XtraEditors.ButtonEdit();
            this.Path = new DevExpress.XtraEditors.ButtonEdit();
            this.xtraTabpage1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.PFAMTab = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.mermaidTab = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.fluentDesignFormContainer1 = new DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer();
            this.xtraOpenFileDialog1 = new DevExpress.XtraEditors.XtraOpenFileDialog(this.components);
            this.xtraSaveFileDialog1 = new DevExpress.XtraEditors.XtraSaveFileDialog(this.components);
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(UpdateFileProgress), false, false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TargetFamilyName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpecifyFamilyNameEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CleanupBackupFiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceFamily.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Path.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PFAMTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mermaidTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.treeList1);
            this.layoutControl1.Controls.Add(this.xtraTabPage3);
            this.layoutControl1.Controls.Add(this.xtraTabPage2);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.TargetFamilyName);
            this.layoutControl1.Controls.Add(this.SpecifyFamilyNameEnabled);
            this.layoutControl1.Controls.Add(this.CleanupBackupFiles);
            this.layoutControl1.Controls.Add(this.SourceFamily);
            this.layoutControl1.Controls.Add(this.Path);
            this.layoutControl1.Controls.Add(this.xtraTabpage1);
            this.layoutControl1.Controls.Add(this.simpleButton2);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(926, 452, 700, 400);
            this.layoutControl1.Root = this.root;
            this.layoutControl1.Size = new System.Drawing.Size(907, 601);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // treeList1
            // 
            this.treeList1.ColumnsImageList = this.imageCollection1;
            this.treeList1.Location = new System.Drawing.Point(24, 239);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.PopulateServiceColumns = true;
            this.treeList1.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Multiple;
            this.treeList1.OptionsDragAndDrop.DropNodesMode = DevExpress.XtraTreeList.DropNodesMode.Advanced;
            this.treeList1.OptionsFind.AlwaysVisible = true;
            this.treeList1.OptionsView.NewItemRowPosition = DevExpress.XtraTreeList.TreeListNewItemRowPosition.Top;
            this.treeList1.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.ShowAlways;
            this.treeList1.SelectImageList = this.imageCollection1;
            this.treeList1.Size = new System.Drawing.Size(859, 108);
            this.treeList1.TabIndex = 17;
            this.treeList1.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.treeList1_NodeChanged);
            this.treeList1.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.treeList1_CustomDrawNodeImages);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.InsertImage(global::PelteDex.Properties.Resources.new_16x16, "new_16x16", typeof(global::PelteDex.Properties.Resources), 0);
            this.imageCollection1.Images.SetKeyName(0, "new_16x16");
            this.imageCollection1.InsertImage(global::PelteDex.Properties.Resources.open_16x16, "open_16x16", typeof(global::PelteDex.Properties.Resources), 1);
            this.imageCollection1.Images.SetKeyName(1, "open_16x16");
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Location = new System.Drawing.Point(97, 566);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(81, 22);
            this.xtraTabPage3.StyleController = this.layoutControl1;
            this.xtraTabPage3.TabIndex = 16;
            this.xtraTabPage3.Text = "Load Config";
            this.xtraTabPage3.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Location = new System.Drawing.Point(12, 566);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(81, 22);
            this.xtraTabPage2.StyleController = this.layoutControl1;
            this.xtraTabPage2.TabIndex = 15;
            this.xtraTabPage2.Text = "Save Config";
            this.xtraTabPage2.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.Location = new System.Drawing.Point(24, 351);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(859, 175);
            this.gridControl1.TabIndex = 14;
            this.gridControl1.UseEmbeddedNavigator = true;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.NewItemRowText = "Click here to add a new row.";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            // 
            // TargetFamilyName
            // 
            this.TargetFamilyName.Enabled = false;
            this.TargetFamilyName.Location = new System.Drawing.Point(236, 158);
            this.TargetFamilyName.Name = "TargetFamilyName";
            this.TargetFamilyName.Size = new System.Drawing.Size(635, 20);
            this.TargetFamilyName.StyleController = this.layoutControl1;
            this.TargetFamilyName.TabIndex = 13;
            // 
            // SpecifyFamilyNameEnabled
            // 
            this.SpecifyFamilyNameEnabled.Location = new System.Drawing.Point(36, 158);
            this.SpecifyFamilyNameEnabled.Name = "SpecifyFamilyNameEnabled";
            this.SpecifyFamilyNameEnabled.Properties.Caption = "Specify Family Name";
            this.SpecifyFamilyNameEnabled.Size = new System.Drawing.Size(196, 20);
            this.SpecifyFamilyNameEnabled.StyleController = this.layoutControl1;
            this.SpecifyFamilyNameEnabled.TabIndex = 12;
            this.SpecifyFamilyNameEnabled.CheckedChanged += new System.EventHandler((a, b) => { TargetFamilyName.Enabled = SpecifyFamilyNameEnabled.Checked; });
            // 
            // CleanupBackupFiles
            // 
            this.CleanupBackupFiles.Location = new System.Drawing.Point(12, 542);
            this.CleanupBackupFiles.Name = "CleanupBackupFiles";
            this.CleanupBackupFiles.Properties.Caption = "Cleanup Backup Files (Foobar1234.rfa.0001 or Foobar1234_old.rfa)";
            this.CleanupBackupFiles.Size = new System.Drawing.Size(883, 20);
            this.CleanupBackupFiles.StyleController = this.layoutControl1;
            this.CleanupBackupFiles.TabIndex = 11;
            // 
            // SourceFamily
            // 
            this.SourceFamily.Location = new System.Drawing.Point(24, 101);
            this.SourceFamily.Name = "SourceFamily";
            this.SourceFamily.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SourceFamily.Size = new System.Drawing.Size(859, 20);
            this.SourceFamily.StyleController = this.layoutControl1;
            this.SourceFamily.TabIndex = 10;
            this.SourceFamily.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.SourceFamilyButtonClick);
            // 
            // Path
            // 
            this.Path.Location = new System.Drawing.Point(12, 28);
            this.Path.Name = "Path";
            this.Path.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.Path.Size = new System.Drawing.Size(883, 20);
            this.Path.StyleController = this.layoutControl1;
            this.Path.TabIndex = 9;
            this.Path.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.PathButtonClick);
            // 
            // xtraTabpage1
            // 
            this.xtraTabpage1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.xtraTabpage1.Location = new System.Drawing.Point(829, 566);
            this.xtraTabpage1.Name = "xtraTabpage1";
            this.xtraTabpage1.Size = new System.Drawing.Size(66, 23);
            this.xtraTabpage1.StyleController = this.layoutControl1;
            this.xtraTabpage1.TabIndex = 6;
            this.xtraTabpage1.Text = "Cancel";
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(749, 566);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(66, 23);
            this.simpleButton2.StyleController = this.layoutControl1;
            this.simpleButton2.TabIndex = 5;
            this.simpleButton2.Text = "OK";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // root
            // 
            this.root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.root.GroupBordersVisible = false;
            this.root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutControlItem7,
            this.PFAMTab,
            this.layoutControlItem6,
            this.mermaidTab,
            this.layoutControlItem11,
            this.layoutControlItem12});
            this.root.Name = "Root";
            this.root.Size = new System.Drawing.Size(907, 601);
            this.root.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.simpleButton2;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(737, 554);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.Text = "layoutControlItem4";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.xtraTabpage1;
            this.layoutControlItem5.CustomizationFormText = "layoutControlItem5";
            this.layoutControlItem5.Location = new System.Drawing.Point(817, 554);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.Text = "layoutControlItem5";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(807, 554);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(10, 27);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(170, 554);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(567, 27);
            this.emptySpaceItem2.Text = "emptySpaceItem2";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.CleanupBackupFiles;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 530);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(887, 24);
            this.layoutControlItem7.TextVisible = false;
            // 
            // PFAMTab
            // 
            this.PFAMTab.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlGroup2});
            this.PFAMTab.Location = new System.Drawing.Point(0, 40);
            this.PFAMTab.Name = "PFAMTab";
            this.PFAMTab.Size = new System.Drawing.Size(887, 154);
            this.PFAMTab.Text = "PFAM Update";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.SourceFamily;
            this.layoutControlItem1.CustomizationFormText = "Source Family";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(863, 40);
            this.layoutControlItem1.Text = "Source Family";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(87, 13);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem10});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 40);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(863, 69);
            this.layoutControlGroup2.Text = "Family Name";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.SpecifyFamilyNameEnabled;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(200, 24);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.TargetFamilyName;
            this.layoutControlItem10.Location = new System.Drawing.Point(200, 0);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(639, 24);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.Path;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(887, 40);
            this.layoutControlItem6.Text = "In Path";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(87, 13);
            // 
            // mermaidTab
            // 
            this.mermaidTab.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.layoutControlItem9});
            this.mermaidTab.Location = new System.Drawing.Point(0, 194);
            this.mermaidTab.Name = "mermaidTab";
            this.mermaidTab.Size = new System.Drawing.Size(887, 336);
            this.mermaidTab.Text = "Mermaid Graph Edit";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.gridControl1;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 112);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(863, 179);
            this.layoutControlItem8.TextVisible = false;
            this.layoutControlItem8.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.treeList1;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(863, 112);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.xtraTabPage2;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 554);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(85, 26);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(85, 26);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(85, 27);
            this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.xtraTabPage3;
            this.layoutControlItem12.Location = new System.Drawing.Point(85, 554);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(85, 26);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(85, 26);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(85, 27);
            this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextVisible = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Family Files (*.rfa)|*.rfa";
            // 
            // fluentDesignFormContainer1
            // 
            this.fluentDesignFormContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fluentDesignFormContainer1.Location = new System.Drawing.Point(0, 0);
            this.fluentDesignFormContainer1.Name = "fluentDesignFormContainer1";
            this.fluentDesignFormContainer1.Size = new System.Drawing.Size(907, 601);
            this.fluentDesignFormContainer1.TabIndex = 1;
            // 
            // xtraOpenFileDialog1
            // 
            this.xtraOpenFileDialog1.Filter = "Config Files (*.pfam)|*.pfam";
            this.xtraOpenFileDialog1.Title = "Open Configuration File...";
            this.xtraOpenFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.xtraOpenFileDialog1_FileOk);
            // 
            // xtraSaveFileDialog1
            // 
            this.xtraSaveFileDialog1.Filter = "Config Files (*.pfam)|*.pfam";
            this.xtraSaveFileDialog1.Title = "Save Configuration to File...";
            this.xtraSaveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler((a, b) =>
            {
                _config.FamilyPath = Path.EditValue.ToString();
                _config.SourceFile = SourceFamily.EditValue.ToString();
                _config.SpecifyName = this.SpecifyFamilyNameEnabled.Checked;
                _config.TargetFamily = this.TargetFamilyName.EditValue.ToString();
                _config.CleanupFiles = this.CleanupBackupFiles.Checked;

                SaveConfigurationToFile(xtraSaveFileDialog1.FileName, _config);
            });
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // frmFamilyUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.xtraTabpage1;
            this.ClientSize = new System.Drawing.Size(907, 601);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.fluentDesignFormContainer1);
            this.IconOptions.ShowIcon = false;
            this.MinimumSize = new System.Drawing.Size(686, 293);
            this.Name = "frmFamilyUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PassFamily Updater";
            this.Load += new System.EventHandler(this.FormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TargetFamilyName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpecifyFamilyNameEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CleanupBackupFiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceFamily.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Path.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PFAMTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mermaidTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup root;
        public DevExpress.XtraEditors.ButtonEdit Path;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton xtraTabpage1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        public DevExpress.XtraEditors.ButtonEdit SourceFamily;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        public DevExpress.XtraEditors.CheckEdit CleanupBackupFiles;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        public DevExpress.XtraEditors.TextEdit TargetFamilyName;
        public DevExpress.XtraEditors.CheckEdit SpecifyFamilyNameEnabled;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer fluentDesignFormContainer1;
        private DevExpress.XtraEditors.SimpleButton xtraTabPage2;
        private DevExpress.XtraEditors.SimpleButton xtraTabPage3;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlGroup PFAMTab;
        private DevExpress.XtraLayout.LayoutControlGroup mermaidTab;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.XtraOpenFileDialog xtraOpenFileDialog1;
        private DevExpress.XtraEditors.XtraSaveFileDialog xtraSaveFileDialog1;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.Utils.ImageCollection imageCollection1;
    }
}

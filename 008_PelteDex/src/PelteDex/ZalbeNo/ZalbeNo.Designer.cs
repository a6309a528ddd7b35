namespace PelteDex.ZalbeNo
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using PelteDex.RenraBex;
    using PelteDex.Properties;
    using TelnoBex.Classes;
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout;
    using DevExpress.XtraSplashScreen;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using log4net;
    using Color = System.Drawing.Color;
    using Font = System.Drawing.Font;

    public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
    {
	    #region Windows Form Designer generated code

	    /// <summary>
	    /// Required method for Designer support - do not modify
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalbeNo));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.refreshButton = new DevExpress.XtraBars.BarButtonItem();
            this.closeButton = new DevExpress.XtraBars.BarButtonItem();
            this.updateButton = new DevExpress.XtraBars.BarButtonItem();
            this.settingsButton = new DevExpress.XtraBars.BarButtonItem();
            this.helpButton = new DevExpress.XtraBars.BarButtonItem();
            this.exportButton = new DevExpress.XtraBars.BarButtonItem();
            this.selectAllButton = new DevExpress.XtraBars.BarButtonItem();
            this.clearSelectionButton = new DevExpress.XtraBars.BarButtonItem();
            this.downloadButton = new DevExpress.XtraBars.BarButtonItem();
            this.reloadButton = new DevExpress.XtraBars.BarButtonItem();
            this.logButton = new DevExpress.XtraBars.BarButtonItem();
            this.browseButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupThree = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupTwo = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.repositoryLookUpSecond = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.layoutControlTwo = new DevExpress.XtraLayout.LayoutControl();
            this.statusLabel = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroupTwo = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemTwo = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.patternLookUp = new DevExpress.XtraEditors.LookUpEdit();
            this.dataGrid = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryPatternLookUp = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.flagCheckEditor = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryCheckEditThird = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.patternLookUpItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupThree = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemThree = new DevExpress.XtraLayout.LayoutControlItem();
            this.treeListItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(WaitForm1), true, true);
            this.saveFileDialog = new DevExpress.XtraEditors.XtraSaveFileDialog(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookUpSecond)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlTwo)).BeginInit();
            this.layoutControlTwo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupTwo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTwo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternLookUp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryPatternLookUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flagCheckEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCheckEditThird)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternLookUpItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupThree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemThree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListItem)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.Controller = this.barAndDockingController;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.refreshButton,
            this.closeButton,
            this.updateButton,
            this.settingsButton,
            this.helpButton,
            this.exportButton,
            this.selectAllButton,
            this.clearSelectionButton,
            this.downloadButton,
            this.reloadButton,
            this.logButton,
            this.browseButton});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 13;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage});
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl.ShowQatLocationSelector = false;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(974, 158);
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            // 
            // refreshButton
            // 
            this.refreshButton.Caption = "Cancel Download";
            this.refreshButton.Id = 1;
            this.refreshButton.ImageOptions.Image = global::PelteDex.Properties.Resources.Update_Products_Ribbon_btn1_16x16;
            this.refreshButton.ImageOptions.LargeImage = global::PelteDex.Properties.Resources.Update_Products_Ribbon_btn1_32x32;
            this.refreshButton.Name = "cancelItem";
            this.refreshButton.ItemClick += this.HandleUpdateClick;
            // 
            // closeButton
            // 
            this.closeButton.Caption = ResourceStrings.GetString(271229439);
            this.closeButton.Id = 2;
            this.closeButton.Name = ResourceStrings.GetString(271229439);
            this.closeButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.closeButton.ItemClick += (sender, e) =>
            {
	            this.gridView.BeginUpdate();
	            this.gridView.BestFitColumns(true);
	            this.gridView.EndUpdate();
            };
            // 
            // updateButton
            // 
            this.updateButton.Caption = "Close";
            this.updateButton.Id = 3;
            this.updateButton.ImageOptions.Image = global::PelteDex.Properties.Resources.Close_Ribbon_btn2_32x32;
            this.updateButton.ImageOptions.LargeImage = global::PelteDex.Properties.Resources.Close_Ribbon_btn2_32x32;
            this.updateButton.Name = "openHelpItem";
            this.updateButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.updateButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.updateButton.ItemClick += this.HandleCloseClick;
            // 
            // settingsButton
            // 
            this.settingsButton.Caption = "Update Product Family";
            this.settingsButton.Id = 4;
            this.settingsButton.ImageOptions.Image = global::PelteDex.Properties.Resources.Update_Product_Family_ribbon_btn1_16x16;
            this.settingsButton.ImageOptions.LargeImage = global::PelteDex.Properties.Resources.Update_Product_Family_ribbon_btn1_32x32;
            this.settingsButton.Name = "downloadOrCancelButton";
            this.settingsButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.settingsButton.ItemClick += this.HandleUpdateClick;
            // 
            // helpButton
            // 
            this.helpButton.Caption = "Rescan Project";
            this.helpButton.Id = 5;
            this.helpButton.ImageOptions.Image = global::PelteDex.Properties.Resources.Rescan_Project_Ribbon_btn1_16x16;
            this.helpButton.ImageOptions.LargeImage = global::PelteDex.Properties.Resources.Rescan_Project_Ribbon_btn1_32x32;
            this.helpButton.Name = "downloadOnlyButton";
            this.helpButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.helpButton.ItemClick += this.OnReloadItemClick;
            // 
            // exportButton
            // 
            this.exportButton.Caption = "Report An Issue";
            this.exportButton.Id = 6;
            this.exportButton.ImageOptions.Image = global::PelteDex.Properties.Resources.Report_An_Issue_Ribbon_btn1_16x16;
            this.exportButton.ImageOptions.LargeImage = global::PelteDex.Properties.Resources.Report_An_Issue_Ribbon_btn1_32x32;
            this.exportButton.Name = "downloadSinceLastUpdateButton";
            this.exportButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // selectAllButton
            // 
            this.selectAllButton.Caption = ResourceStrings.GetString(271231783);
            this.selectAllButton.Id = 7;
            this.selectAllButton.Name = ResourceStrings.GetString(271231783);
            this.selectAllButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.selectAllButton.ItemClick += this.OnRefreshClicked;
            // 
            // clearSelectionButton
            // 
            this.clearSelectionButton.Caption = ResourceStrings.GetString(271231756);
            this.clearSelectionButton.Id = 8;
            this.clearSelectionButton.Name = ResourceStrings.GetString(271231756);
            this.clearSelectionButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.clearSelectionButton.ItemClick += this.OnUpdateClick;
            // 
            // downloadButton
            // 
            this.downloadButton.Caption = ResourceStrings.GetString(271229031);
            this.downloadButton.Id = 9;
            this.downloadButton.ImageOptions.Image = global::PelteDex.Properties.Resources.Export_Excel_Ribbon_btn1_16x16;
            this.downloadButton.ImageOptions.LargeImage = global::PelteDex.Properties.Resources.Export_Excel_Ribbon_btn1_32x32;
            this.downloadButton.Name = ResourceStrings.GetString(271231865);
            this.downloadButton.ItemClick += this.OnSaveClick;
            // 
            // reloadButton
            // 
            this.reloadButton.Caption = ResourceStrings.GetString(271231846);
            this.reloadButton.Id = 10;
            this.reloadButton.ImageOptions.Image = global::PelteDex.Properties.Resources.Select_All_Ribbon_btn1_16x16;
            this.reloadButton.ImageOptions.LargeImage = global::PelteDex.Properties.Resources.Select_All_Ribbon_btn1_32x32;
            this.reloadButton.Name = ResourceStrings.GetString(271231831);
            this.reloadButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.reloadButton.ItemClick += (sender, e) =>
            {
	            this.SelectAllProducts();
            };
            // 
            // logButton
            // 
            this.logButton.Caption = ResourceStrings.GetString(271231156);
            this.logButton.Id = 11;
            this.logButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(271231143))));
            this.logButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(271231217))));
            this.logButton.Name = ResourceStrings.GetString(271231032);
            this.logButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.logButton.ItemClick += this.OnItemClick;
            // 
            // browseButton
            // 
            this.browseButton.Caption = ResourceStrings.GetString(271231007);
            this.browseButton.Id = 12;
            this.browseButton.ImageOptions.Image = global::PelteDex.Properties.Resources.Rescan_Project_Ribbon_btn1_32x32;
            this.browseButton.Name = ResourceStrings.GetString(271230979);
            this.browseButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.browseButton.ItemClick += this.OnReloadItemClick;
            // 
            // ribbonPage
            // 
            this.ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup,
            this.ribbonPageGroupThree,
            this.ribbonPageGroupTwo});
            this.ribbonPage.Name = "ribbonPage1";
            this.ribbonPage.Text = "ribbonPage1";
            // 
            // ribbonPageGroup
            // 
            this.ribbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup.ItemLinks.Add(this.updateButton);
            this.ribbonPageGroup.ItemLinks.Add(this.helpButton);
            this.ribbonPageGroup.ItemLinks.Add(this.browseButton);
            this.ribbonPageGroup.ItemLinks.Add(this.settingsButton);
            this.ribbonPageGroup.ItemLinks.Add(this.refreshButton);
            this.ribbonPageGroup.ItemLinks.Add(this.closeButton);
            this.ribbonPageGroup.ItemLinks.Add(this.selectAllButton);
            this.ribbonPageGroup.ItemLinks.Add(this.clearSelectionButton);
            this.ribbonPageGroup.ItemLinks.Add(this.reloadButton);
            this.ribbonPageGroup.ItemLinks.Add(this.logButton);
            this.ribbonPageGroup.Name = "ribbonPageGroup1";
            this.ribbonPageGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroup.Text = "Axis Product Browser";
            // 
            // ribbonPageGroupThree
            // 
            this.ribbonPageGroupThree.ItemLinks.Add(this.downloadButton);
            this.ribbonPageGroupThree.Name = "ribbonPageGroup3";
            this.ribbonPageGroupThree.Text = "Export Excel";
            // 
            // ribbonPageGroupTwo
            // 
            this.ribbonPageGroupTwo.AllowTextClipping = false;
            this.ribbonPageGroupTwo.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroupTwo.ItemLinks.Add(this.exportButton);
            this.ribbonPageGroupTwo.Name = "ribbonPageGroup2";
            this.ribbonPageGroupTwo.Text = " ";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 695);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            this.ribbonStatusBar.Size = new System.Drawing.Size(974, 24);
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.BackColor = System.Drawing.Color.White;
            this.layoutControl.Controls.Add(this.treeList);
            this.layoutControl.Controls.Add(this.layoutControlTwo);
            this.layoutControl.Controls.Add(this.patternLookUp);
            this.layoutControl.Controls.Add(this.dataGrid);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 158);
            this.layoutControl.Name = "layoutControl2";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(863, 167, 650, 400);
            this.layoutControl.Root = this.layoutControlGroup;
            this.layoutControl.Size = new System.Drawing.Size(974, 537);
            this.layoutControl.TabIndex = 2;
            this.layoutControl.Text = "layoutControl2";
            // 
            // treeList
            // 
            this.treeList.Location = new System.Drawing.Point(2, 26);
            this.treeList.MenuManager = this.ribbonControl;
            this.treeList.Name = "productTreeList";
            this.treeList.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.treeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.treeList.OptionsFind.AlwaysVisible = true;
            this.treeList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.treeList.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.treeList.OptionsView.RootCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Check;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryLookUpSecond,
            this.repositoryButtonEdit});
            this.treeList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.treeList.Size = new System.Drawing.Size(970, 123);
            this.treeList.TabIndex = 8;
            this.treeList.CustomNodeCellEdit += (sender, e) =>
            {
	            if (e.Node.Id < 0)
	            {
		            return;
	            }
	            if (e.Column.FieldName == nameof(ProductNew.SelectedSymbol))
	            {
		            e.RepositoryItem = this.repositoryLookUpSecond;
	            }
	            if (e.Node.HasChildren)
	            {
		            if (e.Node.Nodes.FirstNode.HasChildren)
		            {
			            if (e.Column.FieldName == nameof(ProductNew.Replacement))
			            {
				            e.RepositoryItem = null; // nested families, leave colum blank
			            }
		            }
		            else
		            {
			            if (e.Column.FieldName == nameof(ProductNew.Replacement))
			            {
				            e.RepositoryItem = this.repositoryButtonEdit;
			            }
		            }
	            }
	            else // has no children
	            {
		            if (e.Column.FieldName == nameof(ProductNew.Replacement))
		            {
			            e.RepositoryItem = this.repositoryButtonEdit;
		            }
	            }

	            if (e.Column.FieldName == nameof(ProductNew.SelectedSymbol))
	            {
		            ProductNew product = (sender as TreeList).GetRow(e.Node.Id) as ProductNew;
		            var lookup = new RepositoryItemLookUpEdit();
		            lookup.Buttons.Add(new EditorButton(ButtonPredefines.Glyph));
		            lookup.Buttons[1].Image = (System.Drawing.Image)new System.ComponentModel.ComponentResourceManager(typeof(ZalbeNo)).GetObject(ResourceStrings.GetString(271231690));
		            this.treeList.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
		            lookup.DataSource = product.SymbolNames;
		            lookup.AsComboBox(nameof(FamilySymbolSelection.SymbolName), nameof(FamilySymbolSelection.SymbolName), false, false);
		            lookup.DisplayMember = nameof(FamilySymbolSelection.SymbolName);
		            e.RepositoryItem = lookup;
		            lookup.EditValueChanged += (editor, args) =>
		            {
			            var lookUpEdit = editor as LookUpEdit;
			            var nodeToUpdate = this.treeList.FocusedNode; // this seems to act more like `Selected Node`
			            if (this.treeList.GetRow(nodeToUpdate.Id) is ProductNew myProduct)
			            {
				            if (myProduct.IsCategory)
				            {
					            // Update all child/children as well
					            if (this.treeList.DataSource is BindingList<ProductNew> allProducts)
					            {
						            var groupedProducts = allProducts.Where(item => item.SelectedSymbol == myProduct.SelectedSymbol).ToList();
						            if (groupedProducts.Where(item => !item.IsCategory).Count() > 0)
						            {
							            foreach (var gProduct in groupedProducts)
							            {
								            if (lookUpEdit.EditValue is FamilySymbolSelection symbol)
								            {
									            gProduct.SelectedSymbol = symbol;
								            }

								            gProduct.SymbolNames = myProduct.SymbolNames;
							            }
						            }
					            }
				            }

				            this.RefreshParentNode(nodeToUpdate);
				            this.treeList.RefreshNode(nodeToUpdate);
			            }

			            this.treeList.PostEditor();
			            this.treeList.BestFitColumns();
		            };
		            lookup.ButtonClick += this.OnLookUpButtonPressed;
	            }
            };
			
	        this.treeList.NodeChanged += (sender, e) =>
			{
				var product = this.treeList.GetDataRecordByNode(e.Node) as ProductNew;
				if (product != null)
				{
					product.Selected = e.Node.Checked;
				}
			};
			this.treeList.CustomColumnDisplayText += this.OnCustomColumnDisplayText;
			this.treeList.CustomDrawNodeCell += this.OnCustomDrawNodeCell;
			this.treeList.CellValueChanged += this.OnCellValueChanged;
            // 
            // repositoryLookUpSecond
            // 
            this.repositoryLookUpSecond.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryLookUpSecond.AutoHeight = false;
            editorButtonImageOptions1.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(271231690))));
            this.repositoryLookUpSecond.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.repositoryLookUpSecond.ContextImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryLookUpSecond.Name = "mfgRepository";
            this.repositoryLookUpSecond.NullText = "";
			this.repositoryLookUpSecond.SelectionChanged += this.OnPopupSelectionChanged;
			this.repositoryLookUpSecond.ButtonClick += this.ApplyReplacementToNode;
            this.repositoryLookUpSecond.EditValueChanged += this.OnBestFitTreeList;
            // 
            // repositoryButtonEdit
            // 
            this.repositoryButtonEdit.Appearance.Options.UseImage = true;
            this.repositoryButtonEdit.AutoHeight = false;
            editorButtonImageOptions2.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(271231455))));
            serializableAppearanceObject5.Options.UseImage = true;
            serializableAppearanceObject6.Options.UseImage = true;
            serializableAppearanceObject7.Options.UseImage = true;
            serializableAppearanceObject8.Options.UseImage = true;
            this.repositoryButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Select File", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.repositoryButtonEdit.Name = "editFamilyRepository";
            this.repositoryButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryButtonEdit.CustomDrawButton += this.OnCustomDrawButton;
            this.repositoryButtonEdit.ButtonClick += this.ApplyReplacementToNode;
            // 
            // layoutControlTwo
            // 
            this.layoutControlTwo.AllowCustomization = false;
            this.layoutControlTwo.Controls.Add(this.statusLabel);
            this.layoutControlTwo.Location = new System.Drawing.Point(3, 379);
            this.layoutControlTwo.Name = "layoutControl3";
            this.layoutControlTwo.Root = this.layoutControlGroupTwo;
            this.layoutControlTwo.Size = new System.Drawing.Size(968, 155);
            this.layoutControlTwo.TabIndex = 7;
            this.layoutControlTwo.Text = "layoutControl3";
            // 
            // statusLabel
            // 
            this.statusLabel.AllowHtmlString = true;
            this.statusLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.statusLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.statusLabel.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusLabel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(271231348))));
            this.statusLabel.Location = new System.Drawing.Point(2, 2);
            this.statusLabel.Name = "guidanceLabel";
            this.statusLabel.Size = new System.Drawing.Size(964, 20);
            this.statusLabel.StyleController = this.layoutControlTwo;
            this.statusLabel.TabIndex = 6;
            this.statusLabel.Text = "guidanceLabel";
            // 
            // layoutControlGroupTwo
            // 
            this.layoutControlGroupTwo.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupTwo.GroupBordersVisible = false;
            this.layoutControlGroupTwo.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemTwo,
            this.emptySpaceItem});
            this.layoutControlGroupTwo.Name = "Root";
            this.layoutControlGroupTwo.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupTwo.Size = new System.Drawing.Size(968, 155);
            this.layoutControlGroupTwo.TextVisible = false;
            // 
            // layoutControlItemTwo
            // 
            this.layoutControlItemTwo.Control = this.statusLabel;
            this.layoutControlItemTwo.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemTwo.Name = "layoutControlItem9";
            this.layoutControlItemTwo.Size = new System.Drawing.Size(968, 24);
            this.layoutControlItemTwo.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemTwo.TextVisible = false;
            // 
            // emptySpaceItem
            // 
            this.emptySpaceItem.AllowHotTrack = false;
            this.emptySpaceItem.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem.Name = "emptySpaceItem3";
            this.emptySpaceItem.Size = new System.Drawing.Size(968, 131);
            this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // patternLookUp
            // 
            this.patternLookUp.Location = new System.Drawing.Point(113, 2);
            this.patternLookUp.MenuManager = this.ribbonControl;
            this.patternLookUp.Name = "secondaryFilterEdit";
            this.patternLookUp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.patternLookUp.Size = new System.Drawing.Size(859, 20);
            this.patternLookUp.StyleController = this.layoutControl;
            this.patternLookUp.TabIndex = 5;
            // 
            // dataGrid
            // 
            this.dataGrid.Location = new System.Drawing.Point(2, 153);
            this.dataGrid.MainView = this.gridView;
            this.dataGrid.MenuManager = this.ribbonControl;
            this.dataGrid.Name = "productGroupingGrid";
            this.dataGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryPatternLookUp,
            this.repositoryTextEdit,
            this.repositoryComboBox,
            this.repositoryCheckEdit,
            this.flagCheckEditor,
            this.repositoryCheckEditThird});
            this.dataGrid.Size = new System.Drawing.Size(970, 221);
            this.dataGrid.TabIndex = 4;
            this.dataGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.GridControl = this.dataGrid;
            this.gridView.Name = "productGridView";
            this.gridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gridView.OptionsDetail.EnableMasterViewMode = false;
            this.gridView.OptionsView.AutoCalcPreviewLineCount = true;
            this.gridView.OptionsView.ColumnAutoWidth = false;
            this.gridView.OptionsView.ShowPreview = true;
            this.gridView.CustomDrawGroupPanel += this.OnCustomFontDraw;
            this.gridView.CustomDrawColumnHeader += (sender, e) =>
			{
				// set font label size for column headers
				e.Appearance.Font = GetCachedFont(e.Appearance.Font);
			};
			this.gridView.CustomDrawRowIndicator += this.OnRowIndicatorFontDraw;
			this.gridView.CustomDrawCell += this.OnRowCellFontDraw;
			this.gridView.CustomDrawRowFooterCell += this.OnFooterCellFontDrawSecond;
			this.gridView.CustomDrawFooterCell += this.OnFooterCellFontDraw;
			this.gridView.CustomDrawRowPreview += this.OnRowObjectFontDrawFourth;
			this.gridView.CustomDrawGroupRow += this.OnRowObjectFontDrawSecond;
			this.gridView.CustomDrawGroupRowCell += this.OnRowGroupCellFontDraw;
			this.gridView.CustomDrawRowFooter += this.OnRowObjectFontDrawThird;
			this.gridView.CustomDrawFooter += this.OnRowObjectFontDraw;
			this.gridView.CustomDrawViewCaption += this.OnCustomFontDraw;
            this.gridView.CellValueChanged += this.OnSelectCheckChanged;
			this.gridView.CustomDrawFilterPanel += this.OnCustomObjectFontDraw;
            //
            // repositoryPatternLookUp
            // 
            this.repositoryPatternLookUp.AutoHeight = false;
            this.repositoryPatternLookUp.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
            editorButtonImageOptions3.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(271234799))));
            this.repositoryPatternLookUp.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", nameof(ProductNew.Replacement), null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.repositoryPatternLookUp.Name = "lookUpEditRepository";
            this.repositoryPatternLookUp.NullText = "";
            this.repositoryPatternLookUp.ButtonClick += (sender, e) =>
            {
				if (e.Button.Kind == ButtonPredefines.Glyph) this.SelectReplacementSymbol(sender, e);
            };
            this.repositoryPatternLookUp.EditValueChanged += (sender, e) =>
            {
            };
			// 
			// repositoryTextEdit
			// 
			this.repositoryTextEdit.AutoHeight = false;
            this.repositoryTextEdit.Name = "readOnlyRepository";
			this.repositoryTextEdit.ReadOnly = true;
			// 
			// repositoryComboBox
			// 
			this.repositoryComboBox.AutoHeight = false;
			this.repositoryComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryComboBox.Name = "repositoryItemComboBox1";
			this.repositoryComboBox.EditValueChanged += this.OnSelectCheckChanged;
			// 
			// repositoryCheckEdit
			// 
			this.repositoryCheckEdit.AutoHeight = false;
			this.repositoryCheckEdit.Name = "repositoryItemCheckEdit1";
			this.repositoryCheckEdit.EditValueChanged += this.OnSelectCheckChanged;
			// 
			// flagCheckEditor
			// 
			this.flagCheckEditor.AutoHeight = false;
			this.flagCheckEditor.Name = "repositoryItemCheckEdit2";
			this.flagCheckEditor.ReadOnly = true;
			// 
			// repositoryCheckEditThird
			// 
			this.repositoryCheckEditThird.AutoHeight = false;
			this.repositoryCheckEditThird.Name = "repositoryItemCheckEdit3";
			// 
			// layoutControlGroup
			// 
			this.layoutControlGroup.AppearanceGroup.ForeColor = System.Drawing.Color.White;
			this.layoutControlGroup.AppearanceGroup.Options.UseBorderColor = true;
			this.layoutControlGroup.AppearanceGroup.Options.UseForeColor = true;
			this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup.GroupBordersVisible = false;
			this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem,
            this.patternLookUpItem,
            this.layoutControlGroupThree,
            this.treeListItem});
			this.layoutControlGroup.Name = "Root";
			this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup.Size = new System.Drawing.Size(974, 537);
			this.layoutControlGroup.TextVisible = false;
			// 
			// layoutControlItem
			// 
			this.layoutControlItem.Control = this.dataGrid;
			this.layoutControlItem.Location = new System.Drawing.Point(0, 151);
			this.layoutControlItem.Name = "layoutControlItem5";
			this.layoutControlItem.Size = new System.Drawing.Size(974, 225);
			this.layoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem.TextVisible = false;
			this.layoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// patternLookUpItem
			// 
			this.patternLookUpItem.Control = this.patternLookUp;
			this.patternLookUpItem.Location = new System.Drawing.Point(0, 0);
			this.patternLookUpItem.Name = "layoutControlItem7";
			this.patternLookUpItem.Size = new System.Drawing.Size(974, 24);
			this.patternLookUpItem.TextSize = new System.Drawing.Size(99, 13);
			this.patternLookUpItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// layoutControlGroupThree
			// 
			this.layoutControlGroupThree.AllowDrawBackground = false;
			this.layoutControlGroupThree.AppearanceGroup.BackColor = System.Drawing.Color.White;
			this.layoutControlGroupThree.AppearanceGroup.BackColor2 = System.Drawing.Color.White;
			this.layoutControlGroupThree.AppearanceGroup.BorderColor = System.Drawing.Color.Red;
			this.layoutControlGroupThree.AppearanceGroup.Options.UseBackColor = true;
			this.layoutControlGroupThree.AppearanceGroup.Options.UseBorderColor = true;
			this.layoutControlGroupThree.AppearanceGroup.Options.UseForeColor = true;
			this.layoutControlGroupThree.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItemThree});
			this.layoutControlGroupThree.Location = new System.Drawing.Point(0, 376);
			this.layoutControlGroupThree.Name = "layoutControlGroup1";
			this.layoutControlGroupThree.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroupThree.Size = new System.Drawing.Size(974, 161);
			this.layoutControlGroupThree.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroupThree.TextVisible = false;
			this.layoutControlGroupThree.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// layoutControlItemThree
			// 
			this.layoutControlItemThree.Control = this.layoutControlTwo;
			this.layoutControlItemThree.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItemThree.Name = "layoutControlItem8";
			this.layoutControlItemThree.Size = new System.Drawing.Size(972, 159);
			this.layoutControlItemThree.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemThree.TextVisible = false;
			this.layoutControlItemThree.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// treeListItem
			// 
			this.treeListItem.Control = this.treeList;
			this.treeListItem.Location = new System.Drawing.Point(0, 24);
			this.treeListItem.Name = "layoutControlItem10";
			this.treeListItem.Size = new System.Drawing.Size(974, 127);
			this.treeListItem.TextSize = new System.Drawing.Size(0, 0);
			this.treeListItem.TextVisible = false;
			// 
			// splashScreenManager
			// 
			this.splashScreenManager.ClosingDelay = 500;
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.Filter = "Excel Files|.xlsx";
			this.saveFileDialog.FileOk += (sender, e) =>
			{
				try
				{
					var options = new DevExpress.XtraPrinting.XlsxExportOptionsEx()
					{
						AllowGrouping = DevExpress.Utils.DefaultBoolean.False
					};

					if (File.Exists(this.saveFileDialog.FileName))
					{
						File.Delete(this.saveFileDialog.FileName); // overwrite previous file
					}

					this.gridView.ExportToXlsx(this.saveFileDialog.FileName);
				}
				catch (Exception ex)
				{
					ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
					logger.Error("Error while saving file: " + ex.Message);
					XtraMessageBox.Show(ex.Message);
				}
			};
			// 
			// ZalbeNo
			// 
			this.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(974, 719);
			this.Controls.Add(this.layoutControl);
			this.Controls.Add(this.ribbonStatusBar);
			this.Controls.Add(this.ribbonControl);
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ZalbeNo.IconOptions.Icon")));
			this.MinimumSize = new System.Drawing.Size(558, 473);
			this.Name = "ZalbeNo";
			this.Ribbon = this.ribbonControl;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.StatusBar = this.ribbonStatusBar;
			this.Text = "Axis Product Browser";
			this.Load += this.OnGridShown;
			this.Shown += this.OnLoadValues;
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
			this.layoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryLookUpSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryButtonEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlTwo)).EndInit();
			this.layoutControlTwo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupTwo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTwo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.patternLookUp.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryPatternLookUp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryTextEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flagCheckEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryCheckEditThird)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.patternLookUpItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupThree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemThree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeListItem)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

	    #endregion
    }

}

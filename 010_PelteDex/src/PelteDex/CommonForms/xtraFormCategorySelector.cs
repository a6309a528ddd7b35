/*
 * Shows a modal dialog with two checkbox trees. One is for collision categories and one is for
 * subzone categories. On Load, both are filled from the collidable categories of the Revit
 * document given to the constructor. Load reads the stored settings, adds one node per category
 * name, sorts both trees, and checks nodes whose category id is in the stored list. When a stored
 * list is empty, it checks the defaults, saves and reloads the settings. Select All, Select None
 * and Set Defaults only change checks, and nothing is written until OK runs SaveSelection, so
 * Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions;
using PelteDex.Classes;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Point = System.Drawing.Point;

namespace PelteDex.CommonForms {
  public class xtraFormCategorySelector : XtraForm {
    #region Private Variables
    private DevExpress.XtraLayout.LayoutControl layoutControlMain;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupRoot;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemButtons;
    /// <summary>
    /// Each top-level node carries an RCategory in column 0. The default setters and SaveSelection
    /// cast that value, so any node added elsewhere must keep one there.
    /// </summary>
    private DevExpress.XtraTreeList.TreeList treeListCollision;
    private DevExpress.XtraTab.XtraTabControl xtraTabControlCategories;
    private DevExpress.XtraTab.XtraTabPage xtraTabCollision;
    private DevExpress.XtraLayout.LayoutControl layoutControlCollision;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupCollision;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemCollisionTree;
    private DevExpress.XtraTab.XtraTabPage xtraTabSubZone;
    private DevExpress.XtraLayout.LayoutControl layoutControlSubZone;
    private DevExpress.XtraTreeList.TreeList treeListSubZone;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupSubZone;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemSubZoneTree;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemTabControl;
    private SimpleButton simpleButtonOk;
    private SimpleButton simpleButtonCancel;
    private SimpleButton simpleButtonSelectAll;
    private SimpleButton simpleButtonSelectNone;
    private SimpleButton simpleButtonSetDefaults;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemOk;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemCancel;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemOkCancel;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemMiddle;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectAll;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectNone;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemSetDefaults;
    private DevExpress.XtraTreeList.TreeList treeListCollisionTab;
    private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroupCategories;
    private DevExpress.XtraLayout.LayoutControlGroup layoutGroupCollisionTab;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemCollisionTab;
    private DevExpress.XtraTreeList.TreeList treeListSubZoneTab;
    private DevExpress.XtraLayout.LayoutControlGroup layoutGroupSubZoneTab;
    private DevExpress.XtraLayout.LayoutControlItem layoutItemSubZoneTab;
    #endregion

    #region Properties
    private List<int> currentSelection = new List<int>();

    /// <summary>
    /// The getter hands out the field itself, not a copy, and the setter replaces it outright, so a
    /// null can be stored.
    /// </summary>
    public List<int> CurrentSelection {
      get => currentSelection;
      set => currentSelection = value;
    }
    #endregion

    #region Constructors
    public xtraFormCategorySelector(Document doc) {
      InitializeComponent();
      // The Load handler wired in InitializeComponent reads this field. It runs only when the form
      // is shown, which is after this assignment.
      document = doc;
    }

    private Document document = null;
    #endregion

    /// <summary>
    /// Forces the tree to build its nodes, then sorts ascending by every column with focus cleared.
    /// It then focuses the first visible node so the list opens at its top.
    /// </summary>
    private void SortTreeList(TreeList treeList) {
      treeList.ForceInitialize();
      treeList.BeginSort();
      treeList.SetFocusedNode(null);
      foreach (TreeListColumn column in treeList.Columns) column.SortOrder = SortOrder.Ascending;
      treeList.EndSort();
      treeList.ForceInitialize();
      treeList.BeginUpdate();
      treeList.SetFocusedNode(treeList.GetNodeByVisibleIndex(0));
      treeList.EndUpdate();
    }

    /// <summary>
    /// Check the default collision detection categories
    /// </summary>
    private void SetDefaultCollisionCategories() {
      // Clearing first makes the result exactly the defaults, rather than the defaults added on
      // top of the user's checks.
      treeListCollision.UncheckAll();
      foreach (var v in PelteDex.PridaDor.Functions.HelperFunctions.GetDefaultObstacleCategories()) {
        // Only top-level nodes are searched, and a default missing from the tree is skipped. With
        // three defaults and two present, only two nodes get checked.
        var n = treeListCollision.Nodes.Where(node => ((RCategory)node.GetValue(0)).Category.Id.IntegerValue == (int)v).FirstOrDefault();
        if (n == null) {
          continue;
        }

        n.Checked = true;
      }
    }
    /// <summary>
    /// Check the default subzone categories
    /// </summary>
    private void SetDefaultSubZoneCategories() {
      treeListSubZone.UncheckAll();
      foreach (var v in PelteDex.PridaDor.Functions.HelperFunctions.GetDefaultSubZoneCategories()) {
        // Matching works as in the collision tree, by the category's integer id, but against the
        // subzone defaults.
        TreeListNode n = treeListSubZone.Nodes.Where(node => ((RCategory)node.GetValue(0)).Category.Id.IntegerValue == (int)v).FirstOrDefault();
        if (n == null) {
          continue;
        }

        n.Checked = true;
      }
    }

    private void SelectAll_Click(object sender, EventArgs e) {
      // The tab is picked by its caption, which must match the Text given to the tab pages in
      // InitializeComponent. Any other caption makes the click do nothing.
      if (xtraTabControlCategories.SelectedTabPage.Text == "Collision Categories") {
        treeListCollision.CheckAll();
      }
      else if (xtraTabControlCategories.SelectedTabPage.Text == "Subzone Categories") {
        treeListSubZone.CheckAll();
      }
    }
    private void SelectNone_Click(object sender, EventArgs e) {
      if (xtraTabControlCategories.SelectedTabPage.Text == "Collision Categories") {
        treeListCollision.UncheckAll();
      }
      else if (xtraTabControlCategories.SelectedTabPage.Text == "Subzone Categories") {
        treeListSubZone.UncheckAll();
      }
    }

    private void Ok_Click(object sender, EventArgs e) {
      // The button's DialogResult.OK closes the modal dialog after this handler. Cancel has no
      // click handler, so its click stores nothing.
      SaveSelection();
    }

    #region Overrides
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      layoutControlMain = new DevExpress.XtraLayout.LayoutControl();
      xtraTabControlCategories = new DevExpress.XtraTab.XtraTabControl();
      xtraTabCollision = new DevExpress.XtraTab.XtraTabPage();
      layoutControlCollision = new DevExpress.XtraLayout.LayoutControl();
      treeListCollision = new DevExpress.XtraTreeList.TreeList();
      layoutControlGroupCollision = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutItemCollisionTree = new DevExpress.XtraLayout.LayoutControlItem();
      xtraTabSubZone = new DevExpress.XtraTab.XtraTabPage();
      layoutControlSubZone = new DevExpress.XtraLayout.LayoutControl();
      treeListSubZone = new DevExpress.XtraTreeList.TreeList();
      layoutControlGroupSubZone = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutItemSubZoneTree = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlGroupRoot = new DevExpress.XtraLayout.LayoutControlGroup();
      emptySpaceItemButtons = new DevExpress.XtraLayout.EmptySpaceItem();
      layoutItemTabControl = new DevExpress.XtraLayout.LayoutControlItem();
      simpleButtonOk = new SimpleButton();
      simpleButtonCancel = new SimpleButton();
      layoutItemOk = new DevExpress.XtraLayout.LayoutControlItem();
      layoutItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
      emptySpaceItemOkCancel = new DevExpress.XtraLayout.EmptySpaceItem();
      emptySpaceItemMiddle = new DevExpress.XtraLayout.EmptySpaceItem();
      simpleButtonSelectAll = new SimpleButton();
      simpleButtonSelectNone = new SimpleButton();
      layoutItemSelectAll = new DevExpress.XtraLayout.LayoutControlItem();
      layoutItemSelectNone = new DevExpress.XtraLayout.LayoutControlItem();
      simpleButtonSetDefaults = new SimpleButton();
      layoutItemSetDefaults = new DevExpress.XtraLayout.LayoutControlItem();
      treeListCollisionTab = new DevExpress.XtraTreeList.TreeList();
      tabbedControlGroupCategories = new DevExpress.XtraLayout.TabbedControlGroup();
      layoutGroupCollisionTab = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutItemCollisionTab = new DevExpress.XtraLayout.LayoutControlItem();
      layoutGroupSubZoneTab = new DevExpress.XtraLayout.LayoutControlGroup();
      treeListSubZoneTab = new DevExpress.XtraTreeList.TreeList();
      layoutItemSubZoneTab = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)layoutControlMain).BeginInit();
      layoutControlMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)xtraTabControlCategories).BeginInit();
      xtraTabControlCategories.SuspendLayout();
      xtraTabCollision.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)layoutControlCollision).BeginInit();
      layoutControlCollision.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)treeListCollision).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroupCollision).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemCollisionTree).BeginInit();
      xtraTabSubZone.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)layoutControlSubZone).BeginInit();
      layoutControlSubZone.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)treeListSubZone).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroupSubZone).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSubZoneTree).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroupRoot).BeginInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItemButtons).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemTabControl).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemOk).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemCancel).BeginInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItemOkCancel).BeginInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItemMiddle).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSelectAll).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSelectNone).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSetDefaults).BeginInit();
      ((System.ComponentModel.ISupportInitialize)treeListCollisionTab).BeginInit();
      ((System.ComponentModel.ISupportInitialize)tabbedControlGroupCategories).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutGroupCollisionTab).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemCollisionTab).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutGroupSubZoneTab).BeginInit();
      ((System.ComponentModel.ISupportInitialize)treeListSubZoneTab).BeginInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSubZoneTab).BeginInit();
      SuspendLayout();
      // 
      // layoutControlMain
      // 
      layoutControlMain.AllowCustomization = false;
      layoutControlMain.Controls.Add(xtraTabControlCategories);
      layoutControlMain.Controls.Add(simpleButtonOk);
      layoutControlMain.Controls.Add(simpleButtonCancel);
      layoutControlMain.Controls.Add(simpleButtonSelectAll);
      layoutControlMain.Controls.Add(simpleButtonSelectNone);
      layoutControlMain.Controls.Add(simpleButtonSetDefaults);
      layoutControlMain.Controls.Add(treeListCollisionTab);
      layoutControlMain.Controls.Add(treeListSubZoneTab);
      layoutControlMain.Dock = DockStyle.Fill;
      layoutControlMain.Location = new Point(0, 0);
      layoutControlMain.Margin = new Padding(3, 2, 3, 2);
      layoutControlMain.Name = "bxw";
      layoutControlMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1035, 338, 1125, 576);
      layoutControlMain.Root = layoutControlGroupRoot;
      layoutControlMain.Size = new Size(498, 368);
      layoutControlMain.TabIndex = 0;
      layoutControlMain.Text = "Select Categories";
      // 
      // xtraTabControlCategories
      // 
      xtraTabControlCategories.Location = new Point(12, 176);
      xtraTabControlCategories.Margin = new Padding(3, 2, 3, 2);
      xtraTabControlCategories.Name = "bya";
      xtraTabControlCategories.SelectedTabPage = xtraTabCollision;
      xtraTabControlCategories.Size = new Size(474, 153);
      xtraTabControlCategories.TabIndex = 10;
      xtraTabControlCategories.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]{xtraTabCollision,
            xtraTabSubZone});
      // 
      // xtraTabCollision
      // 
      xtraTabCollision.Controls.Add(layoutControlCollision);
      xtraTabCollision.Margin = new Padding(3, 2, 3, 2);
      xtraTabCollision.Name = "xtraTabCollision";
      xtraTabCollision.Size = new Size(472, 128);
      xtraTabCollision.Text = "Collision Categories";
      // 
      // layoutControlCollision
      // 
      layoutControlCollision.AllowCustomization = false;
      layoutControlCollision.Controls.Add(treeListCollision);
      layoutControlCollision.Dock = DockStyle.Fill;
      layoutControlCollision.Location = new Point(0, 0);
      layoutControlCollision.Margin = new Padding(3, 2, 3, 2);
      layoutControlCollision.Name = "xtraLayoutControl1";
      layoutControlCollision.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1677, 511, 650, 400);
      layoutControlCollision.Root = layoutControlGroupCollision;
      layoutControlCollision.Size = new Size(472, 128);
      layoutControlCollision.TabIndex = 0;
      layoutControlCollision.Text = "xtraLayoutControl1";
      // 
      // treeListCollision
      // 
      treeListCollision.Location = new Point(12, 12);
      treeListCollision.Margin = new Padding(3, 2, 3, 2);
      treeListCollision.MinWidth = 17;
      treeListCollision.Name = "uc";
      treeListCollision.Size = new Size(448, 104);
      treeListCollision.TabIndex = 7;
      treeListCollision.TreeLevelWidth = 15;
      // 
      // layoutControlGroupCollision
      // 
      layoutControlGroupCollision.AllowCustomizeChildren = false;
      layoutControlGroupCollision.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      layoutControlGroupCollision.GroupBordersVisible = false;
      layoutControlGroupCollision.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]{layoutItemCollisionTree});
      layoutControlGroupCollision.Name = "Root";
      layoutControlGroupCollision.Size = new Size(472, 128);
      layoutControlGroupCollision.TextVisible = false;
      // 
      // layoutItemCollisionTree
      // 
      layoutItemCollisionTree.Control = treeListCollision;
      layoutItemCollisionTree.Location = new Point(0, 0);
      layoutItemCollisionTree.Name = "layoutControlItem1";
      layoutItemCollisionTree.Size = new Size(452, 108);
      layoutItemCollisionTree.TextSize = new Size(0, 0);
      layoutItemCollisionTree.TextVisible = false;
      // 
      // xtraTabSubZone
      // 
      xtraTabSubZone.Controls.Add(layoutControlSubZone);
      xtraTabSubZone.Margin = new Padding(3, 2, 3, 2);
      xtraTabSubZone.Name = "xtraTabSubZone";
      xtraTabSubZone.Size = new Size(472, 160);
      xtraTabSubZone.Text = "Subzone Categories";
      // 
      // layoutControlSubZone
      // 
      layoutControlSubZone.AllowCustomization = false;
      layoutControlSubZone.Controls.Add(treeListSubZone);
      layoutControlSubZone.Dock = DockStyle.Fill;
      layoutControlSubZone.Location = new Point(0, 0);
      layoutControlSubZone.Margin = new Padding(3, 2, 3, 2);
      layoutControlSubZone.Name = "layoutControl1";
      layoutControlSubZone.Root = layoutControlGroupSubZone;
      layoutControlSubZone.Size = new Size(472, 160);
      layoutControlSubZone.TabIndex = 0;
      layoutControlSubZone.Text = "layoutControl1";
      // 
      // treeListSubZone
      // 
      treeListSubZone.Location = new Point(12, 12);
      treeListSubZone.Margin = new Padding(3, 2, 3, 2);
      treeListSubZone.MinWidth = 17;
      treeListSubZone.Name = "uc2";
      treeListSubZone.Size = new Size(448, 136);
      treeListSubZone.TabIndex = 4;
      treeListSubZone.TreeLevelWidth = 15;
      // 
      // layoutControlGroupSubZone
      // 
      layoutControlGroupSubZone.AllowCustomizeChildren = false;
      layoutControlGroupSubZone.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      layoutControlGroupSubZone.GroupBordersVisible = false;
      layoutControlGroupSubZone.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]{layoutItemSubZoneTree});
      layoutControlGroupSubZone.Name = "Root";
      layoutControlGroupSubZone.Size = new Size(472, 160);
      layoutControlGroupSubZone.TextVisible = false;
      // 
      // layoutItemSubZoneTree
      // 
      layoutItemSubZoneTree.Control = treeListSubZone;
      layoutItemSubZoneTree.Location = new Point(0, 0);
      layoutItemSubZoneTree.Name = "layoutControlItem1";
      layoutItemSubZoneTree.Size = new Size(452, 140);
      layoutItemSubZoneTree.TextSize = new Size(0, 0);
      layoutItemSubZoneTree.TextVisible = false;
      // 
      // layoutControlGroupRoot
      // 
      layoutControlGroupRoot.AllowCustomizeChildren = false;
      layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      layoutControlGroupRoot.GroupBordersVisible = false;
      layoutControlGroupRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]{layoutItemTabControl,
            layoutItemOk,
            layoutItemCancel,
            emptySpaceItemOkCancel,
            emptySpaceItemMiddle,
            layoutItemSelectAll,
            layoutItemSelectNone,
            layoutItemSetDefaults,
            emptySpaceItemButtons,
            tabbedControlGroupCategories});
      layoutControlGroupRoot.Name = "Root";
      layoutControlGroupRoot.Size = new Size(498, 368);
      layoutControlGroupRoot.TextVisible = false;
      // 
      // emptySpaceItemButtons
      // 
      emptySpaceItemButtons.AllowHotTrack = false;
      emptySpaceItemButtons.AppearanceItemCaption.Options.UseFont = true;
      emptySpaceItemButtons.CustomizationFormText = "emptySpaceItem1";
      emptySpaceItemButtons.Location = new Point(140, 321);
      emptySpaceItemButtons.MaxSize = new Size(13, 27);
      emptySpaceItemButtons.MinSize = new Size(13, 27);
      emptySpaceItemButtons.Name = "emptySpaceItem1";
      emptySpaceItemButtons.Size = new Size(13, 27);
      emptySpaceItemButtons.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      emptySpaceItemButtons.TextSize = new Size(0, 0);
      // 
      // layoutItemTabControl
      // 
      layoutItemTabControl.Control = xtraTabControlCategories;
      layoutItemTabControl.Location = new Point(0, 164);
      layoutItemTabControl.Name = "layoutControlItem2";
      layoutItemTabControl.Size = new Size(478, 157);
      layoutItemTabControl.Text = "layoutControlItem2";
      layoutItemTabControl.TextSize = new Size(0, 0);
      layoutItemTabControl.TextVisible = false;
      // 
      // simpleButtonOk
      // 
      simpleButtonOk.DialogResult = DialogResult.OK;
      simpleButtonOk.Location = new Point(340, 333);
      simpleButtonOk.Name = "ok";
      simpleButtonOk.Size = new Size(66, 23);
      simpleButtonOk.StyleController = layoutControlMain;
      simpleButtonOk.TabIndex = 5;
      simpleButtonOk.Text = "OK";
      simpleButtonOk.Click += new System.EventHandler(Ok_Click);
      // 
      // simpleButtonCancel
      // 
      simpleButtonCancel.DialogResult = DialogResult.Cancel;
      simpleButtonCancel.Location = new Point(420, 333);
      simpleButtonCancel.Name = "cancel";
      simpleButtonCancel.Size = new Size(66, 23);
      simpleButtonCancel.StyleController = layoutControlMain;
      simpleButtonCancel.TabIndex = 6;
      simpleButtonCancel.Text = "Cancel";
      // 
      // layoutItemOk
      // 
      layoutItemOk.AppearanceItemCaption.Font = new Font("Microsoft Sans Serif", 8.25F);
      layoutItemOk.Control = simpleButtonOk;
      layoutItemOk.ControlAlignment = ContentAlignment.TopLeft;
      layoutItemOk.CustomizationFormText = "Press to save and keep the window open";
      layoutItemOk.Location = new Point(328, 321);
      layoutItemOk.MaxSize = new Size(70, 27);
      layoutItemOk.MinSize = new Size(70, 27);
      layoutItemOk.Name = "layoutControlItem6";
      layoutItemOk.Size = new Size(70, 27);
      layoutItemOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      layoutItemOk.Text = "Press to save and keep the window open";
      layoutItemOk.TextLocation = DevExpress.Utils.Locations.Top;
      layoutItemOk.TextSize = new Size(0, 0);
      layoutItemOk.TextVisible = false;
      // 
      // layoutItemCancel
      // 
      layoutItemCancel.AppearanceItemCaption.Font = new Font("Microsoft Sans Serif", 8.25F);
      layoutItemCancel.Control = simpleButtonCancel;
      layoutItemCancel.ControlAlignment = ContentAlignment.TopLeft;
      layoutItemCancel.CustomizationFormText = "Press to cancel your changes";
      layoutItemCancel.Location = new Point(408, 321);
      layoutItemCancel.MaxSize = new Size(70, 27);
      layoutItemCancel.MinSize = new Size(70, 27);
      layoutItemCancel.Name = "layoutControlItem7";
      layoutItemCancel.Size = new Size(70, 27);
      layoutItemCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      layoutItemCancel.Text = "Press to cancel your changes";
      layoutItemCancel.TextLocation = DevExpress.Utils.Locations.Top;
      layoutItemCancel.TextSize = new Size(0, 0);
      layoutItemCancel.TextVisible = false;
      // 
      // emptySpaceItemOkCancel
      // 
      emptySpaceItemOkCancel.AllowHotTrack = false;
      emptySpaceItemOkCancel.AppearanceItemCaption.Font = new Font("Microsoft Sans Serif", 8.25F);
      emptySpaceItemOkCancel.CustomizationFormText = "emptySpaceItem1";
      emptySpaceItemOkCancel.Location = new Point(398, 321);
      emptySpaceItemOkCancel.MaxSize = new Size(10, 27);
      emptySpaceItemOkCancel.MinSize = new Size(10, 27);
      emptySpaceItemOkCancel.Name = "emptySpaceItem2";
      emptySpaceItemOkCancel.Size = new Size(10, 27);
      emptySpaceItemOkCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      emptySpaceItemOkCancel.Text = "emptySpaceItem1";
      emptySpaceItemOkCancel.TextSize = new Size(0, 0);
      // 
      // emptySpaceItemMiddle
      // 
      emptySpaceItemMiddle.AllowHotTrack = false;
      emptySpaceItemMiddle.AppearanceItemCaption.Font = new Font("Microsoft Sans Serif", 8.25F);
      emptySpaceItemMiddle.CustomizationFormText = "emptySpaceItem1";
      emptySpaceItemMiddle.Location = new Point(223, 321);
      emptySpaceItemMiddle.Name = "emptySpaceItem3";
      emptySpaceItemMiddle.Size = new Size(105, 27);
      emptySpaceItemMiddle.Text = "emptySpaceItem1";
      emptySpaceItemMiddle.TextSize = new Size(0, 0);
      // 
      // simpleButtonSelectAll
      // 
      simpleButtonSelectAll.Location = new Point(12, 333);
      simpleButtonSelectAll.Name = "unselectAll";
      simpleButtonSelectAll.Size = new Size(66, 23);
      simpleButtonSelectAll.StyleController = layoutControlMain;
      simpleButtonSelectAll.TabIndex = 5;
      simpleButtonSelectAll.Text = "Select All";
      simpleButtonSelectAll.Click += new System.EventHandler(SelectAll_Click);
      // 
      // simpleButtonSelectNone
      // 
      simpleButtonSelectNone.Location = new Point(82, 333);
      simpleButtonSelectNone.Name = "unselectAll2";
      simpleButtonSelectNone.Size = new Size(66, 23);
      simpleButtonSelectNone.StyleController = layoutControlMain;
      simpleButtonSelectNone.TabIndex = 6;
      simpleButtonSelectNone.Text = "Select None";
      simpleButtonSelectNone.Click += new System.EventHandler(SelectNone_Click);
      // 
      // layoutItemSelectAll
      // 
      layoutItemSelectAll.AppearanceItemCaption.Font = new Font("Microsoft Sans Serif", 8.25F);
      layoutItemSelectAll.Control = simpleButtonSelectAll;
      layoutItemSelectAll.ControlAlignment = ContentAlignment.TopLeft;
      layoutItemSelectAll.CustomizationFormText = "Click to select all rows";
      layoutItemSelectAll.Location = new Point(0, 321);
      layoutItemSelectAll.MaxSize = new Size(70, 27);
      layoutItemSelectAll.MinSize = new Size(70, 27);
      layoutItemSelectAll.Name = "layoutControlItem3";
      layoutItemSelectAll.Size = new Size(70, 27);
      layoutItemSelectAll.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      layoutItemSelectAll.Text = "Click to select all rows";
      layoutItemSelectAll.TextLocation = DevExpress.Utils.Locations.Top;
      layoutItemSelectAll.TextSize = new Size(0, 0);
      layoutItemSelectAll.TextVisible = false;
      // 
      // layoutItemSelectNone
      // 
      layoutItemSelectNone.AppearanceItemCaption.Font = new Font("Microsoft Sans Serif", 8.25F);
      layoutItemSelectNone.Control = simpleButtonSelectNone;
      layoutItemSelectNone.ControlAlignment = ContentAlignment.TopLeft;
      layoutItemSelectNone.CustomizationFormText = "Click to unselect all rows";
      layoutItemSelectNone.Location = new Point(70, 321);
      layoutItemSelectNone.MaxSize = new Size(70, 27);
      layoutItemSelectNone.MinSize = new Size(70, 27);
      layoutItemSelectNone.Name = "layoutControlItem4";
      layoutItemSelectNone.Size = new Size(70, 27);
      layoutItemSelectNone.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      layoutItemSelectNone.Text = "Click to unselect all rows";
      layoutItemSelectNone.TextLocation = DevExpress.Utils.Locations.Top;
      layoutItemSelectNone.TextSize = new Size(0, 0);
      layoutItemSelectNone.TextVisible = false;
      // 
      // simpleButtonSetDefaults
      // 
      simpleButtonSetDefaults.Location = new Point(165, 333);
      simpleButtonSetDefaults.Name = "dropdown";
      simpleButtonSetDefaults.Size = new Size(66, 23);
      simpleButtonSetDefaults.StyleController = layoutControlMain;
      simpleButtonSetDefaults.TabIndex = 5;
      simpleButtonSetDefaults.Text = "Set Defaults";
      simpleButtonSetDefaults.Click += new System.EventHandler((sender, e) => {
        SetDefaultCollisionCategories();
        SetDefaultSubZoneCategories();
      });
      // 
      // layoutItemSetDefaults
      // 
      layoutItemSetDefaults.AppearanceItemCaption.Font = new Font("Microsoft Sans Serif", 8.25F);
      layoutItemSetDefaults.Control = simpleButtonSetDefaults;
      layoutItemSetDefaults.ControlAlignment = ContentAlignment.TopLeft;
      layoutItemSetDefaults.CustomizationFormText = "Click to select the default checked collision categories";
      layoutItemSetDefaults.Location = new Point(153, 321);
      layoutItemSetDefaults.MaxSize = new Size(70, 27);
      layoutItemSetDefaults.MinSize = new Size(70, 27);
      layoutItemSetDefaults.Name = "layoutControlItem5";
      layoutItemSetDefaults.Size = new Size(70, 27);
      layoutItemSetDefaults.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      layoutItemSetDefaults.Text = "Click to select the default checked collision categories";
      layoutItemSetDefaults.TextLocation = DevExpress.Utils.Locations.Top;
      layoutItemSetDefaults.TextSize = new Size(0, 0);
      layoutItemSetDefaults.TextVisible = false;
      // 
      // treeListCollisionTab
      // 
      treeListCollisionTab.Location = new Point(24, 47);
      treeListCollisionTab.Margin = new Padding(3, 2, 3, 2);
      treeListCollisionTab.MinWidth = 17;
      treeListCollisionTab.Name = "uc2";
      treeListCollisionTab.Size = new Size(450, 113);
      treeListCollisionTab.TabIndex = 7;
      treeListCollisionTab.TreeLevelWidth = 15;
      // 
      // tabbedControlGroupCategories
      // 
      tabbedControlGroupCategories.Location = new Point(0, 0);
      tabbedControlGroupCategories.Name = "layoutControlGroup3";
      tabbedControlGroupCategories.SelectedTabPage = layoutGroupCollisionTab;
      tabbedControlGroupCategories.Size = new Size(478, 164);
      tabbedControlGroupCategories.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutGroupCollisionTab, layoutGroupSubZoneTab });
      tabbedControlGroupCategories.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // layoutGroupCollisionTab
      // 
      layoutGroupCollisionTab.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]{layoutItemCollisionTab});
      layoutGroupCollisionTab.Location = new Point(0, 0);
      layoutGroupCollisionTab.Name = "tabCollisionCategories";
      layoutGroupCollisionTab.Size = new Size(454, 117);
      layoutGroupCollisionTab.Text = "Collision Categories";
      // 
      // layoutItemCollisionTab
      // 
      layoutItemCollisionTab.Control = treeListCollisionTab;
      layoutItemCollisionTab.ControlAlignment = ContentAlignment.TopLeft;
      layoutItemCollisionTab.CustomizationFormText = "Checkbox Rows";
      layoutItemCollisionTab.Location = new Point(0, 0);
      layoutItemCollisionTab.Name = "layoutControlItem5";
      layoutItemCollisionTab.Size = new Size(454, 117);
      layoutItemCollisionTab.Text = "Checkbox Rows";
      layoutItemCollisionTab.TextSize = new Size(0, 0);
      layoutItemCollisionTab.TextVisible = false;
      // 
      // layoutGroupSubZoneTab
      // 
      layoutGroupSubZoneTab.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]{layoutItemSubZoneTab});
      layoutGroupSubZoneTab.Location = new Point(0, 0);
      layoutGroupSubZoneTab.Name = "tabSubZoneCategories";
      layoutGroupSubZoneTab.Size = new Size(454, 117);
      layoutGroupSubZoneTab.Text = "Subzone Categories";
      // 
      // treeListSubZoneTab
      // 
      treeListSubZoneTab.Location = new Point(24, 47);
      treeListSubZoneTab.Margin = new Padding(3, 2, 3, 2);
      treeListSubZoneTab.MinWidth = 17;
      treeListSubZoneTab.Name = "uc3";
      treeListSubZoneTab.Size = new Size(450, 113);
      treeListSubZoneTab.TabIndex = 4;
      treeListSubZoneTab.TreeLevelWidth = 15;
      // 
      // layoutItemSubZoneTab
      // 
      layoutItemSubZoneTab.Control = treeListSubZoneTab;
      layoutItemSubZoneTab.ControlAlignment = ContentAlignment.TopLeft;
      layoutItemSubZoneTab.CustomizationFormText = "LayoutControlTreeList2";
      layoutItemSubZoneTab.Location = new Point(0, 0);
      layoutItemSubZoneTab.Name = "layoutControlItem6";
      layoutItemSubZoneTab.Size = new Size(454, 117);
      layoutItemSubZoneTab.Text = "LayoutControlTreeList2";
      layoutItemSubZoneTab.TextSize = new Size(0, 0);
      layoutItemSubZoneTab.TextVisible = false;
      // 
      // xtraFormCategorySelector
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(498, 368);
      Controls.Add(layoutControlMain);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      IconOptions.Image = PelteDex.Properties.Resources.Collision_Detection_32x32;
      IsMdiContainer = true;
      Margin = new Padding(3, 2, 3, 2);
      MaximizeBox = false;
      MaximumSize = new Size(500, 400);
      MinimizeBox = false;
      MinimumSize = new Size(500, 400);
      Name = "Collision Categories";
      StartPosition = FormStartPosition.CenterScreen;
      Text = "Select Collision Categories";
      Load += (object sender, EventArgs e) => {
        AxisProductBrowser.Settings.Load();
        treeListCollision.OptionsView.ShowCheckBoxes = true;
        treeListCollision.OptionsView.ShowRoot = true;
        treeListCollision.OptionsView.ShowIndicator = false;
        treeListCollision.OptionsView.ShowColumns = false;
        treeListCollision.OptionsView.ShowHorzLines = false;
        treeListCollision.OptionsView.ShowVertLines = false;
        treeListCollision.OptionsBehavior.Editable = false;
        treeListCollision.OptionsBehavior.AllowRecursiveNodeChecking = true;

        treeListSubZone.OptionsView.ShowCheckBoxes = true;
        treeListSubZone.OptionsView.ShowRoot = true;
        treeListSubZone.OptionsView.ShowIndicator = false;
        treeListSubZone.OptionsView.ShowColumns = false;
        treeListSubZone.OptionsView.ShowHorzLines = false;
        treeListSubZone.OptionsView.ShowVertLines = false;
        treeListSubZone.OptionsBehavior.Editable = false;
        treeListSubZone.OptionsBehavior.AllowRecursiveNodeChecking = true;

        var xtraColumns = treeListCollision.Columns.Add();
        xtraColumns.Caption = "Category";
        xtraColumns.Visible = true;

        var xtraColumns2 = treeListSubZone.Columns.Add();
        xtraColumns2.Caption = "Category";
        xtraColumns2.Visible = true;
        /// llenando tabla con categorias y comparando valor
        var s = HelperFunctions.GetListOfCollidableCategories(document);
        foreach (Category u in s) {
          var p = new RCategory();
          p.Category = u;
          /// busca los nodos donde coinciden las categorias
          var v = treeListCollision.Nodes.Cast<TreeListNode>().Where(ul => ul.GetDisplayText(0) == u.Name).Select(l => l).FirstOrDefault();
          /// si no coinciden lo agrega
          if (v == null) {
            v = treeListCollision.Nodes.Add(new object[] { p, u, null });
          }
        }

        /// llenando tabla con categorias y sub zonas

        foreach (Category l in s) {
          var id = l;
          var p = new RCategory() { Category = id };

          var ln = treeListSubZone.Nodes.Cast<TreeListNode>().Where(r2 => r2.GetDisplayText(0) == id.Name)
            .Select(l2 => l2).FirstOrDefault();
          if (ln == null) {
            ln = treeListSubZone.Nodes.Add(new object[] { p, id, null });
          }
        }

        /// setea si hay un ordenamiento
        SortTreeList(treeListCollision);
        SortTreeList(treeListSubZone);

        List<int> cs = AxisProductBrowser.Settings.GetCollisionCategoriesList();
        List<int> csz = AxisProductBrowser.Settings.GetCollisionCategoriesSubZonesList();
        /// setea los checked para cat collision
        foreach (TreeListNode cj in treeListCollision.Nodes.Where(od => cs.Contains((od.GetValue(0) as RCategory).Category.Id.IntegerValue)).ToList()) {
          cj.Checked = true;
        }

        /// setea los checked pars subzonas
        foreach (TreeListNode cl in treeListSubZone.Nodes.Where(cld => csz.Contains((cld.GetValue(0) as RCategory).Category.Id.IntegerValue)).ToList()) {
          cl.Checked = true;
        }

        if (cs.Count == 0) {
          SetDefaultCollisionCategories();
          SaveSelection();
          AxisProductBrowser.Settings.Load();
        }

        if (csz.Count == 0) {
          SetDefaultSubZoneCategories();
          SaveSelection();
          AxisProductBrowser.Settings.Load();
        }
      };
      ((System.ComponentModel.ISupportInitialize)layoutControlMain).EndInit();
      layoutControlMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)xtraTabControlCategories).EndInit();
      xtraTabControlCategories.ResumeLayout(false);
      xtraTabCollision.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)layoutControlCollision).EndInit();
      layoutControlCollision.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)treeListCollision).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroupCollision).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemCollisionTree).EndInit();
      xtraTabSubZone.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)layoutControlSubZone).EndInit();
      layoutControlSubZone.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)treeListSubZone).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroupSubZone).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSubZoneTree).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutControlGroupRoot).EndInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItemButtons).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemTabControl).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemOk).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemCancel).EndInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItemOkCancel).EndInit();
      ((System.ComponentModel.ISupportInitialize)emptySpaceItemMiddle).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSelectAll).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSelectNone).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSetDefaults).EndInit();
      ((System.ComponentModel.ISupportInitialize)treeListCollisionTab).EndInit();
      ((System.ComponentModel.ISupportInitialize)tabbedControlGroupCategories).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutGroupCollisionTab).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemCollisionTab).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutGroupSubZoneTab).EndInit();
      ((System.ComponentModel.ISupportInitialize)treeListSubZoneTab).EndInit();
      ((System.ComponentModel.ISupportInitialize)layoutItemSubZoneTab).EndInit();
      ResumeLayout(false);
    }

    private void SaveSelection() {
      // Only checked top-level nodes count, and the Id of each one's RCategory is stored. A tree
      // with nothing checked stores an empty list.
      var collision = treeListCollision.Nodes.Where(n => n.Checked).Select(n => n.GetValue(0) as RCategory).ToList();
      AxisProductBrowser.Settings.SetCollisionCategoriesList(collision.Select(a => a.Id).ToList());

      var subZones = treeListSubZone.Nodes.Where(n => n.Checked).Select(n => n.GetValue(0) as RCategory).ToList();
      AxisProductBrowser.Settings.SetCollisionCategoriesSubZonesList(subZones.Select(a => a.Id).ToList());
      // Both lists are set before this single Save call, so one call writes the pair.
      AxisProductBrowser.Settings.Save();
    }

    #endregion
  }
}

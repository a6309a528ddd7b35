/*
 * Builds a dialog with two checkable lists of the Revit document's collidable categories: one for
 * collision categories and one for sub-zone categories. On load it reads the shared Settings
 * store, fills both trees from the same category list, sorts them and checks the saved ids. A tree
 * whose saved list is empty gets the default categories instead. OK writes each tree's checked ids
 * back to Settings and saves. Cancel leaves Settings untouched, and Reset restores the defaults in
 * both trees.
 */
using System.Collections.Generic;
using System.ComponentModel;
using PelteDex.PridaDor.Functions;
using PelteDex.Classes;
using DevExpress.XtraEditors;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Linq;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using PelteDex.RenraBex;

namespace PelteDex.CommonForms
{
    public class xtraFormCategorySelector : XtraForm
    {
        /// <summary>
        /// Set only by the constructor; Load uses it to query collidable categories, so the form
        /// needs a document before it is shown.
        /// </summary>
        private Document revitDoc { get; set; }

        /// <summary>
        /// Backing store for CurrentSelection; starts as an empty list, so the getter returns null
        /// only if a caller assigns null.
        /// </summary>
        List<int> _currentSelection = new List<int>();

        private IContainer components = null;
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlGroupRoot;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private LayoutControlItem layoutItemOK;
        private LayoutControlItem layoutItemCancel;
        private EmptySpaceItem emptySpaceButtons;
        private EmptySpaceItem emptySpaceLeft;
        private TreeList treeListCategories;
        private SimpleButton btnResetDefaults;
        private CheckEdit checkdAllCheckBox;
        private LayoutControlItem layoutItemCheckAll;
        private LayoutControlItem layoutItemResetDefaults;
        private XtraTabControl tabControl;
        private XtraTabPage tabPageCategories;
        private LayoutControl layoutControlCategories;
        private LayoutControlGroup layoutGroupCategories;
        private LayoutControlItem layoutItemCategories;
        private XtraTabPage tabPageSubZones;
        private LayoutControl layoutControlSubZones;
        private TreeList treeListSubZones;
        private LayoutControlGroup layoutGroupSubZones;
        private LayoutControlItem layoutItemSubZones;
        private LayoutControlItem layoutItemTabControl;

        public xtraFormCategorySelector(Document doc)
        {
            InitializeComponent();
            revitDoc = doc;
        }

        public List<int> CurrentSelection { get => _currentSelection; set => _currentSelection = value; }

        private void XtraFormCategorySelector_Load(object sender, EventArgs e)
        {
            // Settings must be loaded before the two Get calls below, which read from it.
            Settings.Load();

            // Both lists hold integer category ids, matched later against
            // Category.Id.IntegerValue.
            var xSettings = Settings.GetCollisionCategoriesList();
            var ySettings = Settings.GetCollisionCategoriesSubZonesList();

            treeListCategories.OptionsView.ShowCheckBoxes = true;
            treeListCategories.OptionsView.ShowRoot = true;
            treeListCategories.OptionsView.ShowIndicator = false;
            treeListCategories.OptionsView.ShowColumns = false;
            treeListCategories.OptionsView.ShowHorzLines = false;
            treeListCategories.OptionsView.ShowVertLines = false;
            treeListCategories.OptionsBehavior.Editable = false;
            // Recursive checking makes checking a parent check its children; every node here is
            // added at the root, so each check affects one category.
            treeListCategories.OptionsBehavior.AllowRecursiveNodeChecking = true;

            treeListSubZones.OptionsView.ShowCheckBoxes = true;
            treeListSubZones.OptionsView.ShowRoot = true;
            treeListSubZones.OptionsView.ShowIndicator = false;
            treeListSubZones.OptionsView.ShowColumns = false;
            treeListSubZones.OptionsView.ShowHorzLines = false;
            treeListSubZones.OptionsView.ShowVertLines = false;
            treeListSubZones.OptionsBehavior.Editable = false;
            treeListSubZones.OptionsBehavior.AllowRecursiveNodeChecking = true;

            // One column per tree; headers are hidden, so the caption is never shown.
            TreeListColumn col1 = treeListCategories.Columns.Add();
            col1.Caption = "Category";
            col1.Visible = true;

            TreeListColumn col2 = treeListSubZones.Columns.Add();
            col2.Caption = "Category";
            col2.Visible = true;

            // add categories to treelist of categories
            var categories = HelperFunctions.GetListOfCollidableCategories(revitDoc);

            // Both trees get the same category list, so the two tabs offer identical choices with
            // separate check states.
            foreach (var folder in categories)
            {
                var model = new RCategory()
                {
                    Category = folder
                };

                // A category is skipped when a root node already shows the same text in column 0,
                // so two categories with equal names produce one node. Slot 0 holds the RCategory
                // model that later lookups read with GetValue(0).
                if (treeListCategories.Nodes.Cast<TreeListNode>().Where(n => n.GetDisplayText(0) == folder.Name).Select(n => n)
                        .FirstOrDefault() == null)
                    treeListCategories.Nodes.Add(new object[] { model, folder, null });
            }

            // add categories to treelist of sub-zones
            foreach (var category in categories)
            {
                var category1 = category;
                RCategory model = new RCategory()
                {
                    Category = category1
                };

                if (treeListSubZones.Nodes.Cast<TreeListNode>().Where(n => n.GetDisplayText(0) == category1.Name).Select(n => n)
                        .FirstOrDefault() == null)
                    treeListSubZones.Nodes.Add(new object[] { model, category1, null });
            }

            //auto sort the treelists
            ExpandTreelist(treeListCategories);
            // Sorting happens before the saved checks are applied, so the checks land on nodes in
            // their final order.
            ExpandTreelist(treeListSubZones);

            //check selections for existing nodes based on settings 
            foreach (var node in treeListCategories.Nodes.Where(a => xSettings.Contains((a.GetValue(0) as RCategory).Category.Id.IntegerValue)).ToList())
            {
                node.Checked = true;
            }

            foreach (var node in treeListSubZones.Nodes.Where(a => ySettings.Contains((a.GetValue(0) as RCategory).Category.Id.IntegerValue)).ToList())
            {
                node.Checked = true;
            }

            //if settings come up empty, set collision and sub-zones categories using defaults
            if (xSettings.Count == 0)
            {
                //check the standard rvt categories
                ResetCollisionCategoryDefaults();
            }

            // Each tree falls back on its own. A saved collision list with an empty sub-zone list
            // resets only the sub-zone tree.
            if (ySettings.Count == 0)
            {
                ResetSubZoneDefaults();
            }
        }

        /// <summary>
        /// Sorts every column ascending and focuses the first visible node. Focus is cleared before
        /// sorting and set afterwards, so the first row after sorting is the one focused.
        /// </summary>
        private void ExpandTreelist(TreeList tree)
        {
            tree.ForceInitialize();
            tree.BeginSort();
            tree.SetFocusedNode(null);
            foreach (TreeListColumn col in tree.Columns)
                col.SortOrder = SortOrder.Ascending;
            tree.EndSort();
            tree.ForceInitialize();

            tree.BeginUpdate();
            // GetNodeByVisibleIndex(0) is read after EndSort, so it returns the first node in
            // sorted order.
            tree.SetFocusedNode(tree.GetNodeByVisibleIndex(0));
            tree.EndUpdate();
        }

        /// <summary>
        /// Only root nodes are read, and OfType drops any node whose column 0 is not an RCategory.
        /// Load applies defaults whenever the stored list it reads is empty, so saving with nothing
        /// checked can bring back the defaults the next time the form opens.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // collision list
            List<int> checkedIds = treeListCategories.Nodes.Where(a => a.Checked).Select(a => a.GetValue(0)).OfType<RCategory>()
                .Select(m => m.Id).ToList();
            Settings.SetCollisionCategoriesList(checkedIds);

            //subzone categories
            List<int> ycheckedIds = treeListSubZones.Nodes.Where(a => a.Checked).Select(a => a.GetValue(0)).OfType<RCategory>()
                .Select(m => m.Id).ToList();
            Settings.SetCollisionCategoriesSubZonesList(ycheckedIds);
            // Both lists are set before a single Save, so they are persisted together.
            Settings.Save();
        }

        private void checkAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Index 0 is the categories page and index 1 the sub-zones page, matching the order in
            // which the pages are added to tabControl. Check-all affects only the tree on the
            // visible tab.
            if (tabControl.SelectedTabPageIndex == 0)
            {
                if (checkdAllCheckBox.Checked == true)
                {
                    treeListCategories.CheckAll();
                }
                else
                {
                    treeListCategories.UncheckAll();
                }
            }
            else if (tabControl.SelectedTabPageIndex == 1)
            {
                if (checkdAllCheckBox.Checked == true)
                {
                    treeListSubZones.CheckAll();
                }
                else
                {
                    treeListSubZones.UncheckAll();
                }
            }
        }

        private void btnResetDefaults_Click(object sender, EventArgs e)
        {
            // Clearing check-all may raise CheckedChanged and uncheck the active tab's tree. The
            // two resets that follow overwrite both trees anyway, so the final state does not
            // depend on that handler.
            checkdAllCheckBox.Checked = false;
            ResetCollisionCategoryDefaults();
            ResetSubZoneDefaults();
        }

        /// <summary>
        /// Clears every check first, so only default categories stay checked. Defaults that match
        /// no node in this document are skipped.
        /// </summary>
        private void ResetCollisionCategoryDefaults()
        {
            treeListCategories.UncheckAll();
            var defaultCategories = HelperFunctions.GetDefaultObstacleCategories();
            foreach (var category in defaultCategories)
            {
                // The default value is cast to int and compared with the node's category
                // IntegerValue.
                var node = treeListCategories.Nodes.Where(a => (a.GetValue(0) as RCategory).Category.Id.IntegerValue == (int)category).FirstOrDefault();
                if (node == null)
                    continue;

                node.Checked = true;
            }
        }

        private void ResetSubZoneDefaults()
        {
            treeListSubZones.UncheckAll();
            var defaultCategories = HelperFunctions.GetDefaultSubZoneCategories();

            foreach (var category in defaultCategories)
            {
                var node = treeListSubZones.Nodes.Where(a => (a.GetValue(0) as RCategory).Category.Id.IntegerValue == (int)category).FirstOrDefault();
                if (node == null)
                    continue;

                node.Checked = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a tab control holding the two trees, plus the check-all, reset, OK
        /// and Cancel controls below it. Each BeginInit and SuspendLayout is paired with an EndInit
        /// or ResumeLayout at the end. btnOK carries DialogResult.OK, so a modal showing closes
        /// with OK and btnOK_Click saves the checks. btnCancel has no Click handler, so cancelling
        /// saves nothing.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl = new LayoutControl();
            tabControl = new XtraTabControl();
            tabPageCategories = new XtraTabPage();
            layoutControlCategories = new LayoutControl();
            treeListCategories = new TreeList();
            layoutGroupCategories = new LayoutControlGroup();
            layoutItemCategories = new LayoutControlItem();
            tabPageSubZones = new XtraTabPage();
            layoutControlSubZones = new LayoutControl();
            treeListSubZones = new TreeList();
            layoutGroupSubZones = new LayoutControlGroup();
            layoutItemSubZones = new LayoutControlItem();
            btnResetDefaults = new SimpleButton();
            checkdAllCheckBox = new CheckEdit();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            layoutControlGroupRoot = new LayoutControlGroup();
            layoutItemOK = new LayoutControlItem();
            layoutItemCancel = new LayoutControlItem();
            emptySpaceButtons = new EmptySpaceItem();
            emptySpaceLeft = new EmptySpaceItem();
            layoutItemCheckAll = new LayoutControlItem();
            layoutItemResetDefaults = new LayoutControlItem();
            layoutItemTabControl = new LayoutControlItem();
            ((ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            tabPageCategories.SuspendLayout();
            ((ISupportInitialize)layoutControlCategories).BeginInit();
            layoutControlCategories.SuspendLayout();
            ((ISupportInitialize)treeListCategories).BeginInit();
            ((ISupportInitialize)layoutGroupCategories).BeginInit();
            ((ISupportInitialize)layoutItemCategories).BeginInit();
            tabPageSubZones.SuspendLayout();
            ((ISupportInitialize)layoutControlSubZones).BeginInit();
            layoutControlSubZones.SuspendLayout();
            ((ISupportInitialize)treeListSubZones).BeginInit();
            ((ISupportInitialize)layoutGroupSubZones).BeginInit();
            ((ISupportInitialize)layoutItemSubZones).BeginInit();
            ((ISupportInitialize)checkdAllCheckBox.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroupRoot).BeginInit();
            ((ISupportInitialize)layoutItemOK).BeginInit();
            ((ISupportInitialize)layoutItemCancel).BeginInit();
            ((ISupportInitialize)emptySpaceButtons).BeginInit();
            ((ISupportInitialize)emptySpaceLeft).BeginInit();
            ((ISupportInitialize)layoutItemCheckAll).BeginInit();
            ((ISupportInitialize)layoutItemResetDefaults).BeginInit();
            ((ISupportInitialize)layoutItemTabControl).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.Controls.Add(tabControl);
            layoutControl.Controls.Add(btnResetDefaults);
            layoutControl.Controls.Add(checkdAllCheckBox);
            layoutControl.Controls.Add(btnOK);
            layoutControl.Controls.Add(btnCancel);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new Point(0, 0);
            layoutControl.Margin = new Padding(3, 2, 3, 2);
            layoutControl.Name = ResourceStrings.GetString(271248846);
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(3798, 333, 812, 500);
            layoutControl.Root = layoutControlGroupRoot;
            layoutControl.Size = new Size(445, 273);
            layoutControl.TabIndex = 0;
            layoutControl.Text = ResourceStrings.GetString(271248846);
            // 
            // tabControl
            // 
            tabControl.Location = new Point(11, 10);
            tabControl.Margin = new Padding(3, 2, 3, 2);
            tabControl.Name = ResourceStrings.GetString(271237115);
            tabControl.SelectedTabPage = tabPageCategories;
            tabControl.Size = new Size(423, 227);
            tabControl.TabIndex = 10;
            tabControl.TabPages.AddRange(new XtraTabPage[] { tabPageCategories, tabPageSubZones });
            // 
            // tabPageCategories
            // 
            tabPageCategories.Controls.Add(layoutControlCategories);
            tabPageCategories.Margin = new Padding(3, 2, 3, 2);
            tabPageCategories.Name = ResourceStrings.GetString(271237089);
            tabPageCategories.Size = new Size(421, 202);
            tabPageCategories.Text = ResourceStrings.GetString(271237067);
            // 
            // layoutControlCategories
            // 
            layoutControlCategories.Controls.Add(treeListCategories);
            layoutControlCategories.Dock = DockStyle.Fill;
            layoutControlCategories.Location = new Point(0, 0);
            layoutControlCategories.Margin = new Padding(3, 2, 3, 2);
            layoutControlCategories.Name = ResourceStrings.GetString(271231247);
            layoutControlCategories.Root = layoutGroupCategories;
            layoutControlCategories.Size = new Size(421, 202);
            layoutControlCategories.TabIndex = 0;
            layoutControlCategories.Text = ResourceStrings.GetString(271231247);
            // 
            // treeListCategories
            // 
            treeListCategories.Location = new Point(11, 10);
            treeListCategories.Margin = new Padding(3, 2, 3, 2);
            treeListCategories.MinWidth = 17;
            treeListCategories.Name = ResourceStrings.GetString(271236923);
            treeListCategories.Size = new Size(399, 182);
            treeListCategories.TabIndex = 7;
            treeListCategories.TreeLevelWidth = 15;
            // 
            // layoutGroupCategories
            // 
            layoutGroupCategories.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutGroupCategories.GroupBordersVisible = false;
            layoutGroupCategories.Items.AddRange(new BaseLayoutItem[] { layoutItemCategories });
            layoutGroupCategories.Name = ResourceStrings.GetString(271236808);
            layoutGroupCategories.Size = new Size(421, 202);
            layoutGroupCategories.TextVisible = false;
            // 
            // layoutItemCategories
            // 
            layoutItemCategories.Control = treeListCategories;
            layoutItemCategories.Location = new Point(0, 0);
            layoutItemCategories.Name = ResourceStrings.GetString(271244227);
            layoutItemCategories.Size = new Size(403, 186);
            layoutItemCategories.TextSize = new Size(0, 0);
            layoutItemCategories.TextVisible = false;
            // 
            // tabPageSubZones
            // 
            tabPageSubZones.Controls.Add(layoutControlSubZones);
            tabPageSubZones.Margin = new Padding(3, 2, 3, 2);
            tabPageSubZones.Name = ResourceStrings.GetString(271236898);
            tabPageSubZones.Size = new Size(421, 202);
            tabPageSubZones.Text = ResourceStrings.GetString(271236868);
            // 
            // layoutControlSubZones
            // 
            layoutControlSubZones.Controls.Add(treeListSubZones);
            layoutControlSubZones.Dock = DockStyle.Fill;
            layoutControlSubZones.Location = new Point(0, 0);
            layoutControlSubZones.Margin = new Padding(3, 2, 3, 2);
            layoutControlSubZones.Name = ResourceStrings.GetString(271236980);
            layoutControlSubZones.Root = layoutGroupSubZones;
            layoutControlSubZones.Size = new Size(421, 202);
            layoutControlSubZones.TabIndex = 0;
            layoutControlSubZones.Text = ResourceStrings.GetString(271236980);
            // 
            // treeListSubZones
            // 
            treeListSubZones.Location = new Point(11, 10);
            treeListSubZones.Margin = new Padding(3, 2, 3, 2);
            treeListSubZones.MinWidth = 17;
            treeListSubZones.Name = ResourceStrings.GetString(271236961);
            treeListSubZones.Size = new Size(399, 182);
            treeListSubZones.TabIndex = 4;
            treeListSubZones.TreeLevelWidth = 15;
            // 
            // layoutGroupSubZones
            // 
            layoutGroupSubZones.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutGroupSubZones.GroupBordersVisible = false;
            layoutGroupSubZones.Items.AddRange(new BaseLayoutItem[] { layoutItemSubZones });
            layoutGroupSubZones.Name = ResourceStrings.GetString(271234955);
            layoutGroupSubZones.Size = new Size(421, 202);
            layoutGroupSubZones.TextVisible = false;
            // 
            // layoutItemSubZones
            // 
            layoutItemSubZones.Control = treeListSubZones;
            layoutItemSubZones.Location = new Point(0, 0);
            layoutItemSubZones.Name = ResourceStrings.GetString(271236741);
            layoutItemSubZones.Size = new Size(403, 186);
            layoutItemSubZones.TextSize = new Size(0, 0);
            layoutItemSubZones.TextVisible = false;
            // 
            // btnResetDefaults
            // 
            btnResetDefaults.Location = new Point(91, 241);
            btnResetDefaults.Margin = new Padding(3, 2, 3, 2);
            btnResetDefaults.Name = ResourceStrings.GetString(271236928);
            btnResetDefaults.Size = new Size(75, 22);
            btnResetDefaults.StyleController = layoutControl;
            btnResetDefaults.TabIndex = 9;
            btnResetDefaults.Text = ResourceStrings.GetString(271252404);
            btnResetDefaults.Click += new EventHandler(btnResetDefaults_Click);
            // 
            // checkdAllCheckBox
            // 
            checkdAllCheckBox.Location = new Point(11, 241);
            checkdAllCheckBox.Margin = new Padding(3, 2, 3, 2);
            checkdAllCheckBox.Name = ResourceStrings.GetString(271236264);
            checkdAllCheckBox.Properties.Caption = ResourceStrings.GetString(271244272);
            checkdAllCheckBox.Size = new Size(76, 20);
            checkdAllCheckBox.StyleController = layoutControl;
            checkdAllCheckBox.TabIndex = 8;
            checkdAllCheckBox.CheckedChanged += new EventHandler(checkAllCheckBox_CheckedChanged);
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(309, 241);
            btnOK.Margin = new Padding(3, 2, 3, 2);
            btnOK.Name = ResourceStrings.GetString(271248670);
            btnOK.Size = new Size(56, 17);
            btnOK.StyleController = layoutControl;
            btnOK.TabIndex = 5;
            btnOK.Text = ResourceStrings.GetString(271248651);
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(378, 241);
            btnCancel.Margin = new Padding(3, 2, 3, 2);
            btnCancel.Name = ResourceStrings.GetString(271248764);
            btnCancel.Size = new Size(56, 17);
            btnCancel.StyleController = layoutControl;
            btnCancel.TabIndex = 6;
            btnCancel.Text = ResourceStrings.GetString(271248744);
            // 
            // layoutControlGroupRoot
            // 
            layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroupRoot.GroupBordersVisible = false;
            layoutControlGroupRoot.Items.AddRange(new BaseLayoutItem[] { layoutItemOK, layoutItemCancel, emptySpaceButtons, emptySpaceLeft, layoutItemCheckAll, layoutItemResetDefaults, layoutItemTabControl });
            layoutControlGroupRoot.Name = ResourceStrings.GetString(271248733);
            layoutControlGroupRoot.Size = new Size(445, 273);
            layoutControlGroupRoot.TextVisible = false;
            // 
            // layoutItemOK
            // 
            layoutItemOK.AppearanceItemCaption.Font = new Font(ResourceStrings.GetString(271248720), 8.25f);
            layoutItemOK.AppearanceItemCaption.Options.UseFont = true;
            layoutItemOK.Control = btnOK;
            layoutItemOK.ControlAlignment = ContentAlignment.TopLeft;
            layoutItemOK.CustomizationFormText = ResourceStrings.GetString(271248709);
            layoutItemOK.Location = new Point(298, 231);
            layoutItemOK.MaxSize = new Size(60, 21);
            layoutItemOK.MinSize = new Size(60, 21);
            layoutItemOK.Name = ResourceStrings.GetString(271248709);
            layoutItemOK.Size = new Size(60, 26);
            layoutItemOK.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemOK.TextLocation = DevExpress.Utils.Locations.Top;
            layoutItemOK.TextSize = new Size(0, 0);
            layoutItemOK.TextVisible = false;
            // 
            // layoutItemCancel
            // 
            layoutItemCancel.AppearanceItemCaption.Font = new Font(ResourceStrings.GetString(271248720), 8.25f);
            layoutItemCancel.AppearanceItemCaption.Options.UseFont = true;
            layoutItemCancel.Control = btnCancel;
            layoutItemCancel.ControlAlignment = ContentAlignment.TopLeft;
            layoutItemCancel.CustomizationFormText = ResourceStrings.GetString(271248046);
            layoutItemCancel.Location = new Point(367, 231);
            layoutItemCancel.MaxSize = new Size(60, 21);
            layoutItemCancel.MinSize = new Size(60, 21);
            layoutItemCancel.Name = ResourceStrings.GetString(271248046);
            layoutItemCancel.Size = new Size(60, 26);
            layoutItemCancel.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemCancel.TextLocation = DevExpress.Utils.Locations.Top;
            layoutItemCancel.TextSize = new Size(0, 0);
            layoutItemCancel.TextVisible = false;
            // 
            // emptySpaceButtons
            // 
            emptySpaceButtons.AllowHotTrack = false;
            emptySpaceButtons.AppearanceItemCaption.Font = new Font(ResourceStrings.GetString(271248720), 8.25f);
            emptySpaceButtons.AppearanceItemCaption.Options.UseFont = true;
            emptySpaceButtons.CustomizationFormText = ResourceStrings.GetString(271248023);
            emptySpaceButtons.Location = new Point(358, 231);
            emptySpaceButtons.MaxSize = new Size(9, 21);
            emptySpaceButtons.MinSize = new Size(9, 21);
            emptySpaceButtons.Name = ResourceStrings.GetString(271248023);
            emptySpaceButtons.Size = new Size(9, 26);
            emptySpaceButtons.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceButtons.TextSize = new Size(0, 0);
            // 
            // emptySpaceLeft
            // 
            emptySpaceLeft.AllowHotTrack = false;
            emptySpaceLeft.AppearanceItemCaption.Font = new Font(ResourceStrings.GetString(271248720), 8.25f);
            emptySpaceLeft.AppearanceItemCaption.Options.UseFont = true;
            emptySpaceLeft.CustomizationFormText = ResourceStrings.GetString(271248125);
            emptySpaceLeft.Location = new Point(159, 231);
            emptySpaceLeft.Name = ResourceStrings.GetString(271248125);
            emptySpaceLeft.Size = new Size(139, 26);
            emptySpaceLeft.TextSize = new Size(0, 0);
            // 
            // layoutItemCheckAll
            // 
            layoutItemCheckAll.Control = checkdAllCheckBox;
            layoutItemCheckAll.Location = new Point(0, 231);
            layoutItemCheckAll.Name = ResourceStrings.GetString(271244068);
            layoutItemCheckAll.Size = new Size(80, 26);
            layoutItemCheckAll.TextSize = new Size(0, 0);
            layoutItemCheckAll.TextVisible = false;
            // 
            // layoutItemResetDefaults
            // 
            layoutItemResetDefaults.Control = btnResetDefaults;
            layoutItemResetDefaults.Location = new Point(80, 231);
            layoutItemResetDefaults.Name = ResourceStrings.GetString(271230543);
            layoutItemResetDefaults.Size = new Size(79, 26);
            layoutItemResetDefaults.TextSize = new Size(0, 0);
            layoutItemResetDefaults.TextVisible = false;
            // 
            // layoutItemTabControl
            // 
            layoutItemTabControl.Control = tabControl;
            layoutItemTabControl.Location = new Point(0, 0);
            layoutItemTabControl.Name = ResourceStrings.GetString(271236241);
            layoutItemTabControl.Size = new Size(427, 231);
            layoutItemTabControl.Text = ResourceStrings.GetString(271238614);
            layoutItemTabControl.TextSize = new Size(0, 0);
            layoutItemTabControl.TextVisible = false;
            // 
            // xtraFormCategorySelector
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(445, 273);
            Controls.Add(layoutControl);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            IconOptions.Image = PelteDex.Properties.Resources.Collision_Detection_32x32;
            IsMdiContainer = true;
            Margin = new Padding(3, 2, 3, 2);
            Name = ResourceStrings.GetString(271236341);
            Text = ResourceStrings.GetString(271236308);
            Load += new EventHandler(XtraFormCategorySelector_Load);
            ((ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            tabPageCategories.ResumeLayout(false);
            ((ISupportInitialize)layoutControlCategories).EndInit();
            layoutControlCategories.ResumeLayout(false);
            ((ISupportInitialize)treeListCategories).EndInit();
            ((ISupportInitialize)layoutGroupCategories).EndInit();
            ((ISupportInitialize)layoutItemCategories).EndInit();
            tabPageSubZones.ResumeLayout(false);
            ((ISupportInitialize)layoutControlSubZones).EndInit();
            layoutControlSubZones.ResumeLayout(false);
            ((ISupportInitialize)treeListSubZones).EndInit();
            ((ISupportInitialize)layoutGroupSubZones).EndInit();
            ((ISupportInitialize)layoutItemSubZones).EndInit();
            ((ISupportInitialize)checkdAllCheckBox.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroupRoot).EndInit();
            ((ISupportInitialize)layoutItemOK).EndInit();
            ((ISupportInitialize)layoutItemCancel).EndInit();
            ((ISupportInitialize)emptySpaceButtons).EndInit();
            ((ISupportInitialize)emptySpaceLeft).EndInit();
            ((ISupportInitialize)layoutItemCheckAll).EndInit();
            ((ISupportInitialize)layoutItemResetDefaults).EndInit();
            ((ISupportInitialize)layoutItemTabControl).EndInit();
            ResumeLayout(false);
        }
    }
}

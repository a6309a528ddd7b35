/*
 * Lets the user pick which Revit categories count as obstacles and which as sub zones, using two
 * checkbox trees on two tabs. The constructor reads the active document, creates a
 * CollisionCategoriesSettings model and a SettingViewHelper, sets up both trees, wires events,
 * then fills both trees with the same collidable categories sorted ascending. Loading turns the
 * model's saved integer ids into check marks, falling back to built-in defaults when a list is
 * empty. Check changes and saving turn the checked nodes back into id lists on the model. The
 * _suppressNodeChanged flag and the helper's IsLoading keep the model-to-tree load from being
 * written straight back into the model.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.Classes;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace PelteDex.PluginSettings.Views
{
    /// <summary>
    /// Settings view for collision detection categories selection.
    /// Provides two-tab tree interface for Obstacle and Sub Zone categories.
    /// </summary>
    public partial class CollisionCategoriesSettingsView : UserControl, ISettingView
    {
        #region Private Fields

        // Model and helper
        private CollisionCategoriesSettings _model;
        /// <summary>
        /// Holds HasUnsavedChanges and IsLoading and runs load, save, reset and validate, calling
        /// back into this view's populate methods.
        /// </summary>
        private SettingViewHelper _helper;

        // Document reference stored at construction
        private Autodesk.Revit.DB.Document _document;

        // Event backings
        private EventHandler _settingsChanged;
        /// <summary>
        /// Backing delegates for the public events, invoked only by the OnHelper forwarders so
        /// subscribers see the helper's notifications.
        /// </summary>
        private EventHandler _validationStateChanged;
        /// <summary>
        /// True only while PopulateTreesFromModel is changing check marks; every check handler
        /// returns early while it is set.
        /// </summary>
        private bool _suppressNodeChanged = false;

        /// <summary>
        /// Designer container, disposed in Dispose when disposing is true.
        /// </summary>
        private IContainer components = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for collision categories settings view.
        /// </summary>
        public CollisionCategoriesSettingsView(ISettingsStorageService storageService, ExternalCommandData commandData = null)
        {
            // Initialize component directly
            InitializeComponent();

            // Store document reference from commandData
            _document = commandData?.Application?.ActiveUIDocument?.Document;

            // Initialize model and helper
            _model = new CollisionCategoriesSettings(storageService, commandData);
            // The helper is built over this view and the model, so it can ask the view to fill or
            // read the trees at the right moment.
            _helper = new SettingViewHelper(this, _model);
            // Subscribing here forwards helper notifications to whoever subscribes to this view's
            // SettingsChanged and ValidationStateChanged.
            _helper.SettingsChanged += OnHelperSettingsChanged;
            _helper.ValidationStateChanged += OnHelperValidationStateChanged;

            // Setup UI
            SetupTrees();
            AttachTreeEvents();
            // Runs after ConfigureTree has added the single column, since populating and every
            // later lookup read and write column 0; with no active document both trees stay empty.
            PopulateCategoryTrees();
        }

        #endregion

        #region Public Methods

        /// <summary>Display name for navigation.</summary>
        public string ViewName => "CollisionCategories";

        /// <summary>Display name for navigation purposes.</summary>
        public string ViewDisplayName => "Collision Categories";

        /// <summary>Main view area control.</summary>
        public UserControl ViewControl => this;

        /// <summary>Dirty flag indicating unsaved changes.</summary>
        public bool HasUnsavedChanges => _helper?.HasUnsavedChanges ?? false;

        #endregion

        #region Events
        /// <summary>
        /// Explicit accessors keep subscribers in the backing field so OnHelperSettingsChanged can
        /// raise the event.
        /// </summary>
        public event EventHandler SettingsChanged
        {
            add => _settingsChanged += value;
            remove => _settingsChanged -= value;
        }

        public event EventHandler ValidationStateChanged
        {
            add => _validationStateChanged += value;
            remove => _validationStateChanged -= value;
        }
        #endregion

        #region Private Methods - Tree Setup

        /// <summary>Configure tree properties.</summary>
        private void SetupTrees()
        {
            // Both trees get identical settings, so the obstacle and sub-zone code paths can treat
            // them the same way.
            ConfigureTree(treeObstacleCategories);
            ConfigureTree(treeSubZoneCategories);
        }

        /// <summary>Configure individual tree.</summary>
        private void ConfigureTree(TreeList tree)
        {
            // Basic view setup
            tree.OptionsView.ShowCheckBoxes = true;
            tree.OptionsView.ShowRoot = true;
            tree.OptionsView.ShowIndicator = false;
            tree.OptionsView.ShowColumns = false;
            tree.OptionsView.ShowHorzLines = false;
            tree.OptionsView.ShowVertLines = false;

            // Interaction behavior
            tree.OptionsBehavior.Editable = false;
            // Lets checking a node cascade to child nodes; the trees built here only have root
            // nodes.
            tree.OptionsBehavior.AllowRecursiveNodeChecking = true;

            // Create single column for category name
            TreeListColumn col = tree.Columns.Add();
            // The one column holds the RCategory value; its caption is never shown because
            // ShowColumns is false.
            col.Caption = "categoryname";
            col.Visible = true;
        }

        /// <summary>Populate both trees with categories.</summary>
        private void PopulateCategoryTrees()
        {
            // Without a document there is nothing to list; PopulateTreesFromModel also returns
            // early in this case, so the view stays empty.
            if (_document == null)
                return;

            try
            {
                // Get available collision categories from shared function
                List<Category> collidableCategories = HelperFunctions.GetListOfCollidableCategories(_document);

                // Populate obstacle tree (root level)
                foreach (Category category in collidableCategories)
                {
                    RCategory rCategory = new RCategory { Category = category };
                    // Looks for a root node already showing this category's name, so a category
                    // whose display text repeats is added only once.
                    TreeListNode categoryNode = treeObstacleCategories.Nodes
                        .Cast<TreeListNode>()
                        .Where(a => a.GetDisplayText(0) == category.Name)
                        .Select(a => a)
                        .FirstOrDefault();
                    if (categoryNode == null)
                    {
                        // The RCategory becomes the column 0 value; restore, load and save code
                        // all cast GetValue(0) back to RCategory.
                        categoryNode = treeObstacleCategories.Nodes.Add(rCategory, category, null);
                    }
                }

                // Populate subzone tree (root level)
                foreach (Category subCategory in collidableCategories)
                {
                    RCategory subRCategory = new RCategory { Category = subCategory };
                    TreeListNode subCategoryNode = treeSubZoneCategories.Nodes
                        .Cast<TreeListNode>()
                        .Where(a => a.GetDisplayText(0) == subCategory.Name)
                        .Select(a => a)
                        .FirstOrDefault();
                    if (subCategoryNode == null)
                    {
                        subCategoryNode = treeSubZoneCategories.Nodes.Add(subRCategory, subCategory, null);
                    }
                }
                // Sorting runs once, after both loops, so nodes added in any order end up
                // ascending by display text.
                SortNodes(treeObstacleCategories);
                SortNodes(treeSubZoneCategories);
            }
            catch (Exception)
            {
                // Silent failure - empty trees are preferable to crash
            }
        }
        /// <summary>Basically sorts the tree in ascending order</summary>
        private void SortNodes(TreeList tree)
        {
            // Forces the tree to finish initialising so the sort below applies to nodes added
            // before the control was shown.
            tree.ForceInitialize();

            // Focus is cleared while the sort order changes, then set to the first visible node,
            // which after an ascending sort is the first by name.
            tree.BeginSort();
            tree.SetFocusedNode(null);

            TreeListColumn set = null;
            // Every column is set ascending; with the single column from ConfigureTree this sorts
            // by category name.
            foreach (TreeListColumn col in tree.Columns)
            {
                set = col;
                set.SortOrder = SortOrder.Ascending;
            }

            tree.EndSort();

            tree.ForceInitialize();
            tree.BeginUpdate();

            if (tree.Nodes.Count > 0)
            {
                tree.SetFocusedNode(tree.GetNodeByVisibleIndex(0));
            }

            tree.EndUpdate();
        }

        #endregion

        #region Private Methods - Event Handling

        /// <summary>Wire up event handlers.</summary>
        private void AttachTreeEvents()
        {
            xTabAreaCollisions.SelectedPageChanged += XTabAreaCollisions_SelectedPageChanged;
            treeObstacleCategories.AfterCheckNode += TreeObstacleCategories_AfterCheckNode;
            // Same rule as TreeObstacleCategories_AfterCheckNode: skip while loading, otherwise
            // rebuild the model from both trees.
            treeSubZoneCategories.AfterCheckNode += (sender, e) =>
            {
                bool IsLoading = _suppressNodeChanged || _helper.IsLoading;
                if (IsLoading) return;
                PopulateModelFromTrees();
            };

            // Update model when tree check state changes
            treeObstacleCategories.NodeChanged += TreeObstacleCategories_NodeChanged;
            treeSubZoneCategories.NodeChanged += TreeSubZoneCategories_NodeChanged;

            selectAllBtn.Click += SelectAllBtn_Click;
            unselectAllBtn.Click += UnselectAllBtn_Click;
            restoreDefaultsBtn.Click += RestoreDefaultsBtn_Click;
        }
        private void UncheckTreeNodes()
        {
        }
        private void SelectAllBtn_Click(object sender, EventArgs e)
        {
            // Matches the selected tab by its caption, which must equal the Text set on the tab
            // page in InitializeComponent; if either string changes alone, the button does
            // nothing.
            if (xTabAreaCollisions.SelectedTabPage.Text == "Obstacle Categories")
            {
                treeObstacleCategories.CheckAll();
            }
            else if (xTabAreaCollisions.SelectedTabPage.Text == "Sub Zone Categories")
            {
                treeSubZoneCategories.CheckAll();
            }
        }
        private void UnselectAllBtn_Click(object sender, EventArgs e)
        {
            if (xTabAreaCollisions.SelectedTabPage.Text == "Obstacle Categories")
            {
                treeObstacleCategories.UncheckAll();
            }
            else if (xTabAreaCollisions.SelectedTabPage.Text == "Sub Zone Categories")
            {
                treeSubZoneCategories.UncheckAll();
            }
        }
        private void RestoreDefaultsBtn_Click(object sender, EventArgs e)
        {
            // Resets both tabs no matter which one is selected.
            UncheckObstacleCategories();
            UncheckSubZoneCategories();
        }
        private void UncheckObstacleCategories()
        {
            try
            {
                // Unchecks everything first so that only default categories end up checked.
                treeObstacleCategories.UncheckAll();
                List<BuiltInCategory> DefaultObstacleCategory = HelperFunctions.GetDefaultObstacleCategories();
                foreach (BuiltInCategory IdCat in DefaultObstacleCategory)
                {
                    // Finds the root node whose RCategory wraps the default built-in category; a
                    // default absent from the tree is skipped by the continue below.
                    TreeListNode cats = treeObstacleCategories.Nodes
    .Where(a => ((RCategory)a.GetValue(0)).Category.BuiltInCategory == IdCat).FirstOrDefault();
                    if (cats == null)
                        continue;

                    // If a node value is not an RCategory the cast throws, the empty catch ends
                    // the loop, and checks set before that point remain.
                    cats.Checked = true;
                }
            }
            catch (Exception)
            {
            }
        }
        private void UncheckSubZoneCategories()
        {
            {
                try
                {
                    // Same steps as UncheckObstacleCategories, applied to the sub-zone tree and
                    // its default list.
                    treeSubZoneCategories.UncheckAll();
                    List<BuiltInCategory> DefaultSubZoneCategory = HelperFunctions.GetDefaultSubZoneCategories();
                    foreach (BuiltInCategory IdCat in DefaultSubZoneCategory)
                    {
                        TreeListNode cats = treeSubZoneCategories.Nodes
        .Where(a => ((RCategory)a.GetValue(0)).Category.BuiltInCategory == IdCat).FirstOrDefault();
                        if (cats == null)
                            continue;

                        cats.Checked = true;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region ISettingView Implementation
        public void LoadSettings()
        {
            // The helper receives PopulateTreesFromModel as the step that moves the model's values
            // into the trees.
            _helper.LoadSettings(PopulateTreesFromModel);
        }

        public void SaveSettings()
        {
            // Validation always passes here; the populate step copies the checked nodes into the
            // model before the helper saves.
            _helper.SaveSettings(
                validate: () => true,
                populateModel: () =>
                {
                    PopulateModelFromTrees();
                });
        }

        public void ResetSettings()
        {
            // Reset uses the same tree-filling step as load, so an empty category list again falls
            // back to defaults.
            _helper.ResetSettings(PopulateTreesFromModel);
        }

        public bool ValidateSettings()
        {
            // The model is rebuilt from the trees before the helper validates, so validation sees
            // the current check marks.
            return _helper.ValidateSettings(PopulateModelFromTrees);
        }

        public bool ValidateSettings(out string validationMessage)
        {
            return _helper.ValidateSettings(PopulateModelFromTrees, out validationMessage);
        }
        #endregion

        #region Private Methods - Data Population

        /// <summary>Load settings from model into trees.</summary>
        private void PopulateTreesFromModel()
        {
            if (_model == null || _document == null)
                return;

            // Set before the UncheckAll calls so that these bulk check changes do not rewrite the
            // model from half-filled trees.
            _suppressNodeChanged = true;
            try
            {
                treeObstacleCategories.UncheckAll();
                treeSubZoneCategories.UncheckAll();

                List<int> modelObstacleIds = _model.ObstacleCategories;
                List<int> modelSubZoneIds = _model.SubZoneCategories;
                // An empty saved list means defaults: the default nodes are checked instead of an
                // empty tree being shown.
                if (_model.ObstacleCategories.Count == 0)
                {
                    CheckDefaultObstacleNodes();
                    List<BuiltInCategory> DefaultObstacleCategory = HelperFunctions.GetDefaultObstacleCategories();
                    modelObstacleIds = DefaultObstacleCategory.Select(a => (int)a).ToList();
                }
                else
                {
                    // Check nodes whose category id appears in saved settings
                    foreach (TreeListNode node in treeObstacleCategories.Nodes.Cast<TreeListNode>().Where(a => modelObstacleIds.Contains((a.GetValue(0) as RCategory).Category.Id.IntegerValue)).ToList())
                    {
                        node.Checked = true;
                    }
                }

                // Sub-zone tree follows the same rule: an empty list checks defaults, otherwise
                // only matching ids are checked.
                if (_model.SubZoneCategories.Count == 0)
                {
                    CheckDefaultSubZoneNodes();
                    List<BuiltInCategory> DefaultSubZoneCategory = HelperFunctions.GetDefaultSubZoneCategories();
                    modelSubZoneIds = DefaultSubZoneCategory.Select(a => (int)a).ToList();
                }
                else
                {
                    // Check nodes whose category id appears in saved settings
                    foreach (TreeListNode node in treeSubZoneCategories.Nodes.Cast<TreeListNode>().Where(a => modelSubZoneIds.Contains((a.GetValue(0) as RCategory).Category.Id.IntegerValue)).ToList())
                    {
                        node.Checked = true;
                    }
                }
            }
            catch (Exception)
            {
                // Silent failure - model may not have categories yet
            }
            finally
            {
                // Cleared in finally so that an exception during loading cannot leave the check
                // handlers permanently disabled.
                _suppressNodeChanged = false;
            }
        }

        /// <summary>Save settings from trees into model.</summary>
        private void PopulateModelFromTrees()
        {
            if (_model == null)
                return;

            // Returns without touching the trees when the model reports no changes.
            if (!_model.HasChanges) return;

            try
            {
                // Only root nodes are read, which covers the whole tree because
                // PopulateCategoryTrees adds only root nodes.
                List<RCategory> obstacleCategories = treeObstacleCategories.Nodes
                    .Where(a => a.Checked)
                    .Select(a => a.GetValue(0) as RCategory)
                    .ToList();

                List<RCategory> subZoneCategories = treeSubZoneCategories.Nodes
                    .Where(a => a.Checked)
                    .Select(a => a.GetValue(0) as RCategory)
                    .ToList();

                // Stores RCategory.Id values; loading compares saved ids with
                // Category.Id.IntegerValue, so a round trip works only while those two agree.
                _model.ObstacleCategories = obstacleCategories.Select(a => a.Id).ToList();
                _model.SubZoneCategories = subZoneCategories.Select(a => a.Id).ToList();
            }
            catch (Exception)
            {
                // Silent failure
            }
        }
        #endregion

        #region IDisposable Override

        /// <summary>Clean up resources.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Trees are cleared before the model and helper are released, while their nodes
                // still refer to live RCategory values.
                CleanupTree(treeObstacleCategories);
                CleanupTree(treeSubZoneCategories);
                _model = null;
                _document = null;
                // The helper is disposed, then the field is nulled; HasUnsavedChanges then returns
                // false through its null check.
                _helper?.Dispose();
                _helper = null;
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>Clean up tree resources.</summary>
        private static void CleanupTree(TreeList tree)
        {
            if (tree == null)
                return;

            // BeginUpdate and EndUpdate wrap the clear so the tree repaints once.
            tree.BeginUpdate();
            tree.Nodes.Clear();
            tree.DataSource = null;
            tree.EndUpdate();
        }

        #endregion

        #region Node Checking Changed
        private void TreeObstacleCategories_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            // Unlike the AfterCheckNode handlers, this writes the obstacle list straight to the
            // model, skipping both the helper's IsLoading and the model's HasChanges checks.
            bool IsLoading = _suppressNodeChanged;
            if (IsLoading) return;
            try
            {
                List<RCategory> obstacleCategories = treeObstacleCategories.Nodes
                    .Where(a => a.Checked)
                    .Select(a => a.GetValue(0) as RCategory)
                    .ToList();

                _model.ObstacleCategories = obstacleCategories.Select(a => a.Id).ToList();
            }
            catch (Exception)
            {
                // Silent failure
            }
        }

        /// <summary>
        /// Mirror of the obstacle handler, writing only the sub-zone list.
        /// </summary>
        private void TreeSubZoneCategories_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            bool IsLoading = _suppressNodeChanged;
            if (IsLoading) return;
            try
            {
                List<RCategory> subZoneCategories = treeSubZoneCategories.Nodes
                    .Where(a => a.Checked)
                    .Select(a => a.GetValue(0) as RCategory)
                    .ToList();

                _model.SubZoneCategories = subZoneCategories.Select(a => a.Id).ToList();
            }
            catch (Exception)
            {
                // Silent failure
            }
        }
        #endregion

        /// <summary>
        /// Forwarders pass the helper's sender and arguments unchanged to this view's subscribers.
        /// </summary>
        private void OnHelperSettingsChanged(object sender, EventArgs e) => _settingsChanged?.Invoke(sender, e); private void OnHelperValidationStateChanged(object sender, EventArgs e) => _validationStateChanged?.Invoke(sender, e);

        private void XTabAreaCollisions_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e) => UncheckTreeNodes();

        /// <summary>
        /// Skips changes made during loading by either this view or the helper; otherwise both
        /// lists are rebuilt through PopulateModelFromTrees.
        /// </summary>
        private void TreeObstacleCategories_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            bool IsLoading = _suppressNodeChanged || _helper.IsLoading;
            if (IsLoading) return;
            PopulateModelFromTrees();
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout: a tab control with one tree per tab above three buttons in a row. The
        /// tab page Text values set here are the captions the select and unselect handlers compare
        /// against.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.xTabAreaCollisions = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageObstacleCategories = new DevExpress.XtraTab.XtraTabPage();
            this.treeObstacleCategories = new DevExpress.XtraTreeList.TreeList();
            this.tabPageSubZoneCategories = new DevExpress.XtraTab.XtraTabPage();
            this.treeSubZoneCategories = new DevExpress.XtraTreeList.TreeList();
            this.selectAllBtn = new DevExpress.XtraEditors.SimpleButton();
            this.unselectAllBtn = new DevExpress.XtraEditors.SimpleButton();
            this.restoreDefaultsBtn = new DevExpress.XtraEditors.SimpleButton();
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemTabs = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSelectAll = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemUnselectAll = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRestoreDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xTabAreaCollisions)).BeginInit();
            this.xTabAreaCollisions.SuspendLayout();
            this.tabPageObstacleCategories.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeObstacleCategories)).BeginInit();
            this.tabPageSubZoneCategories.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeSubZoneCategories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTabs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemUnselectAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRestoreDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.xTabAreaCollisions);
            this.layoutControl.Controls.Add(this.selectAllBtn);
            this.layoutControl.Controls.Add(this.unselectAllBtn);
            this.layoutControl.Controls.Add(this.restoreDefaultsBtn);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.layoutControl.Name = StringTable.zs(-510983979);
            this.layoutControl.Root = this.layoutRoot;
            this.layoutControl.Size = new System.Drawing.Size(583, 462);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = StringTable.zs(-510983979);
            // 
            // xTabAreaCollisions
            // 
            this.xTabAreaCollisions.Location = new System.Drawing.Point(14, 14);
            this.xTabAreaCollisions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.xTabAreaCollisions.Name = StringTable.zs(-511047548);
            this.xTabAreaCollisions.SelectedTabPage = this.tabPageObstacleCategories;
            this.xTabAreaCollisions.Size = new System.Drawing.Size(555, 408);
            this.xTabAreaCollisions.TabIndex = 0;
            this.xTabAreaCollisions.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageObstacleCategories,
            this.tabPageSubZoneCategories});
            // 
            // tabPageObstacleCategories
            // 
            this.tabPageObstacleCategories.Controls.Add(this.treeObstacleCategories);
            this.tabPageObstacleCategories.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPageObstacleCategories.Name = StringTable.zs(-511108267);
            this.tabPageObstacleCategories.Size = new System.Drawing.Size(553, 383);
            this.tabPageObstacleCategories.Text = "Obstacle Categories";
            // 
            // treeObstacleCategories
            // 
            this.treeObstacleCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeObstacleCategories.Location = new System.Drawing.Point(0, 0);
            this.treeObstacleCategories.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.treeObstacleCategories.MinWidth = 23;
            this.treeObstacleCategories.Name = StringTable.zs(-511108168);
            this.treeObstacleCategories.Size = new System.Drawing.Size(553, 383);
            this.treeObstacleCategories.TabIndex = 0;
            this.treeObstacleCategories.TreeLevelWidth = 21;
            this.treeObstacleCategories.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.TreeObstacleCategories_NodeChanged);
            // 
            // tabPageSubZoneCategories
            // 
            this.tabPageSubZoneCategories.Controls.Add(this.treeSubZoneCategories);
            this.tabPageSubZoneCategories.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPageSubZoneCategories.Name = StringTable.zs(-510995164);
            this.tabPageSubZoneCategories.Size = new System.Drawing.Size(553, 383);
            this.tabPageSubZoneCategories.Text = "Sub Zone Categories";
            // 
            // treeSubZoneCategories
            // 
            this.treeSubZoneCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeSubZoneCategories.Location = new System.Drawing.Point(0, 0);
            this.treeSubZoneCategories.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.treeSubZoneCategories.MinWidth = 23;
            this.treeSubZoneCategories.Name = StringTable.zs(-511108192);
            this.treeSubZoneCategories.Size = new System.Drawing.Size(553, 383);
            this.treeSubZoneCategories.TabIndex = 0;
            this.treeSubZoneCategories.TreeLevelWidth = 21;
            this.treeSubZoneCategories.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.TreeSubZoneCategories_NodeChanged);
            // 
            // selectAllBtn
            // 
            this.selectAllBtn.Location = new System.Drawing.Point(14, 426);
            this.selectAllBtn.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.selectAllBtn.Name = StringTable.zs(-511108209);
            this.selectAllBtn.Size = new System.Drawing.Size(88, 22);
            this.selectAllBtn.StyleController = this.layoutControl;
            this.selectAllBtn.TabIndex = 1;
            this.selectAllBtn.Text = StringTable.zs(-511047065);
            // 
            // unselectAllBtn
            // 
            this.unselectAllBtn.Location = new System.Drawing.Point(106, 426);
            this.unselectAllBtn.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.unselectAllBtn.Name = StringTable.zs(-511108110);
            this.unselectAllBtn.Size = new System.Drawing.Size(88, 22);
            this.unselectAllBtn.StyleController = this.layoutControl;
            this.unselectAllBtn.TabIndex = 2;
            this.unselectAllBtn.Text = StringTable.zs(-511108138);
            // 
            // restoreDefaultsBtn
            // 
            this.restoreDefaultsBtn.Location = new System.Drawing.Point(198, 426);
            this.restoreDefaultsBtn.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.restoreDefaultsBtn.Name = StringTable.zs(-511108153);
            this.restoreDefaultsBtn.Size = new System.Drawing.Size(88, 22);
            this.restoreDefaultsBtn.StyleController = this.layoutControl;
            this.restoreDefaultsBtn.TabIndex = 3;
            this.restoreDefaultsBtn.Text = StringTable.zs(-510958849);
            // 
            // layoutRoot
            // 
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.GroupBordersVisible = false;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemTabs,
            this.layoutItemSelectAll,
            this.layoutItemUnselectAll,
            this.layoutItemRestoreDefaults,
            this.emptySpaceItem});
            this.layoutRoot.Name = StringTable.zs(-510983773);
            this.layoutRoot.Size = new System.Drawing.Size(583, 462);
            this.layoutRoot.TextVisible = false;
            // 
            // layoutItemTabs
            // 
            this.layoutItemTabs.Control = this.xTabAreaCollisions;
            this.layoutItemTabs.Location = new System.Drawing.Point(0, 0);
            this.layoutItemTabs.Name = StringTable.zs(-510995091);
            this.layoutItemTabs.Size = new System.Drawing.Size(559, 412);
            this.layoutItemTabs.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTabs.TextVisible = false;
            // 
            // layoutItemSelectAll
            // 
            this.layoutItemSelectAll.Control = this.selectAllBtn;
            this.layoutItemSelectAll.Location = new System.Drawing.Point(0, 412);
            this.layoutItemSelectAll.Name = StringTable.zs(-511109079);
            this.layoutItemSelectAll.Size = new System.Drawing.Size(92, 26);
            this.layoutItemSelectAll.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSelectAll.TextVisible = false;
            // 
            // layoutItemUnselectAll
            // 
            this.layoutItemUnselectAll.Control = this.unselectAllBtn;
            this.layoutItemUnselectAll.Location = new System.Drawing.Point(92, 412);
            this.layoutItemUnselectAll.Name = StringTable.zs(-511109111);
            this.layoutItemUnselectAll.Size = new System.Drawing.Size(92, 26);
            this.layoutItemUnselectAll.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemUnselectAll.TextVisible = false;
            // 
            // layoutItemRestoreDefaults
            // 
            this.layoutItemRestoreDefaults.Control = this.restoreDefaultsBtn;
            this.layoutItemRestoreDefaults.Location = new System.Drawing.Point(184, 412);
            this.layoutItemRestoreDefaults.Name = StringTable.zs(-511109014);
            this.layoutItemRestoreDefaults.Size = new System.Drawing.Size(92, 26);
            this.layoutItemRestoreDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRestoreDefaults.TextVisible = false;
            // 
            // emptySpaceItem
            // 
            this.emptySpaceItem.AllowHotTrack = false;
            this.emptySpaceItem.Location = new System.Drawing.Point(276, 412);
            this.emptySpaceItem.Name = StringTable.zs(-510983723);
            this.emptySpaceItem.Size = new System.Drawing.Size(283, 26);
            this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // CollisionCategoriesSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = StringTable.zs(-511109047);
            this.Size = new System.Drawing.Size(583, 462);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xTabAreaCollisions)).EndInit();
            this.xTabAreaCollisions.ResumeLayout(false);
            this.tabPageObstacleCategories.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeObstacleCategories)).EndInit();
            this.tabPageSubZoneCategories.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeSubZoneCategories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTabs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemUnselectAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRestoreDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraTab.XtraTabControl xTabAreaCollisions;
        private DevExpress.XtraTab.XtraTabPage tabPageObstacleCategories;
        /// <summary>
        /// Each tree holds one root node per collidable category, with an RCategory in column 0.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeObstacleCategories;
        private DevExpress.XtraTab.XtraTabPage tabPageSubZoneCategories;
        private DevExpress.XtraTreeList.TreeList treeSubZoneCategories;
        private DevExpress.XtraEditors.SimpleButton selectAllBtn;
        private DevExpress.XtraEditors.SimpleButton unselectAllBtn;
        private DevExpress.XtraEditors.SimpleButton restoreDefaultsBtn;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTabs;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemUnselectAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRestoreDefaults;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
    }
}

/*
 * Shows two DevExpress TreeLists on separate tabs, one for obstacle categories and one for subzone
 * categories, each filled with the collidable categories of the active Revit document as checkable
 * nodes. Checking or changing nodes writes the ids of the checked categories into a shared
 * CollisionCategoriesSettings object. Loading reads the stored ids back into checkmarks, and an
 * empty stored list falls back to the default categories. SettingViewHelper runs the load, save,
 * reset and validate steps through callbacks given by this view, and its events are raised again
 * as this view's own events. Without command data there is no document, so both lists stay empty
 * and loading does nothing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using PelteDex.PluginSettings.Views.Base;
using PelteDex.PluginSettings.Models;
using DevExpress.XtraTreeList;
using log4net.Core;
using PelteDex.PridaDor.Functions;
using System.Collections.Generic;
using PelteDex.Classes;

namespace PelteDex.PluginSettings.Views {

    /// <summary>
    /// Collision Categories settings view with dual TreeList interface
    /// </summary>
    public class CollisionCategoriesSettingsView : UserControl, ISettingView {

        #region Fields

        /// <summary>
        /// Holds the obstacle and subzone id lists that the check handlers overwrite and that
        /// LoadSettingsToView reads.
        /// </summary>
        private CollisionCategoriesSettings _settings;
        private SettingViewHelper _helper;
        /// <summary>
        /// Null when no command data or active document was given; PopulateTreeLists and
        /// LoadSettingsToView return early in that case.
        /// </summary>
        private Document _document;
        /// <summary>
        /// Set true only while LoadSettingsToView changes checkmarks in code, so the NodeChanged
        /// and AfterCheckNode handlers skip writing half-loaded states back to the settings.
        /// </summary>
        private bool _isUpdatingCheckStates = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="storageService">Settings storage service</param>
        /// <param name="commandData">Revit command data (optional, for geometry extraction)</param>
        public CollisionCategoriesSettingsView(Core.Services.ISettingsStorageService storageService, ExternalCommandData commandData = null) {
            // Must run first, because every later step uses the designer-created tree lists, tab
            // control and buttons.
            InitializeComponent();
            // The null-conditional chain yields null at the first missing link instead of
            // throwing.
            _document = commandData?.Application?.ActiveUIDocument?.Document;
            _settings = new CollisionCategoriesSettings(storageService, commandData);
            _helper = new SettingViewHelper(this, _settings);

            // Forwards the helper's events so hosts can subscribe to this view alone.
            _helper.SettingsChanged += OnHelperSettingsChanged;
            _helper.ValidationStateChanged += OnHelperValidationStateChanged;

            ConfigureTreeLists();
            ConfigureEvents();
            // Runs after ConfigureTreeLists, so the single column and the checkbox options exist
            // before nodes are added.
            PopulateTreeLists();
        }

        #endregion

        #region ISettingView Implementation

        /// <summary>
        /// View name
        /// </summary>
        public string ViewName => "CollisionCategories";

        /// <summary>
        /// Display name
        /// </summary>
        public string ViewDisplayName => "Collision Categories";

        /// <summary>
        /// View control
        /// </summary>
        public UserControl ViewControl => this;

        /// <summary>
        /// Has unsaved changes
        /// </summary>
        public bool HasUnsavedChanges => _helper?.HasUnsavedChanges ?? false;

        /// <summary>
        /// Settings changed event
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Validation state changed event
        /// </summary>
        public event EventHandler ValidationStateChanged;

        #endregion

        #region TreeList Setup

        private void ConfigureTreeLists() {
            ConfigureTreeListBase(xtraTreeList_ObstacleCategories);
            ConfigureTreeListBase(xtraTreeList_SubZoneCategories);
        }

        /// <summary>
        /// Gives a list checkboxes, no headers or grid lines, and read-only cells; checks are the
        /// only user input.
        /// </summary>
        private void ConfigureTreeListBase(TreeList treeList) {
            // Enable checkboxes
            treeList.OptionsView.ShowCheckBoxes = true;
            treeList.OptionsView.ShowRoot = true;

            // Hide indicator, column headers and grid lines
            treeList.OptionsView.ShowIndicator = false;
            treeList.OptionsView.ShowColumns = false;
            treeList.OptionsView.ShowHorzLines = false;
            treeList.OptionsView.ShowVertLines = false;

            // Configure behavior
            treeList.OptionsBehavior.Editable = false;
            // Checking a parent node also checks its child nodes.
            treeList.OptionsBehavior.AllowRecursiveNodeChecking = true;

            // Add single column for proper tree structure
            TreeListColumn column = treeList.Columns.Add();
            column.Caption = "Category";
            column.Visible = true;
        }

        /// <summary>
        /// Adds one top-level node per collidable category to each list, then sorts both lists. Any
        /// exception is swallowed, leaving whatever nodes were already added.
        /// </summary>
        private void PopulateTreeLists() {
            if (_document == null) {
                return;
            }

            try {
                // Get all collidable categories of the document
                var allCategories = HelperFunctions.GetListOfCollidableCategories(_document);

                // Add all categories to Obstacle tree list
                foreach (Category category in allCategories){
                    // Each node carries an RCategory wrapping the Revit category; the default,
                    // load and save code all cast the node value back to RCategory.
                    var rcategory = new RCategory{ Category = category };
                    // Skips a category whose name matches the display text of a node already in
                    // the list, so two categories with the same name produce one node.
                    TreeListNode ? existingNode = xtraTreeList_ObstacleCategories.Nodes.Cast<TreeListNode>().Where(a => a.GetDisplayText(0) == category.Name).Select(a => a).FirstOrDefault();
                    if (existingNode == null) {
                        existingNode = xtraTreeList_ObstacleCategories.Nodes.Add(rcategory, category, null);
                    }
                }


                // Add all categories to SubZone tree list
                foreach (Category category in allCategories) {
                    var rcategory = new RCategory{ Category = category };
                    TreeListNode? existingNode = xtraTreeList_SubZoneCategories.Nodes.Cast<TreeListNode>()
                    .Where(a => a.GetDisplayText(0) == category.Name).Select(x => x as TreeListNode).FirstOrDefault();

                    if (existingNode == null)  {
                        existingNode = xtraTreeList_SubZoneCategories.Nodes.Add(rcategory, category, null);
                    }
                }
                

                AutoSizeColumn(xtraTreeList_ObstacleCategories);
                AutoSizeColumn(xtraTreeList_SubZoneCategories);

            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Sorts every column ascending and then focuses the first visible node.
        /// </summary>
        private void AutoSizeColumn(TreeList treeList) {
            treeList.ForceInitialize();
            treeList.BeginSort();

            // Clears the focus before sorting so no earlier focused node is kept.
            treeList.SetFocusedNode(null);

            foreach (TreeListColumn col in treeList.Columns) {
                col.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            }
            treeList.EndSort();
            treeList.ForceInitialize();

            treeList.BeginUpdate();
            // An empty list has no node at visible index 0, so focusing is skipped.
            if (treeList.Nodes.Count > 0) {
                treeList.SetFocusedNode(treeList.GetNodeByVisibleIndex(0));
            }
            treeList.EndUpdate();
        }

        #endregion

        #region Event Configuration

        private void ConfigureEvents() {
            xtraTabControl.SelectedPageChanged += OnTabControlSelectedPageChanged;

            // Event handlers
            xtraTreeList_ObstacleCategories.AfterCheckNode += OnTreeListAfterCheckNode;
            xtraTreeList_SubZoneCategories.AfterCheckNode += OnTreeListAfterCheckNode;
            xtraTreeList_ObstacleCategories.NodeChanged += OnObstacleTreeListNodeChanged;
            xtraTreeList_SubZoneCategories.NodeChanged += OnSubZoneTreeListNodeChanged;

            // Button event handlers
            simpleButton_CheckAll.Click += OnCheckAllClick;
            simpleButton_UncheckAll.Click += OnUncheckAllClick;
            simpleButton_CheckDefault.Click += CheckDefaults;
        }

        private void TabControl_Paint() {
        }

        /// <summary>
        /// Acts only on the list of the selected tab, chosen by comparing the page caption with the
        /// texts set in InitializeComponent; if a caption changes, the button does nothing.
        /// </summary>
        private void OnCheckAllClick(object sender, EventArgs e) {

            if (xtraTabControl.SelectedTabPage.Text == "Obstacle Categories") {
                xtraTreeList_ObstacleCategories.CheckAll();
            }
            else if (xtraTabControl.SelectedTabPage.Text == "Subzone Categories") {
                xtraTreeList_SubZoneCategories.CheckAll();
            }

        }

        private void OnUncheckAllClick(object sender, EventArgs e) {
            
            if (xtraTabControl.SelectedTabPage.Text == "Obstacle Categories") {
                xtraTreeList_ObstacleCategories.UncheckAll();
            }
            else if (xtraTabControl.SelectedTabPage.Text == "Subzone Categories") {
                xtraTreeList_SubZoneCategories.UncheckAll();
            }

        }

        /// <summary>
        /// Resets both lists to their defaults, whichever tab is selected.
        /// </summary>
        private void CheckDefaults(object sender, EventArgs e) {
            CheckDefaultObstacleCategories();
            CheckDefaultSubZoneCategories();
           
        }

        /// <summary>
        /// Unchecks every node, then checks each node whose category's BuiltInCategory is among the
        /// defaults. Defaults with no node in the document are skipped; an exception stops the loop
        /// silently and keeps the checks made so far.
        /// </summary>
        private void CheckDefaultObstacleCategories() {
            try {
                // First uncheck all items
                xtraTreeList_ObstacleCategories.UncheckAll();
                
                // Check default categories by matching built-in category
                var defaultCategories = HelperFunctions.GetDefaultObstacleCategories();
                foreach (var defaultCategory in defaultCategories) {
                    // Find and check corresponding item in TreeList
                    var node = xtraTreeList_ObstacleCategories.Nodes.Where(a => ((RCategory)a.GetValue(0)).Category.BuiltInCategory == defaultCategory).FirstOrDefault();
                    if (node is null) {
                        continue;
                    }
                    node.Checked = true;
                }
            }
            catch (Exception) {
                // Ignore errors and continue with remaining functionality
            }
        }

        private void CheckDefaultSubZoneCategories() {
            try {
                // First uncheck all items
                xtraTreeList_SubZoneCategories.UncheckAll();
                
                // Check default categories by matching built-in category
                var defaultCategories = HelperFunctions.GetDefaultSubZoneCategories();
                foreach (var defaultCategory in defaultCategories) {
                    // Find and check corresponding item in TreeList
                    var node = xtraTreeList_SubZoneCategories.Nodes.Where(a => ((RCategory)a.GetValue(0)).Category.BuiltInCategory == defaultCategory).FirstOrDefault();
                    if (node is null) {
                        continue;
                    }
                    node.Checked = true;
                }
            }
            catch (Exception) {
                // Ignore errors and continue with remaining functionality
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The helper calls LoadSettingsToView as its callback to copy stored values into the
        /// lists.
        /// </summary>
        public void LoadSettings() {
            _helper.LoadSettings(LoadSettingsToView);
        }

        /// <summary>
        /// Replaces all checkmarks with the stored state. The flag stays set for the whole update
        /// and is cleared in finally, even after an exception.
        /// </summary>
        private void LoadSettingsToView() {
            if (_settings == null || _document == null) {
                return;
            }

            _isUpdatingCheckStates = true;
            try {
                // Uncheck all items first
                xtraTreeList_ObstacleCategories.UncheckAll();
                xtraTreeList_SubZoneCategories.UncheckAll();

                // Load stored settings
                var obstacleIds = _settings.ObstacleCategories;
                var subZoneIds = _settings.SubZoneCategories;

                // Apply defaults only if no settings exist (empty lists), otherwise check the stored categories

                if (obstacleIds.Count == 0) {
                    CheckDefaultObstacleCategories();
                    var categories = HelperFunctions.GetDefaultObstacleCategories();
                    obstacleIds = categories.Select(a => (long)a).ToList();
                }
                else {
                    // Matches stored ids against Category.Id.Value of each node; for example,
                    // stored ids 42 and 77 in a document with only category 42 check that node,
                    // and 77 is ignored.
                    var obstacleNodesToCheck = xtraTreeList_ObstacleCategories.Nodes.Where(a =>
                        obstacleIds.Contains((a.GetValue(0) as RCategory).Category.Id.Value))
                        .ToList();
                    foreach (TreeListNode node in obstacleNodesToCheck) {
                        node.Checked = true;
                    }
                }

                if (subZoneIds.Count == 0) {
                    CheckDefaultSubZoneCategories();
                    var categories = HelperFunctions.GetDefaultSubZoneCategories();
                    subZoneIds = categories.Select(a => (long)a).ToList();
                }
                else {
                    var subZoneNodesToCheck = xtraTreeList_SubZoneCategories.Nodes.Where(a =>
                        subZoneIds.Contains((a.GetValue(0) as RCategory).Category.Id.Value))
                        .ToList();
                    foreach (TreeListNode node in subZoneNodesToCheck) {
                        node.Checked = true;
                    }
                }
            }
            catch (Exception) {
                // Ignore errors and continue with remaining functionality
            }
            finally {
                _isUpdatingCheckStates = false;
            }
        }

        /// <summary>
        /// Passes a validation function that returns true, then syncs the current checkmarks into
        /// the settings.
        /// </summary>
        public void SaveSettings() {
            _helper.SaveSettings(() => true, SyncCheckStatesToSettings);
        }

        /// <summary>
        /// Writes nothing unless the settings object reports changes, then replaces both id lists
        /// with the ids of the checked nodes.
        /// </summary>
        private void SyncCheckStatesToSettings() {
            if (_settings == null) return;
            if (!_settings.HasChanges) return;

            try {
                // Sync current checkbox state to settings
                var obstacleCategories = xtraTreeList_ObstacleCategories.Nodes.Where(a => a.Checked).Select(a => a.GetValue(0) as RCategory).ToList();
                var subZoneCategories = xtraTreeList_SubZoneCategories.Nodes.Where(a => a.Checked).Select(a => a.GetValue(0) as RCategory).ToList();

                // Saves RCategory.Id for each checked node, rebuilding the full list each time
                // rather than adding to it.
                _settings.ObstacleCategories = obstacleCategories.Select(a => a.Id).ToList();

                _settings.SubZoneCategories = subZoneCategories.Select(a => a.Id).ToList();
                }
            catch (Exception) { }
        }

        /// <summary>
        /// After the helper resets the settings, LoadSettingsToView redraws the checkmarks from the
        /// reset values.
        /// </summary>
        public void ResetSettings() {
            _helper.ResetSettings(LoadSettingsToView);
        }

        /// <summary>
        /// Syncs the checkmarks into the settings before validating, so validation sees the state
        /// on screen.
        /// </summary>
        public bool ValidateSettings() {
            return _helper.ValidateSettings(SyncCheckStatesToSettings);
        }

        public bool ValidateSettings(out string validationMessage) {
            return _helper.ValidateSettings(SyncCheckStatesToSettings, out validationMessage);
        }

        #endregion

        #region Resource Cleanup

        /// <summary>
        /// Clears both lists before releasing the helper and settings, then disposes designer
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                ClearAndDisposeTreeList(xtraTreeList_ObstacleCategories);
                ClearAndDisposeTreeList(xtraTreeList_SubZoneCategories);

                // Clear settings and document references
                _settings = null;
                _document = null;

                _helper?.Dispose();
                _helper = null;

                components?.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Clear TreeList nodes and unbind its data source
        /// </summary>
        private static void ClearAndDisposeTreeList(TreeList treeList) {
            // Designer fields may already be null, so a null list is ignored.
            if (treeList == null) return;
            
            // Clear nodes and unbind data source
            treeList.BeginUpdate();
            // Clearing inside BeginUpdate and EndUpdate redraws the list once instead of once per
            // removed node.
            treeList.Nodes.Clear();
            treeList.DataSource = null;
            treeList.EndUpdate();
            
            // Note: We don't dispose the TreeList itself as it's managed by designer
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Rebuilds the obstacle id list from every checked node on each node change and writes it
        /// at once, leaving the subzone list untouched; skipped while loading.
        /// </summary>
        private void OnObstacleTreeListNodeChanged(object sender, NodeChangedEventArgs e) {
            // Skip processing if we're programmatically updating checkboxes or in the middle of loading
            if (_isUpdatingCheckStates) {
                return;
            }

            // REAL-TIME SETTINGS UPDATE: Store immediately in change object, don't wait for save
            try {
                // Sync current checkbox state to settings immediately
                var obstacleCategories = xtraTreeList_ObstacleCategories.Nodes.Where(a => a.Checked)
                    .Select(a => a.GetValue(0) as RCategory).ToList();

                // Store category IDs rather than BuiltInCategory
                _settings.ObstacleCategories = obstacleCategories.Select(a => a.Id).ToList();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Same as the obstacle handler, but rebuilds and writes only the subzone id list.
        /// </summary>
        private void OnSubZoneTreeListNodeChanged(object sender, NodeChangedEventArgs e) {
            // Skip processing if we're programmatically updating checkboxes or in the middle of loading
            if (_isUpdatingCheckStates) {
                return;
            }

            // REAL-TIME SETTINGS UPDATE: Store immediately in change object, don't wait for save
            try {
                // Sync current checkbox state to settings immediately  
                var subZoneCategories = xtraTreeList_SubZoneCategories.Nodes.Where(a => a.Checked)
                    .Select(a => a.GetValue(0) as RCategory).ToList();

                // Store category IDs rather than BuiltInCategory
                _settings.SubZoneCategories = subZoneCategories.Select(a => a.Id).ToList();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Raises this view's event with the helper's original sender and arguments.
        /// </summary>
        private void OnHelperSettingsChanged(object sender, EventArgs e) {
            SettingsChanged?.Invoke(sender, e);
        }

        private void OnHelperValidationStateChanged(object sender, EventArgs e) {
            ValidationStateChanged?.Invoke(sender, e);
        }

        private void OnTabControlSelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e) {
            TabControl_Paint();
        }

        /// <summary>
        /// Each user check syncs both lists through SyncCheckStatesToSettings, unless this view or
        /// the helper is loading.
        /// </summary>
        private void OnTreeListAfterCheckNode(object sender, NodeEventArgs e) {
            if (_isUpdatingCheckStates || _helper.IsLoading) {
                return;
            }

            SyncCheckStatesToSettings();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer container disposed in Dispose; null unless the designer adds components to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_ObstacleCategories;
        private TreeList xtraTreeList_ObstacleCategories;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_SubZoneCategories;
        private TreeList xtraTreeList_SubZoneCategories;
        private SimpleButton simpleButton_CheckAll;
        private SimpleButton simpleButton_UncheckAll;
        private SimpleButton simpleButton_CheckDefault;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup_Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem_TabControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem_CheckAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem_UncheckAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem_CheckDefault;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;

        /// <summary>
        /// Builds a layout with the tab control on top and a row of three buttons plus empty space
        /// below. The tab page captions set here are the texts the check and uncheck handlers
        /// compare against, and each list's NodeChanged handler is also wired here.
        /// </summary>
        private void InitializeComponent() {
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPage_ObstacleCategories = new DevExpress.XtraTab.XtraTabPage();
            xtraTreeList_ObstacleCategories = new TreeList();
            xtraTabPage_SubZoneCategories = new DevExpress.XtraTab.XtraTabPage();
            xtraTreeList_SubZoneCategories = new TreeList();
            simpleButton_CheckAll = new SimpleButton();
            simpleButton_UncheckAll = new SimpleButton();
            simpleButton_CheckDefault = new SimpleButton();
            layoutControlGroup_Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem_TabControl = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem_CheckAll = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem_UncheckAll = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem_CheckDefault = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl).BeginInit();
            xtraTabControl.SuspendLayout();
            xtraTabPage_ObstacleCategories.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraTreeList_ObstacleCategories).BeginInit();
            xtraTabPage_SubZoneCategories.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraTreeList_SubZoneCategories).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup_Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem_TabControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem_CheckAll).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem_UncheckAll).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem_CheckDefault).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(xtraTabControl);
            layoutControl.Controls.Add(simpleButton_CheckAll);
            layoutControl.Controls.Add(simpleButton_UncheckAll);
            layoutControl.Controls.Add(simpleButton_CheckDefault);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            layoutControl.Name = "layoutControl";
            layoutControl.Root = layoutControlGroup_Root;
            layoutControl.Size = new System.Drawing.Size(583, 462);
            layoutControl.TabIndex = 0;
            layoutControl.Text = "layoutControl";
            // 
            // xtraTabControl
            // 
            xtraTabControl.Location = new System.Drawing.Point(14, 14);
            xtraTabControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            xtraTabControl.Name = "xtraTabControl";
            xtraTabControl.SelectedTabPage = xtraTabPage_ObstacleCategories;
            xtraTabControl.Size = new System.Drawing.Size(555, 408);
            xtraTabControl.TabIndex = 0;
            xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage_ObstacleCategories, xtraTabPage_SubZoneCategories });
            // 
            // xtraTabPage_ObstacleCategories
            // 
            xtraTabPage_ObstacleCategories.Controls.Add(xtraTreeList_ObstacleCategories);
            xtraTabPage_ObstacleCategories.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            xtraTabPage_ObstacleCategories.Name = "xtraTabPage_ObstacleCategories";
            xtraTabPage_ObstacleCategories.Size = new System.Drawing.Size(553, 383);
            xtraTabPage_ObstacleCategories.Text = "Obstacle Categories";
            // 
            // xtraTreeList_ObstacleCategories
            // 
            xtraTreeList_ObstacleCategories.Dock = DockStyle.Fill;
            xtraTreeList_ObstacleCategories.Location = new System.Drawing.Point(0, 0);
            xtraTreeList_ObstacleCategories.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            xtraTreeList_ObstacleCategories.MinWidth = 23;
            xtraTreeList_ObstacleCategories.Name = "xtraTreeList_ObstacleCategories";
            xtraTreeList_ObstacleCategories.Size = new System.Drawing.Size(553, 383);
            xtraTreeList_ObstacleCategories.TabIndex = 0;
            xtraTreeList_ObstacleCategories.TreeLevelWidth = 21;
            xtraTreeList_ObstacleCategories.NodeChanged += OnObstacleTreeListNodeChanged;
            // 
            // xtraTabPage_SubZoneCategories
            // 
            xtraTabPage_SubZoneCategories.Controls.Add(xtraTreeList_SubZoneCategories);
            xtraTabPage_SubZoneCategories.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            xtraTabPage_SubZoneCategories.Name = "xtraTabPage_SubZoneCategories";
            xtraTabPage_SubZoneCategories.Size = new System.Drawing.Size(553, 383);
            xtraTabPage_SubZoneCategories.Text = "Subzone Categories";
            // 
            // xtraTreeList_SubZoneCategories
            // 
            xtraTreeList_SubZoneCategories.Dock = DockStyle.Fill;
            xtraTreeList_SubZoneCategories.Location = new System.Drawing.Point(0, 0);
            xtraTreeList_SubZoneCategories.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            xtraTreeList_SubZoneCategories.MinWidth = 23;
            xtraTreeList_SubZoneCategories.Name = "xtraTreeList_SubZoneCategories";
            xtraTreeList_SubZoneCategories.Size = new System.Drawing.Size(553, 383);
            xtraTreeList_SubZoneCategories.TabIndex = 0;
            xtraTreeList_SubZoneCategories.TreeLevelWidth = 21;
            xtraTreeList_SubZoneCategories.NodeChanged += OnSubZoneTreeListNodeChanged;
            // 
            // simpleButton_CheckAll
            // 
            simpleButton_CheckAll.Location = new System.Drawing.Point(14, 426);
            simpleButton_CheckAll.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            simpleButton_CheckAll.Name = "simpleButton_CheckAll";
            simpleButton_CheckAll.Size = new System.Drawing.Size(88, 22);
            simpleButton_CheckAll.StyleController = layoutControl;
            simpleButton_CheckAll.TabIndex = 1;
            simpleButton_CheckAll.Text = "Check All";
            // 
            // simpleButton_UncheckAll
            // 
            simpleButton_UncheckAll.Location = new System.Drawing.Point(106, 426);
            simpleButton_UncheckAll.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            simpleButton_UncheckAll.Name = "simpleButton_UncheckAll";
            simpleButton_UncheckAll.Size = new System.Drawing.Size(88, 22);
            simpleButton_UncheckAll.StyleController = layoutControl;
            simpleButton_UncheckAll.TabIndex = 2;
            simpleButton_UncheckAll.Text = "Uncheck All";
            // 
            // simpleButton_CheckDefault
            // 
            simpleButton_CheckDefault.Location = new System.Drawing.Point(198, 426);
            simpleButton_CheckDefault.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            simpleButton_CheckDefault.Name = "simpleButton_CheckDefault";
            simpleButton_CheckDefault.Size = new System.Drawing.Size(88, 22);
            simpleButton_CheckDefault.StyleController = layoutControl;
            simpleButton_CheckDefault.TabIndex = 3;
            simpleButton_CheckDefault.Text = "Check Default";
            // 
            // layoutControlGroup_Root
            // 
            layoutControlGroup_Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup_Root.GroupBordersVisible = false;
            layoutControlGroup_Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem_TabControl, layoutControlItem_CheckAll, layoutControlItem_UncheckAll, layoutControlItem_CheckDefault, emptySpaceItem });
            layoutControlGroup_Root.Name = "Root";
            layoutControlGroup_Root.Size = new System.Drawing.Size(583, 462);
            layoutControlGroup_Root.TextVisible = false;
            // 
            // layoutControlItem_TabControl
            // 
            layoutControlItem_TabControl.Control = xtraTabControl;
            layoutControlItem_TabControl.Location = new System.Drawing.Point(0, 0);
            layoutControlItem_TabControl.Name = "layoutControlItem_TabControl";
            layoutControlItem_TabControl.Size = new System.Drawing.Size(559, 412);
            layoutControlItem_TabControl.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem_TabControl.TextVisible = false;
            // 
            // layoutControlItem_CheckAll
            // 
            layoutControlItem_CheckAll.Control = simpleButton_CheckAll;
            layoutControlItem_CheckAll.Location = new System.Drawing.Point(0, 412);
            layoutControlItem_CheckAll.Name = "layoutControlItem_CheckAll";
            layoutControlItem_CheckAll.Size = new System.Drawing.Size(92, 26);
            layoutControlItem_CheckAll.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem_CheckAll.TextVisible = false;
            // 
            // layoutControlItem_UncheckAll
            // 
            layoutControlItem_UncheckAll.Control = simpleButton_UncheckAll;
            layoutControlItem_UncheckAll.Location = new System.Drawing.Point(92, 412);
            layoutControlItem_UncheckAll.Name = "layoutControlItem_UncheckAll";
            layoutControlItem_UncheckAll.Size = new System.Drawing.Size(92, 26);
            layoutControlItem_UncheckAll.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem_UncheckAll.TextVisible = false;
            // 
            // layoutControlItem_CheckDefault
            // 
            layoutControlItem_CheckDefault.Control = simpleButton_CheckDefault;
            layoutControlItem_CheckDefault.Location = new System.Drawing.Point(184, 412);
            layoutControlItem_CheckDefault.Name = "layoutControlItem_CheckDefault";
            layoutControlItem_CheckDefault.Size = new System.Drawing.Size(92, 26);
            layoutControlItem_CheckDefault.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem_CheckDefault.TextVisible = false;
            // 
            // emptySpaceItem
            // 
            emptySpaceItem.AllowHotTrack = false;
            emptySpaceItem.Location = new System.Drawing.Point(276, 412);
            emptySpaceItem.Name = "emptySpaceItem";
            emptySpaceItem.Size = new System.Drawing.Size(283, 26);
            emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // CollisionCategoriesSettingsView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl);
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Name = "CollisionCategoriesSettingsView";
            Size = new System.Drawing.Size(583, 462);
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraTabControl).EndInit();
            xtraTabControl.ResumeLayout(false);
            xtraTabPage_ObstacleCategories.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraTreeList_ObstacleCategories).EndInit();
            xtraTabPage_SubZoneCategories.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraTreeList_SubZoneCategories).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup_Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem_TabControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem_CheckAll).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem_UncheckAll).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem_CheckDefault).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}

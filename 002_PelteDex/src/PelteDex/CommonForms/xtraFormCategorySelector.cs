/*
 * Shows a dialog with two checkable lists of a Revit document's categories, one for model
 * obstacles and one for sub-zones, and stores the checked categories in the plugin settings. The
 * Load handler fills both trees from the document's collidable categories, sorts them, checks the
 * stored ids, and falls back to built-in defaults when a stored list is empty. The buttons check,
 * uncheck or reset the lists. The OK handler calls Save, which writes the checked ids of both
 * trees and saves the settings; the document passed to the constructor is read only when the form
 * loads.
 */
using PelteDex.PridaDor.Functions;
using PelteDex.Classes;
using PelteDex.PluginSettings;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Collections.Generic;
using System.Linq;
using Settings = PelteDex.PluginSettings.Settings;

namespace PelteDex.CommonForms
{
    public partial class xtraFormCategorySelector : XtraForm
    {
        //
        // Constructors
        //
        /// <summary>
        /// Creates an instance of xtraFormCategorySelector.
        /// </summary>
        /// <param name="doc">Revit Document.</param>
        public xtraFormCategorySelector(Document doc)
        {
            // InitializeComponent builds the trees and wires the Load handler, so the document is
            // only used later, when the form is shown.
            InitializeComponent();
            _cDoc = doc;
        }

        //
        // Properties
        //
        /// <summary>
        /// Gets or sets the current selection.
        /// </summary>
        public List<int> CurrentSelection
        {
            // The getter hands out the backing list itself, and the setter replaces the reference
            // rather than copying items.
            get { return _intCurrentSelection; }
            set { _intCurrentSelection = value; }
        }

        //
        // Event Handlers
        //
        /// <summary>
        /// Called when xtraFormCategorySelector has loaded.
        /// </summary>
        private void XtraFormCategorySelector_Load(object sender, System.EventArgs e)
        {
            // Settings are reloaded each time the form opens, so the checks below reflect what is
            // currently stored.
            Settings.Load();

            tlModelObstacles.OptionsView.ShowCheckBoxes = true;
            tlModelObstacles.OptionsView.ShowRoot = true;
            tlModelObstacles.OptionsView.ShowIndicator = false;
            tlModelObstacles.OptionsView.ShowColumns = false;
            tlModelObstacles.OptionsView.ShowHorzLines = false;
            tlModelObstacles.OptionsView.ShowVertLines = false;
            tlModelObstacles.OptionsBehavior.Editable = false;
            tlModelObstacles.OptionsBehavior.AllowRecursiveNodeChecking = true;

            tlSubZones.OptionsView.ShowCheckBoxes = true;
            tlSubZones.OptionsView.ShowRoot = true;
            tlSubZones.OptionsView.ShowIndicator = false;
            tlSubZones.OptionsView.ShowColumns = false;
            tlSubZones.OptionsView.ShowHorzLines = false;
            tlSubZones.OptionsView.ShowVertLines = false;
            tlSubZones.OptionsBehavior.Editable = false;
            tlSubZones.OptionsBehavior.AllowRecursiveNodeChecking = true;

            var tlModelObstaclesColumn = tlModelObstacles.Columns.Add();
            tlModelObstaclesColumn.Caption = "Category";
            tlModelObstaclesColumn.Visible = true;
            var tlSubZonesColumn = tlSubZones.Columns.Add();
            tlSubZonesColumn.Caption = "Category";
            tlSubZonesColumn.Visible = true;

            List<Category> cCategories = HelperFunctions.GetListOfCollidableCategories(_cDoc);
            foreach (Category category in cCategories)
            {
                RCategory rc = new RCategory()
                {
                    Category = category
                };
                // A category gets a node only if no root node's first-column display text already
                // equals its name, so repeated names produce a single node.
                var node = tlModelObstacles.Nodes.Cast<TreeListNode>()
                    .Where(i => i.GetDisplayText(0) == category.Name)
                    .Select(ln => ln).FirstOrDefault();
                if (node == null)
                    node = tlModelObstacles.Nodes.Add(new object[] { rc, category, null });
            }

            foreach (var category in cCategories)
            {
                RCategory rc = new RCategory()
                {
                    Category = category
                };
                var node = tlSubZones.Nodes.Cast<TreeListNode>()
                    .Where(i => i.GetDisplayText(0) == category.Name)
                    .Select(ln => ln).FirstOrDefault();
                if (node == null)
                    node = tlSubZones.Nodes.Add(new object[] { rc, category, null });
            }

            InitTreeList(tlModelObstacles);
            InitTreeList(tlSubZones);

            // Both properties are read and the results discarded, so only their getters have any
            // effect here.
            _ = Settings.CollisionCategories;
            _ = Settings.CollisionCategoriesSubZones;
            List<long> collidables = Settings.GetCollisionCategoriesList();
            List<long> subZones = Settings.GetCollisionCategoriesSubZonesList();

            // The matching nodes are copied with ToList before checking, so the tree is not
            // changed while Where is still enumerating it.
            foreach (var collidable in tlModelObstacles.Nodes.Where(checkedCategory => collidables.Contains((checkedCategory.GetValue(0) as RCategory).Category.Id.Value)).ToList())
            {
                collidable.Checked = true;
            }

            foreach (var interiorSubZone in tlSubZones.Nodes.Where(checkedCategory => subZones.Contains((checkedCategory.GetValue(0) as RCategory).Category.Id.Value)).ToList())
            {
                interiorSubZone.Checked = true;
            }

            //Check if nothing defined in the settings
            if (collidables.Count == 0)
            {
                // Defaults are applied only when no obstacle categories are stored. Save writes
                // the checked nodes of both trees, the stored sub-zone checks being set above, and
                // Settings.Load reads the stored values back.
                CheckDefaults();
                // For a first run with nothing stored, this branch and the next both fire:
                // obstacle defaults are checked and saved, then sub-zone defaults are checked and
                // saved again, giving two Save and Load rounds.
                Save();
                Settings.Load();
            }

            // This tests the sub-zone list read before the obstacle branch ran, not a reloaded
            // one.
            if (subZones.Count == 0)
            {
                CheckSubzoneDefaults();
                Save();
                Settings.Load();
            }
        }

        private void InitTreeList(TreeList tree)
        {
            // Sorting every column ascending orders the nodes by their single Category column, and
            // BeginSort with EndSort applies the sort once.
            tree.ForceInitialize();
            tree.BeginSort();
            tree.SetFocusedNode(null);
            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in tree.Columns)
            {
                col.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            }
            tree.EndSort();
            tree.ForceInitialize();
            tree.BeginUpdate();
            // After sorting, focus moves to whichever node now shows first.
            tree.SetFocusedNode(tree.GetNodeByVisibleIndex(0));
            tree.EndUpdate();
        }
        private void CheckDefaults()
        {
            // Any current checks are cleared first, so only the defaults found below remain
            // checked.
            tlModelObstacles.UncheckAll();

            List<BuiltInCategory> defaultCollidables = HelperFunctions.GetDefaultObstacleCategories();
            foreach (BuiltInCategory bic in defaultCollidables)
            {
                // Nodes are matched by the BuiltInCategory of the stored category, not by display
                // text.
                TreeListNode node = tlModelObstacles.Nodes.Where(i => (i.GetValue(0) as RCategory).Category.BuiltInCategory == bic).FirstOrDefault();
                // The first default with no node ends the loop, leaving later defaults in the list
                // unchecked.
                if (node == null)
                {
                    // if there is a failure it could be because we are sitting in project where walls are unloadable/etc
                    return;
                }

                node.Checked = true;
            }
        }


        //Interior subzones
        private void CheckSubzoneDefaults()
        {
            // Mirrors CheckDefaults for the sub-zone tree, with the same early return when a
            // default category has no node.
            tlSubZones.UncheckAll();

            List<BuiltInCategory> defaultInteriorSubZones = HelperFunctions.GetDefaultSubZoneCategories();
            foreach (BuiltInCategory bic in defaultInteriorSubZones)
            {
                TreeListNode node = tlSubZones.Nodes.Where(i => (i.GetValue(0) as RCategory).Category.BuiltInCategory == bic).FirstOrDefault();
                if (node == null)
                {
                    return;
                }

                node.Checked = true;
            }
        }


        /// <summary>
        /// Called when the CheckAll button has been clicked.
        /// </summary>
        private void OnCheckAllButtonClick(object sender, System.EventArgs e)
        {
            // Only the tree on the visible tab is changed; the tab is identified by comparing page
            // captions, so the first branch wins if both captions were equal.
            if (tbcCategories.SelectedTabPage.Text == this.xtraTabPage1.Text)
                tlModelObstacles.CheckAll();
            else if (tbcCategories.SelectedTabPage.Text == this.xtraTabPage2.Text)
                tlSubZones.CheckAll();
        }

        /// <summary>
        /// Called when the CheckNone button has been clicked.
        /// </summary>
        private void OnCheckNoneButtonClick(object sender, System.EventArgs e)
        {
            // Like the handler above, this touches only the tree on the selected tab.
            if (tbcCategories.SelectedTabPage.Text == this.xtraTabPage1.Text)
                tlModelObstacles.UncheckAll();
            else if (tbcCategories.SelectedTabPage.Text == this.xtraTabPage2.Text)
                tlSubZones.UncheckAll();
        }

        /// <summary>
        /// Called when the CheckDefault button has been clicked.
        /// </summary>
        private void OnCheckDefaultButtonClick(object sender, System.EventArgs e)
        {
            // Both trees are reset, whatever tab is shown; nothing is stored until Save runs.
            CheckDefaults();
            CheckSubzoneDefaults();
        }

        private void Button3_Click(object sender, System.EventArgs e)
        {
            // Cancel has no handler here, so changes made in the dialog are stored only through
            // this call.
            Save();
        }

        /// <summary>
        /// Stores the checked categories of both lists in the settings.
        /// </summary>
        private void Save()
        {
            // Only root nodes are read, which covers every node because the Load handler adds all
            // categories at the top level.
            var obstacleCategories = tlModelObstacles.Nodes.Where(i => i.Checked).Select(i => i.GetValue(0) as RCategory).ToList();
            var subZoneCategories = tlSubZones.Nodes.Where(i => i.Checked).Select(i => i.GetValue(0) as RCategory).ToList();

            Settings.SetCollisionCategoriesList(obstacleCategories.Select(i => i.Id).ToList());
            Settings.SetCollisionCategoriesSubZonesList(subZoneCategories.Select(i => i.Id).ToList());
            // Both lists are set before a single Settings.Save, so obstacle and sub-zone choices
            // are written together.
            Settings.Save();
        }
    }
}

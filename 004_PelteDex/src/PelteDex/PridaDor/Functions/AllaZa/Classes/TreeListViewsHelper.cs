using Autodesk.Revit.DB;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes;

public class TreeListViewsHelper
{

    private Document? _doc;
    private TreeList? _treeList;
    private List<View>? _views;
    private List<ViewListItem>? _treeListViewItems;
    private List<ViewType> _excludedViewTypes = [];
    private List<string> _includedProperties = [];
    private bool _showOthers = true;

    public TreeListViewsHelper(Document document, TreeList treeList)
    {
        Document = document;
        TreeList = treeList;
        TreeList.CustomUnboundColumnData += TreeList_CustomUnboundColumnData;
        TreeList.CustomColumnSort += OnTreeListCustomColumnSort;
    }

    #region Properties

    /// <summary>
    /// Document being operated on
    /// </summary>
    private Document Document
    {
        get { return _doc!; }
        set { _doc = value; }
    }

    /// <summary>
    /// TreeList passed in which we will modify
    /// </summary>
    public TreeList TreeList
    {
        get { return _treeList!; }
        set { _treeList = value; }
    }

    /// <summary>
    /// Private collection to hold views so it can be reused without querying database
    /// </summary>
    private List<View> Views
    {
        get { return _views!; }
        set { _views = value; }
    }

    /// <summary>
    /// Collection of ViewListItem used to bind to TreeList
    /// </summary>
    public List<ViewListItem>? ViewItems
    {
        get { return _treeListViewItems; }
        set { _treeListViewItems = value; }
    }

    /// <summary>
    /// Collection of View Types that should be ignored while building list of views for TreeView
    /// </summary>
    public List<ViewType> ExcludedViewTypes
    {
        get { return _excludedViewTypes; }
        set { _excludedViewTypes = value; }
    }

    /// <summary>
    /// Collection of strings with the names of properties that should be visible in the TreeView.
    /// Note that properties that aren't available for a particular element will not be shown.
    /// </summary>
    public List<string> IncludedProperties
    {
        get { return _includedProperties; }
        set { _includedProperties = value; }
    }

    public bool ShowOthers
    {
        get { return _showOthers; }
        set { _showOthers = value; }
    }

    #endregion


    #region Tree List Column Sorting

    private void OnTreeListCustomColumnSort(object sender, CustomColumnSortEventArgs e)
    {
        TreeList treeList = sender as TreeList;
        if (treeList != null)
        {
            ViewListItem item1 = treeList.GetRow(e.Node1.Id) as ViewListItem;
            ViewListItem item2 = treeList.GetRow(e.Node2.Id) as ViewListItem;
            // A real view compared against a grouping row reports them equal, leaving that pair's
            // order to the tree; every other pair is sorted with the alphanumeric comparer on the
            // cell values.
            if (item1.ViewObject != null && item2.ViewObject == null)
            {
                e.Result = 0;
                return;
            }
        }
        e.Result = AlphanumComparatorFast.Compare(e.NodeValue1, e.NodeValue2);
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Refreshes the view list with the current document
    /// </summary>
    /// <param name="refreshSource">Whether to get the views from the document. Only necessary on initial load to improve responsiveness</param>
    public bool RefershView(bool refreshSource = true)
    {
        try
        {
            // BeginUpdate and EndUpdate bracket the rebuild so the tree repaints once; on an
            // exception the catch ends the update and the method returns false.
            TreeList.BeginUpdate();
            // Columns are cleared every time, so parameter columns are always recreated by
            // CreateParameterColumns below.
            TreeList.Columns.Clear();

            // Passing false keeps the existing nodes and item list and only rebuilds the columns
            // and layout.
            if (refreshSource)
            {
                TreeList.ClearNodes();
                Views = GetDocumentViews(Document).ToList();
                ViewItems = GetTreeListViews();
            }
            bindTreeList(refreshSource);
            // ParentID and ViewObject are binding fields needed for nesting and for value lookup,
            // not for display, so they are hidden.
            var hideCol = TreeList.Columns.ColumnByName($"{nameof(ViewListItem.ParentID)}");
            if (hideCol != null)
            {
                hideCol.Visible = false;
            }

            var hideCo2 = TreeList.Columns.ColumnByName($"{nameof(ViewListItem.ViewObject)}");
            if (hideCo2 != null)
            {
                hideCo2.Visible = false;
            }

            var sortCol = TreeList.Columns.ColumnByName($"{nameof(ViewListItem.Name)}");
            if (sortCol != null)
            {
                TreeList.BeginSort();
                // Custom sort mode sends Name comparisons through OnTreeListCustomColumnSort.
                sortCol.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;

                sortCol.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                sortCol.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
                TreeList.EndSort();

            }

            // Forces the nodes to exist before columns are added and empty headings are searched
            // for by key.
            TreeList.ForceInitialize();
            
            CreateParameterColumns();
            // Runs after the nodes exist, because it detects empty headings through
            // node.HasChildren.
            removeEmptyParentRows(refreshSource);
            TreeList.BestFitColumns();
            TreeList.EndUpdate();
        }
        catch
        {
            TreeList.EndUpdate();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Populates data displayed in the unbound columns from the view parameters
    /// </summary>
    private void TreeList_CustomUnboundColumnData(object sender, TreeListCustomColumnDataEventArgs e)
    {
        try
        {
            // Grouping rows hold no view, so they get no parameter values.
            if (e.Row == null) return;
            if ((e.Row as ViewListItem).ViewObject == null) return;
        }
        catch
        {
            return;
        }

        var view = (e.Row as ViewListItem).ViewObject;

        long elementId = long.MinValue;
        // Only parameter columns carry a parameter id in Tag; other columns fail to parse and get
        // no value.
        if (long.TryParse(e.Column.Tag.ToString(), out elementId))
        {
            var parameterId = new Autodesk.Revit.DB.ElementId(elementId);
            // Parameters are matched by id, so a column built from the sample plan view stays
            // empty for views that do not have that parameter.
            var parameter = view.GetOrderedParameters().Where(x => x.Id.Value == elementId).FirstOrDefault();
            if (parameter != null)
            {
                e.Value = GetParameterDisplayValue(view.Document, parameter);
            }
        }

        return;
        
    }

    /// <summary>
    /// Check all checkboxes in the visible filtered nodes
    /// </summary>
    public void CheckAllVisibleNodes()
    {
        Check_Operation operation = new Check_Operation(true);
        TreeList.NodesIterator.DoLocalOperation(operation, TreeList.Nodes);

    }

    /// <summary>
    /// Uncheck all checkboxes in the visible filtered nodes
    /// </summary>
    public void UnCheckAllVisibleNodes()
    {
        Check_Operation operation = new Check_Operation(false);
        TreeList.NodesIterator.DoLocalOperation(operation, TreeList.Nodes);
    }

    /// <summary>
    /// Determines the state of the check mark for the checkboxes
    /// Parent nodes in the treelist have checkboxes. Allchecked means
    /// all of the checkboxes are checked, somechecked means some of the checkboxes are checked
    /// unchecked means none of them are checked.
    /// </summary>
    /// <returns></returns>
    public System.Windows.Forms.CheckState GetCheckState()
    {
        // All checked means the number of checked nodes, grouping rows included, equals the
        // total node count; an empty tree has 0 equal to 0 and reports Checked.
        if (TreeList.GetAllCheckedNodes().Count == TreeList.AllNodesCount)
        {
            return System.Windows.Forms.CheckState.Checked;
        }
        else if (TreeList.GetAllCheckedNodes().Count > 0)
        {
            return System.Windows.Forms.CheckState.Indeterminate;
        }
        return System.Windows.Forms.CheckState.Unchecked;
    }

    #endregion

    #region Helper Functions
    #region Tree list

    /// <summary>
    /// Gets a collection of Views from the supplied document
    /// </summary>
    /// <param name="doc">Document to get the views from</param>
    /// <returns>Collection of Revit Views</returns>
    private IEnumerable<View> GetDocumentViews(Document doc)
    {

        //get the collection using a filter
        FilteredElementCollector docViews = new FilteredElementCollector(doc);
        FilteredElementIterator it = docViews.OfClass(typeof(View)).GetElementIterator();
        it.Reset();
        while (it.MoveNext())
        {
            var view = it.Current as View;
            if (view == null) continue;
            // View templates are left out, so they never appear as rows or serve as the sample
            // plan view.
            if (view.IsTemplate) continue;

            yield return view;
        }

    }

    /// <summary>
    /// Gets a collection of views ordered in proper nesting and sorting fasion that can
    /// be added to the TreeList as rows.
    /// </summary>
    /// <returns>Collection of views added to the supplied document.</returns>
    public List<ViewListItem> GetTreeListViews()
    {

        #region Browser Organization Entries
        List<ViewListItem> rowItems = new List<ViewListItem>();

        BrowserOrganization viewBO = BrowserOrganization.GetCurrentBrowserOrganizationForViews(Document);
        // The parent ID of 0 marks a top level row; removeEmptyParentRows relies on this to find
        // heading rows.
        ViewListItem viewBOItem = new ViewListItem(1, 0, "--- by " + viewBO.Name + " ---", null, null);
        rowItems.Add(viewBOItem);

        var viewSchedules = new ViewListItem(2, 0, "--- View Schedules ---", null, null);
        rowItems.Add(viewSchedules);

        BrowserOrganization scheduleBO = BrowserOrganization.GetCurrentBrowserOrganizationForSchedules(Document);

        ViewListItem scheduleBOItem = new ViewListItem(3, 0, "--- by " + scheduleBO.Name + " ---", null, null);
        rowItems.Add(scheduleBOItem);


        BrowserOrganization sheetBO = BrowserOrganization.GetCurrentBrowserOrganizationForSheets(Document);
        ViewListItem sheetBOItem = new ViewListItem(4, 0, "--- by " + sheetBO.Name + " ---", null, null);
        rowItems.Add(sheetBOItem);

        // IDs 1 to 4 are taken by the four fixed heading rows, so generated folder and view rows
        // start numbering above them.
        long currentID = rowItems.Count();
        #endregion

        if (Views == null) return null;
        foreach (View view in Views)
        {
            //do not show system browser and project browser entries
            if (view.ViewType == ViewType.SystemBrowser || view.ViewType == ViewType.ProjectBrowser) continue;

            //do not show excluded ViewTypes
            if (ExcludedViewTypes.Contains(view.ViewType)) continue;

            //add other sheet objects
            bool fixedParentExists = false;
            long fixedParentID = 0;

            if (view is ViewSheet)
            {
                // A sheet that fails the browser filters is skipped entirely rather than placed
                // under the heading.
                fixedParentExists = sheetBO.AreFiltersSatisfied(view.Id);
                IList<FolderItemInfo> folderItems = sheetBO.GetFolderItems(view.Id);
                fixedParentID = sheetBOItem.ID;
                if (fixedParentExists)
                {
                    addRowToViewItems(ref currentID, rowItems, view, folderItems, fixedParentID);
                }
            }
            //add schedules
            else if (view is ViewSchedule)
            {
                fixedParentExists = scheduleBO.AreFiltersSatisfied(view.Id);
                IList<FolderItemInfo> folderItems = scheduleBO.GetFolderItems(view.Id);
                fixedParentID = scheduleBOItem.ID;
                if (fixedParentExists)
                {
                    addRowToViewItems(ref currentID, rowItems, view, folderItems, fixedParentID);
                }
            }
            else if (view is not null)
            {
                //legends are shown as loose views
                if (view.ViewType == ViewType.Legend)
                {
                    fixedParentID = viewSchedules.ID;
                    // Legends get their own element id as row ID rather than a generated number
                    // and hang under the "View Schedules" heading, so an element id that happens
                    // to equal a generated ID would give a duplicate key.
                    rowItems.Add(new ViewListItem(view.Id.Value, fixedParentID, view.Name, view, null));
                }
                else
                {
                    fixedParentExists = viewBO.AreFiltersSatisfied(view.Id);
                    IList<FolderItemInfo> folderItems = viewBO.GetFolderItems(view.Id);
                    fixedParentID = viewBOItem.ID;

                    if (fixedParentExists)
                    {
                        addRowToViewItems(ref currentID, rowItems, view, folderItems, fixedParentID);
                    }
                }

            }
            // Bumped once per view even when the view is skipped, so IDs have gaps; this is
            // harmless because IDs only need to be unique.
            currentID++;
        }

        return rowItems;
    }

    /// <summary>
    /// Adds a row to the collection of view items in TreeList that may be a child of the sheet browser
    /// organization or the project browser organization. Populates the paramters in the new row.
    /// </summary>
    /// <param name="currentId">Current highest ID in the view item collection</param>
    /// <param name="CurrentRows">Current collection of rows to add rows to</param>
    /// <param name="view">Revit View object that will be displayed in the row</param>
    /// <param name="folderItems">Items currently added to the supplied browser organization</param>
    /// <param name="fixedParentId">The ID of the browser organization row that we will be using as a root for the tree</param>
    /// <returns></returns>
    private static ViewListItem addRowToViewItems(ref long currentId, List<ViewListItem> CurrentRows, View view, IList<FolderItemInfo> folderItems, long fixedParentId)
    {

        long parentId = fixedParentId;
        ViewListItem currentParent = null;

        #region Handles Browser Nesting


        foreach (var folder in folderItems)
        {
            //check to see if we have already added a row for this browser organization group
            //if so, return that row

            var existingRow = CurrentRows.Where(x => x.ParentID == parentId && x.Name == folder.Name).FirstOrDefault();
            if (existingRow != null)
            {
                currentParent = existingRow;

            }
            //if not we will add a new row for it
            else
            {
                // The ID is incremented before use, so currentId always holds the last ID handed
                // out and the caller continues from there.
                currentId++;
                var newRow = new ViewListItem(currentId, parentId, folder.Name, null, null);
                CurrentRows.Add(newRow);
                currentParent = newRow;
            }

            // Each folder level becomes the parent of the next, so the view row ends up under the
            // deepest folder; with no folder items it sits directly under the heading row.
            parentId = currentParent.ID;
        }

        #endregion
        currentId++;
        view.GetDependentViewIds();
        View viewToDisplay = view;
        currentParent = new ViewListItem(currentId, parentId, viewToDisplay.Name, view, null);
        CurrentRows.Add(currentParent);


        return (currentParent);
    }

    /// <summary>
    /// Adds an unbound column to the specified tree list corresponding to the specified parameter.
    /// </summary>
    /// <param name="treelist">Tree list where unbound column should be added</param>
    /// <param name="pa">Parameter to use to build column</param>
    public TreeListColumn CreateUnboundColumn(TreeList treelist, Parameter pa,bool visibility)
    {
 
        // The field name joins the parameter name and id, so two parameters that share a name
        // still get separate columns.
        var fieldName = string.Format("Rev_{0}_{1}", pa.Definition.Name, pa.Id.Value.ToString());
        // Returns the existing column when one with the same field name and id is already present,
        // so repeated calls add no duplicates.
        if (treelist.Columns
            .Where(x => x.FieldName == fieldName && x.Tag.ToString() == pa.Id.Value.ToString())
            .FirstOrDefault() != null)
        {
            return treelist.Columns
            .Where(x => x.FieldName == fieldName && x.Tag.ToString() == pa.Id.Value.ToString())
            .FirstOrDefault();
        };
        TreeListColumn existingCol = treelist.Columns.AddField(fieldName);
        existingCol.Caption = pa.Definition.Name;
        existingCol.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
        existingCol.Tag = pa.Id.Value.ToString();
        if (pa != null)
        {
            switch (pa.StorageType)
            {
                case StorageType.None:
                    break;
                case StorageType.Integer:
                    existingCol.UnboundDataType = typeof(int);
                    break;
                case StorageType.Double:
                    existingCol.UnboundDataType = typeof(double);
                    break;
                case StorageType.String:
                    existingCol.UnboundDataType = typeof(string);
                    break;
                case StorageType.ElementId:
                    existingCol.UnboundDataType = typeof(object);
                    break;
                default:
                    break;
            }
            // Yes/No parameters are stored as integers; the data type check overrides the storage
            // type so the column shows a bool.
            if (pa.Definition.GetDataType().NameEquals(SpecTypeId.Boolean.YesNo))
            {
                existingCol.UnboundDataType = typeof(bool);
            }
        }
        existingCol.Visible = visibility;

        if (pa != null)
        {
            // Parameter columns are read only; their values come from the views on every request.
            existingCol.OptionsColumn.AllowEdit = false;
        }



        return existingCol;
    }

    /// <summary>
    /// Sets the unbound data type of the tree list column based on the parameter passed
    /// </summary>
    /// <param name="param">Parameter to update</param>
    /// <param name="col">Column to update</param>
    private void updateUnboundColumn(Parameter param, TreeListColumn col)
    {


        if (param != null)
        {
            switch (param.StorageType)
            {
                case StorageType.None:
                    break;
                case StorageType.Integer:
                    col.UnboundDataType = typeof(int);
                    break;
                case StorageType.Double:
                    col.UnboundDataType = typeof(double);
                    break;
                case StorageType.String:
                    col.UnboundDataType = typeof(string);
                    break;
                case StorageType.ElementId:
                    col.UnboundDataType = typeof(object);
                    break;
                default:
                    break;
            }
            if (param.Definition.GetDataType().NameEquals(SpecTypeId.Boolean.YesNo))
            {
                col.UnboundDataType = typeof(bool);
            }
        }
    }

    /// <summary>
    /// Binds the TreeList to the view item collection
    /// </summary>
    private void bindTreeList(bool refreshSource)
    {
        if (refreshSource)
        {
            // The list is wrapped in a BindingList so removeEmptyParentRows can remove items from
            // the data source afterwards.
            TreeList.DataSource = new BindingList<ViewListItem>(ViewItems);
        }
        TreeList.ParentFieldName = $"{nameof(ViewListItem.ParentID)}";
        // Key and parent fields build the hierarchy from ID and ParentID; the ID of every row must
        // be unique.
        TreeList.KeyFieldName = $"{nameof(ViewListItem.ID)}";
        TreeList.OptionsView.ShowCheckBoxes = true;
        TreeList.OptionsView.ShowCheckBoxes = true;
        TreeList.OptionsView.ShowRoot = true;
        TreeList.OptionsView.ShowIndicator = false;
        TreeList.OptionsView.ShowColumns = true;
        TreeList.OptionsView.ShowHorzLines = true;
        TreeList.OptionsView.ShowVertLines = true;
        TreeList.OptionsView.AutoWidth = false;
        TreeList.OptionsBehavior.Editable = false;
        // Checking a parent also checks its children, and the parent shows the combined state.
        TreeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
        if (!refreshSource)
        {
            // Without a new data source the columns are rebuilt from the existing one, since
            // RefershView cleared them.
            TreeList.PopulateColumns();
        }
    }

    /// <summary>
    /// Removes top level grouping rows that hold no view and have no children
    /// </summary>
    /// <param name="refreshDataSource">Whether to refresh the TreeList data source afterwards</param>
    private void removeEmptyParentRows(bool refreshDataSource)
    {

        var binding = TreeList.DataSource as BindingList<ViewListItem>;

        var itemsToRemove = new List<ViewListItem>();

        // Only top level headings are checked; empty folder rows deeper in the tree are never
        // created, because a folder row is added only together with a view row.
        foreach (var GroupingItem in binding.Where(x => x.ParentID == 0))
        {
            var node = TreeList.FindNodeByKeyID(GroupingItem.ID);
            if (node != null)
            {
                if (GroupingItem.ViewObject == null && !node.HasChildren)
                {
                    itemsToRemove.Add(GroupingItem);
                }
            }
        }

        foreach (var item in itemsToRemove)
        {
            binding.Remove(item);
        }

        if (refreshDataSource)
        {
            // Only done on a full refresh, to update the tree after items were removed from the
            // binding list.
            TreeList.RefreshDataSource();
        }
    }

    /// <summary>
    /// Creates an unbound column for each parameter of a sample plan view in the document
    /// </summary>
    public void CreateParameterColumns()
    {
        #region find columns to create
        // Create columns for the parameters we will display
        ViewPlan sampleView = (ViewPlan)(GetDocumentViews(Document).OfType<ViewPlan>().FirstOrDefault());

        if (sampleView != null)
        {
            var parameters = sampleView.GetOrderedParameters();
            foreach (Parameter pa in parameters)
            {
                // This match compares the field name with the bare parameter name, while created
                // columns use the "Rev_" name with the id.
                var existingCol = TreeList.Columns.Where(x => x.FieldName == pa.Definition.Name
                                                           && x.Tag.ToString() == pa.Id.Value.ToString())
                                                  .FirstOrDefault();

                //if already there, then just update data source for existing column
                if (existingCol != null)
                {
                    updateUnboundColumn(pa, existingCol);
                    continue;
                }
                //Don't create if we don't have a parameter
                if (pa == null) continue;

                //don't show if requested. We should still have the column because it may be shown later by the user
                bool shouldShowColumn = false;
                // An empty IncludedProperties list shows every column; otherwise only the named
                // parameters are shown, and the rest are still created hidden.
                if (IncludedProperties.Count() == 0) shouldShowColumn = true;
                if (IncludedProperties.Count() > 0 && IncludedProperties.Contains(pa.Definition.Name)) shouldShowColumn = true;

      

                CreateUnboundColumn(TreeList, pa, shouldShowColumn);

            }
        }
        #endregion

    }
    public static object GetParameterDisplayValue(Document doc, Parameter parameter)
    {
        try
        {
            if (parameter is not null)
            {
                switch (parameter.StorageType)
                {
                    // Double values including length and area.
                    case StorageType.Double:
                        Units units = doc.GetUnits();
                        var uid = parameter.GetUnitTypeId();
                        // Converts from Revit internal units into the unit of the parameter, so
                        // lengths show in project units instead of internal feet.
                        var unit = UnitUtils.ConvertFromInternalUnits(parameter.AsDouble(), uid);
                        return unit;
                    case StorageType.ElementId:
                        // An element Id is always internal

                        try
                        {
                            var element = doc.GetElement(parameter.AsElementId());
                            if (element != null)
                            {
                                // Shows the referenced element's name; when the lookup throws, the
                                // raw ElementId is returned, and when no element is found the
                                // result is null.
                                return element.Name;
                            }
                        }
                        catch
                        {
                            return parameter.AsElementId();
                        }
                        break;
                    case StorageType.Integer:
                        if (parameter.Definition.GetDataType().NameEquals(SpecTypeId.Boolean.YesNo))
                        {
                            // Yes/No parameters store 1 for yes, so any other integer becomes
                            // false.
                            return parameter.AsInteger() == 1;
                        }
                        else
                        {
                            return parameter.AsInteger();
                        }
                    case StorageType.None:
                        return parameter.AsValueString();
                    case StorageType.String:
                        return parameter.AsString();
                    default:
                        return null;
                }
            }
            return null;
        }
        catch
        {
            // Any failure while reading a value gives an empty cell instead of interrupting the
            // tree's data request.
            return null;
        }
    }

    #endregion
    #endregion
}

using Autodesk.Revit.DB;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    /// <summary>
    /// This class defines a bunch of variables needed for a successful listing of Revit
    /// views and their properties using Dev Express TreeList.
    /// </summary>
    public class TreeListViewsHelper
    {
        #region Fields

        /// <summary>
        /// Revit document which will be extracted
        /// </summary>
        Document _revitDocument = null;

        TreeList _treeList = null;

        /// <summary>
        /// list of revit view item extracted from the document
        /// </summary>
        List<View> _views = null;

        /// <summary>
        /// a unified listing of all views, schedules, sheets and folders in the Revit document
        /// </summary>
        List<ViewListItem> _viewItems = null;

        /// <summary>
        /// View types to get exclude from the result
        /// </summary>
        List<ViewType> _excludedViewTypes = new List<ViewType>();

        /// <summary>
        /// Parameters to include in result
        /// </summary>
        List<string> _includedProperties = new List<string>();

        /// <summary>
        /// determine if to show views assigned to no folders
        /// </summary>
        bool _showOthers = true;

        #endregion

        #region Constructors

        /// <summary>
        /// module level constructor
        /// </summary>
        /// <param name="document">Revit Document</param>
        public TreeListViewsHelper(Document document, TreeList treeList)
        {
            _revitDocument = document;
            TreeList = treeList;
            TreeList.CustomUnboundColumnData += TreeList_CustomUnboundColumnData;
            TreeList.CustomColumnSort += TreeList_CustomColumnSort;
        }

        #endregion 

        #region Construction Properties

        /// <summary>
        /// Target treelist control
        /// </summary>
        public TreeList TreeList
        {
            get { return _treeList; }
            set { _treeList = value; }
        }

        /// <summary>
        /// list of revit views extracted from the document
        /// </summary>
        private List<View> ViewsList
        {
            get { return _views; }
            set { _views = value; }
        }

        /// <summary>
        /// a unified listing of all views, schedules, sheets and folders in the Revit document
        /// </summary>
        public List<ViewListItem> ViewItems
        {
            get { return _viewItems; }
            set { _viewItems = value; }
        }

        /// <summary>
        /// List of view types to exclude in the result [view types listed in the TreeList] e.g. [ViewType.FloorPlan]
        /// </summary>
        public List<ViewType> ExcludedViewTypes
        {
            get { return _excludedViewTypes; }
            set { _excludedViewTypes = value; }
        }

        /// <summary>
        /// this collection defines the list of included parameter to include in the result. In case
        /// no parameter is suplied, all existing parameters will be used.
        /// </summary>
        public List<string> IncludedProperties
        {
            get { return _includedProperties; }
            set { _includedProperties = value; }
        }

        /// <summary>
        /// determine if to show views assigned to no folders
        /// </summary>
        public bool ShowOthers
        {
            get { return _showOthers; }
            set { _showOthers = value; }
        }

        #endregion

        #region Methods

        void TreeList_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            TreeList sortedTree = sender as TreeList;
            if (sortedTree != null)
            {
                //get revit item to get more information for columns
                ViewListItem item1 = sortedTree.GetRow(e.Node1.Id) as ViewListItem;
                ViewListItem item2 = sortedTree.GetRow(e.Node2.Id) as ViewListItem;

                // The custom sort only short-circuits when both rows are folders (null
                // ViewObject); a folder compared with a view still falls through to the
                // alphanumeric comparison. The cast results are dereferenced without a null check,
                // so every row must be a ViewListItem.
                if (item1.ViewObject == null && item2.ViewObject == null)
                {
                    //neither is revit object: sort is not applicable
                    e.Result = 0;
                    return;
                }
            }

            //perform an alphanumeric sort
            e.Result = AlphanumComparatorFast.Compare(e.NodeValue1, e.NodeValue2);
        }

        /// <summary>
        /// This method refereshes an existing TreeList filling it with the liset of views and schedules available in the document
        /// </summary>
        /// <param name="refreshSource">Indicates the test items should be reloaded from the document</param>
        /// <returns>True if completed without a problem</returns>
        public bool RefershView(bool refreshSource = true)
        {
            try
            {
                //prepare
                TreeList.BeginUpdate();
                // Columns are cleared on every refresh. Unbound parameter columns are then
                // recreated by PopulateStaticUnboundColumns further down, so that call has to stay
                // after the data binding.
                TreeList.Columns.Clear();

                //Update data
                if (refreshSource)
                {
                    // Nodes are cleared only when the source is reloaded; on a plain refresh the
                    // existing binding and nodes are kept.
                    TreeList.ClearNodes();

                    this.ViewsList = ExtractAllViews(_revitDocument).ToList();
                    this.ViewItems = GetTreeListViews();
                }

                //Create TreeList Columns
                PopulateDynamicUnboundColumns(refreshSource);

                //remove unwanted columns
                TreeListColumn revitIdColumn = TreeList.Columns.ColumnByName("RevitID");
                if (revitIdColumn != null)
                {
                    revitIdColumn.Visible = false;
                }
                TreeListColumn folderIdColumn = TreeList.Columns.ColumnByName("FolderId");
                if (folderIdColumn != null)
                {
                    folderIdColumn.Visible = false;
                }

                //Get the name column for additional customizations
                TreeListColumn nameColumn = TreeList.Columns.ColumnByName("Name");

                //update name column
                if (nameColumn != null)
                {
                    //keep items sorted
                    TreeList.BeginSort();

                    //apply sort setting to the name column.
                    nameColumn.SortMode = ColumnSortMode.Custom;
                    nameColumn.SortOrder = SortOrder.Ascending;

                    //fix columns width
                    nameColumn.Fixed = FixedStyle.Left;

                    //apply sorting
                    TreeList.EndSort();
                }

                //follow up
                TreeList.ForceInitialize();

                //show column and value based on parameter type
                PopulateStaticUnboundColumns();

                //remove added parent items with no children
                RemoveAddedParentItemsWithNoChildren(refreshSource);

                //fit columns
                TreeList.BestFitColumns();
                // EndUpdate runs in the finally block, so the update lock is released on
                // success and on failure alike.
                return true;
            }
            catch { return false; }
            finally { TreeList.EndUpdate(); }
        }

        void TreeList_CustomUnboundColumnData(object sender, TreeListCustomColumnDataEventArgs e)
        {
            //prepare
            try
            {
                if (e.Row == null)
                {
                    return;
                }
                // A null ViewObject marks a folder or root row, and those rows get no parameter
                // values. A row that is not a ViewListItem throws here and is swallowed by the
                // catch.
                if ((e.Row as ViewListItem).ViewObject == null)
                {
                    return;
                }
            }
            catch
            {
                return;
            }

            //get revit view
            View revitView = (e.Row as ViewListItem).ViewObject;

            //get column parameter Id
            int id = int.MinValue;
            // The column Tag holds the parameter's integer ID as text, as set in
            // CreateUnboundColumn. Columns without a numeric tag are left empty, while a null Tag
            // throws.
            bool success = int.TryParse(e.Column.Tag.ToString(), out id);
            if (success)
            {
                ElementId parameterId = new ElementId(id);

                //Get parameter name & value
                Parameter param = revitView.GetOrderedParameters().Where(pm => pm.Id.IntegerValue == id).FirstOrDefault();
                if (param != null)
                {
                    e.Value = GetParameterDisplayValue(revitView.Document, param);
                }
            }
        }

        public static object GetParameterDisplayValue(Document doc, Parameter parameter)
        {
            object parameterValue;
            try
            {
                if (parameter != null)
                {
                    switch (parameter.StorageType)
                    {
                        case StorageType.Double:
                            // The units object returned here is not used; the conversion relies
                            // only on the parameter's own unit type ID.
                            doc.GetUnits();
                            ForgeTypeId categoryID = parameter.GetUnitTypeId();
                            // Doubles are converted from Revit internal units to the parameter's
                            // display unit, so the grid shows the same number the user sees in the
                            // model.
                            parameterValue = UnitUtils.ConvertFromInternalUnits(parameter.AsDouble(), categoryID);
                            break;
                        case StorageType.ElementId:
                            try
                            {
                                Autodesk.Revit.DB.Element element = doc.GetElement(parameter.AsElementId());
                                if (element != null)
                                {
                                    // ElementId values are shown as the referenced element's name.
                                    // A null reference (for example an unassigned ID) produces
                                    // null, and a lookup that throws falls back to the raw
                                    // ElementId.
                                    parameterValue = element.Name;
                                    break;
                                }
                                parameterValue = null;
                            }
                            catch
                            {
                                parameterValue = parameter.AsElementId();
                            }
                            break;
                        case StorageType.Integer:
                            ForgeTypeId dataType = parameter.Definition.GetDataType();
                            if (dataType.NameEquals(SpecTypeId.Boolean.YesNo))
                            {
                                // Yes/No parameters are stored as integers; only the value 1 maps
                                // to true.
                                parameterValue = (parameter.AsInteger() == 1);
                            }
                            else
                            {
                                parameterValue = parameter.AsInteger();
                            }
                            break;
                        case StorageType.None:
                            parameterValue = parameter.AsValueString();
                            break;
                        case StorageType.String:
                            parameterValue = parameter.AsString();
                            break;
                        default:
                            parameterValue = null;
                            break;
                    }
                }
                else
                {
                    parameterValue = null;
                }
            }
            catch
            {
                // Any failure while reading a value yields null instead of propagating, so a
                // single bad parameter leaves an empty cell rather than breaking the grid.
                parameterValue = null;
            }
            return parameterValue;
        }

        /// <summary>
        /// This method updates the data source removing objects which have no value and have no children. 
        /// </summary>
        private void RemoveAddedParentItemsWithNoChildren(bool refreshDataSource)
        {
            //get underline data source
            BindingList<ViewListItem> boundItems = TreeList.DataSource as BindingList<ViewListItem>;

            //create collection to store items to delete
            List<ViewListItem> deleteItems = new List<ViewListItem>();

            // Items with ParentID 0 are the virtual roots and are never removed, even when empty.
            // Only intermediate folders (null ViewObject) without child nodes are collected.
            foreach (ViewListItem item in boundItems.Where(it => it.ParentID != 0)) //this condition avoids deleting Root items
            {
                //get tree list node related to this item
                TreeListNode node = TreeList.FindNodeByKeyID(item.ID);
                if (node != null)
                {
                    if ((item.ViewObject == null) && (!node.HasChildren))
                    {
                        //item should be deleted from source
                        deleteItems.Add(item);
                    }
                }
            }

            //loop thur to-be-deleted items and remove them from source
            foreach (ViewListItem item in deleteItems)
            {
                boundItems.Remove(item);
            }

            if (refreshDataSource)
            {
                TreeList.RefreshDataSource();
            }
        }

        /// <summary>
        /// This method populates dynamically created columns with values
        /// </summary>
        private void PopulateStaticUnboundColumns()
        {
            //pul one view plan only to get parameter details
            ViewPlan viewplan = ExtractAllViews(_revitDocument).OfType<ViewPlan>().FirstOrDefault();
            if (viewplan != null)
            {
                //Add value containing columns
                foreach (Parameter param in viewplan.GetOrderedParameters())
                {
                    //try to get column
                    TreeListColumn column = TreeList.Columns.Where(col => col.FieldName == param.Definition.Name && col.Tag.ToString() == param.Id.IntegerValue.ToString()).FirstOrDefault();
                    if (column != null)
                    {
                        //set column data type
                        SetParameterProperty(param, column);
                    }
                    else
                    {
                        if (param != null)
                        {
                            //determine if to show parameter
                            bool showParameter = false;
                            // An empty inclusion list means every parameter column is shown;
                            // otherwise a column is visible only when its exact parameter name is
                            // in the list. Hidden columns are still created.
                            if (IncludedProperties.Count() == 0)
                            {
                                showParameter = true;
                            }
                            else if (IncludedProperties.Count() > 0)
                            {
                                if (IncludedProperties.Contains(param.Definition.Name))
                                {
                                    showParameter = true;
                                }
                            }

                            CreateUnboundColumn(TreeList, param, showParameter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method assigns a datasorce to the treelist control manages 
        /// the hierarchy of the treelist. In addition, it stes the primary
        /// columns of the treebrowser's 
        /// </summary>
        /// <param name="refreshSource">Indicates that the test items should be reloaded from the document</param>
        private void PopulateDynamicUnboundColumns(bool refreshSource)
        {
            //Bind data to TreeList
            if (refreshSource)
            {
                // The BindingList wraps the item list, and RemoveAddedParentItemsWithNoChildren
                // edits this binding list.
                TreeList.DataSource = new BindingList<ViewListItem>(this.ViewItems);
            }

            //Setup TreeList slots for parent and key data
            TreeList.ParentFieldName = "ParentID";
            TreeList.KeyFieldName = "ID";

            //Setup CheckBox setting for the TreeList
            TreeList.OptionsView.ShowCheckBoxes = true; // shows check boxes

            //Setup general settings for the TreeList
            TreeList.OptionsView.ShowCheckBoxes = true;
            TreeList.OptionsView.ShowRoot = true;
            TreeList.OptionsView.ShowIndicator = false;
            TreeList.OptionsView.ShowColumns = true;
            TreeList.OptionsView.ShowHorzLines = true;
            TreeList.OptionsView.ShowVertLines = true;
            TreeList.OptionsView.AutoWidth = false;
            TreeList.OptionsBehavior.Editable = false;
            // Recursive checking lets a folder's check cascade to its children and reflect a mixed
            // state from them.
            TreeList.OptionsBehavior.AllowRecursiveNodeChecking = true;

            //Add columns to TreeList
            if (!refreshSource) //in case we are refreshing treelist source, dynamic columns within source wont be affected
            {
                TreeList.PopulateColumns();
            }
        }

        /// <summary>
        /// This method extracts all view objects from a document
        /// </summary>
        /// <param name="document">Revit document to extract views from</param>
        /// <returns>Collection of all views</returns>
        private IEnumerable<View> ExtractAllViews(Document document)
        {
            //prepare
            FilteredElementCollector collector = new FilteredElementCollector(document);
            FilteredElementIterator iterator = collector.OfClass(typeof(View)).GetElementIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                View view = iterator.Current as View;
                if (view != null)     // filter in case other objects are returned that are not views
                {
                    // View templates are skipped, so they never appear as items and are never the
                    // sample for parameter columns.
                    if (!view.IsTemplate) // filter out view templates
                    {
                        yield return view;
                    }
                }
            }
        }

        /// <summary>
        /// This method extracts revit views from revit document and populates them into TreeList
        /// </summary>
        /// <returns>The listing of folders and views, or null if no views were extracted</returns>
        public List<ViewListItem> GetTreeListViews()
        {
            List<ViewListItem> items = new List<ViewListItem>();

            //add virtual roots
            BrowserOrganization viewsOrg = BrowserOrganization.GetCurrentBrowserOrganizationForViews(_revitDocument);
            // Root IDs 1 to 4 are fixed, and the sort and empty-folder logic identify roots by
            // ParentID 0.
            ViewListItem viewsFolder = new ViewListItem(1, 0, "VIEWS IN " + viewsOrg.Name + " VIEW BROWSER STRUCTURE", null, null);
            items.Add(viewsFolder);

            ViewListItem noFolder = new ViewListItem(2, 0, "OTHERS", null, null);
            items.Add(noFolder);

            BrowserOrganization schedulesOrg = BrowserOrganization.GetCurrentBrowserOrganizationForSchedules(_revitDocument);
            ViewListItem schedulesFolder = new ViewListItem(3, 0, "SCHEDULES IN " + schedulesOrg.Name + " VIEW BROWSER STRUCTURE", null, null);
            items.Add(schedulesFolder);

            BrowserOrganization sheetsOrg = BrowserOrganization.GetCurrentBrowserOrganizationForSheets(_revitDocument);
            ViewListItem sheetsFolder = new ViewListItem(4, 0, "SHEETS IN " + sheetsOrg.Name + " VIEW BROWSER STRUCTURE", null, null);
            items.Add(sheetsFolder);

            // The id counter starts after the four virtual roots (IDs 1 to 4), so the first
            // generated folder or view ID is 5. Root IDs must stay below this value or keys would
            // collide.
            int id = items.Count();

            if (ViewsList != null)
            {
                foreach (View item in ViewsList)
                {
                    //Omit the project and system browsers
                    if (item.ViewType == ViewType.SystemBrowser || item.ViewType == ViewType.ProjectBrowser)
                    {
                        continue;
                    }
                    //Omit Excluded ViewTypes;
                    if (ExcludedViewTypes.Contains(item.ViewType))
                    {
                        continue;
                    }

                    bool filtersSatisfied = false;
                    int parentId = 0;

                    //Try to discover folder information on sheets
                    if (item is ViewSheet)
                    {
                        filtersSatisfied = sheetsOrg.AreFiltersSatisfied(item.Id);
                        IList<FolderItemInfo> folders = sheetsOrg.GetFolderItems(item.Id);
                        parentId = sheetsFolder.ID;

                        if (filtersSatisfied)
                        {
                            AddViewWithFolder(ref id, items, item, folders, parentId);
                        }
                    }

                    //Try to discover folder information on schedules
                    else if (item is Autodesk.Revit.DB.ViewSchedule)
                    {
                        filtersSatisfied = schedulesOrg.AreFiltersSatisfied(item.Id);
                        IList<FolderItemInfo> folders = schedulesOrg.GetFolderItems(item.Id);
                        parentId = schedulesFolder.ID;

                        if (filtersSatisfied)
                        {
                            AddViewWithFolder(ref id, items, item, folders, parentId);
                        }
                    }

                    //Try to discover folder information on views
                    else if (item != null)
                    {
                        //Add addional condition to discover whether view is a legend view 
                        //or another kind of view unsupported by BrowerOrg (not filtersSatisfied)
                        if (item.ViewType == ViewType.Legend)
                        {
                            parentId = noFolder.ID;
                            // Legend views skip browser organization and use their Revit element
                            // ID as the tree key, while other views get counter IDs. This means a
                            // legend's key comes from a different number space than the counter
                            // and is not guaranteed to differ from a generated ID.
                            items.Add(new ViewListItem(item.Id.IntegerValue, parentId, item.Name, item, null));
                        }
                        else
                        {
                            filtersSatisfied = viewsOrg.AreFiltersSatisfied(item.Id);
                            IList<FolderItemInfo> folders = viewsOrg.GetFolderItems(item.Id);
                            parentId = viewsFolder.ID;

                            if (filtersSatisfied)
                            {
                                AddViewWithFolder(ref id, items, item, folders, parentId);
                            }
                        }
                    }
                    // The counter is bumped once per considered view, even when the view was
                    // filtered out or added as a legend. AddViewWithFolder also advances it
                    // through the ref parameter, so IDs are unique but not contiguous.
                    id++;
                }
            }
            else
            {
                // A null view list returns null instead of just the roots, and binding that null
                // would fail in PopulateDynamicUnboundColumns.
                return null;
            }

            return items;
        }

        /// <summary>
        /// This method recursively adds folder information objects of views between Revit Document and TreeList's Data Source
        /// </summary>
        /// <param name="id">ID object of the folder</param>
        /// <param name="items">Reference to data source</param>
        /// <param name="view">View object to describe</param>
        /// <param name="folders">Folder hirarchy</param>
        /// <param name="parentId">ID object of the folder</param>
        private static ViewListItem AddViewWithFolder(ref int id, List<ViewListItem> items, View view, IList<FolderItemInfo> folders, int parentId)
        {
            ViewListItem item = null;
            foreach (var folder in folders)
            {
                //find folder
                ViewListItem existingFolder = items.Where(it => it.ParentID == parentId && it.Name == folder.Name).FirstOrDefault();
                if (existingFolder != null)
                {
                    item = existingFolder;
                }
                else
                {
                    // The counter is pre-incremented before use, so the ID handed out is always
                    // one past the last value the caller passed in.
                    id = id + 1;
                    ViewListItem folderItem = new ViewListItem(id, parentId, folder.Name, null, null);
                    items.Add(folderItem);
                    item = folderItem;
                }
                // Each folder becomes the parent of the next, so the view ends up nested under the
                // deepest folder in the list. If the folder list is empty, the view is attached
                // directly to the root parentId.
                parentId = item.ID;
            }

            id = id + 1;
            var dependentIds = view.GetDependentViewIds();
            item = new ViewListItem(id, parentId, view.Name, view, null);
            items.Add(item);
            return item;
        }

        /// <summary>
        /// This method first makes checks wheter the requested tree column exists. If so, it returns. Otherwise it creates, populates and returns it.
        /// </summary>
        /// <param name="treelist">The target treelist</param>
        /// <param name="parameter">The target parameter</param>
        /// <returns></returns>
        public TreeListColumn CreateUnboundColumn(TreeList treelist, Parameter parameter, bool visibility)
        {
            //prepare
            string unboundFieldName = string.Format("BoundColumn:{0}-{1}", parameter.Definition.Name, parameter.Id.IntegerValue.ToString());

            //first try to find column (we cant create two columns with same FieldName)
            TreeListColumn column = treelist.Columns.Where(col => col.FieldName == unboundFieldName && col.Tag.ToString() == parameter.Id.IntegerValue.ToString()).FirstOrDefault();
            if (column == null)
            {
                //create rules column
                column = treelist.Columns.AddField(unboundFieldName);
                column.Caption = parameter.Definition.Name;

                //Let Sort be applied to this unbound colum
                column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                column.Tag = parameter.Id.IntegerValue.ToString();

                //set column value type
                if (parameter != null)
                {
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            column.UnboundDataType = typeof(int);
                            break;
                        case StorageType.Double:
                            column.UnboundDataType = typeof(double);
                            break;
                        case StorageType.String:
                            column.UnboundDataType = typeof(string);
                            break;
                        case StorageType.ElementId:
                            //Id value is an element reference, format value acording to that
                            column.UnboundDataType = typeof(object);
                            break;
                        // StorageType.None leaves the unbound type at its default, unlike other
                        // storage types.
                        case StorageType.None:
                            break;
                    }
                    //check if parameter is a boolean and manage it accordingly
                    if (parameter.Definition.GetDataType().NameEquals(SpecTypeId.Boolean.YesNo))
                    {
                        column.UnboundDataType = typeof(bool);
                    }
                }

                column.Visible = visibility;

                column.OptionsColumn.AllowEdit = false;
            }
            return column;
        }

        /// <summary>
        /// This method maniuplates the column value type depending on storage type of the parameter
        /// </summary>
        /// <param name="parameter">Parameter to query</param>
        /// <param name="column">Parameter to populate its value</param>
        private void SetParameterProperty(Parameter parameter, TreeListColumn column)
        {
            if (parameter != null)
            {
                switch (parameter.StorageType)
                {
                    case StorageType.Integer:
                        column.UnboundDataType = typeof(int);
                        break;
                    case StorageType.Double:
                        column.UnboundDataType = typeof(double);
                        break;
                    case StorageType.String:
                        column.UnboundDataType = typeof(string);
                        break;
                    case StorageType.ElementId:
                        //Id value is an element reference, format value acording to that
                        column.UnboundDataType = typeof(object);
                        break;
                    case StorageType.None:
                        break;
                }

                //check if parameter is a boolean and manage it accordingly
                if (parameter.Definition.GetDataType().NameEquals(SpecTypeId.Boolean.YesNo))
                {
                    column.UnboundDataType = typeof(bool);
                }
            }
        }

        /// <summary>
        /// This method sets checkbox of all nodes to True
        /// </summary>
        public void CheckAllVisibleNodes()
        {
            //prepare
            SetCheckedOperation nodeCheckingOperation = new SetCheckedOperation(true);

            //check all items
            this.TreeList.NodesIterator.DoLocalOperation(nodeCheckingOperation, this.TreeList.Nodes);
        }

        /// <summary>
        /// This method sets checkbox of all nodes to False
        /// </summary>
        public void UnCheckAllVisibleNodes()
        {
            //prepare
            SetCheckedOperation nodeCheckingOperation = new SetCheckedOperation(false);

            //uncheck all items
            this.TreeList.NodesIterator.DoLocalOperation(nodeCheckingOperation, this.TreeList.Nodes);
        }

        /// <summary>
        /// This method reports treelist's checkstate considering all visibles and check states of nodes
        /// </summary>
        /// <returns>CheckState Value indicating Unchecked, Indeterminate or Checked </returns>
        public CheckState GetCheckState()
        {
            // Checked nodes are counted across the whole tree and compared with the total node
            // count, so collapsed folders do not change the result. An empty tree reports Checked,
            // since 0 equals 0.
            if (TreeList.GetAllCheckedNodes().Count == TreeList.AllNodesCount)
            {
                return CheckState.Checked;
            }
            else if (TreeList.GetAllCheckedNodes().Count > 0)
            {
                return CheckState.Indeterminate;
            }
            else
            {
                return CheckState.Unchecked;
            }
        }

        #endregion
    }
}

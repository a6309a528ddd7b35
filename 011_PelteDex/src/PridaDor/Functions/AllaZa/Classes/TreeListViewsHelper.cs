using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using DevExpress.Utils.Serializing;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{

    /// <summary>
    /// Fills a checkable TreeList with the document's non-template views, grouped under four fixed
    /// roots (views, other views, schedules, sheets) and then by the current browser folder path.
    /// Each parameter of the first plan view becomes an unbound, read-only, custom-sorted column
    /// whose Tag holds the parameter id as a string.
    /// </summary>
    public class TreeListViewsHelper
    {
        private Document _doc;

        private DevExpress.XtraTreeList.TreeList _ViewsTreeList;

        private List<View> _viewElements;

        public TreeListViewsHelper(Document document, DevExpress.XtraTreeList.TreeList treeList)
        {
            this._doc = document;
            //When an empty TreeList initializes with its Columns collection and the CustomUnboundColumnData
            //event connected, the TreeList initializes its Columns collection and calls the CustomUnboundColumnData
            //event automatically, passing null(Nothing) in the e.Row parameter. And after this initialization phase,
            //the TreeList calls the CustomUnboundColumnData event ONLY for its existing cells as they are being
            //painted. The e.Row parameter provides access to the row object associated with the current row,
            //provided that this row isn't a node's group row(so the e.Row parameter is equal to Nothing for the group row).
            TreeList = treeList;
            TreeList.CustomUnboundColumnData += (a, b) =>
            {
                try
                {
                    // Group rows and the initial pass on an empty list arrive with a null Row;
                    // folder and root rows have no ViewObject. Both leave the cell empty. The
                    // catch also covers a Row that is not a ViewListItem.
                    if (b.Row == null) return;
                    if ((b.Row as ViewListItem).ViewObject == null) return;
                }
                catch
                {
                    return;
                }
                Autodesk.Revit.DB.View view = (b.Row as ViewListItem).ViewObject;
                int parameterid = Int32.MinValue;
                // The column Tag is the parameter id stored by CreateUnboundColumn; columns whose
                // Tag does not parse as an int get no value. A column with a null Tag throws here.
                bool res = Int32.TryParse(b.Column.Tag.ToString(), out parameterid);
                if (res)
                {
                    var guid = new ElementId(parameterid);
                    // Matches by integer id rather than by name, so two parameters with the same
                    // name (a built-in and a shared one, for example) stay in separate columns.
                    var pabuilt = view
                        .GetOrderedParameters()
                        .Where(pa => pa.Id.IntegerValue == parameterid)
                        .FirstOrDefault();
                    if (pabuilt != null)
                    {
                        b.Value = GetParameterDisplayValue(view.Document, pabuilt);
                    }
                }
            };
            //The CustomColumnSort event is raised by the TreeList when it needs to sort nodes
            //by the values in the specific column when the sort order for the column is custom.
            //This is only the case of an unbound column, as opposed to a column bound to a data field. Unbound
            //column values are calculated at runtime, and the TreeList has no knowledge of these values.
            //As a result, the column unbound data type should not be taken into account during sorting since
            //it contains one type of values declared at design time(usually string). As a result, TreeList does
            //not sort nodes comparing cell values in such columns, instead it generates this event.
            //In your event handler, handle unbound columns sorting by comparing cell values in columns and
            //assigning a sort operation result to the e.Result parameter.This event is also generated for every
            //column when the column's SortMode property is set to the SortMode.Value.
            TreeList.CustomColumnSort += (a, b) =>
            {
                DevExpress.XtraTreeList.TreeList tree = a as DevExpress.XtraTreeList.TreeList;
                            if (tree != null)
                            {
                                ViewListItem item1 =  tree.GetRow(b.Node1.Id) as ViewListItem;
                                ViewListItem item2 = tree.GetRow(b.Node2.Id) as ViewListItem;
                                // Two rows without a view (roots and folders) compare as equal, so
                                // the sort keeps them in their insertion order instead of
                                // reordering them by their cell values.
                                if (item1.ViewObject == null && item2.ViewObject == null)
                                {
                                    b.Result = 0;
                                    return;
                                }
                            }
                            // Natural ordering, so a value like "Level 2" sorts before "Level 10".
                            // Rows that pair a view with a folder fall through to this comparison
                            // as well.
                            b.Result = AlphanumComparatorFast.Compare(b.NodeValue1, b.NodeValue2);
                        };
        }
        private Document Document()
        {
            return _doc;
        }

        private void SetDocument(Document doc)
        {
            this._doc = doc;
        }

        public DevExpress.XtraTreeList.TreeList TreeList
        {
            get => _ViewsTreeList;
            set => _ViewsTreeList = value;
        }

        private List<View> ViewElements()
        {
            return _viewElements;
        }

        private void SetViewElements(List<View> value)
        {
            this._viewElements = value;
        }

        public List<ViewListItem> ViewItems { get; set; }

        public List<Autodesk.Revit.DB.ViewType> ExcludedViewTypes { get; set; } = new List<ViewType>();

        public List<string> IncludedProperties { get; set; } = new List<string>();

        public bool ShowOthers { get; set; } = true;

        /// <summary>
        /// Rebuilds the columns and, when refreshSource is true, also the nodes and the data
        /// source. Returns false on any exception, after the catch ends the update.
        /// </summary>
        public bool RefershView(bool refreshSource = true)
        {
            try
            {
                this.TreeList.BeginUpdate();
                // Columns are always rebuilt, since FillElementRows below recreates one column per
                // parameter.
                this.TreeList.Columns.Clear();
                if (refreshSource)
                {
                    // Clear Nodes
                    TreeList.ClearNodes();
                    // Materialized once, so GetTreeListViews iterates a fixed snapshot instead of
                    // running the lazy collector again.
                    SetViewElements(GetTreeListViewsCollectorGrab(this.Document()).ToList());
                    ViewItems = GetTreeListViews();
                }
                // Must run before the columns are looked up by name, because it assigns the
                // DataSource and key and parent fields that create those columns.
                RefreshTreeListViews(refreshSource);
                DevExpress.XtraTreeList.Columns.TreeListColumn col0 = TreeList.Columns.ColumnByName(Classes.ColumnNames.NameUnboundColumn);
                if (col0 != null)
                {
                    col0.Visible = false;
                }
                DevExpress.XtraTreeList.Columns.TreeListColumn col1 = TreeList.Columns.ColumnByName(Classes.ColumnNames.TypeIdUnboundColumn);
                if (col1 != null)
                    col1.Visible = false;
                DevExpress.XtraTreeList.Columns.TreeListColumn col = TreeList.Columns.ColumnByName(Classes.ColumnNames.NameSeverity);
                if (col != null)
                {
                    //Before you populate the TreeList or after you have deleted all its nodes(or cleared the Nodes collection at design time),
                    //you can place the TreeList into the sort mode, so that it will automatically sort nodes after they are added. This
                    //prevents unnecessary refreshes while you populate nodes and then tell the TreeList to sort nodes with the EndSort method call.
                    TreeList.BeginSort();
                    col.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                    col.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                    col.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
                    TreeList.EndSort();
                }
                // Forces the columns to exist before FillElementRows searches TreeList.Columns for
                // matching ones.
                TreeList.ForceInitialize();
                FillElementRows();
                // Runs after the rows exist, because empty root and folder rows can only be
                // spotted once their nodes are built.
                UncheckMissingNodes(refreshSource);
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
        /// Will get the visible parameter value as it appears on the Revit UI
        /// Takes doc as parameter to be able to read info from the "Project Units".
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static object GetParameterDisplayValue(Document doc, Autodesk.Revit.DB.Parameter parameter)
        {
            try
            {
                if (parameter != null)
                {
                    switch (parameter.StorageType)
                    {
                        case StorageType.Double:
                            doc.GetUnits();
                            var unitID = parameter.GetUnitTypeId();
                            // Converts from the internal units Revit stores into the parameter's
                            // own unit type. For example, a length of 1.0 internal foot becomes
                            // 304.8 when the unit is millimetres.
                            var displayUnitType = UnitUtils.ConvertFromInternalUnits(parameter.AsDouble(), unitID); //unit.DisplayUnits is obsolete, ForgeTypeId is recommended instead
                            return displayUnitType;

                        case StorageType.ElementId:
                            try
                            {
                                Element ele = doc.GetElement(parameter.AsElementId());
                                if (ele != null)
                                {
                                    return ele.Name;
                                }
                            }
                            catch
                            {
                                // If looking up the element throws, the raw ElementId is shown
                                // instead of a name.
                                return parameter.AsElementId();
                            }
                            break;

                        case StorageType.Integer:
                            // Yes/No parameters are stored as 0 or 1. Only 1 maps to true.
                            if (parameter.Definition.ParameterType == ParameterType.YesNo)
                                return (parameter.AsInteger() == 1) ? true : false;
                            else
                                return parameter.AsInteger();

                        case StorageType.None:
                            return parameter.AsValueString();

                        case StorageType.String:
                            return parameter.AsString();

                        default:
                            break;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Removes top-level rows that have no view and no child nodes, so empty roots such as
        /// "Other Views" with no legends are not shown. Only rows with ParentID 0 are checked, so
        /// empty nested folders stay. The DataSource is expected to be the BindingList set in
        /// RefreshTreeListViews.
        /// </summary>
        private void UncheckMissingNodes(bool reset = true)
        {
            System.ComponentModel.BindingList<ViewListItem> dataSource = this.TreeList.DataSource as System.ComponentModel.BindingList<ViewListItem>;
            // Rows are collected first and removed afterwards, because removing them from the
            // BindingList during enumeration would invalidate the enumerator.
            List<ViewListItem> toUncheck = new List<ViewListItem>();
            foreach (ViewListItem it in dataSource.Where(x => x.ParentID == 0))
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode node = TreeList.FindNodeByKeyID(it.ID);
                if (node != null)
                {
                    if (it.ViewObject == null && !node.HasChildren)
                    {
                        toUncheck.Add(it);
                    }
                }

            }
            foreach (ViewListItem item in toUncheck)
                dataSource.Remove(item);
            if (reset)
                TreeList.RefreshDataSource();
        }
        private void FillElementRows()
        {
            // Only the first ViewPlan supplies the column set, so parameters that exist only on
            // other view types get no column. If the document has no plan view, no parameter
            // columns are created.
            View firstview = GetTreeListViewsCollectorGrab(Document()).OfType<ViewPlan>().FirstOrDefault();
            if (firstview != null)
            {
                foreach (Autodesk.Revit.DB.Parameter pa in firstview.GetOrderedParameters())
                {
                    DevExpress.XtraTreeList.Columns.TreeListColumn colcand = TreeList.Columns
                        .Where(a => a.FieldName == pa.Definition.Name
                                && ((a.Tag).ToString() == pa.Id.IntegerValue.ToString()))
                        .FirstOrDefault();
                    if (colcand != null)
                    {
                        FillRowcells(pa, colcand);
                    }
                    else
                    {
                        if (pa != null)
                        {
                            bool visibility = false;
                            // An empty IncludedProperties list shows every parameter column.
                            // Otherwise only the names it lists are visible. The other columns
                            // still exist but are hidden.
                            if (IncludedProperties.Count() == 0)
                            {
                                visibility = true;
                            }
                            else if (IncludedProperties.Count() > 0)
                            {
                                if (IncludedProperties.Contains(pa.Definition.Name))
                                {
                                    visibility = true;
                                }
                            }
                            CreateUnboundColumn(TreeList, pa, visibility);
                        }
                    }

                }
            }
        }
        private void RefreshTreeListViews(bool reset = true)
        {
            if (reset)
            {
                // Wraps ViewItems in a new BindingList, so removing items in UncheckMissingNodes
                // edits this list and not the one the caller can see.
                TreeList.DataSource = new System.ComponentModel.BindingList<ViewListItem>(ViewItems);
            }
            //[OPTION] Displaying grouped data
            TreeList.ParentFieldName = Classes.ColumnNames.TypeIdUnboundColumn;
            TreeList.KeyFieldName = Classes.ColumnNames.IDUnboundColumn;

            //[OPTION] Visual customizations
            TreeList.OptionsView.ShowCheckBoxes = true;
            TreeList.OptionsView.ShowCheckBoxes = true;
            TreeList.OptionsView.ShowRoot = true;
            TreeList.OptionsView.ShowIndicator = false;
            TreeList.OptionsView.ShowColumns = true;
            TreeList.OptionsView.ShowHorzLines = true;
            TreeList.OptionsView.ShowVertLines = true;
            TreeList.OptionsView.AutoWidth = false;
            TreeList.OptionsBehavior.Editable = false;
            // Checking a folder checks all its descendants. CheckAllVisibleNodes and GetCheckState
            // rely on this behaviour.
            TreeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
            // Without a data source reset, the columns were cleared earlier in RefershView and
            // must be recreated from the existing source.
            if (!reset)
                TreeList.PopulateColumns();
        }
        private IEnumerable<View> GetTreeListViewsCollectorGrab(Document doc)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            FilteredElementIterator iterator = collector.OfClass(typeof(View)).GetElementIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                View view = iterator.Current as View;
                if (view == null)
                    continue;
                // View templates are skipped, so only placeable views reach the tree.
                if (view.IsTemplate)
                    continue;
                yield return view;
            }
        }

        /// <summary>
        /// Returns null when the view snapshot has not been loaded yet. Root IDs are fixed at 1 to
        /// 4, and every folder or view under a browser root takes the next counter value. Legends
        /// instead use their ElementId integer as the ID. Legend IDs therefore come from a
        /// different number space than the counter and could collide with a counter-assigned ID.
        /// </summary>
        public List<ViewListItem> GetTreeListViews()
        {
            List<ViewListItem> list = new List<ViewListItem>();
            BrowserOrganization viewBrowser = BrowserOrganization.GetCurrentBrowserOrganizationForViews(this.Document());
            ViewListItem item0 = new ViewListItem(1, 0,
                "All Views - " + viewBrowser.Name + ")", null, null);
            list.Add(item0);
            ViewListItem item10 = new ViewListItem(2, 0, "Other Views", null, null);
            list.Add(item10);
            BrowserOrganization scheduleBrowser = BrowserOrganization.GetCurrentBrowserOrganizationForSchedules(this.Document());
            ViewListItem item2 = new ViewListItem(3, 0,
                "All Schedules - " + scheduleBrowser.Name + ")", null, null);
            list.Add(item2);
            BrowserOrganization sheetBrowser = BrowserOrganization.GetCurrentBrowserOrganizationForSheets(this.Document());
            ViewListItem item3 = new ViewListItem(4, 0,
                "All Sheets - " + sheetBrowser.Name + ")", null, null);
            list.Add(item3);
            // Starts at 4, so the first counter-assigned ID is 5 and never clashes with the fixed
            // roots.
            int counter = list.Count();
            if (ViewElements() != null)
            {
                foreach (Autodesk.Revit.DB.View view in ViewElements())
                {
                    if (view.ViewType == ViewType.SystemBrowser || view.ViewType == ViewType.ProjectBrowser)
                        continue;
                    if (ExcludedViewTypes.Contains(view.ViewType))
                        continue;
                    bool visibility = false;
                    int parentId = 0;
                    if (view is ViewSheet sheet)
                    {
                        // Views filtered out by the current browser organization are left out of
                        // the tree entirely, matching what the project browser shows.
                        visibility = sheetBrowser.AreFiltersSatisfied(sheet.Id);
                        var items = sheetBrowser.GetFolderItems(sheet.Id);
                        parentId = item3.ID;
                        if (visibility)
                        {
                            InsertParentElement(ref counter, list, view, items, parentId);
                        }
                    }
                    else if (view is ViewSchedule sched)
                    {
                        visibility = scheduleBrowser.AreFiltersSatisfied(sched.Id);
                        var items = scheduleBrowser.GetFolderItems(sched.Id);
                        parentId = item2.ID;
                        if (visibility)
                        {
                            InsertParentElement(ref counter, list, view, items, parentId);
                        }
                    }
                    else if (view != null)
                    {
                        if (view.ViewType == ViewType.Legend)
                        {
                            parentId = item10.ID;
                            list.Add(new ViewListItem(view.Id.IntegerValue, parentId, view.Name, view, null));
                        }
                        else
                        {
                            visibility = viewBrowser.AreFiltersSatisfied(view.Id);
                            var items = viewBrowser.GetFolderItems(view.Id);
                            parentId = item0.ID;
                            if (visibility)
                            {
                                InsertParentElement(ref counter, list, view, items, parentId);
                            }
                        }
                    }
                    // Advances once per view, even when the view is skipped, so IDs stay unique
                    // but leave gaps.
                    counter += 1;
                    continue;
                }
                return list;
            }
            else
                return null;
        }

        /// <summary>
        /// Walks the folder path from the outermost folder inward, reusing a folder with the same
        /// name under the same parent and creating the missing ones. It then adds the view under
        /// the innermost folder. An empty path puts the view directly under rootfolderID. Counter
        /// is advanced before each new ID is assigned.
        /// </summary>
        private static ViewListItem InsertParentElement(ref int counter, List<ViewListItem> returnList, View view, IList<FolderItemInfo> items, int rootfolderID)
        {
            ViewListItem parentFolder = null;
            foreach (FolderItemInfo info in items)
            {
                ViewListItem existingfolder = returnList
                     .Where(x => x.ParentID == rootfolderID
                              && x.Name == info.Name).FirstOrDefault();
                if (existingfolder != null)
                {
                    parentFolder = existingfolder;
                }
                else
                {
                    counter += 1;
                    ViewListItem folder = new ViewListItem(counter, rootfolderID, info.Name, null, null);
                    returnList.Add(folder);
                    parentFolder = folder;
                }
                // Moves one level down, so the next folder name is matched only among this
                // folder's children.
                rootfolderID = parentFolder.ID;
            }
            counter += 1;
            view.GetDependentViewIds();
            parentFolder = new ViewListItem(counter, rootfolderID, view.Name, view, null);
            returnList.Add(parentFolder);
            return parentFolder;
        }

        public DevExpress.XtraTreeList.Columns.TreeListColumn CreateUnboundColumn
            (DevExpress.XtraTreeList.TreeList treelist, Autodesk.Revit.DB.Parameter pa, bool visibility)
        {
            // check if already exists
            string fieldName = string.Format(Classes.ColumnNames.AnyParameterUnboundColumn, pa.Definition.Name, pa.Id.IntegerValue.ToString());
            DevExpress.XtraTreeList.Columns.TreeListColumn col =
            treelist.Columns
            .Where(a => a.FieldName == fieldName
                    && ((a.Tag).ToString() == pa.Id.IntegerValue.ToString()))
            .FirstOrDefault();
            if (col == null)
            {
                // add the unbound column.
                col = treelist.Columns.AddField(fieldName);
                col.Caption = pa.Definition.Name;
                col.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                // The CustomUnboundColumnData handler parses this string back into the parameter
                // id.
                col.Tag = (pa.Id.IntegerValue).ToString();
                if (pa != null)
                {
                    switch (pa.StorageType)
                    {
                        case StorageType.Double:
                            col.UnboundDataType = typeof(double);
                            break;

                        case StorageType.ElementId:
                            col.UnboundDataType = typeof(object);

                            break;

                        case StorageType.Integer:
                            col.UnboundDataType = typeof(int);
                            break;

                        case StorageType.None:
                            break;

                        case StorageType.String:
                            col.UnboundDataType = typeof(string);
                            break;

                        default:
                            break;
                    }
                    // Runs after the storage-type switch so a Yes/No parameter, stored as an
                    // integer, ends up as a bool column. This matches the bool that
                    // GetParameterDisplayValue returns.
                    if (pa.Definition.ParameterType == ParameterType.YesNo)
                        col.UnboundDataType = typeof(bool);
                }
                col.Visible = visibility;
                if (pa != null)
                {
                    col.OptionsColumn.AllowEdit = false;
                }
            }
            return col;
        }
        /// <summary>
        /// Re-applies the unbound data type to a column that already exists, using the same rules
        /// as CreateUnboundColumn. Cell values themselves come from the CustomUnboundColumnData
        /// handler.
        /// </summary>
        private void FillRowcells(Autodesk.Revit.DB.Parameter parameter, DevExpress.XtraTreeList.Columns.TreeListColumn col)
        {
            if (parameter != null)
            {
                switch (parameter.StorageType)
                {
                    case StorageType.Double:
                        col.UnboundDataType = typeof(double);
                        break;

                    case StorageType.ElementId:
                        col.UnboundDataType = typeof(object);

                        break;

                    case StorageType.Integer:
                        col.UnboundDataType = typeof(int);
                        break;

                    case StorageType.None:
                        break;

                    case StorageType.String:
                        col.UnboundDataType = typeof(string);
                        break;

                    default:
                        break;
                }
                if (parameter.Definition.ParameterType == ParameterType.YesNo)
                    col.UnboundDataType = typeof(bool);
            }
        }
        /// <summary>
        /// Works only from the top-level nodes. Descendants follow through recursive checking.
        /// </summary>
        public void CheckAllVisibleNodes()
        {
            CheckUncheckNodeOperation o = new CheckUncheckNodeOperation(true);
            //Before CheckUncheckNodeOperation was introduced, the TreeList.VisitAllNodes method was the
            //only way to iterate all tree list nodes. While this method is still available in version 8.2, you
            //should use the TreeList.NodesIterator property to evaluate operations against all nodes.
            this.TreeList.NodesIterator.DoLocalOperation(o, this.TreeList.Nodes);
        }
        public void UnCheckAllVisibleNodes()
        {
            CheckUncheckNodeOperation o = new CheckUncheckNodeOperation(false);
            //Before CheckUncheckNodeOperation was introduced, the TreeList.VisitAllNodes method was the
            //only way to iterate all tree list nodes. While this method is still available in version 8.2, you
            //should use the TreeList.NodesIterator property to evaluate operations against all nodes.
            this.TreeList.NodesIterator.DoLocalOperation(o, this.TreeList.Nodes);
        }
        /// <summary>
        /// Compares the count of all checked nodes with the count of all nodes, so collapsed
        /// branches do not change the result.
        /// </summary>
        public System.Windows.Forms.CheckState GetCheckState()
        {
            if (TreeList.GetAllCheckedNodes().Count == TreeList.AllNodesCount)
            {
                return System.Windows.Forms.CheckState.Checked;
            }

            if (TreeList.GetAllCheckedNodes().Count > 0)
            {
                return System.Windows.Forms.CheckState.Indeterminate;
            }

            return System.Windows.Forms.CheckState.Unchecked;
        }
    }


}

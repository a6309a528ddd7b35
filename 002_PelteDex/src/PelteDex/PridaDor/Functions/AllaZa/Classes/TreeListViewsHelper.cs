/*
 * Shows the document's non-template Revit views in a DevExpress TreeList. They are grouped under
 * four fixed root nodes (Views, Others, Schedules, Sheets) and nested by the folder paths of the
 * current browser organizations, with one unbound column per parameter of a plan view. RefershView
 * drives every rebuild: it collects the views, turns them into a flat ViewListItem list linked by
 * ID/ParentID, binds that list, configures and adds columns, then drops empty root folders.
 * Parameter cells are not stored in the list. The TreeList asks for them through the unbound-data
 * event, and the handler looks the parameter up by the id kept in the column Tag and formats it
 * with GetParameterDisplayValue.
 */
using Autodesk.Revit.DB;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Simplifynet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    /// <summary>
    /// Holds the Revit document, the bound TreeList and the item list between calls, so
    /// RefershView(true) must run before RefershView(false) or the check-state helpers have data to
    /// work on.
    /// </summary>
    public class TreeListViewsHelper
    {
        // private fields
        private Autodesk.Revit.DB.Document _doc;

        /// <summary>
        /// Event handlers are attached only in the constructor, so assigning a different TreeList
        /// through the property leaves the new control without the sort and unbound-data handlers.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList _treeList;

        /// <summary>
        /// Null until RefershView(true) fills it; GetTreeListViews returns null if called before
        /// that.
        /// </summary>
        private List<Autodesk.Revit.DB.View> _revitViews;

        private List<ViewListItem> _viewItems;

        /// <summary>
        /// Empty by default, so only the project and system browser view types are skipped.
        /// </summary>
        private List<ViewType> _excludedViewTypes = new List<ViewType>();

        /// <summary>
        /// Parameter names whose columns start visible; when empty, every parameter column is
        /// visible.
        /// </summary>
        private List<string> _includedProperties = new List<string>();

        private bool _showOthers = true;

        public TreeListViewsHelper(
          Autodesk.Revit.DB.Document document,
          DevExpress.XtraTreeList.TreeList treeList)
        {
            this._doc = document;
            this.TreeList = treeList;
            // The unbound-data handler supplies every parameter cell, and the custom sort handler
            // orders the Name column and all parameter columns, whose SortMode is set to Custom.
            this.TreeList.CustomUnboundColumnData += new CustomColumnDataEventHandler(this.TreeList_CustomUnboundColumnData);
            this.TreeList.CustomColumnSort += new CustomColumnSortEventHandler(this.SheetTreeList_CustomColumnSort);
        }

        public DevExpress.XtraTreeList.TreeList TreeList
        {
            get => this._treeList;
            set => this._treeList = value;
        }

        private List<Autodesk.Revit.DB.View> Views
        {
            get => this._revitViews;
            set => this._revitViews = value;
        }

        public List<ViewListItem> ViewItems
        {
            get => this._viewItems;
            set => this._viewItems = value;
        }

        public List<ViewType> ExcludedViewTypes
        {
            get => this._excludedViewTypes;
            set => this._excludedViewTypes = value;
        }

        public List<string> IncludedProperties
        {
            get => this._includedProperties;
            set => this._includedProperties = value;
        }

        public bool ShowOthers
        {
            get => this._showOthers;
            set => this._showOthers = value;
        }

        private void SheetTreeList_CustomColumnSort(
          object sender,
          CustomColumnSortEventArgs e)
        {
            DevExpress.XtraTreeList.TreeList treeList = sender as DevExpress.XtraTreeList.TreeList;
            if (treeList != null)
            {
                // Rows are looked up by node Id in the bound list; a row that is not a
                // ViewListItem comes back null here.
                ViewListItem row1 = treeList.GetRow(((CompareNodeValuesEventArgs)e).Node1.Id) as ViewListItem;
                ViewListItem row2 = treeList.GetRow(((CompareNodeValuesEventArgs)e).Node2.Id) as ViewListItem;
                // When the first node holds a view and the second is a folder or root, the pair is
                // reported as equal; every other pair, including two folders, is ordered by
                // AlphanumComparatorFast on the displayed values.
                if (row1.ViewObject != null && row2.ViewObject == null)
                {
                    ((CompareNodeValuesEventArgs)e).Result = 0;
                    return;
                }
            }
            ((CompareNodeValuesEventArgs)e).Result = AlphanumComparatorFast.Compare(((CompareNodeValuesEventArgs)e).NodeValue1, ((CompareNodeValuesEventArgs)e).NodeValue2);
        }

        /// <summary>
        /// Returns false if any step throws, with EndUpdate still called. With refreshSource false
        /// the existing data source is kept and only columns, sorting and parameter columns are
        /// rebuilt.
        /// </summary>
        public bool RefershView(bool refreshSource = true)
        {
            try
            {
                this.TreeList.BeginUpdate();
                // Columns are cleared on every call, so parameter columns are always recreated by
                // CreateProperties below rather than reused.
                this.TreeList.Columns.Clear();
                if (refreshSource)
                {
                    // Old nodes are cleared before the views are re-collected and the flat item
                    // list is rebuilt from them.
                    this.TreeList.ClearNodes();
                    this.Views = this.GetSheets(this._doc).ToList<Autodesk.Revit.DB.View>();
                    this.ViewItems = this.GetTreeListViews();
                }
                // Binds the new list when refreshSource is true; otherwise it repopulates columns
                // from the existing data source, since they were just cleared.
                this.Refresh(refreshSource);
                TreeListColumn treeListColumn1 = this.TreeList.Columns.ColumnByName("Id");
                if (treeListColumn1 != null)
                    treeListColumn1.Visible = false;
                TreeListColumn treeListColumn2 = this.TreeList.Columns.ColumnByName("Enabled");
                if (treeListColumn2 != null)
                    treeListColumn2.Visible = false;
                // The Name column is pinned left and sorted ascending through
                // SheetTreeList_CustomColumnSort; setting its sort inside BeginSort/EndSort
                // applies both changes in one pass.
                TreeListColumn treeListColumn3 = this.TreeList.Columns.ColumnByName("Name");
                if (treeListColumn3 != null)
                {
                    this.TreeList.BeginSort();
                    treeListColumn3.SortMode = ColumnSortMode.Custom;
                    treeListColumn3.SortOrder = SortOrder.Ascending;
                    treeListColumn3.Fixed = FixedStyle.Left;
                    this.TreeList.EndSort();
                }
                // Runs before RemoveChildlessFolders, which looks nodes up by key and checks
                // HasChildren.
                this.TreeList.ForceInitialize();
                this.CreateProperties();
                this.RemoveChildlessFolders(refreshSource);
                this.TreeList.BestFitColumns();
                // Any exception before this point returns false after the catch ends the update.
                this.TreeList.EndUpdate();
                return true;
            }
            catch
            {
                this.TreeList.EndUpdate();
                return false;
            }
        }

        /// <summary>
        /// Fills one parameter cell for one row. Folder and root rows, rows that are not
        /// ViewListItem, and columns whose Tag does not parse as a number are left empty.
        /// </summary>
        private void TreeList_CustomUnboundColumnData(
          object sender,
          TreeListCustomColumnDataEventArgs e)
        {
            if (e.Row == null)
                return;
            try
            {
                // A row of another type makes the cast yield null, so the property access throws
                // and the catch returns without a value.
                if ((e.Row as ViewListItem).ViewObject == null)
                    return;
            }
            catch
            {
                return;
            }
            Autodesk.Revit.DB.View viewObject = (e.Row as ViewListItem).ViewObject;
            long result;
            // The column Tag holds the parameter id as text, written by CreateUnboundColumn.
            if (!long.TryParse(e.Column.Tag.ToString(), out result))
                return;
            new ElementId(result);
            // Matches by parameter id, not name, among the view's ordered parameters; a view that
            // lacks the parameter leaves the cell empty.
            Autodesk.Revit.DB.Parameter parameter = ((Element)viewObject).GetOrderedParameters().Where<Autodesk.Revit.DB.Parameter>((Func<Autodesk.Revit.DB.Parameter, bool>) (p => p.Id.Value == result)).FirstOrDefault<Autodesk.Revit.DB.Parameter>();
            if (parameter == null)
                return;
            ((UnboundColumnDataEventArgs)e).Value = TreeListViewsHelper.GetParameterDisplayValue(((Element)viewObject).Document, parameter);
        }

        /// <summary>
        /// Converts a parameter to the value shown in its column. The returned type lines up with
        /// the UnboundDataType set in CreateUnboundColumn: double, element name or id, bool or int,
        /// string. Null comes back for a null parameter, an unresolved element id, or any
        /// exception.
        /// </summary>
        public static object GetParameterDisplayValue(
          Autodesk.Revit.DB.Document doc,
          Autodesk.Revit.DB.Parameter parameter)
        {
            try
            {
                if (parameter != null)
                {
                    switch (parameter.StorageType)
                    {
                        case Autodesk.Revit.DB.StorageType.Double:
                            doc.GetUnits();
                            ForgeTypeId unitTypeId = parameter.GetUnitTypeId();
                            // Revit stores doubles in internal units (feet for length); this
                            // converts to the parameter's own unit, so 1.0 internal on a
                            // millimetre length parameter shows as 304.8.
                            double val2 = UnitUtils.ConvertFromInternalUnits(parameter.AsDouble(), unitTypeId);
                            return (object)val2;
                        case Autodesk.Revit.DB.StorageType.ElementId:
                            try
                            {
                                // An id that resolves to an element shows that element's name; an
                                // id with no element falls through to the final null.
                                Element element = doc.GetElement(parameter.AsElementId());
                                if (element != null)
                                    return (object)element.Name;
                            }
                            catch
                            {
                                // If the lookup throws, the raw ElementId is shown instead of a
                                // name.
                                return (object)parameter.AsElementId();
                            }
                            break;
                        case Autodesk.Revit.DB.StorageType.Integer:
                            // Yes/No parameters are stored as integers; 1 becomes true and any
                            // other value false, while other integer parameters are returned as
                            // int.
                            return parameter.Definition.GetDataType().NameEquals(SpecTypeId.Boolean.YesNo) ? (object)((object)parameter.AsInteger()).Equals((object)1) : (object)parameter.AsInteger();
                        case Autodesk.Revit.DB.StorageType.String:
                            return (object)parameter.AsString();
                        case Autodesk.Revit.DB.StorageType.None:
                            // StorageType.None has no typed getter, so the formatted value string
                            // is used.
                            return (object)parameter.AsValueString();
                    }
                }
            }
            catch
            {
            }
            return (object)null;
        }

        /// <summary>
        /// Sets the binding and view options on every refresh; KeyFieldName and ParentFieldName
        /// make the flat ViewListItem list display as a hierarchy.
        /// </summary>
        private void Refresh(bool refreshSource)
        {
            // Wraps the current item list in a new BindingList only on a full refresh;
            // RemoveChildlessFolders relies on the data source being a BindingList<ViewListItem>.
            if (refreshSource)
                this.TreeList.DataSource = (object)new BindingList<ViewListItem>((IList<ViewListItem>)this.ViewItems);
            this.TreeList.ParentFieldName = "ParentID";
            this.TreeList.KeyFieldName = "ID";
            this.TreeList.OptionsView.ShowCheckBoxes = true;
            this.TreeList.OptionsView.ShowCheckBoxes = true;
            this.TreeList.OptionsView.ShowRoot = true;
            this.TreeList.OptionsView.ShowIndicator = false;
            this.TreeList.OptionsView.ShowColumns = true;
            this.TreeList.OptionsView.ShowHorzLines = true;
            this.TreeList.OptionsView.ShowVertLines = true;
            this.TreeList.OptionsView.AutoWidth = false;
            this.TreeList.OptionsBehavior.Editable = false;
            // Recursive checking lets checking a folder or root node check all of its descendants.
            this.TreeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
            if (refreshSource)
                return;
            this.TreeList.PopulateColumns();
        }

        /// <summary>
        /// Returns every non-template View element, sheets and schedules included, not only sheets.
        /// Being an iterator, each enumeration queries the document again.
        /// </summary>
        private IEnumerable<Autodesk.Revit.DB.View> GetSheets(Autodesk.Revit.DB.Document doc)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            Autodesk.Revit.DB.FilteredElementIterator iterator = collector.OfClass(typeof(Autodesk.Revit.DB.View)).GetElementIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                if (iterator.Current is Autodesk.Revit.DB.View view && !view.IsTemplate)
                    yield return view;
            }
        }

        /// <summary>
        /// Builds the flat list that the TreeList binds to. Roots get IDs 1 to 4 with ParentID 0,
        /// and their captions carry the name of the matching browser organization. Views that fail
        /// their organization's filters are left out. Legends go straight under Others, keyed by
        /// their element id value instead of the running counter.
        /// </summary>
        public List<ViewListItem> GetTreeListViews()
        {
            List<ViewListItem> treeListViews = new List<ViewListItem>();
            BrowserOrganization currentViews = BrowserOrganization.GetCurrentBrowserOrganizationForViews(this._doc);
            ViewListItem viewListItemViews = new ViewListItem(1L, 0L, "Views (" + ((Autodesk.Revit.DB.Element)currentViews).Name + ")");
            treeListViews.Add(viewListItemViews);
            ViewListItem viewListItem1 = new ViewListItem(2L, 0L, "Others");
            treeListViews.Add(viewListItem1);
            BrowserOrganization currentSchedules = BrowserOrganization.GetCurrentBrowserOrganizationForSchedules(this._doc);
            ViewListItem viewListItemSchedules = new ViewListItem(3L, 0L, "Schedules (" + ((Autodesk.Revit.DB.Element)currentSchedules).Name + ")");
            treeListViews.Add(viewListItemSchedules);
            BrowserOrganization currentSheets = BrowserOrganization.GetCurrentBrowserOrganizationForSheets(this._doc);
            ViewListItem viewListItem2 = new ViewListItem(4L, 0L, "Sheets (" + ((Autodesk.Revit.DB.Element)currentSheets).Name + ")");
            treeListViews.Add(viewListItem2);
            // Running ID counter, starting at 4 so folder and view IDs follow the roots.
            long Id = (long)treeListViews.Count<ViewListItem>();
            if (this.Views == null)
                return (List<ViewListItem>)null;
            foreach (Autodesk.Revit.DB.View view1 in this.Views)
            {
                // Browser views and any type in ExcludedViewTypes are skipped without advancing
                // the counter.
                if (view1.ViewType != ViewType.ProjectBrowser && view1.ViewType != ViewType.SystemBrowser && !this.ExcludedViewTypes.Contains(view1.ViewType))
                {
                    bool flag = false;
                    long num = 0;
                    // Sheets and schedules are tested before the general case because each uses
                    // its own browser organization for filters and folders.
                    if (view1 is Autodesk.Revit.DB.ViewSheet)
                    {
                        flag = currentSheets.AreFiltersSatisfied(((Autodesk.Revit.DB.Element)view1).Id);
                        IList<Autodesk.Revit.DB.FolderItemInfo> folderItems = currentSheets.GetFolderItems(((Autodesk.Revit.DB.Element)view1).Id);
                        num = viewListItem2.ID;
                        if (flag)
                            TreeListViewsHelper.GetAndCreateFolderItem(ref Id, treeListViews, view1, folderItems, num);
                    }
                    else if (view1 is Autodesk.Revit.DB.ViewSchedule)
                    {
                        flag = currentSchedules.AreFiltersSatisfied(((Autodesk.Revit.DB.Element)view1).Id);
                        IList<Autodesk.Revit.DB.FolderItemInfo> folderItems = currentSchedules.GetFolderItems(((Autodesk.Revit.DB.Element)view1).Id);
                        num = viewListItemSchedules.ID;
                        if (flag)
                            TreeListViewsHelper.GetAndCreateFolderItem(ref Id, treeListViews, view1, folderItems, num);
                    }
                    else if (view1 != null)
                    {
                        if (view1.ViewType == ViewType.Legend)
                        {
                            num = viewListItem1.ID;
                            treeListViews.Add(new ViewListItem(((Autodesk.Revit.DB.Element)view1).Id.Value, num, ((Autodesk.Revit.DB.Element)view1).Name, view1));
                        }
                        else
                        {
                            flag = currentViews.AreFiltersSatisfied(((Autodesk.Revit.DB.Element)view1).Id);
                            IList<Autodesk.Revit.DB.FolderItemInfo> folderItems = currentViews.GetFolderItems(((Autodesk.Revit.DB.Element)view1).Id);
                            num = viewListItemViews.ID;
                            if (flag)
                                TreeListViewsHelper.GetAndCreateFolderItem(ref Id, treeListViews, view1, folderItems, num);
                        }
                    }
                    // Advances once more after each processed view, so IDs are unique but not
                    // consecutive.
                    ++Id;
                }
            }
            return treeListViews;
        }

        /// <summary>
        /// Walks a view's folder path from its root and returns the new leaf node for the view.
        /// Each level reuses an existing node with the same parent and name, or adds one with the
        /// next counter value. Because a view node is always added after the folders, no folder
        /// created here is ever left empty.
        /// </summary>
        private static ViewListItem GetAndCreateFolderItem(
          ref long Id,
          List<ViewListItem> treeViews,
          Autodesk.Revit.DB.View item,
          IList<Autodesk.Revit.DB.FolderItemInfo> lstFolders,
          long parentId)
        {
            ViewListItem andCreateFolderItem = (ViewListItem)null;
            foreach (Autodesk.Revit.DB.FolderItemInfo lstFolder in (IEnumerable<Autodesk.Revit.DB.FolderItemInfo>)lstFolders)
            {
                Autodesk.Revit.DB.FolderItemInfo folder = lstFolder;
                // Folder identity is parent plus name, so equal folder names under different
                // parents stay separate nodes.
                ViewListItem viewListItem = treeViews.Where<ViewListItem>((Func<ViewListItem, bool>)(t => t.ParentID == parentId && t.Name == folder.Name)).FirstOrDefault<ViewListItem>();
                if (viewListItem != null)
                {
                    andCreateFolderItem = viewListItem;
                }
                else
                {
                    ++Id;
                    ViewListItem parentItem = new ViewListItem(Id, parentId, folder.Name);
                    treeViews.Add(parentItem);
                    andCreateFolderItem = parentItem;
                }
                // The next folder level, or the view itself, hangs under the node just found or
                // created.
                parentId = andCreateFolderItem.ID;
            }
            // Example with the counter at 4 and folders A, B under Sheets (ID 4): A gets 5, B gets
            // 6 and the sheet gets 7; a second sheet in A/B reuses 5 and 6 and gets 9 once the
            // caller has advanced to 8.
            ++Id;
            item.GetDependentViewIds();
            andCreateFolderItem = new ViewListItem(Id, parentId, ((Autodesk.Revit.DB.Element)item).Name, item);
            treeViews.Add(andCreateFolderItem);
            return andCreateFolderItem;
        }

        /// <summary>
        /// Returns the column for a parameter, adding it only if no column already has the same
        /// field name and id Tag. The field name includes the id, so two parameters sharing a name
        /// still get separate columns.
        /// </summary>
        public TreeListColumn CreateUnboundColumn(
          DevExpress.XtraTreeList.TreeList treelist,
          Autodesk.Revit.DB.Parameter pa,
          bool visibility)
        {
            string fieldname = string.Format("Unbound_{0} ({1})", (object)pa.Definition.Name, (object)pa.Id.Value.ToString());
            TreeListColumn treeListColumn = ((IEnumerable<TreeListColumn>)treelist.Columns).Where<TreeListColumn>((Func<TreeListColumn, bool>)(c => c.FieldName == fieldname && c.Tag.ToString() == pa.Id.Value.ToString())).FirstOrDefault<TreeListColumn>();
            if (treeListColumn == null)
            {
                treeListColumn = treelist.Columns.AddField(fieldname);
                treeListColumn.Caption = pa.Definition.Name;
                // Custom sort sends ordering through SheetTreeList_CustomColumnSort, which
                // compares with AlphanumComparatorFast.
                treeListColumn.SortMode = ColumnSortMode.Custom;
                TreeListColumn treeListColumn1 = treeListColumn;
                string str = pa.Id.Value.ToString();
                treeListColumn1.Tag = (object)str;
                if (pa != null)
                {
                    switch (pa.StorageType)
                    {
                        case Autodesk.Revit.DB.StorageType.None:
                            break;
                        case Autodesk.Revit.DB.StorageType.Integer:
                            treeListColumn.UnboundDataType = typeof(int);
                            break;
                        case Autodesk.Revit.DB.StorageType.Double:
                            treeListColumn.UnboundDataType = typeof(double);
                            break;
                        case Autodesk.Revit.DB.StorageType.String:
                            treeListColumn.UnboundDataType = typeof(string);
                            break;
                        case Autodesk.Revit.DB.StorageType.ElementId:
                            treeListColumn.UnboundDataType = typeof(object);
                            break;
                    }
                    // Checked after the storage switch so Yes/No parameters, stored as Integer,
                    // end up typed bool to match GetParameterDisplayValue.
                    if (pa.Definition.GetDataType().NameEquals(SpecTypeId.Boolean.YesNo))
                        treeListColumn.UnboundDataType = typeof(bool);
                }
                treeListColumn.Visible = visibility;
                if (pa != null)
                    treeListColumn.OptionsColumn.AllowEdit = false;
            }
            return treeListColumn;
        }

        /// <summary>
        /// Re-applies only the unbound data type to an existing column, with the same mapping and
        /// Yes/No override as the public overload.
        /// </summary>
        private void CreateUnboundColumn(
          DevExpress.XtraTreeList.TreeList treelist,
          Autodesk.Revit.DB.Parameter pa,
          TreeListColumn col)
        {
            if (pa == null)
                return;
            switch (pa.StorageType)
            {
                case Autodesk.Revit.DB.StorageType.None:
                    break;
                case Autodesk.Revit.DB.StorageType.Integer:
                    col.UnboundDataType = typeof(int);
                    break;
                case Autodesk.Revit.DB.StorageType.Double:
                    col.UnboundDataType = typeof(double);
                    break;
                case Autodesk.Revit.DB.StorageType.String:
                    col.UnboundDataType = typeof(string);
                    break;
                case Autodesk.Revit.DB.StorageType.ElementId:
                    col.UnboundDataType = typeof(object);
                    break;
            }
            if (!pa.Definition.GetDataType().NameEquals(SpecTypeId.Boolean.YesNo))
                return;
            col.UnboundDataType = typeof(bool);
        }

        /// <summary>
        /// Takes the column set from the parameters of the first plan view found; a document
        /// without plan views gets no parameter columns.
        /// </summary>
        private void CreateProperties()
        {
            Autodesk.Revit.DB.View firstView = this.GetSheets(this._doc).OfType<Autodesk.Revit.DB.ViewPlan>().FirstOrDefault<Autodesk.Revit.DB.ViewPlan>();
            if (firstView == null)
                return;
            foreach (Autodesk.Revit.DB.Parameter pa in (IEnumerable<Autodesk.Revit.DB.Parameter>)((Autodesk.Revit.DB.Element)firstView).GetOrderedParameters())
            {
                DevExpress.XtraTreeList.Columns.TreeListColumn col = ((IEnumerable<DevExpress.XtraTreeList.Columns.TreeListColumn>)this.TreeList.Columns).Where<DevExpress.XtraTreeList.Columns.TreeListColumn>((Func<DevExpress.XtraTreeList.Columns.TreeListColumn, bool>)(c =>
                {
                    if (!(c.FieldName == pa.Definition.Name))
                        return false;
                    return c.Tag.ToString() == pa.Id.Value.ToString();
                })).FirstOrDefault<DevExpress.XtraTreeList.Columns.TreeListColumn>();
                // A column whose field name equals the parameter name and whose Tag equals its id
                // only has its data type reset; otherwise the public overload adds or reuses a
                // column.
                if (col != null)
                    this.CreateUnboundColumn(this.TreeList, pa, col);
                else if (pa != null)
                {
                    bool visibility = false;
                    // Visibility rule: an empty IncludedProperties shows every parameter,
                    // otherwise only parameters whose names are listed.
                    if (this.IncludedProperties.Count<string>() == 0)
                        visibility = true;
                    else if (this.IncludedProperties.Count<string>() > 0 && this.IncludedProperties.Contains(pa.Definition.Name))
                        visibility = true;
                    this.CreateUnboundColumn(this.TreeList, pa, visibility);
                }
            }
        }

        /// <summary>
        /// Drops root items that hold no view and have no child nodes, such as Others when no
        /// legends pass. Only roots are checked, because folders are created only with a view
        /// beneath them. A data source that is not a BindingList&lt;ViewListItem&gt; makes this
        /// throw, which RefershView turns into false.
        /// </summary>
        private void RemoveChildlessFolders(bool clearDataSource)
        {
            var dataSource = TreeList.DataSource as BindingList<ViewListItem>;
            var nodesToRemove = new List<ViewListItem>();

            // Items are gathered first and removed afterwards, since removing from the list while
            // the Where query enumerates it would throw.
            foreach (var viewItem in dataSource.Where(di => di.ParentID == 0))
            {
                var node = TreeList.FindNodeByKeyID(viewItem.ID);
                if (node != null)
                {
                    if (viewItem.ViewObject == null && !node.HasChildren)
                    {
                        nodesToRemove.Add(viewItem);
                    }
                }
            }
            foreach (var item in nodesToRemove)
            {
                dataSource.Remove(item);
            }
            // The node tree is re-read from the trimmed list only when refreshSource was true.
            if (clearDataSource)
                TreeList.RefreshDataSource();

        }

        /// <summary>
        /// Runs SetCheckedOperation with true over the nodes, starting from the root collection.
        /// </summary>
        public void CheckAllVisibleNodes()
        {
            TreeList.NodesIterator.DoLocalOperation(new SetCheckedOperation(true), TreeList.Nodes);
        }
        public void UnCheckAllVisibleNodes()
        {
            TreeList.NodesIterator.DoLocalOperation(new SetCheckedOperation(false), TreeList.Nodes);
        }

        /// <summary>
        /// Returns Checked when every node is checked, Indeterminate when some are, and Unchecked
        /// when none are; an empty tree gives 0 == 0 and so reports Checked.
        /// </summary>
        public CheckState GetCheckState()
        {
            // All checked nodes are compared with the total node count, so collapsed folders do
            // not change the result.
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

    }
}

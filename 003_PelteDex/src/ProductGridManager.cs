/*
 * Wraps a DevExpress WinExplorerView that shows a BindingList of ProductNew items, and turns
 * product and selection counts into display strings. Selection is read from and written to each
 * item's Selected flag in the bound list, not the grid's own row selection, so the view and the
 * list must be bound to each other before most calls do anything. Counts move through
 * UpdateProductCountDisplay into shared fields, which the two Get…DisplayText methods later
 * return. Commands log and rethrow failures; queries log them and return an empty list, zero or "0
 * of 0".
 */
using TelnoBex.Classes;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Every public member logs its start and end through mLogger, so the log traces each call made on
/// the grid.
/// </summary>
internal sealed class ProductGridManager : IGridManager
{
    private readonly ILogger mLogger;
    private readonly WinExplorerView mView;
    private readonly DevExpress.XtraGrid.GridControl mGridControl;
    /// <summary>
    /// Last counts passed to UpdateProductCountDisplay; OnColumnFilterChanged reuses mTotalCount
    /// when only the visible count has changed.
    /// </summary>
    private int mVisibleCount = 0;
    private int mTotalCount = 0;
    /// <summary>
    /// Starting texts until the first count or selection update; after that they follow the
    /// "Showing x of y" and "Selected: n" formats.
    /// </summary>
    private string mProductCountDisplayText = "0 of 0";
    private string mSelectionCountDisplayText = "0 selected";

    /// <summary>
    /// The view must already be attached to a GridControl; otherwise the constructor throws with
    /// the parameter name "GridControl".
    /// </summary>
    internal ProductGridManager(ILogger logger, WinExplorerView view)
    {
        mLogger = logger ?? throw new ArgumentNullException(nameof(logger));
        mView = view ?? throw new ArgumentNullException(nameof(view));
        mGridControl = mView.GridControl ?? throw new ArgumentNullException(nameof(mView.GridControl));
    }

    /// <summary>
    /// Run once after the view's columns exist, because ConfigureGridColumns only assigns roles to
    /// columns that are already in mView.Columns.
    /// </summary>
    public void InitializeGridView()
    {
        try
        {
            mLogger.Info("InitializeGridView: Starting");
            // Keeps images that have already loaded in the cache when the data source is
            // refreshed, so a refresh does not reload every thumbnail.
            mView.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;
            ConfigureGridColumns();
            mLogger.Info("InitializeGridView: Success");
        }
        catch (Exception ex)
        {
            mLogger.Error("InitializeGridView: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Only turns multi-select off; passing false leaves the current MultiSelect setting unchanged
    /// rather than turning it on.
    /// </summary>
    public void ConfigureForPreselectedProduct(bool hasProductObjects)
    {
        try
        {
            mLogger.Info($"ConfigureForPreselectedProduct: Called with hasProductObjects = {hasProductObjects}");
            if (hasProductObjects)
            {
                mView.OptionsSelection.MultiSelect = false;
            }
            mLogger.Info("ConfigureForPreselectedProduct: Configured");
        }
        catch (Exception ex)
        {
            mLogger.Error("ConfigureForPreselectedProduct failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Binding the search control to the grid lets text typed into it filter the grid's rows; a
    /// null control is logged as a warning and skipped without an exception.
    /// </summary>
    public void ConfigureSearchControl(SearchControl searchControl)
    {
        try
        {
            mLogger.Info("ConfigureSearchControl called");
            if (searchControl == null)
            {
                mLogger.Warning("ConfigureSearchControl: searchControl is null");
                return;
            }
            searchControl.Client = mGridControl;
            mLogger.Info("ConfigureSearchControl: Success");
        }
        catch (Exception ex)
        {
            mLogger.Error("ConfigureSearchControl failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// The products argument is only used in the log message; the refresh rereads whatever list the
    /// grid is already bound to.
    /// </summary>
    public void RefreshProductDisplay(BindingList<ProductNew> products)
    {
        try
        {
            mLogger.Info($"RefreshProductDisplay: Called with {(products == null ? 0 : products.Count)} products");
            // Grid controls must be touched on the thread that created them, so calls from a
            // worker thread are marshalled through Invoke, which blocks until the refresh finishes
            // on the UI thread.
            if (mGridControl.InvokeRequired)
            {
                mGridControl.Invoke(new MethodInvoker(() =>
                {
                    mGridControl.RefreshDataSource();
                    mView.RefreshData();
                }));
            }
            else
            {
                mGridControl.RefreshDataSource();
                mView.RefreshData();
            }
            mLogger.Info("RefreshProductDisplay: Completed successfully");
        }
        catch (Exception ex)
        {
            mLogger.Error("RefreshProductDisplay failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Stores both counts and rebuilds the count text; it does not repaint anything, so callers
    /// read the text back through GetProductCountDisplayText.
    /// </summary>
    public void UpdateProductCountDisplay(int visibleCount, int totalCount)
    {
        try
        {
            mLogger.Info($"UpdateProductCountDisplay: Setting visibleCount={visibleCount}, totalCount={totalCount}");
            mVisibleCount = visibleCount;
            mTotalCount = totalCount;
            mProductCountDisplayText = $"Showing {visibleCount} of {totalCount}";
            mLogger.Info($"UpdateProductCountDisplay: Updated to '{mProductCountDisplayText}'");
        }
        catch (Exception ex)
        {
            mLogger.Error("UpdateProductCountDisplay failed: " + ex.Message);
            throw;
        }
    }

    public string GetProductCountDisplayText()
    {
        return mProductCountDisplayText;
    }

    public string GetSelectionCountDisplayText()
    {
        return mSelectionCountDisplayText;
    }

    /// <summary>
    /// Returns the rows that pass the view's current filter, in view order: row handles 0 to
    /// DataRowCount-1 are the data rows after filtering. A failure returns an empty list instead of
    /// throwing.
    /// </summary>
    public List<ProductNew> GetVisibleProducts()
    {
        try
        {
            mLogger.Info("GetVisibleProducts: Called");
            var visibleProducts = new List<ProductNew>();
            for (int i = 0; i < mView.DataRowCount; i++)
            {
                var product = (ProductNew)mView.GetRow(i);
                // Rows that do not resolve to a ProductNew object are skipped, so the result can
                // be shorter than DataRowCount.
                if (product != null)
                {
                    visibleProducts.Add(product);
                }
            }
            mLogger.Info($"GetVisibleProducts: Returning {visibleProducts.Count} visible products");
            return visibleProducts;
        }
        catch (Exception ex)
        {
            mLogger.Error("GetVisibleProducts failed: " + ex.Message);
            return new List<ProductNew>();
        }
    }

    /// <summary>
    /// Selection is read from the items' Selected flags, not from the grid's focused or selected
    /// rows, so checked items hidden by a filter are still included. A data source that is not a
    /// BindingList of ProductNew gives an empty list.
    /// </summary>
    public List<ProductNew> GetSelectedProducts()
    {
        try
        {
            mLogger.Info("GetSelectedProducts: Called");
            if (!(mView.GridControl.DataSource is BindingList<ProductNew> dataSource))
            {
                return new List<ProductNew>();
            }
            return dataSource.Where(v => v.Selected).ToList();
        }
        catch (Exception ex)
        {
            mLogger.Error("GetSelectedProducts failed: " + ex.Message);
            return new List<ProductNew>();
        }
    }

    public void UpdateSelectionCountDisplay(int selectedCount)
    {
        try
        {
            mLogger.Info($"UpdateSelectionCountDisplay: Setting selectedCount={selectedCount}");
            mSelectionCountDisplayText = $"Selected: {selectedCount}";
            mLogger.Info($"UpdateSelectionCountDisplay: Updated to '{mSelectionCountDisplayText}'");
        }
        catch (Exception ex)
        {
            mLogger.Error("UpdateSelectionCountDisplay failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Maps columns to WinExplorer roles by column Name, which is case-sensitive: for example
    /// "product" matches, but "Product" falls through to default and gets no role.
    /// </summary>
    public void ConfigureGridColumns()
    {
        try
        {
            mLogger.Info("ConfigureGridColumns: Starting");
            foreach (GridColumn column in mView.Columns)
            {
                switch (column.Name)
                {
                    case "Group":
                        mView.ColumnSet.GroupColumn = column;
                        // Custom sort mode makes the grid request comparisons through its custom
                        // sort event rather than comparing the cell values itself.
                        column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                        break;
                    case "Icon":
                        // The one Icon column serves all four image sizes, so switching view
                        // styles changes how large the image is drawn but not where it comes from.
                        mView.ColumnSet.LargeImageColumn = column;
                        mView.ColumnSet.ExtraLargeImageColumn = column;
                        mView.ColumnSet.MediumImageColumn = column;
                        mView.ColumnSet.SmallImageColumn = column;
                        break;
                    // Thumbnail is matched but given no role.
                    case "Thumbnail":
                        break;
                    case "product":
                        mView.ColumnSet.TextColumn = column;
                        // Ascending order on the text column keeps items sorted by name once the
                        // grid is bound.
                        column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                        break;
                    case "Selected":
                        // Binding Selected as the checkbox column ties each item's checkbox to its
                        // Selected flag, which every selection method in this class reads or
                        // writes.
                        mView.ColumnSet.CheckBoxColumn = column;
                        break;
                    case "Description":
                        mView.ColumnSet.DescriptionColumn = column;
                        break;
                    default:
                        break;
                }
            }
            mLogger.Info("ConfigureGridColumns: Completed");
        }
        catch (Exception ex)
        {
            mLogger.Error("ConfigureGridColumns failed: " + ex.Message);
            throw;
        }
    }

    public void UpdateViewStyle(WinExplorerViewStyle style)
    {
        try
        {
            mLogger.Info($"UpdateViewStyle: Setting style to {style}");
            mView.OptionsView.Style = style;
            mLogger.Info("UpdateViewStyle: Completed");
        }
        catch (Exception ex)
        {
            mLogger.Error("UpdateViewStyle failed: " + ex.Message);
            throw;
        }
    }

    public void ExpandAllGroups()
    {
        try
        {
            mLogger.Info("ExpandAllGroups called");
            mView.ExpandAllGroups();
            mLogger.Info("ExpandAllGroups OK");
        }
        catch (Exception ex)
        {
            mLogger.Error("ExpandAllGroups error: " + ex.Message);
            throw;
        }
    }

    public void CollapseAllGroups()
    {
        try
        {
            mLogger.Info("CollapseAllGroups called");
            mView.CollapseAllGroups();
            mLogger.Info("CollapseAllGroups OK");
        }
        catch (Exception ex)
        {
            mLogger.Error("CollapseAllGroups error: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// The count is taken again from the bound list's Selected flags; the passed list is used only
    /// in the log message, so its length cannot make the displayed count wrong.
    /// </summary>
    public void OnSelectionChanged(List<ProductNew> selectedProducts)
    {
        try
        {
            mLogger.Info($"OnSelectionChanged: Called with {(selectedProducts == null ? 0 : selectedProducts.Count)} products");
            var hasList = mView.GridControl.DataSource as BindingList<ProductNew>;
            if (hasList != null)
            {
                var activeList = hasList.Where(v => v.Selected).ToList();
                int activeCount = activeList.Count;
                UpdateSelectionCountDisplay(activeCount);
            }
            mLogger.Info("OnSelectionChanged: Completed");
        }
        catch (Exception ex)
        {
            mLogger.Error("OnSelectionChanged failed: " + ex.Message);
            throw;
        }
    }

    public void ForceInitializeGrid()
    {
        try
        {
            mLogger.Info("ForceInitializeGrid: Starting");
            mGridControl.ForceInitialize();
            mLogger.Info("ForceInitializeGrid: Completed");
        }
        catch (Exception ex)
        {
            mLogger.Error("ForceInitializeGrid failed: " + ex.Message);
            throw;
        }
    }

    public void ClearAsyncImageLoadCache()
    {
        try
        {
            mLogger.Info("ClearAsyncImageLoadCache: Starting");
            mView.ClearAsyncImageLoadCache();
            mLogger.Info("ClearAsyncImageLoadCache: Completed");
        }
        catch (Exception ex)
        {
            mLogger.Error("ClearAsyncImageLoadCache failed: " + ex.Message);
            throw;
        }
    }

    public void ClearAsyncImageLoadCache(int clearDelay)
    {
        try
        {
            mLogger.Info($"ClearAsyncImageLoadCache: Starting with delay {clearDelay}");
            mView.ClearAsyncImageLoadCache(clearDelay);
            mLogger.Info($"ClearAsyncImageLoadCache: Cleared with delay {clearDelay}");
        }
        catch (Exception ex)
        {
            mLogger.Error($"ClearAsyncImageLoadCache with delay {clearDelay} failed: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// filterName "ComponentManager" means no system filter; any other name keeps products whose
    /// ProductSystem equals it, ignoring case. With state true the State flag is ignored; with
    /// state false only products whose State is true are kept. For example, with 10 products, 4 of
    /// them "Enterprise" and 3 of those 4 having State true, ("Enterprise", false) returns 3.
    /// </summary>
    public List<ProductNew> GetAllProducts(string filterName, bool state)
    {
        try
        {
            mLogger.Info($"GetAllProducts: filterName={filterName}, state={state}");
            if (mView?.GridControl?.DataSource == null)
            {
                return new List<ProductNew>();
            }
            var hasList = mView.GridControl.DataSource as BindingList<ProductNew>;
            if (hasList == null)
            {
                return new List<ProductNew>();
            }
            var filteredProducts = new List<ProductNew>();
            if (filterName == "ComponentManager")
            {
                if (state)
                {
                    filteredProducts = hasList.ToList();
                }
                else
                {
                    filteredProducts = hasList.Where(v => v.State).ToList();
                }
            }
            else
            {
                if (state)
                {
                    // A product with a null ProductSystem throws here; the catch then returns an
                    // empty list for the whole call.
                    filteredProducts = hasList
                        .Where(v => v.ProductSystem.Equals(filterName, StringComparison.InvariantCultureIgnoreCase))
                        .ToList();
                }
                else
                {
                    filteredProducts = hasList
                        .Where(v => v.ProductSystem.Equals(filterName, StringComparison.InvariantCultureIgnoreCase) && v.State)
                        .ToList();
                }
            }
            mLogger.Info($"GetAllProducts: Found {filteredProducts.Count} products");
            return filteredProducts;
        }
        catch (Exception ex)
        {
            mLogger.Error($"GetAllProducts error: {ex.Message}");
            return new List<ProductNew>();
        }
    }

    /// <summary>
    /// Returns the bound list itself, so edits to it show up in the grid; the empty list returned
    /// as a fallback is not attached to the grid.
    /// </summary>
    public BindingList<ProductNew> GetProducts()
    {
        try
        {
            mLogger.Info("GetProducts: Called");
            return mView?.GridControl?.DataSource as BindingList<ProductNew> ?? new BindingList<ProductNew>();
        }
        catch (Exception ex)
        {
            mLogger.Error($"GetProducts error: {ex.Message}");
            return new BindingList<ProductNew>();
        }
    }

    public void ClearSelection()
    {
        try
        {
            mLogger.Info("ClearSelection: Starting");
            // BeginUpdate/EndUpdate batch the flag changes so the view repaints once at the end
            // instead of once per item.
            mView.BeginUpdate();
            var hasList = mView.GridControl.DataSource as BindingList<ProductNew>;
            if (hasList != null)
            {
                // All is used only to visit items: the lambda always returns true, so it never
                // stops early and clears every item's flag.
                hasList.All(v => { v.Selected = false; return true; });
            }
            mView.EndUpdate();
            mLogger.Info("ClearSelection: Completed");
        }
        catch (Exception ex)
        {
            mLogger.Error("ClearSelection failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Only rows that pass the current filter are checked; items hidden by the filter keep whatever
    /// Selected value they had.
    /// </summary>
    public void SelectAllVisible()
    {
        try
        {
            mLogger.Info("SelectAllVisible: Starting");
            var visibleProducts = GetVisibleProducts();
            mView.BeginUpdate();
            visibleProducts.All(v => { v.Selected = true; return true; });
            mView.EndUpdate();
            mLogger.Info($"SelectAllVisible: Selected {visibleProducts.Count} visible products");
        }
        catch (Exception ex)
        {
            mLogger.Error("SelectAllVisible failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Unlike SelectAllVisible, this checks every item in the bound list, including those hidden by
    /// a filter, and does nothing if the data source is not a BindingList of ProductNew.
    /// </summary>
    public void SelectAll()
    {
        try
        {
            mLogger.Info("SelectAll: Starting");
            var hasList = mView.GridControl.DataSource as BindingList<ProductNew>;
            if (hasList != null)
            {
                mView.BeginUpdate();
                hasList.All(v => { v.Selected = true; return true; });
                mView.EndUpdate();
                mLogger.Info($"SelectAll: Selected {hasList.Count} products");
            }
        }
        catch (Exception ex)
        {
            mLogger.Error("SelectAll failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Counts products in primaryProducts or fallbackProducts, chosen by usePreselection, using the
    /// same state rules as GetAllProducts, then reports the view's row count against that number.
    /// </summary>
    public string SetProductCount(string filterName, bool state, bool usePreselection, BindingList<ProductNew> primaryProducts, BindingList<ProductNew> fallbackProducts, object? sender = null)
    {
        try
        {
            mLogger.Info($"SetProductCount: filterName={filterName}, usePreselection={usePreselection}");
            int count = 0;
            var dataSource = usePreselection ? primaryProducts : fallbackProducts;
            if (dataSource != null)
            {
                // "ComponentManager" counts every product when state is true, or only products
                // with State true when state is false, without filtering by system.
                if (filterName == "ComponentManager")
                {
                    if (state)
                    {
                        count = dataSource.Count();
                    }
                    else
                    {
                        count = dataSource.Where(v => v.State).Count();
                    }
                }
                else
                {
                    // In every branch except "Enterprise", products are counted against the system
                    // name "EXTERIOR", whatever filterName was passed.
                    string filterToUse = string.Empty;
                    if (filterName == "CatalogController")
                    {
                        if (sender != null)
                        {
                            try
                            {
                                filterToUse = "EXTERIOR";
                            }
                            catch
                            {
                                filterToUse = "EXTERIOR";
                            }
                        }
                        else
                        {
                            filterToUse = "EXTERIOR";
                        }
                    }
                    else if (filterName == "Enterprise")
                    {
                        filterToUse = "Enterprise";
                    }
                    else
                    {
                        filterToUse = "EXTERIOR";
                    }
                    if (state)
                    {
                        count = dataSource
                            .Where(v => v.ProductSystem.Equals(filterToUse, StringComparison.InvariantCultureIgnoreCase))
                            .Count();
                    }
                    else
                    {
                        count = dataSource
                            .Where(v => v.ProductSystem.Equals(filterToUse, StringComparison.InvariantCultureIgnoreCase) && v.State)
                            .Count();
                    }
                }
            }
            // The local named totalCount holds the view's visible row count and is shown first,
            // with the filtered count second. For example, 12 rows in the view and 25 matching
            // products give "Showing 12 of 25".
            int totalCount = mView?.DataRowCount ?? 0;
            var countDisplayText = $"Showing {totalCount} of {count}";
            // The same pair goes into the shared fields, so GetProductCountDisplayText afterwards
            // returns the text this method returns. On failure it returns "0 of 0" and leaves the
            // shared fields unchanged.
            UpdateProductCountDisplay(totalCount, count);
            mLogger.Info($"SetProductCount: Success - '{countDisplayText}'");
            return countDisplayText;
        }
        catch (Exception ex)
        {
            mLogger.Error($"SetProductCount error: {ex.Message}");
            return "0 of 0";
        }
    }

    /// <summary>
    /// The visible count comes from the view's filtered row count and the total from the new list,
    /// so 8 shown rows out of a 20-item list produce "Showing 8 of 20". A null list counts as 0.
    /// </summary>
    public void OnDataSourceChanged(BindingList<ProductNew> products)
    {
        try
        {
            mLogger.Info($"OnDataSourceChanged: Called with {(products == null ? 0 : products.Count)} products");
            int visibleCount = mView.DataRowCount;
            int totalCount = products?.Count ?? 0;
            UpdateProductCountDisplay(visibleCount, totalCount);
            mLogger.Info($"OnDataSourceChanged: Updated counts - visibleCount={visibleCount}, totalCount={totalCount}");
        }
        catch (Exception ex)
        {
            mLogger.Error("OnDataSourceChanged failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// A column filter changes only the visible rows, so the total stored by the last count update
    /// is reused rather than recounted.
    /// </summary>
    public void OnColumnFilterChanged()
    {
        try
        {
            mLogger.Info("OnColumnFilterChanged called");
            int visibleCount = mView.DataRowCount;
            UpdateProductCountDisplay(visibleCount, mTotalCount);
            mLogger.Info($"OnColumnFilterChanged: Updated counts - visible={visibleCount} products");
        }
        catch (Exception ex)
        {
            mLogger.Error("OnColumnFilterChanged failed: " + ex.Message);
            throw;
        }
    }

    public void RefreshData()
    {
        try
        {
            mLogger.Info("RefreshData called");
            mView.RefreshData();
            mLogger.Info("RefreshData completed");
        }
        catch (Exception ex)
        {
            mLogger.Error("RefreshData failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Must be paired with EndUpdate; the view stays locked and does not repaint until the number
    /// of EndUpdate calls matches the number of BeginUpdate calls.
    /// </summary>
    public void BeginUpdate()
    {
        try
        {
            mLogger.Info("BeginUpdate called");
            mView.BeginUpdate();
            mLogger.Info("BeginUpdate completed");
        }
        catch (Exception ex)
        {
            mLogger.Error("BeginUpdate failed: " + ex.Message);
            throw;
        }
    }

    public void EndUpdate()
    {
        try
        {
            mLogger.Info("EndUpdate called");
            mView.EndUpdate();
            mLogger.Info("EndUpdate completed");
        }
        catch (Exception ex)
        {
            mLogger.Error("EndUpdate failed: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Returns the filtered row count, the same number used as the visible count elsewhere in this
    /// class, or 0 if reading it fails.
    /// </summary>
    public int GetDataRowCount()
    {
        try
        {
            mLogger.Info("GetDataRowCount called");
            var count = mView.DataRowCount;
            mLogger.Info($"GetDataRowCount: Returning {count}");
            return count;
        }
        catch (Exception ex)
        {
            mLogger.Error($"GetDataRowCount error: {ex.Message}");
            return 0;
        }
    }
}

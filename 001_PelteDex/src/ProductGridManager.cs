using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;

/// <summary>
/// Handles all People grid-related operations and management.
/// Responsible for grid view initialization, data binding, event handling, and user interactions.
/// </summary>
internal sealed class ProductGridManager : IGridManager
{
    #region Fields
    
    // Dependencies
    private readonly ILogger _logger;
    private readonly WinExplorerView _winExplorerView;
    private readonly GridControl _gridControl;
    
    // Track counts for product display
    private int _totalProductCount = 0;
    private int _checkedProductCount = 0;
    
    // Member variables to track display text for different scenarios
    private string _productCountDisplayText = "People to place: 0/0";
    private string _selectionCountDisplayText = "Selected: 0 items";
    
    #endregion

    #region Constructor
    
    /// <summary>
    /// Initializes a new instance of the People ProductGridManager
    /// </summary>
    internal ProductGridManager(ILogger logger, WinExplorerView winExplorerView)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _winExplorerView = winExplorerView ?? throw new ArgumentNullException(nameof(winExplorerView));
        // The grid's GridControl must already be set when the manager is built; a view not yet
        // attached to a grid is rejected.
        _gridControl = _winExplorerView.GridControl ?? throw new ArgumentNullException(nameof(_gridControl));
    }
    
    #endregion

    #region Public Methods
    
    public void InitializeGridView()
    {
        try
        {
            _logger.Info("Initializing People grid view");
            
            // We manually manage ImageList and image cache lifecycle for navigation optimization
            _winExplorerView.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;
            
            // Configure grid columns with image and details templates
            ConfigureGridColumns();
            
            _logger.Info("People grid view initialization completed");
        }
        catch (Exception ex)
        {
            _logger.Error("error error initializing People grid view: " + ex.Message);
            throw;
        }
    }
    
    public void ConfigureForPreselectedProduct(bool hasPreselectedPerson)
    {
        try
        {
            _logger.Info($"Configuring for preselected person: {hasPreselectedPerson}");
            
            if (hasPreselectedPerson)
            {
                // For a preselected person, only single selection is allowed
                _winExplorerView.OptionsSelection.MultiSelect = false;
            }
            
            _logger.Info("Grid configuration for preselected person completed");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error configuring grid for preselected person: {ex.Message}");
            throw;
        }
    }
    
    public void ConfigureSearchControl(SearchControl searchControl)
    {
        try
        {
            _logger.Info("Configuring search control");
            
            // Configure search control to work with the WinExplorerView
            if (searchControl == null)
            {
                _logger.Warning("Search control is null");
                return;
            }
            
            // Bind search control to the grid view for real-time search
            searchControl.Client = _gridControl;
            _logger.Info("Search control configured successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error configuring search control: {ex.Message}");
            throw;
        }
    }
    
    public void RefreshProductDisplay(BindingList<ProductNew> products)
    {
        try
        {
            _logger.Info($"Refreshing product display with {products?.Count ?? 0} people");

            void DoRefresh()
            {
                // Refresh the grid control data source
                _gridControl.RefreshDataSource();
                
                // Refresh the view
                _winExplorerView.RefreshData();
            }

            // Grid refreshes must run on the UI thread that owns the control; Invoke blocks the
            // calling thread until the refresh has run there.
            if (_gridControl.InvokeRequired)
            {
                _gridControl.Invoke(new System.Windows.Forms.MethodInvoker(DoRefresh));
            }
            else
            {
                DoRefresh();
            }

            _logger.Info("Product display refreshed");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error refreshing product display: {ex.Message}");
            throw;
        }
    }
    
    public void UpdateProductCountDisplay(int totalCount, int checkedCount)
    {
        try
        {
            _logger.Info($"Updating product count display: {checkedCount}/{totalCount}");
            
            // Store counts in tracking variables
            _totalProductCount = totalCount;
            _checkedProductCount = checkedCount;
            
            // Update the display text in one place
            _productCountDisplayText = $"People to place: {totalCount}/{checkedCount}";
            
            _logger.Info($"Product count display updated: {_productCountDisplayText}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error updating product count display: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Get the current product count display text
    /// </summary>
    /// <returns>Current product count display text</returns>
    public string GetProductCountDisplayText()
    {
        return _productCountDisplayText;
    }
    
    /// <summary>
    /// Get the current selection count display text
    /// </summary>
    /// <returns>Current selection count display text</returns>
    public string GetSelectionCountDisplayText()
    {
        return _selectionCountDisplayText;
    }
    
    public List<ProductNew> GetVisibleProducts()
    {
        try
        {
            _logger.Info("Getting visible people");
            
            var visibleProducts = new List<ProductNew>();
            
            // Get all visible rows from the grid view
            for (int i = 0; i < _winExplorerView.DataRowCount; i++)
            {
                var product = (ProductNew)_winExplorerView.GetRow(i);
                if (product != null)
                {
                    visibleProducts.Add(product);
                }
            }
            
            _logger.Info($"Found {visibleProducts.Count} visible people");
            return visibleProducts;
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed here, giving callers an empty list instead of an
            // exception, unlike the configuration methods which rethrow.
            _logger.Error($"Error getting visible people: {ex.Message}");
            return new List<ProductNew>();
        }
    }
    
    public List<ProductNew> GetSelectedProducts()
    {
        try
        {
            _logger.Info("Getting selected people");
            
            // Get the data source and filter for checked products
            var dataSource = _winExplorerView.GridControl.DataSource as BindingList<ProductNew>;
            if (dataSource == null)
            {
                return new List<ProductNew>();
            }
            
            // Return only products whose Selected property is true
            var selectedProducts = dataSource.Where(p => p.Selected).ToList();
            
            _logger.Info($"Found {selectedProducts.Count} selected people");
            return selectedProducts;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error getting selected people: {ex.Message}");
            return new List<ProductNew>();
        }
    }
    
    public void UpdateSelectionCountDisplay(int selectedCount)
    {
        try
        {
            _logger.Info($"Updating selection count display: {selectedCount} selected");
            
            // Update the selection text in one place
            _selectionCountDisplayText = $"Selected: {selectedCount} items";
            
            _logger.Info($"Selection count display updated: {_selectionCountDisplayText}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error updating selection count display: {ex.Message}");
            throw;
        }
    }
    
    public void ConfigureGridColumns()
    {
        try
        {
            _logger.Info("Configuring grid columns");
            
            // Configure columns for People
            foreach (GridColumn column in _winExplorerView.Columns)
            {
                string columnName = column.Name;
                
                // Matching is on the column Name; columns with any other name are left unassigned
                // to the column set.
                switch (columnName)
                {
                    case "groupingColumn":
                        _winExplorerView.ColumnSet.GroupColumn = column;
                        // Custom sort mode means group and name ordering rely on the view's custom
                        // sort handler rather than plain value comparison.
                        column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                        break;
                        
                    case "imageColumn":
                        // Use the same column for all image sizes
                        _winExplorerView.ColumnSet.LargeImageColumn = column;
                        _winExplorerView.ColumnSet.ExtraLargeImageColumn = column;
                        _winExplorerView.ColumnSet.MediumImageColumn = column;
                        _winExplorerView.ColumnSet.SmallImageColumn = column;
                        break;
                        
                    case "textColumn":
                        // Configure text column for person name
                        _winExplorerView.ColumnSet.TextColumn = column;
                        column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                        break;
                        
                    case "checkboxColumn":
                        // Configure check box column - this makes tiles clickable for selection
                        _winExplorerView.ColumnSet.CheckBoxColumn = column;
                        break;
                        
                    case "descriptionColumn":
                        // Configure description column
                        _winExplorerView.ColumnSet.DescriptionColumn = column;
                        break;
                }
            }
            
            _logger.Info("Grid columns configuration completed");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error configuring grid columns: {ex.Message}");
            throw;
        }
    }
    
    public void UpdateViewStyle(WinExplorerViewStyle style)
    {
        try
        {
            _logger.Info($"Updating view style to: {style}");
            
            // Update the WinExplorerView style for tile/icon view toggle
            _winExplorerView.OptionsView.Style = style;
            
            _logger.Info("View style updated successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error updating view style: {ex.Message}");
            throw;
        }
    }
    
    public void ExpandAllGroups()
    {
        try
        {
            _logger.Info("Expanding all groups");
            
            // Expand all groups in the WinExplorerView
            _winExplorerView.ExpandAllGroups();
            
            _logger.Info("All groups expanded successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error expanding all groups: {ex.Message}");
            throw;
        }
    }
    
    public void CollapseAllGroups()
    {
        try
        {
            _logger.Info("Collapsing all groups");
            
            // Collapse all groups in the WinExplorerView
            _winExplorerView.CollapseAllGroups();
            
            _logger.Info("All groups collapsed successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error collapsing all groups: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Handle selection changed events
    /// </summary>
    /// <param name="selectedProducts">Currently selected people</param>
    public void OnSelectionChanged(List<ProductNew> selectedProducts)
    {
        try
        {
            _logger.Info($"Selection changed: {selectedProducts?.Count ?? 0} people selected");
            
            // Update selection count display
            var dataSource = _winExplorerView.GridControl.DataSource as BindingList<ProductNew>;
            if (dataSource != null)
            {
                // The count comes from the data source, so the selectedProducts argument affects
                // only the log line and not the displayed count.
                var selectedCount = dataSource.Where(p => p.Selected).Count();
                UpdateSelectionCountDisplay(selectedCount);
            }

            _logger.Info("Selection change handled successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error handling selection changed: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Force initialization of the grid control
    /// </summary>
    public void ForceInitializeGrid()
    {
        try
        {
            _logger.Info("Force initializing grid control");
            
            _gridControl.ForceInitialize();
            
            _logger.Info("Grid control force initialized");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error force initializing grid: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Clear the image cache for async image loading (global, all views).
    /// Use ClearAsyncImageLoadCache(int viewHashCode) for per-view cache clearing.
    /// </summary>
    public void ClearAsyncImageLoadCache()
    {
        try
        {
            _logger.Info($"Clearing async image load cache");
            
            _winExplorerView.ClearAsyncImageLoadCache();
            
            _logger.Info($"Async image load cache cleared");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error clearing async image load cache: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Clear the image cache for async image loading for a specific view (per-view cache clearing)
    /// </summary>
    /// <param name="viewHashCode">The GetHashCode of the view whose cache should be cleared</param>
    public void ClearAsyncImageLoadCache(int viewHashCode)
    {
        try
        {
            _logger.Info($"Clearing async image load cache for view hash: {viewHashCode}");
            
            _winExplorerView.ClearAsyncImageLoadCache(viewHashCode);
            
            _logger.Info($"Async image load cache cleared for view hash: {viewHashCode}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error clearing async image load cache for view hash {viewHashCode}: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Get all products from the data source
    /// </summary>
    /// <param name="searchText">Product system to match, or the special text for all products</param>
    /// <param name="useSearch">Whether to include inactive products</param>
    /// <returns>List of matching products</returns>
    public List<ProductNew> GetAllProducts(string searchText, bool useSearch)
    {
        try
        {
            _logger.Info($"Getting all products, searchText: '{searchText}', useSearch: {useSearch}");
            
            // Ensure we have access to the data source
            if (_winExplorerView?.GridControl?.DataSource == null)
            {
                return new List<ProductNew>();
            }
            
            var dataSource = _winExplorerView.GridControl.DataSource as BindingList<ProductNew>;
            if (dataSource == null)
            {
                return new List<ProductNew>();
            }
            
            var filteredProducts = new List<ProductNew>();
            
            // Apply search filtering if specified
            if (searchText == "Deleting All Custom Person")
            {
                if (useSearch)
                {
                    filteredProducts = dataSource.ToList();
                }
                else
                {
                    filteredProducts = dataSource.Where(p=> p.State).ToList();
                }
            }

            else
            {
                if (useSearch)
                {
                    // Match products of the requested system
                    filteredProducts = dataSource.Where(p => p.ProductSystem.Equals(searchText, StringComparison.InvariantCultureIgnoreCase)).ToList();
                }
                else
                {
                    // Match only active products of the requested system
                    filteredProducts = dataSource.Where(p => p.ProductSystem.Equals(searchText, StringComparison.InvariantCultureIgnoreCase) && p.State).ToList();
                }
            }
            
            _logger.Info($"Found {filteredProducts.Count} products matching criteria");
            return filteredProducts;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error getting all products: {ex.Message}");
            return new List<ProductNew>();
        }
    }
    
    /// <summary>
    /// Get all products from the data source
    /// </summary>
    /// <returns>BindingList containing all products</returns>
    public BindingList<ProductNew> GetProducts()
    {
        try
        {
            _logger.Info("Getting all products from data source");
            
            // The live bound list is returned, so callers' changes affect the grid; the empty
            // fallback is a new list that is not bound.
            var dataSource = _winExplorerView?.GridControl?.DataSource as BindingList<ProductNew>;
            if (dataSource != null)
            {
                return dataSource;
            }
            else
            {
                return new BindingList<ProductNew>();
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error getting products: {ex.Message}");
            return new BindingList<ProductNew>();
        }
    }
    
    /// <summary>
    /// Clear all selections
    /// </summary>
    public void ClearSelection()
    {
        try
        {
            _logger.Info("Clearing all selections");

            // If anything between BeginUpdate and EndUpdate throws, EndUpdate is skipped and the
            // view is left in update mode.
            _winExplorerView.BeginUpdate();
            var dataSource = _winExplorerView.GridControl.DataSource as BindingList<ProductNew>;
            if (dataSource != null)
            {
                // All is used only for its side effect; the lambda always returns true so every
                // item is visited rather than stopping early.
                dataSource.All(product =>
                {
                    product.Selected = false;
                    return true;
                });
            }

            _winExplorerView.EndUpdate();
            _logger.Info("All selections cleared successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error clearing selection: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Select all visible products
    /// </summary>
    public void SelectAllVisible()
    {
        try
        {
            _logger.Info("Selecting all visible products");
            
            // Get all visible products and ensure they are checked and selected
            var visibleProducts = GetVisibleProducts();
            
            // Between these calls the view does not repaint, so setting Selected on many items
            // shows up as one redraw at EndUpdate.
            _winExplorerView.BeginUpdate();
            visibleProducts.All(product =>
            {
                product.Selected = true;
                return true;
            });
            _winExplorerView.EndUpdate();
            _logger.Info($"Selected {visibleProducts.Count} visible products");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error selecting all visible products: {ex.Message}");
            throw;
        }
    }
    
    public void SelectAll()
    {
        try
        {
            _logger.Info("Selecting all products");
            
            var dataSource = _winExplorerView.GridControl.DataSource as BindingList<ProductNew>;
            if (dataSource != null)
            {
                // Update the dataset first
                _winExplorerView.BeginUpdate();
                dataSource.All(product =>
                {
                    product.Selected = true;
                    return true;
                });
                _winExplorerView.EndUpdate();
                _logger.Info($"Selected {dataSource.Count} products");
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error selecting all products: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Set product count info based on the specified search text, property, and filtering options
    /// </summary>
    /// <param name="searchText">Text to filter products by</param>
    /// <param name="useSearch">Whether to include inactive products</param>
    /// <param name="filterByProductManager">Whether to count the main collection instead of the custom one</param>
    /// <param name="productModelCollection">Main product collection</param>
    /// <param name="customProductModelCollection">Custom product collection</param>
    /// <param name="bindingSource">BindingSource (optional)</param>
    /// <returns>String representation of the product count info</returns>
    public string SetProductCount(string searchText, bool useSearch, bool filterByProductManager, 
        BindingList<ProductNew> productModelCollection, 
        BindingList<ProductNew> customProductModelCollection, object bindingSource = null)
    {
        try
        {
            _logger.Info($"Setting product count with searchText: '{searchText}', filterByProductManager: {filterByProductManager}");
            
            // Determine which collection to use
            BindingList<ProductNew> sourceCollection = filterByProductManager ? productModelCollection : customProductModelCollection;

            int filteredCount = 0;
            
            if (sourceCollection != null)
            {
                // Apply filtering based on search text
                if (searchText == "Deleting All Custom Person")
                {
                    if (useSearch)
                    {
                        filteredCount = sourceCollection.Count();
                    }
                    else
                    {
                        filteredCount = sourceCollection.Count(x => x.State);
                    }
                }
                else
                {
                    // Products are either custom or system products
                    string systemFilter = searchText == "Custom" ? "Custom" : "System";

                    if (useSearch)
                    {
                        filteredCount = sourceCollection.Count(x => x.ProductSystem.Equals(systemFilter, StringComparison.InvariantCultureIgnoreCase));
                    }
                    else
                    {
                        filteredCount = sourceCollection.Count(x => x.ProductSystem.Equals(systemFilter, StringComparison.InvariantCultureIgnoreCase) && x.State);
                    }
                }
            }
            
            int allCount = _winExplorerView?.DataRowCount ?? 0;
            string productCountDisplay = $"People to place: {allCount}/{filteredCount}";
            
            // Update the count labels
            UpdateProductCountDisplay(allCount, filteredCount);
            
            _logger.Info($"Product count set successfully: {productCountDisplay}");
            return productCountDisplay;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error setting product count: {ex.Message}");
            // On error the same text is returned as the initial display, but the stored counts and
            // display text keep their previous values.
            return "People to place: 0/0";
        }
    }

    /// <summary>
    /// Handle data source changed events
    /// </summary>
    /// <param name="dataSource">The new data source</param>
    public void OnDataSourceChanged(BindingList<ProductNew> dataSource)
    {
        try
        {
            _logger.Info($"Data source changed: {dataSource?.Count ?? 0} people");
            
            // Force grid updates when data source changes
            var currentTotalCount = _winExplorerView?.DataRowCount ?? 0;

            int totalCount;

            if (dataSource != null)
            {
                totalCount = dataSource.Count;
            }
            else
            {
                totalCount = 0;
            }

            _logger.Info($"Data source changed - Total: {totalCount}, Current Grid Rows: {currentTotalCount}");
            UpdateProductCountDisplay(totalCount, currentTotalCount);
        }
        catch (Exception ex)
        {
            _logger.Error($"Error handling data source changed: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Handle column filter changed events to update counter
    /// </summary>
    public void OnColumnFilterChanged()
    {
        try
        {
            _logger.Info($"Column filter changed");
            
            // Update the count display to reflect the current filtered state
            var currentTotalCount = _winExplorerView.DataRowCount;
            _logger.Info($"Current Grid Rows after filter change: {currentTotalCount}");
            UpdateProductCountDisplay(currentTotalCount, _checkedProductCount);
            _logger.Info($"Column filter change handled successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error handling column filter changed: {ex.Message}");
            throw;
        }
    }

    public void RefreshData()
    {
        try
        {
            _logger.Info("Refreshing grid data");

            // Ensure the view reloads rows from the bound data source
            _winExplorerView.RefreshData();

            _logger.Info("Grid data refreshed successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("Error refreshing grid data: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Every BeginUpdate must be paired with EndUpdate, or the view stays frozen and does not
    /// repaint.
    /// </summary>
    public void BeginUpdate()
    {
        try
        {
            _logger.Info("Beginning grid update operation");
            
            // Start the update operation - this prevents the grid from being updated until EndUpdate is called
            _winExplorerView.BeginUpdate();
            
            _logger.Info("Grid update operation started successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error beginning grid update operation: {ex.Message}");
            throw;
        }
    }
    
    public void EndUpdate()
    {
        try
        {
            _logger.Info("Ending grid update operation");
            
            // End the update operation - this refreshes the grid with all changes made since BeginUpdate
            _winExplorerView.EndUpdate();
            
            _logger.Info("Grid update operation ended successfully");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error ending grid update operation: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Get the current row count from the grid view
    /// </summary>
    /// <returns>Number of rows in the grid view, or 0 if error</returns>
    public int GetDataRowCount()
    {
        try
        {
            _logger.Info("Getting grid view row count");
            
            // DataRowCount counts only rows passing the current filter; errors yield 0 instead of
            // an exception.
            var rowCount = _winExplorerView.DataRowCount;
            _logger.Info($"Grid view row count: {rowCount}");
            
            return rowCount;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error getting grid view row count: {ex.Message}");
            return 0;
        }
    }

    #endregion
}

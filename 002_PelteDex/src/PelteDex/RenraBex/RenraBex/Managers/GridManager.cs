/*
 * Wraps one DevExpress WinExplorerView and its GridControl for a product list bound as a
 * BindingList<ProductNew>, and logs most steps through the injected logger. Selection is held in
 * each item's Selected flag rather than in the view, so the select and clear methods walk the
 * bound list or the visible rows inside BeginUpdate/EndUpdate pairs. Counts come from the view's
 * DataRowCount and are cached as display strings. SetProductCount, OnDataSourceChanged and
 * OnColumnFilterChanged all go through UpdateProductCountDisplay, OnSelectionChanged goes through
 * UpdateSelectionCountDisplay, and the text getters only read those caches. Methods that change
 * the view log and rethrow, while most query methods log and fall back to an empty list, zero or a
 * default string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;

namespace PelteDex.RenraBex.RenraBex.Managers
{
    /// <summary>
    /// Concrete implementation of IGridManager for WinExplorer grid operations.
    /// </summary>
    internal sealed class GridManager : IGridManager
    {
        private readonly ILogger _logger;
        private readonly WinExplorerView _view;
        /// <summary>
        /// Taken from the view in the constructor. RefreshProductDisplay, ConfigureSearchControl,
        /// ForceInitializeGrid and OnSelectionChanged use this reference, while the other methods
        /// read _view.GridControl each time.
        /// </summary>
        private readonly GridControl _gridControl;

        /// <summary>
        /// Holds the displayed row count passed last to UpdateProductCountDisplay.
        /// </summary>
        private int _dataRowCount = 0;
        /// <summary>
        /// Holds the totalCount argument from the last UpdateProductCountDisplay call.
        /// OnColumnFilterChanged reuses it as the second number, so a filter change replaces only
        /// the first number.
        /// </summary>
        private int _visibleProductCount = 0;
        /// <summary>
        /// Text returned by GetProductCountDisplayText, in the form "&lt;displayed&gt; av
        /// &lt;total&gt; produkter". The initial value matches the fallback string that
        /// SetProductCount returns on failure.
        /// </summary>
        private string _productCountDisplay = "0 av 0 produkter";
        /// <summary>
        /// Selected-item count as text, rewritten by UpdateSelectionCountDisplay, which
        /// OnSelectionChanged calls.
        /// </summary>
        private string _selectionCountDisplay = "0";

        internal GridManager(ILogger logger, WinExplorerView winExplorerView)
        {
            // Both arguments are required, and the view must already be attached to a GridControl.
            // Otherwise construction fails with an ArgumentNullException, and for a missing grid
            // its parameter name is "GridControl".
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _view = winExplorerView ?? throw new ArgumentNullException(nameof(winExplorerView));
            _gridControl = winExplorerView.GridControl ?? throw new ArgumentNullException(nameof(winExplorerView.GridControl));
        }

        /// <summary>
        /// Initializes the WinExplorerView with optimal settings.
        /// </summary>
        public void InitializeGridView()
        {
            try
            {
                _logger.Info("GridManager: Initializing WinExplorerView");

                // Keep the image cache when the data source is updated
                _view.OptionsImageLoad.ClearCacheOnDataSourceUpdate = false;

                // Column roles are assigned from whatever columns _view.Columns holds at this
                // moment. Columns added later get no role unless ConfigureGridColumns is called
                // again.
                ConfigureGridColumns();

                _logger.Info("GridManager: InitializeGridView completed");
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the bare throw passes the original exception and
                // its stack trace up to the caller.
                _logger.Error($"GridManager: InitializeGridView failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Configures the view for preselected product mode.
        /// </summary>
        public void ConfigureForPreselectedProduct(bool preselected)
        {
            try
            {
                _logger.Info($"GridManager: Setting MultiSelect to {preselected}");
                
                // Only a true value changes the view, switching it to single selection. A false
                // value leaves the view's existing MultiSelect setting as it is.
                if (preselected)
                {
                    _view.OptionsSelection.MultiSelect = false;
                }
                _logger.Info("GridManager: ConfigureForPreselectedProduct completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: ConfigureForPreselectedProduct failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Configures the search control for the grid.
        /// </summary>
        public void ConfigureSearchControl(SearchControl searchControl)
        {
            try
            {
                _logger.Info("GridManager: Configuring SearchControl");
                
                if (searchControl == null)
                {
                    _logger.Warning("GridManager: SearchControl is null, skipping configuration");
                    return;
                }

                // Setting the GridControl as Client lets the search control filter the rows this
                // view shows.
                searchControl.Client = _gridControl;
                _logger.Info("GridManager: SearchControl configured successfully");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: ConfigureSearchControl failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Refreshes the display with new product data.
        /// </summary>
        public void RefreshProductDisplay(BindingList<ProductNew> products)
        {
            try
            {
                // The products argument is used only for this log line. The refresh re-reads
                // whatever list is already bound as DataSource, and no new list is bound here.
                _logger.Info($"GridManager: Refreshing display with {products?.Count ?? 0} products");
                
                // From a thread other than the control's, the refresh is marshalled with Invoke.
                // Invoke blocks until the refresh finishes and rethrows its exceptions on the
                // calling thread, so the completion log follows the refresh and failures reach the
                // catch below.
                if (_gridControl.InvokeRequired)
                {
                    _gridControl.Invoke((MethodInvoker)delegate
                    {
                        _gridControl.RefreshDataSource();
                        _view.RefreshData();
                    });
                }
                else
                {
                    _gridControl.RefreshDataSource();
                    _view.RefreshData();
                }
                
                _logger.Info("GridManager: RefreshProductDisplay completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: RefreshProductDisplay failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Updates the product count display.
        /// </summary>
        public void UpdateProductCountDisplay(int visibleCount, int totalCount)
        {
            try
            {
                _logger.Info($"GridManager: Updating product count display: {visibleCount}/{totalCount}");
                
                // For example, visibleCount 12 and totalCount 40 give "12 av 40 produkter", and 40
                // is kept in _visibleProductCount for OnColumnFilterChanged. No range checks are
                // made, so negative or swapped numbers are shown as given.
                _dataRowCount = visibleCount;
                _visibleProductCount = totalCount;
                _productCountDisplay = $"{visibleCount} av {totalCount} produkter";
                
                _logger.Info($"GridManager: Product count display updated to: {_productCountDisplay}");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: UpdateProductCountDisplay failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Gets the current product count display text.
        /// </summary>
        public string GetProductCountDisplayText()
        {
            // Returns the cached string without reading the grid. It changes only through
            // UpdateProductCountDisplay, so it can lag behind the view until SetProductCount,
            // OnDataSourceChanged or OnColumnFilterChanged runs.
            return _productCountDisplay;
        }

        /// <summary>
        /// Gets the selection count display text.
        /// </summary>
        public string GetSelectionCountDisplayText()
        {
            // Returns the cached text only; OnSelectionChanged or UpdateSelectionCountDisplay must
            // run for it to change.
            return _selectionCountDisplay;
        }

        /// <summary>
        /// Gets the list of visible products in the grid.
        /// </summary>
        public List<ProductNew> GetVisibleProducts()
        {
            try
            {
                _logger.Info("GridManager: Getting visible products");
                
                var visibleProducts = new List<ProductNew>();
                
                // Row handles 0 to DataRowCount-1 address the data rows in the view's current
                // filtered and sorted order. Items hidden by a filter are therefore left out, and
                // group rows, which have negative handles, are never visited.
                for (int i = 0; i < _view.DataRowCount; i++)
                {
                    // The hard cast throws if a row object is not a ProductNew. The catch below
                    // then drops any partial result and returns an empty list.
                    var product = (ProductNew)_view.GetRow(i);
                    if (product != null)
                    {
                        visibleProducts.Add(product);
                    }
                }

                _logger.Info($"GridManager: Found {visibleProducts.Count} visible products");
                return visibleProducts;
            }
            catch (Exception ex)
            {
                // Unlike the view-changing methods, this query returns an empty list instead of
                // rethrowing. The log is the only trace that separates a failure from an empty
                // grid.
                _logger.Error($"GridManager: GetVisibleProducts failed: {ex.Message}");
                return new List<ProductNew>();
            }
        }

        /// <summary>
        /// Gets the list of selected products in the grid.
        /// </summary>
        public List<ProductNew> GetSelectedProducts()
        {
            try
            {
                _logger.Info("GridManager: Getting selected products");
                
                // Selection here means each item's Selected flag, not the view's own row
                // selection. It covers every item in the bound list, including rows hidden by a
                // filter, and a data source of any other type yields an empty list.
                var dataSource = _view.GridControl.DataSource as System.ComponentModel.BindingList<ProductNew>;
                if (dataSource == null)
                {
                    return new List<ProductNew>();
                }

                // A null item in the list throws here, and the catch turns that into an empty
                // list.
                var selectedProducts = dataSource.Where(p => p.Selected).ToList();
                _logger.Info($"GridManager: Found {selectedProducts.Count} selected products");
                return selectedProducts;
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: GetSelectedProducts failed: {ex.Message}");
                return new List<ProductNew>();
            }
        }

        /// <summary>
        /// Updates the selection count display.
        /// </summary>
        public void UpdateSelectionCountDisplay(int selectedCount)
        {
            try
            {
                _logger.Info($"GridManager: Updating selection count display: {selectedCount}");
                
                // Only the number is stored; for example, a count of 3 becomes "3".
                _selectionCountDisplay = $"{selectedCount}";
                
                _logger.Info($"GridManager: Selection count display updated to: {_selectionCountDisplay}");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: UpdateSelectionCountDisplay failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Configures the grid column mappings.
        /// </summary>
        public void ConfigureGridColumns()
        {
            try
            {
                _logger.Info("GridManager: Configuring grid columns");
                
                // Map columns to view's ColumnSet properties for consistent behavior
                foreach (GridColumn column in _view.Columns)
                {
                    // Matching uses each column's Name, not its FieldName, and a column whose name
                    // matches no case gets no role. If two columns share a name, the later one in
                    // the loop takes the role.
                    var columnName = column.Name;
                    switch (columnName)
                    {
                        case "Group":
                            // The Group column supplies the grouping and is set to custom sorting.
                            // Group order therefore comes from the view's custom column sort
                            // handling rather than a plain value comparison.
                            _view.ColumnSet.GroupColumn = column;
                            column.SortMode = ColumnSortMode.Custom;
                            break;
                        case "LargeImage":
                            // One image column feeds all four size roles, so every view style,
                            // from small to extra large, shows the same images.
                            _view.ColumnSet.LargeImageColumn = column;
                            _view.ColumnSet.ExtraLargeImageColumn = column;
                            _view.ColumnSet.MediumImageColumn = column;
                            _view.ColumnSet.SmallImageColumn = column;
                            break;
                        // A column named Description gets no role; the description slot is filled
                        // by the ProductId column below.
                        case "Description":
                            break;
                        case "Text":
                            _view.ColumnSet.TextColumn = column;
                            // Text is sorted ascending in Custom mode, so item order inside groups
                            // is decided through the view's custom sort event instead of a default
                            // value comparison.
                            column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                            column.SortMode = ColumnSortMode.Custom;
                            break;
                        case "CheckBox":
                            _view.ColumnSet.CheckBoxColumn = column;
                            break;
                        case "ProductId":
                            // ProductId values appear as the item description under each text.
                            _view.ColumnSet.DescriptionColumn = column;
                            break;
                    }
                }
                
                _logger.Info("GridManager: ConfigureGridColumns completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: ConfigureGridColumns failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Updates the view style.
        /// </summary>
        public void UpdateViewStyle(WinExplorerViewStyle viewStyle)
        {
            try
            {
                _logger.Info($"GridManager: Setting view style to {viewStyle}");
                // The style selects which ColumnSet image size the view draws. Because
                // ConfigureGridColumns maps one column to every size, only the layout changes.
                _view.OptionsView.Style = viewStyle;
                
                _logger.Info("GridManager: UpdateViewStyle completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: UpdateViewStyle failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Expands all groups in the view.
        /// </summary>
        public void ExpandAllGroups()
        {
            try
            {
                _logger.Info("GridManager: Expanding all groups");
                // Called on the current thread with no InvokeRequired check, unlike
                // RefreshProductDisplay.
                _view.ExpandAllGroups();
                _logger.Info("GridManager: ExpandAllGroups completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: ExpandAllGroups failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Collapses all groups in the view.
        /// </summary>
        public void CollapseAllGroups()
        {
            try
            {
                _logger.Info("GridManager: Collapsing all groups");
                // Like ExpandAllGroups, this has no InvokeRequired check and acts on the view
                // directly.
                _view.CollapseAllGroups();
                _logger.Info("GridManager: CollapseAllGroups completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: CollapseAllGroups failed: {ex.Message}");
                throw;
            }
        }
        /// <summary>
        /// Handles selection change events from the grid.
        /// </summary>
        public void OnSelectionChanged(List<ProductNew> selectedProducts)
        {
            try
            {
                // The selectedProducts argument is used only for logging. The count is recomputed
                // from the Selected flags of the bound list, so it includes selected items hidden
                // by a filter. With any other data source type, the display keeps its previous
                // value.
                _logger.Info($"GridManager: Handling selection change for {selectedProducts?.Count ?? 0} products");
                
                // Update selection count display when selection changes
                var currentDataSource = _gridControl.DataSource as BindingList<ProductNew>;
                if (currentDataSource != null)
                {
                    // Example: with 10 bound items of which 3 have Selected true, the selection
                    // text becomes "3".
                    var selectedCount = currentDataSource.Where(p => p.Selected).ToList().Count;
                    UpdateSelectionCountDisplay(selectedCount);
                }
                
                _logger.Info("GridManager: OnSelectionChanged completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: OnSelectionChanged failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Forces initialization of the grid control.
        /// </summary>
        public void ForceInitializeGrid()
        {
            try
            {
                _logger.Info("GridManager: Forcing grid initialization");
                // Makes the grid build its view data immediately instead of waiting for the
                // control's handle, so DataRowCount and GetRow can be read before the form is
                // shown.
                _gridControl.ForceInitialize();
                _logger.Info("GridManager: ForceInitializeGrid completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: ForceInitializeGrid failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Clears the async image load cache for the grid control.
        /// </summary>
        public void ClearAsyncImageLoadCache()
        {
            try
            {
                _logger.Info("GridManager: Clearing async image load cache");
                // InitializeGridView keeps the image cache across data source updates, so this
                // call or its per-row overload is how images loaded for earlier data are dropped.
                // This overload clears the entries for all rows.
                _view.ClearAsyncImageLoadCache();
                _logger.Info("GridManager: ClearAsyncImageLoadCache completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: ClearAsyncImageLoadCache failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Clears the async image load cache for a specific row.
        /// </summary>
        public void ClearAsyncImageLoadCache(int rowHandle)
        {
            try
            {
                _logger.Info($"GridManager: Clearing async image load cache for row {rowHandle}");
                // Clears only the cached images of the given row handle, which is passed to the
                // view unchecked.
                _view.ClearAsyncImageLoadCache(rowHandle);
                _logger.Info($"GridManager: ClearAsyncImageLoadCache for row {rowHandle} completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: ClearAsyncImageLoadCache for row {rowHandle} failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Gets all products from the current data source.
        /// </summary>
        public List<ProductNew> GetAllProducts(string filterType, bool preselected)
        {
            try
            {
                _logger.Info($"GridManager: GetAllProducts called. FilterType: {filterType}, Preselected: {preselected}");
                
                // _view cannot be null after construction, so this in effect checks for a missing
                // data source. An unbound grid and a source of another type both give an empty
                // list.
                if (_view?.GridControl?.DataSource == null)
                {
                    return new List<ProductNew>();
                }

                // Get the data from the bound data source
                var dataSource = _view.GridControl.DataSource as BindingList<ProductNew>;
                if (dataSource == null)
                {
                    return new List<ProductNew>();
                }

                // Filter products based on filterType
                var filteredProducts = new List<ProductNew>();
                // With "System", preselected returns every product, and otherwise only products
                // whose State is true. Any other value is matched against ProductSystem ignoring
                // case, with the same State rule when not preselected. For example, "reversed"
                // keeps items whose ProductSystem is "Reversed". The "System" check itself is
                // case-sensitive, so "system" is treated as a ProductSystem name.
                if (filterType == "System")
                {
                    if (preselected)
                    {
                        // All products in preselected system
                        filteredProducts = dataSource.ToList();
                    }
                    else
                    {
                        // Only enabled products in non-preselected mode
                        filteredProducts = dataSource.Where(p => p.State).ToList();
                    }
                }
                else
                {
                    // A null ProductSystem on any item throws inside the lambda, and the whole
                    // call then returns an empty list through the catch. A null filterType matches
                    // no item.
                    if (preselected)
                    {
                        // In preselected mode, return all products of the system
                        filteredProducts = dataSource.Where(p => 
                            p.ProductSystem.Equals(filterType, StringComparison.InvariantCultureIgnoreCase)).ToList();
                    }
                    else
                    {
                        // Only enabled products of the system in non-preselected mode
                        filteredProducts = dataSource.Where(p => 
                            p.ProductSystem.Equals(filterType, StringComparison.InvariantCultureIgnoreCase) && p.State).ToList();
                    }
                }

                _logger.Info($"GridManager: Returning {filteredProducts.Count} products from GetAllProducts");
                return filteredProducts;
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: GetAllProducts failed: {ex.Message}");
                return new List<ProductNew>();
            }
        }

        /// <summary>
        /// Gets all products from the current data source.
        /// </summary>
        public BindingList<ProductNew> GetProducts()
        {
            try
            {
                _logger.Info("GridManager: GetProducts called");
                
                // Returns the bound list itself, so changes the caller makes to it reach the
                // grid's data. When nothing suitable is bound, the new empty list is not attached
                // to the grid, and edits to it do not show in the view.
                var products = _view?.GridControl?.DataSource as BindingList<ProductNew> ?? 
                               new BindingList<ProductNew>();
                
                return products;
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: GetProducts failed: {ex.Message}");
                return new BindingList<ProductNew>();
            }
        }

        /// <summary>
        /// Clears all selections in the current view.
        /// </summary>
        public void ClearSelection()
        {
            try
            {
                _logger.Info("GridManager: ClearSelection called");
                
                // BeginUpdate holds off repainting while each flag is set. The inner finally
                // always pairs it with EndUpdate, even if a setter throws, before the outer catch
                // logs and rethrows.
                _view.BeginUpdate();
                try
                {
                    // Clear selection in the current data source
                    var products = _view.GridControl.DataSource as BindingList<ProductNew>;
                    if (products != null)
                    {
                        foreach (var product in products)
                        {
                            // Every item in the bound list is cleared, including those hidden by a
                            // filter. The view's own row selection is not touched.
                            product.Selected = false;
                        }
                    }
                }
                finally
                {
                    _view.EndUpdate();
                }
                
                _logger.Info("GridManager: ClearSelection completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: ClearSelection failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Selects all visible products.
        /// </summary>
        public void SelectAllVisible()
        {
            try
            {
                _logger.Info("GridManager: SelectAllVisible called");
                
                // Only rows that pass the current filter are marked. GetVisibleProducts gives an
                // empty list on failure, in which case nothing is selected and no exception
                // reaches the caller.
                var visibleProducts = GetVisibleProducts();
                if (visibleProducts != null)
                {
                    _view.BeginUpdate();
                    try
                    {
                        foreach (var product in visibleProducts)
                        {
                            product.Selected = true;
                        }
                    }
                    finally
                    {
                        _view.EndUpdate();
                    }
                }
                
                _logger.Info($"GridManager: SelectAllVisible completed with {visibleProducts.Count} products");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: SelectAllVisible failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Selects all products in the current view.
        /// </summary>
        public void SelectAll()
        {
            try
            {
                _logger.Info("GridManager: SelectAll called");
                
                // Select all in the current data source
                var products = _view.GridControl.DataSource as BindingList<ProductNew>;
                // Unlike SelectAllVisible, this marks items hidden by a filter too. When the data
                // source is not a BindingList<ProductNew>, nothing is changed and no completion
                // line is logged.
                if (products != null)
                {
                    _view.BeginUpdate();
                    try
                    {
                        foreach (var product in products)
                        {
                            product.Selected = true;
                        }
                    }
                    finally
                    {
                        _view.EndUpdate();
                    }

                    _logger.Info($"GridManager: SelectAll completed with {products.Count} products");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: SelectAll failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Sets the product count display and returns the total count.
        /// </summary>
        public string SetProductCount(string filterType, bool preselect, bool preselected, 
            BindingList<ProductNew> forwards, BindingList<ProductNew> reversed, object wpRSettings = null)
        {
            try
            {
                _logger.Info($"GridManager: SetProductCount called. FilterType: {filterType}, Preselect: {preselect}, Preselected: {preselected}");
                
                // preselected picks the list to count: forwards when true, reversed when false.
                // preselect picks whether every item counts or only those with State true. A null
                // list leaves the total at 0.
                int totalCount = 0;
                
                // Determine which product collection to use based on preselected logic
                var sourceProducts = preselected ? forwards : reversed;
                
                if (sourceProducts != null)
                {
                    // Example for "System": a list of 30 items, 25 of them with State true, gives
                    // 30 when preselect is true and 25 when it is false.
                    if (filterType == "System")
                    {
                        if (preselect)
                        {
                            // All products in preselected system
                            totalCount = sourceProducts.Count();
                        }
                        else
                        {
                            // Only enabled in non-preselected system
                            totalCount = sourceProducts.Count(p => p.State);
                        }
                    }
                    else
                    {
                        // Handle product type filtering
                        string currentLevelType = "";
                        // The filter name maps to the ProductSystem value being counted.
                        // "Reversed" counts "Reversed" items, while "Forward" and every other
                        // value count "Forward" items.
                        if (filterType == "Forward")
                        {
                            if (wpRSettings != null)
                            {
                                try
                                {
                                    currentLevelType = "Forward";
                                }
                                catch
                                {
                                    currentLevelType = "Forward";
                                }
                            }
                            else
                            {
                                currentLevelType = "Forward";
                            }
                        }
                        else if (filterType == "Reversed")
                        {
                            currentLevelType = "Reversed";
                        }
                        else
                        {
                            currentLevelType = "Forward";
                        }
                        
                        if (preselect)
                        {
                            // ProductSystem is compared ignoring case. A null ProductSystem throws
                            // here, and the method then returns the fallback text.
                            totalCount = sourceProducts.Count(p => 
                                p.ProductSystem.Equals(currentLevelType, StringComparison.InvariantCultureIgnoreCase));
                        }
                        else
                        {
                            totalCount = sourceProducts.Count(p => 
                                p.ProductSystem.Equals(currentLevelType, StringComparison.InvariantCultureIgnoreCase) && p.State);
                        }
                    }
                }
                
                // Get actual displayed row count from grid
                int displayedCount = _view?.DataRowCount ?? 0;
                
                // Update display with actual grid row count vs total available count
                string result = $"{displayedCount} av {totalCount} produkter";
                // The first number is the grid's current DataRowCount, not the subset counted
                // above. For example, 8 displayed rows against a total of 30 give "8 av 30
                // produkter", and 30 becomes the total that OnColumnFilterChanged later reuses.
                UpdateProductCountDisplay(displayedCount, totalCount);
                
                _logger.Info($"GridManager: SetProductCount returning: {result}");
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: SetProductCount failed: {ex.Message}");
                // The fallback string is returned without updating the cached display text, which
                // keeps its previous value.
                return "0 av 0 produkter";
            }
        }

        /// <summary>
        /// Handles data source changes and updates the display accordingly.
        /// </summary>
        public void OnDataSourceChanged(BindingList<ProductNew> newProducts)
        {
            try
            {
                _logger.Info($"GridManager: OnDataSourceChanged called with {newProducts?.Count ?? 0} products");
                
                // Get actual grid row count
                int actualDataRowCount = _view.DataRowCount;
                // The total is the full size of the new list, and the first number is whatever
                // DataRowCount the view reports at call time. A null list gives a total of 0.
                int totalCount = newProducts?.Count ?? 0;
                
                // Update our cached values with actual grid display
                UpdateProductCountDisplay(actualDataRowCount, totalCount);
                
                _logger.Info($"GridManager: Updated product count from grid: {actualDataRowCount}/{totalCount}");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: OnDataSourceChanged failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Handles column filter changes and recalculates product count display.
        /// </summary>
        public void OnColumnFilterChanged()
        {
            try
            {
                // Keeps the total stored by the last count update and replaces only the displayed
                // number. For example, a total of 40 with 5 rows left after filtering gives "5 av
                // 40 produkter". Before any count update the stored total is 0.
                _logger.Info("GridManager: OnColumnFilterChanged called");
                
                // Get actual grid row count after filtering
                int actualDataRowCount = _view.DataRowCount;
                
                // Recalculate product count display with the cached total count
                UpdateProductCountDisplay(actualDataRowCount, _visibleProductCount);
                _logger.Info($"GridManager: Recalculated product count after filter: {actualDataRowCount} products");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: OnColumnFilterChanged failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Refreshes the grid data display.
        /// </summary>
        public void RefreshData()
        {
            try
            {
                _logger.Info("GridManager: RefreshData called");
                // Re-reads the data into the view without the InvokeRequired check and the
                // GridControl.RefreshDataSource call that RefreshProductDisplay makes.
                _view.RefreshData();
                _logger.Info("GridManager: RefreshData completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: RefreshData failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Begins an update operation on the grid.
        /// </summary>
        public void BeginUpdate()
        {
            try
            {
                _logger.Info("GridManager: BeginUpdate called");
                // Each call needs a matching EndUpdate, because the view stays locked until every
                // BeginUpdate is closed. A try/finally pairing, as in ClearSelection, keeps the
                // view from staying locked when work in between throws.
                _view.BeginUpdate();
                _logger.Info("GridManager: BeginUpdate completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: BeginUpdate failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Ends an update operation on the grid.
        /// </summary>
        public void EndUpdate()
        {
            try
            {
                _logger.Info("GridManager: EndUpdate called");
                // Closes one BeginUpdate. When the last open one is closed, the view repaints with
                // all changes made in between.
                _view.EndUpdate();
                _logger.Info("GridManager: EndUpdate completed");
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: EndUpdate failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Gets the number of data rows currently displayed in the grid.
        /// </summary>
        public int GetDataRowCount()
        {
            try
            {
                _logger.Info("GridManager: GetDataRowCount called");
                // Counts the data rows that pass the current filter, not group rows. On failure it
                // returns 0 rather than rethrowing, like the other query methods.
                int count = _view.DataRowCount;
                _logger.Info($"GridManager: GetDataRowCount returning {count}");
                return count;
            }
            catch (Exception ex)
            {
                _logger.Error($"GridManager: GetDataRowCount failed: {ex.Message}");
                return 0;
            }
        }
    }
}

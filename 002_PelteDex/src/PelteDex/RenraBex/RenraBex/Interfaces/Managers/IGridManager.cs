using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraSplashScreen;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using TelnoBex.Classes;
using PelteDex.AxisWareHouse;
using PelteDex.AxisWareHouse.Services;
using PelteDex.PridaDor.Functions.AllaZa.DataProcessing;
using PelteDex.ZalbeNo;
using PelteDex.ZalbeNo.DataProcessing;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using PelteDex.ZalbeNo.Core.Services;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Core.Enums;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Utils;
using PelteDex.RenraBex.Utils.Database;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Managers
{
    /// <summary>
    /// Interface for managing grid view operations and data display
    /// </summary>
    public interface IGridManager
    {
        /// <summary>
        /// Initializes the grid view with default settings and event handlers
        /// </summary>
        void InitializeGridView();

        /// <summary>
        /// Updates the grid display with current products
        /// </summary>
        void RefreshProductDisplay(BindingList<ProductNew> products);
        
        /// <summary>
        /// Updates product count display for both filtered and total counts
        /// </summary>
        /// <param name="filteredCount">Number of filtered products</param>
        /// <param name="totalCount">Total number of products</param>
        void UpdateProductCountDisplay(int filteredCount, int totalCount);

        /// <summary>
        /// Gets currently visible products in the grid (excluding category headers)
        /// </summary>
        List<ProductNew> GetVisibleProducts();

        /// <summary>
        /// Gets selected products in the grid
        /// </summary>
        List<ProductNew> GetSelectedProducts();

        /// <summary>
        /// Updates selection count display
        /// </summary>
        void UpdateSelectionCountDisplay(int selectionCount);

        /// <summary>
        /// Handles column sorting configuration specifically
        /// </summary>
        void ConfigureGridColumns();

        /// <summary>
        /// Updates grid view style and layout
        /// </summary>
        void UpdateViewStyle(WinExplorerViewStyle style);

        /// <summary>
        /// Expands all group rows in the grid
        /// </summary>
        void ExpandAllGroups();

        /// <summary>
        /// Collapses all group rows in the grid
        /// </summary>
        void CollapseAllGroups();
        /// <summary>
        /// Called with the current selection; the list can be empty when nothing is selected.
        /// </summary>
        void OnSelectionChanged(List<ProductNew> selectedProducts);

        /// <summary>
        /// Queries and updates the products count from the remote API for the specified system and discontinued filters
        /// </summary>
        /// <param name="systemFilter">System filter to apply</param>
        /// <param name="showDiscontinued">Whether to include discontinued products</param>
        /// <param name="offlineMode">Whether to include local products in the count</param>
        /// <param name="localProducts">Local products list (used in offline mode)</param>
        /// <returns>Updated count text for display</returns>
        string SetProductCount(string systemFilter, bool showDiscontinued, bool offlineMode,
            BindingList<ProductNew> localProducts, BindingList<ProductNew> onlineProducts,
            object commandData = null);
        /// <summary>
        /// Returns the text produced by SetProductCount, which works out the counts from the
        /// filter, the offline mode and the product lists.
        /// </summary>
        string GetProductCountDisplayText();

        /// <summary>
        /// Gets selection count display text
        /// </summary>
        string GetSelectionCountDisplayText();

        /// <summary>
        /// Clears all product selections
        /// </summary>
        void ClearSelection();

        /// <summary>
        /// Selects all visible products (respects current filters)
        /// </summary>
        void SelectAllVisible();

        /// <summary>
        /// Selects all products regardless of filters
        /// </summary>
        void SelectAll();

        /// <summary>
        /// Refreshes the grid after column filter changes
        /// </summary>
        void OnColumnFilterChanged();

        /// <summary>
        /// Configures grid for preselected product mode
        /// </summary>
        /// <param name="hasPreselectedProduct">True if preselected product mode is active</param>
        void ConfigureForPreselectedProduct(bool hasPreselectedProduct);

        /// <summary>
        /// Configures the search control connection
        /// </summary>
        void ConfigureSearchControl(SearchControl searchControl);

        /// <summary>
        /// Forces immediate initialization of the grid after data is loaded
        /// </summary>
        void ForceInitializeGrid();

        /// <summary>
        /// Clears the asynchronous image loading cache to free memory
        /// </summary>
        void ClearAsyncImageLoadCache();

        /// <summary>
        /// Clears the cached icon 
        /// </summary>
        void ClearAsyncImageLoadCache(int rowHandle);

        /// <summary>
        /// Returns products for a system filter and a discontinued flag, without reading the grid's
        /// current view filter.
        /// </summary>
        List<ProductNew> GetAllProducts(string systemFilter, bool showDiscontinued);

        /// <summary>
        /// Gets the current products being displayed in the grid
        /// </summary>
        /// <returns>Current product list</returns>
        BindingList<ProductNew> GetProducts();

        /// <summary>
        /// Updates the grid data source with new products
        /// </summary>
        /// <param name="products">Products to display</param>
        void OnDataSourceChanged(BindingList<ProductNew> products);

        /// <summary>
        /// Refreshes the grid display
        /// </summary>
        void RefreshData();

        /// <summary>
        /// Begins update mode to prevent excessive refreshes during bulk operations
        /// </summary>
        void BeginUpdate();

        /// <summary>
        /// Ends update mode and performs a single refresh
        /// </summary>
        void EndUpdate();

        /// <summary>
        /// Gets the total number of rows in the data source (excluding group rows)
        /// </summary>
        /// <returns>Number of actual product rows</returns>
        int GetDataRowCount();
    }
}

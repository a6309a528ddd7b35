/*
 * Declares the operations a manager offers over a WinExplorer grid of ProductNew items: setting up
 * columns and search, refreshing data, building count and selection label text, changing
 * selection, grouping, clearing image caches and batching updates.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TelnoBex.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.WinExplorer;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Managers
{
    /// <summary>
    /// Interface for grid management operations
    /// </summary>
    public interface IGridManager
    {
        void InitializeGridView();
        void ConfigureForPreselectedProduct(bool hasPreselectedPerson);
        void ConfigureSearchControl(SearchControl searchControl);
        void RefreshProductDisplay(BindingList<ProductNew> products);
        /// <summary>
        /// The grid manager formats this as "People to place: totalCount/checkedCount" and keeps
        /// both counts, so later column filter changes can reuse the checked count.
        /// </summary>
        void UpdateProductCountDisplay(int totalCount, int checkedCount);
        string GetProductCountDisplayText();
        string GetSelectionCountDisplayText();
        List<ProductNew> GetVisibleProducts();
        List<ProductNew> GetSelectedProducts();
        void UpdateSelectionCountDisplay(int selectedCount);
        void ConfigureGridColumns();
        void UpdateViewStyle(WinExplorerViewStyle style);
        void ExpandAllGroups();
        void CollapseAllGroups();
        /// <summary>
        /// The list is only logged; the selected count is recomputed from the Selected flags in the
        /// bound list.
        /// </summary>
        void OnSelectionChanged(List<ProductNew> selectedProducts);
        void ForceInitializeGrid();
        void ClearAsyncImageLoadCache();
        void ClearAsyncImageLoadCache(int viewHashCode);
        /// <summary>
        /// When useSearch is false, only products whose State is true are returned.
        /// </summary>
        List<ProductNew> GetAllProducts(string searchText, bool useSearch);
        BindingList<ProductNew> GetProducts();
        void ClearSelection();
        void SelectAllVisible();
        void SelectAll();
        /// <summary>
        /// filterByProductManager picks the main collection when true and the custom one when
        /// false; bindingSource is accepted but not used by the People implementation.
        /// </summary>
        string SetProductCount(string searchText, bool useSearch, bool filterByProductManager, BindingList<ProductNew> productModelCollection, BindingList<ProductNew> customProductModelCollection, object bindingSource = null);
        void OnDataSourceChanged(BindingList<ProductNew> dataSource);
        void OnColumnFilterChanged();
        void RefreshData();
        /// <summary>
        /// Pair each call with EndUpdate, because the view holds back updates until then.
        /// </summary>
        void BeginUpdate();
        void EndUpdate();
        int GetDataRowCount();
    }
}

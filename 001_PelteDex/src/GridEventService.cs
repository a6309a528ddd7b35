/*
 * Handles events from a DevExpress WinExplorer grid of ProductNew rows: a right-click image menu
 * with page paths, checkbox toggling, custom sorting, a favorite toggle button and selection
 * counts. Each public method passes its arguments straight to a private counterpart. That
 * counterpart logs a debug line, wraps its work in try/catch and, on any exception, logs the error
 * and returns a neutral value instead of throwing. Favorite changes go through the product
 * service, and selection data comes from the grid manager passed into each call.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using DevExpress.XtraBars;

internal sealed class GridEventService : IGridEventService
{
    private readonly ILogger _logger;
    private readonly WinExplorerView _winExplorerView;
    private readonly IFileService _fileService;
    private readonly IProductService _productService;        

    internal GridEventService(ILogger logger, WinExplorerView winExplorerView, IFileService fileService, IProductService productService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _winExplorerView = winExplorerView ?? throw new ArgumentNullException(nameof(winExplorerView));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        _productService = productService ?? throw new ArgumentNullException(nameof(productService));                        
    }

    /// <summary>
    /// The first tuple element is true whenever handling finishes and false only when an exception
    /// was caught; the other elements carry the product and the three paths built by the private
    /// handler.
    /// </summary>
    public (bool menuDisplayed, ProductNew product, string selectedPath, string imgPath, string optionsPath) HandleMouseUpEvent(MouseEventArgs e, PopupMenu productImageContextMenu)
    {
        return HandleMouseUpEventInternal(e, productImageContextMenu);
    }

    public void HandleCustomColumnSort(CustomColumnSortEventArgs e)
    {
        HandleCustomColumnSortInternal(e);
    }

    public bool HandleContextButtonClick(ContextItemClickEventArgs e)
    {
        return HandleContextButtonClickInternal(e);
    }

    public void HandleContextButtonCustomize(WinExplorerViewContextButtonCustomizeEventArgs e)
    {
        HandleContextButtonCustomizeInternal(e);
    }

    public (int selectionCount, string selectionText) HandleSelectionChanged(DevExpress.Data.SelectionChangedEventArgs e, PelteDex.RenraBex.RenraBex.Interfaces.Managers.IGridManager gridManager)
    {
        return HandleSelectionChangedInternal(e, gridManager);
    }

    /// <summary>
    /// Only a right click selects a product and builds the paths; any other button returns success
    /// with a null product and empty paths. A click of any button on a checkbox toggles it.
    /// </summary>
    private (bool success, ProductNew selectedProduct, string newPagePath, string oldPagePath, string remoteBackupUrlPath) HandleMouseUpEventInternal(MouseEventArgs e, PopupMenu productImageContextMenu)
    {
        try
        {
            _logger.Debug("Handling mouse up event on grid");
            ProductNew selectedProduct = null;
            string productPagePath = string.Empty;
            string productPageOldPath = string.Empty;
            string productRemoteBackupUrlPath = string.Empty;
            bool isRightClick = e.Button == MouseButtons.Right;

            if (isRightClick)
            {
                WinExplorerViewHitInfo hitInfo = _winExplorerView.CalcHitInfo(e.Location);
                
                // Only a right click that lands on an item's image, not elsewhere on the tile,
                // selects the product and opens the context menu.
                if (hitInfo.InItem && hitInfo.ItemInfo.ImageBounds.Contains(hitInfo.HitPoint))
                {
                    _winExplorerView.GridControl.PointToScreen(e.Location);
                    ProductNew product = hitInfo.ItemInfo.Row.RowKey as ProductNew;
                    selectedProduct = product;
                    // Local page paths use ProductPageId with backslashes, while the backup path
                    // uses Id twice with forward slashes: ProductPageId 42 gives
                    // \42\pageInfo(new).json and Id 7 gives /7/pages/7.zip.
                    productPagePath = string.Format("\\{0}\\pageInfo(new).json", product.ProductPageId);
                    productPageOldPath = string.Format("\\{0}\\pageInfo(old).json", product.ProductPageId);
                    productRemoteBackupUrlPath = string.Format("/{0}/pages/{0}.zip", product.Id);

                    // Check if this is a component (name contains "Component")
                    bool isComponent = product.Name.Contains("Component0") && !_fileService.RemoteUrlExists(productPagePath);
                    // When the name contains Component0 and no remote file exists at the new-page
                    // path, that path is replaced by the URL the product service derives from the
                    // product's backup, and the caller receives that location instead.
                    if (isComponent)
                    {                                               
                        var hasPagePath = !string.IsNullOrEmpty(productPagePath);
                        if (hasPagePath)
                        {
                            productPagePath = _productService.GetProductUrlFromBackup(product);
                        }  

                       
                    }                        

                    productImageContextMenu.ShowPopup(_winExplorerView.GridControl.PointToScreen(e.Location));
                }
            }

            // Checkbox click handling
            WinExplorerViewHitInfo checkBoxHitInfo = _winExplorerView.CalcHitInfo(e.Location);
            
            // The hit test is repeated for any mouse button, so a left or right click on an item's
            // checkbox toggles it even when no product was selected above.
            if (checkBoxHitInfo.HitTest == WinExplorerViewHitTest.CheckBox)
            {
                // The cell is read before being inverted, so isChecked holds the old state: a
                // checked box becomes unchecked and its row is unselected, and an unchecked box
                // becomes checked and its row selected, which keeps row selection in step with the
                // checkbox.
                bool isChecked = Convert.ToBoolean(_winExplorerView.GetRowCellValue(checkBoxHitInfo.RowHandle, _winExplorerView.ColumnSet.CheckBoxColumn));
                _winExplorerView.SetRowCellValue(checkBoxHitInfo.RowHandle, _winExplorerView.ColumnSet.CheckBoxColumn, !isChecked);

                if (isChecked)
                {
                    _winExplorerView.UnselectRow(checkBoxHitInfo.RowHandle);
                }
                else
                {
                    _winExplorerView.SelectRow(checkBoxHitInfo.RowHandle);
                }

                // Marking the mouse event handled stops the grid from applying its default
                // handling to the same click.
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }

            return (true, selectedProduct, productPagePath, productPageOldPath,productRemoteBackupUrlPath);
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling mouse up event", ex);
            return (false, null, string.Empty, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// This comparer runs for every column: favorites rank before non-favorites, then preselected
    /// before non-preselected. Only the name and category columns get a full ordering. For any
    /// other column with tied flags, e.Handled stays false and the default comparison applies.
    /// </summary>
    private void HandleCustomColumnSortInternal(CustomColumnSortEventArgs e)
    {
        try
        {
            _logger.Debug($"Handling custom column sort for field: {e.Column?.FieldName}");

            if (_winExplorerView == null)
            {
                return;
            }

            // A result of -1 puts RowObject1 first and 1 puts it after; for example, a favorite
            // product1 against a non-favorite product2 returns -1 before the column is even
            // examined.
            ProductNew product1 = e.RowObject1 as ProductNew;
            ProductNew product2 = e.RowObject2 as ProductNew;

            // Always push favorites to the top
            if (product1.IsFavorite && !product2.IsFavorite)
            {
                e.Result = -1;
                e.Handled = true;
                return;
            }
            if (!product1.IsFavorite && product2.IsFavorite)
            {
                e.Result = 1;
                e.Handled = true;
                return;
            }

            // Always push preselected to the top
            if (product1.IsPreSelected && !product2.IsPreSelected)
            {
                e.Result = -1;
                e.Handled = true;
                return;
            }
            if (!product1.IsPreSelected && product2.IsPreSelected)
            {
                e.Result = 1;
                e.Handled = true;
                return;
            }

            if (e.Column.FieldName.ToLower().Equals("name"))
            {
                string name1 = product1.Name;
                string name2 = product2.Name;

                // Names containing Component0 sort after all other names: two such names compare
                // alphabetically, and a mixed pair returns 1 when only name1 has it and -1 when
                // only name2 has it.
                if (name1.Contains("Component0") && name2.Contains("Component0"))
                {
                    e.Result = Comparer.Default.Compare(name1, name2);
                    e.Handled = true;
                    return;
                }

                if (name1.Contains("Component0"))
                {
                    e.Result = 1;
                    e.Handled = true;
                    return;
                }

                if (name2.Contains("Component0"))
                {
                    e.Result = -1;
                    e.Handled = true;
                    return;
                }

                e.Result = Comparer.Default.Compare(name1, name2);
                e.Handled = true;
                return;
            }

            if (e.Column.FieldName.ToLower().Equals("category"))
            {
                // Categories containing separator are the mirror of the name rule: they rank
                // before all other categories, compare alphabetically among themselves, and plain
                // categories fall back to the default string comparer.
                string category1 = product1.Category;
                string category2 = product2.Category;

                // Handle separator strings in Category
                if (category1.Contains("separator") && category2.Contains("separator"))
                {
                    e.Result = Comparer.Default.Compare(category1, category2);
                    e.Handled = true;
                    return;
                }

                if (category1.Contains("separator"))
                {
                    e.Result = -1;
                    e.Handled = true;
                    return;
                }

                if (category2.Contains("separator"))
                {
                    e.Result = 1;
                    e.Handled = true;
                    return;
                }

                e.Result = Comparer.Default.Compare(category1, category2);
                e.Handled = true;
                return;
            }

            // Default: delegate to framework-managed sorting
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling custom column sort", ex);
        }
    }

    /// <summary>
    /// Only the context button named FavoriteButton is handled. Any other button, a null DataItem
    /// or an exception returns false, and true means the favorite button was processed.
    /// </summary>
    private bool HandleContextButtonClickInternal(ContextItemClickEventArgs e)
    {
        try
        {
            _logger.Debug($"Handling context button click: {e.Item?.Name}");

            if (_winExplorerView == null)
            {
                return false;
            }

            // Check if this is our favorite button
            if (e.Item.Name == "FavoriteButton")
            {
                if (e.DataItem == null)
                {
                    return false;
                }

                // DataItem carries the row handle of the clicked tile, and the button's Checked
                // value is taken as the requested favorite state.
                int rowHandle = (int)e.DataItem;
                ProductNew product = _winExplorerView.GetRow(rowHandle) as ProductNew;
                bool newState = ((CheckContextButton)e.Item).Checked;

                // The product service is called only when the requested state differs from
                // IsFavorite, so a click that matches the current state adds or removes nothing.
                if (newState != product.IsFavorite)
                {
                    if (newState)
                    {
                        _productService.AddProductToFavorites(product);
                    }
                    else
                    {
                        _productService.RemoveProductFromFavorites(product);
                    }
                }

                // The view is refreshed even when no service call was made, so the tiles redraw
                // from current product data.
                _winExplorerView.RefreshData();
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling context button click", ex);
            return false;
        }
    }

    /// <summary>
    /// Sets the favorite button's checked state from IsFavorite whenever the grid customizes it for
    /// a row, so the button shows the stored flag that the click handler later compares against.
    /// Rows that are not ProductNew leave the button unchanged.
    /// </summary>
    private void HandleContextButtonCustomizeInternal(WinExplorerViewContextButtonCustomizeEventArgs e)
    {
        try
        {
            _logger.Debug($"Handling context button customize: {e.Item?.Name}");

            if (_winExplorerView == null)
            {
                return;
            }

            // Check if this is our favorite button
            if (e.Item.Name == "FavoriteButton")
            {
                ProductNew product = _winExplorerView.GetRow(e.RowHandle) as ProductNew;
                if (product != null)
                {
                    // Set the checkbox state based on IsFavorite
                    ((CheckContextButton)e.Item).Checked = product.IsFavorite;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling context button customize", ex);
        }
    }

    /// <summary>
    /// Reads the selected products from the grid manager, passes that same list back to its
    /// OnSelectionChanged, and returns the list's count with the manager's display text; any
    /// exception yields zero and an empty string.
    /// </summary>
    private (int selectionCount, string displayText) HandleSelectionChangedInternal(DevExpress.Data.SelectionChangedEventArgs e, PelteDex.RenraBex.RenraBex.Interfaces.Managers.IGridManager gridManager)
    {
        try
        {
            _logger.Debug("Handling selection changed");

            var selectedProducts = gridManager.GetSelectedProducts();
            gridManager.OnSelectionChanged(selectedProducts);

            string displayText = gridManager.GetSelectionCountDisplayText();
            return (selectedProducts.Count, displayText);
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling selection changed", ex);
            return (0, "");
        }
    }
}

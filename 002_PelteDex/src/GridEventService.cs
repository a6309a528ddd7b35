/*
 * Turns DevExpress WinExplorer grid events into product actions, and returns the results to the
 * caller instead of storing them. A right click on an item's image captures that product, builds
 * its PDF, download and page URLs, and opens the context menu. A click on an item's pin toggles
 * the check box column and the row's selection. Sorting puts favorites first, then preselected
 * products, then applies rules for the name or category column. The favorites context button is
 * set from product state when customized and writes changes through the product service when
 * clicked, and every handler logs exceptions and returns a fallback value instead of rethrowing.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;

/// <summary>
/// Handles events of the product grid
/// </summary>
internal sealed class GridEventService : IGridEventService
{
    /// <summary>
    /// Grid view used for hit testing, row lookup, pin state and selection in every handler.
    /// </summary>
    private readonly ILogger _logger;
    private readonly WinExplorerView _winExplorerView;
    /// <summary>
    /// Used only to check whether a discontinued product's PDF URL exists remotely.
    /// </summary>
    private readonly IFileService _fileService;
    /// <summary>
    /// Supplies backup PDF URLs and performs favorite add and remove calls.
    /// </summary>
    private readonly IProductService _productService;

    /// <summary>
    /// Initializes a new instance of the GridEventService class
    /// </summary>
    /// <param name="logger">Logging service</param>
    /// <param name="winExplorerView">WinExplorer view for event handling</param>
    /// <param name="fileService">File service</param>
    /// <param name="productService">Product service</param>
    internal GridEventService(
        ILogger logger,
        WinExplorerView winExplorerView,
        IFileService fileService,
        IProductService productService)
    {
        // Every dependency is required; passing null for any of them throws ArgumentNullException
        // during construction.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _winExplorerView = winExplorerView ?? throw new ArgumentNullException(nameof(winExplorerView));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        _productService = productService ?? throw new ArgumentNullException(nameof(productService));
    }

    /// <summary>
    /// Handles mouse up events for context menu and pin functionality
    /// </summary>
    /// <param name="e">Mouse event arguments</param>
    /// <param name="contextMenu">Context menu popup</param>
    /// <returns>Tuple containing (IsValid, SelectedProduct, ProductPdfUrl, ProductFolderUrl, ProductPageUrl)</returns>
    public (bool IsValid, ProductNew? SelectedProduct, string ProductPdfUrl, string ProductFolderUrl, string ProductPageUrl) HandleMouseUpEvent(
        MouseEventArgs e, 
        PopupMenu contextMenu)
    {
        try
        {
            _logger.Debug("Handling mouse up event...");
            
            // These defaults are returned when the release is not a right click on an item image:
            // no product and empty URLs, with IsValid still true.
            ProductNew? selectedProduct = null;
            string productPdfUrl = string.Empty;
            string productFolderUrl = string.Empty;
            string productPageUrl = string.Empty;
    
            // Only the right button opens the menu; other buttons skip to the pin check below.
            if (e.Button == MouseButtons.Right)
            {
                WinExplorerViewHitInfo hitInfo = _winExplorerView.CalcHitInfo(e.Location);
    
                if (hitInfo.InItem)
                {
                    // The hit point must fall inside the item's image bounds, so right clicks on
                    // an item's caption or other areas neither select a product nor open the menu.
                    if (hitInfo.ItemInfo.ImageBounds.Contains(hitInfo.HitPoint))
                    {
                        // If the row key is not a ProductNew, product is null and the property
                        // access below ends in the catch block, which returns the failure tuple.
                        ProductNew product = hitInfo.ItemInfo.Row.RowKey as ProductNew;
                        selectedProduct = product;
                        // The PDF and download URLs are keyed by ProductPageId, while the product
                        // page URL is keyed by Id.
                        productPdfUrl = $"https://files.example/products/pdf/{product.ProductPageId}";
                        productFolderUrl = $"https://files.example/products/download/{product.ProductPageId}";
                        productPageUrl = $"https://products.example/product-page/{product.Id}";
                        
                        // The match on "discontinue" is case-sensitive, and because of
                        // short-circuiting the remote existence check runs only for such names;
                        // only a missing PDF is replaced by the backup URL.
                        if (product.Name.Contains("discontinue") && !_fileService.RemoteUrlExists(productPdfUrl))
                        {
                            if (!string.IsNullOrEmpty(productPdfUrl))
                            {
                                productPdfUrl = _productService.GetProductUrlFromBackup(product);
                            }
                        }
                        
                        // The mouse location is relative to the grid control, so it is converted
                        // to screen coordinates for the popup.
                        contextMenu.ShowPopup(_winExplorerView.GridControl.PointToScreen(e.Location));
                    }
                }
            }

            // A separate hit test runs for every button release, so the pin can be toggled even
            // when no menu was shown.
            WinExplorerViewHitInfo hitInfoPin = _winExplorerView.CalcHitInfo(e.Location);

            if (hitInfoPin.HitTest == WinExplorerViewHitTest.Pin)
            {
                // Pin state lives in the column set's check box column; Convert.ToBoolean turns a
                // null cell value into false, which counts as unpinned.
                bool isPinSet = Convert.ToBoolean(_winExplorerView.GetRowCellValue(hitInfoPin.RowHandle, _winExplorerView.ColumnSet.CheckBoxColumn));
                _winExplorerView.SetRowCellValue(hitInfoPin.RowHandle, _winExplorerView.ColumnSet.CheckBoxColumn, !isPinSet);
                // Selection follows the new pin state: a row being pinned is selected, and a row
                // being unpinned is deselected.
                if (isPinSet)
                {
                    _winExplorerView.UnselectRow(hitInfoPin.RowHandle);
                }
                else
                {
                    _winExplorerView.SelectRow(hitInfoPin.RowHandle);
                }
                // Marking the event handled keeps the grid from also processing the click.
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
    
            // IsValid means only that no exception occurred; callers must check SelectedProduct to
            // know whether a product was hit.
            return (true, selectedProduct, productPdfUrl, productFolderUrl, productPageUrl);
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling mouse up event", ex);
            return (false, null, string.Empty, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Handles custom column sorting for favorites and preselected products
    /// </summary>
    /// <param name="e">Custom column sort event arguments</param>
    public void HandleCustomColumnSort(CustomColumnSortEventArgs e)
    {
        try
        {
            // The null-conditional operator keeps the log message from failing when no column is
            // attached.
            _logger.Debug("Handling custom column sort for column: " + e.Column?.FieldName);
            
            if (_winExplorerView == null)
                return;
    
            // If a row is not a ProductNew, the cast yields null and the next line throws, so the
            // catch block runs with Handled still false and the grid's default comparison applies.
            ProductNew product1 = e.RowObject1 as ProductNew;
            ProductNew product2 = e.RowObject2 as ProductNew;

            bool isProduct1Favorite = product1.IsFavorite;
            bool isProduct2Favorite = product2.IsFavorite;

            // Ordering priority is favorites, then preselected, then the column rules. For
            // example, a favorite compared with a non-favorite gets -1 and sorts first whatever
            // its name.
            if (isProduct1Favorite && !isProduct2Favorite)
            {
                e.Result = -1;
                e.Handled = true;
            }
            else if (!isProduct1Favorite && isProduct2Favorite)
            {
                e.Result = 1;
                e.Handled = true;
            }
            else
            {
                bool isProduct1PreSelected = product1.IsPreSelected;
                bool isProduct2PreSelected = product2.IsPreSelected;

                if (isProduct1PreSelected && !isProduct2PreSelected)
                {
                    e.Result = -1;
                    e.Handled = true;
                }
                else if (!isProduct1PreSelected && isProduct2PreSelected)
                {
                    e.Result = 1;
                    e.Handled = true;
                }
                else
                {
                    // Lowercasing makes the field name match case-insensitive. For columns other
                    // than name or category, pairs with equal favorite and preselected flags leave
                    // Handled false, so the grid sorts them itself.
                    if (e.Column.FieldName.ToLower().Equals("name"))
                    {
                        string value1 = product1.Name;
                        string value2 = product2.Name;

                        // Names containing "discontinue" go after all others, and pairs of the
                        // same kind use the culture-sensitive Comparer.Default. For example,
                        // "Alpha discontinue" against "Beta" gives 1, which places Alpha after
                        // Beta.
                        if (value1.Contains("discontinue") && value2.Contains("discontinue"))
                        {
                            e.Result = Comparer.Default.Compare(value1, value2);
                            e.Handled = true;
                        }
                        else if (value1.Contains("discontinue"))
                        {
                            e.Result = 1;
                            e.Handled = true;
                        }
                        else if (value2.Contains("discontinue"))
                        {
                            e.Result = -1;
                            e.Handled = true;
                        }
                        else
                        {
                            e.Result = Comparer.Default.Compare(value1, value2);
                            e.Handled = true;
                        }
                    }
                    else if (e.Column.FieldName.ToLower().Equals("category"))
                    {
                        string category1 = product1.Category;
                        string category2 = product2.Category;

                        // Categories containing the uppercase "REVIEW" are ordered the opposite
                        // way to discontinued names: they come before all other categories.
                        if (category1.Contains("REVIEW") && category2.Contains("REVIEW"))
                        {
                            e.Result = Comparer.Default.Compare(category1, category2);
                            e.Handled = true;
                        }
                        else if (category1.Contains("REVIEW"))
                        {
                            e.Result = -1;
                            e.Handled = true;
                        }
                        else if (category2.Contains("REVIEW"))
                        {
                            e.Result = 1;
                            e.Handled = true;
                        }
                        else
                        {
                            e.Result = Comparer.Default.Compare(category1, category2);
                            e.Handled = true;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A failure leaves Handled unset, so the grid falls back to its own comparison for
            // that pair.
            _logger.Error("Error handling custom column sort", ex);
        }
    }

    /// <summary>
    /// Handles context menu button clicks for favorites
    /// </summary>
    /// <param name="e">Context button click event arguments</param>
    /// <returns>True if event was handled</returns>
    public bool HandleContextButtonClick(ContextItemClickEventArgs e)
    {
        try
        {
            _logger.Debug("Handling context button click: " + e.Item?.Name);
            
            if (_winExplorerView == null)
                return false;

            // Only the favorites button is handled here; any other item returns false so the
            // caller can deal with it.
            if (e.Item.Name == "FavoritesContextButton")
            {
                if (e.DataItem == null)
                    return false;

                // DataItem is unboxed as the row handle; a value that is not an int throws, and
                // the catch block returns false.
                int row = (int)e.DataItem;
                ProductNew product = _winExplorerView.GetRow(row) as ProductNew;
                bool value = ((CheckContextButton)e.Item).Checked;

                // The service is called only when the button state differs from the product, so
                // repeated clicks do not add or remove the same favorite twice.
                if (value != product.IsFavorite)
                {
                    if (value)
                    {
                        _productService.AddProductToFavorites(product);
                    }
                    else
                    {
                        _productService.RemoveProductFromFavorites(product);
                    }
                }

                // Refreshing makes the view re-read its rows, so the button state and the
                // favorites-first ordering can reflect the change.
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
    /// Handles context button customization
    /// </summary>
    /// <param name="e">Customization event arguments</param>
    public void HandleContextButtonCustomize(WinExplorerViewContextButtonCustomizeEventArgs e)
    {
        try
        {
            _logger.Debug("Handling context button customize: " + e.Item?.Name);
            
            if (_winExplorerView == null)
                return;

            if (e.Item.Name == "FavoritesContextButton")
            {
                // If the row is not a ProductNew, the button keeps whatever checked state it
                // already has.
                ProductNew? product = _winExplorerView.GetRow(e.RowHandle) as ProductNew;
                if (product != null)
                {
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
    /// Handles selection changed events for products
    /// </summary>
    /// <param name="e">Selection changed event arguments</param>
    /// <param name="gridManager">Grid manager for coordination</param>
    /// <returns>A tuple containing the selected product count and display text</returns>
    public (int SelectedCount, string SelectionDisplayText) HandleSelectionChanged(
        SelectionChangedEventArgs e, 
        IGridManager gridManager)
    {
        try
        {
            _logger.Debug("Handling selection changed event...");
            
            // The selection comes from the grid manager, not from the event arguments; the manager
            // is notified before the display text is read, so the text follows that notification.
            var selectedProducts = gridManager.GetSelectedProducts();
            gridManager.OnSelectionChanged(selectedProducts);
            
            var selectionDisplayText = gridManager.GetSelectionCountDisplayText();
            
            return (selectedProducts.Count, selectionDisplayText);
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling selection changed event", ex);
            // On failure the caller gets a zero count and the text "0".
            return (0, "0");
        }
    }
}

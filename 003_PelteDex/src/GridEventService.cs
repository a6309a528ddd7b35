using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;
using System;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// Implementation of grid event service
/// </summary>
internal sealed partial class GridEventService : IGridEventService
{
    private readonly ILogger _logger;
    private readonly WinExplorerView _gridView;
    private readonly IFileService _fileService;
    private readonly IProductService _productService;

    internal GridEventService(ILogger logger, WinExplorerView gridView, IFileService fileService, IProductService productService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _gridView = gridView ?? throw new ArgumentNullException(nameof(gridView));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        _productService = productService ?? throw new ArgumentNullException(nameof(productService));
    }

    /// <summary>
    /// Handle mouse up event and context menu display (AB-80)
    /// </summary>
    public (bool Success, ProductNew Product, string ProductURL, string ProductDWG, string Command) HandleMouseUpEvent(MouseEventArgs e, PopupMenu sharedPopupMenu)
    {
        try
        {
            _logger.Debug("Handling mouse up event");

            ProductNew productNew = null;
            var commandProductDWG = string.Empty;
            var commandProductDWGNewLayout = string.Empty;
            var commandPaste = string.Empty;

            if (e.Button == MouseButtons.Right)
            {
                // The context menu is only shown when the product thumbnail is clicked
                WinExplorerViewHitInfo itemHitInfo = _gridView.CalcHitInfo(e.Location);
                bool isImageClicked = itemHitInfo.InItem && itemHitInfo.ItemInfo.ImageBounds.Contains(itemHitInfo.HitPoint);

                if (isImageClicked)
                {
                    // The screen point computed here is discarded; the popup below computes it
                    // again.
                    _gridView.GridControl.PointToScreen(e.Location);
                    var product = itemHitInfo.ItemInfo.Row.RowKey as ProductNew;
                    productNew = product;

                    // add attachment URL
                    commandProductDWG = $"https://products.example/download/attachment?pageId={product.ProductPageId}";

                    // add Layout URL
                    commandProductDWGNewLayout = $"https://products.example/layout?pageId={product.ProductPageId}";

                    // add copy and paste product
                    commandPaste = $"https://products.example/product?cmd=item&itmid={product.Id}";

                    // The backup link is only tried for products whose name contains
                    // CandidateProduct, and only when the download link cannot be reached
                    // remotely.
                    if (product.Name.Contains(CandidateProduct))
                    {

                        if (!_fileService.RemoteUrlExists(commandProductDWG))
                        {
                            // The download link always has its fixed prefix here, so this check
                            // passes whenever it is reached.
                            if (!string.IsNullOrEmpty(commandProductDWG))
                            {
                                commandProductDWG = _productService.GetProductUrlFromBackup(product);
                            }
                        }

                    }

                    // The popup opens before the caller receives the links in the returned tuple.
                    sharedPopupMenu.ShowPopup(_gridView.GridControl.PointToScreen(e.Location));
                }
            }

            // Check if the thumbnail checkbox is clicked
            var hitInfo = _gridView.CalcHitInfo(e.Location);
            if (hitInfo.HitTest == WinExplorerViewHitTest.Image)
            {
                var currentChecked = Convert.ToBoolean(_gridView.GetRowCellValue(hitInfo.RowHandle, _gridView.ColumnSet.CheckBoxColumn));
                _gridView.SetRowCellValue(hitInfo.RowHandle, _gridView.ColumnSet.CheckBoxColumn, !currentChecked);

                //AB-    clicked on the image for toggling the checkbox does not properly refresh the grid state
                if (currentChecked)
                {
                    _gridView.UnselectRow(hitInfo.RowHandle);
                }
                else
                {
                    _gridView.SelectRow(hitInfo.RowHandle);
                }

                // Marking the event handled keeps DevExpress from applying its own click
                // handling on top of the toggle.
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }

            // When the click misses the thumbnail, the product is null and all three links are
            // empty, yet Success is still true.
            return (true, productNew, commandProductDWG, commandProductDWGNewLayout, commandPaste);
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling mouse up event", ex);
            // Any failure returns false with no product, so the caller must check Success before
            // using the links.
            return (false, null, string.Empty, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Handle custom column sort
    /// AB-3 Favorite Sort Sorts the grid to show the favorites first inside the column set settings
    /// </summary>
    public void HandleCustomColumnSort(CustomColumnSortEventArgs e)
    {
        try
        {
            _logger.Debug("Handling custom column sort" + e.Column?.FieldName);

            if (_gridView == null)
            {

                return;
            }

            // Both row objects are assumed to be ProductNew; any other row type makes these null
            // and the exception is caught and logged, leaving the default comparison.
            var product1 = e.RowObject1 as ProductNew;
            var product2 = e.RowObject2 as ProductNew;

            // First priority: favorites
            bool favoriteComparison = product1.IsFavorite && !product2.IsFavorite;

            if (favoriteComparison)
            {
                e.Result = -1; // Product1 should come first
                e.Handled = true;
                return;
            }
            else if (!product1.IsFavorite && product2.IsFavorite)
            {
                e.Result = 1; // Product2 should come first
                e.Handled = true;
                return;
            }

            // Second priority: pre-selected items
            if (product1.IsPreSelected && !product2.IsPreSelected)
            {
                e.Result = -1;
                e.Handled = true;
                return;
            }
            else if (!product1.IsPreSelected && product2.IsPreSelected)
            {
                e.Result = 1;
                e.Handled = true;
                return;
            }

            bool productNameSort = e.Column.FieldName.ToLower().Equals("productname");

            // Third priority: product name
            if (productNameSort)
            {

                var name1 = product1.Name;
                var name2 = product2.Name;

                // Handle blank names consistently - always put them at the end
                bool name1HasContent = name1.Contains(CandidateProduct);
                bool name2HasContent = name2.Contains(CandidateProduct);

                // If both are blank, use normal comparison
                if (name1HasContent && name2HasContent)
                {
                    e.Result = Comparer.Default.Compare(name1, name2);
                    e.Handled = true;
                    return;
                }

                // If only name1 is blank, always put it at the end
                else if (name1HasContent)
                {
                    // Only name1 matches CandidateProduct, so returning 1 puts it after name2 in
                    // ascending order; in descending order the grid reverses the result.
                    e.Result = 1; // This ensures blank goes at end in ascending order
                    e.Handled = true;
                    return;
                }

                // If only name2 is blank, always put it at the end
                else if (name2HasContent)
                {
                    e.Result = -1; // This ensures blank goes at end in ascending order
                    e.Handled = true;
                    return;
                }

                // Neither is blank - normal comparison
                else
                {
                    e.Result = Comparer.Default.Compare(name1, name2);
                    e.Handled = true;
                }
            }
            else
            {
                // Fourth priority: product category
                bool productCategorySort = e.Column.FieldName.ToLower().Equals("productcategory");

                if (productCategorySort)
                {
                    var ccategory1 = product1.Category;
                    var ccategory2 = product2.Category;

                    // Handle blank product categorys consistently - always put them at the start
                    bool ccategory1HasContent = ccategory1.Contains("No ");
                    bool ccategory2HasContent = ccategory2.Contains("No ");

                    // If both are blank, use normal comparison
                    if (ccategory1HasContent && ccategory2HasContent)
                    {
                        e.Result = Comparer.Default.Compare(ccategory1, ccategory2);
                        e.Handled = true;
                    }

                    // If only product1 is blank, put it at the start
                    else if (ccategory1HasContent)
                    {
                        // Returning -1 puts category1 first in ascending order; descending order
                        // reverses it.
                        e.Result = -1; // This ensures blank goes at start in ascending order
                        e.Handled = true;
                    }

                    // If only product2 is blank, put it at the start
                    else if (ccategory2HasContent)
                    {
                        e.Result = 1; // This ensures blank goes at start in ascending order
                        e.Handled = true;
                    }

                    // Neither is blank - normal comparison
                    else
                    {
                        e.Result = Comparer.Default.Compare(ccategory1, ccategory2);
                        e.Handled = true;
                    }

                    // The return is reached only for the category column; any column other than
                    // product name or category ends without setting Handled, so the grid falls
                    // back to its default comparison after the favourite and preselection checks.
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling custom column sort", ex);
        }
    }

    /// <summary>
    /// Handle context button click
    /// </summary>
    public bool HandleContextButtonClick(ContextItemClickEventArgs e)
    {
        try
        {
            _logger.Debug("Handling context button click" + e.Item?.Name);

            if (_gridView == null)
                return false;

            if (e.Item.Name != CONTEXT_BUTTON_FAVORITE)
                return false;

            if (e.DataItem == null)
                return false;

            int rowHandle1;
            // DataItem holds the row handle of the clicked item.
            rowHandle1 = (int)e.DataItem;

            var product = _gridView.GetRow(rowHandle1) as ProductNew;

            var isChecked = ((CheckContextButton)e.Item).Checked;

            // The service is only called when the button state differs from the product, so a
            // repeated click with the same state does not add or remove twice.
            if (isChecked != product.IsFavorite)
            {
                if (isChecked)
                {
                    _productService.AddProductToFavorites(product);
                }
                else
                {
                    _productService.RemoveProductFromFavorites(product);
                }
            }

            //AB-33  Toggling the favorite icon while a descending sort is active does not reposition the newly favorite item at the first row on refresh. 
            _gridView.RefreshData();

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling context menu item check event", ex);
            return false;
        }
    }

    /// <summary>
    /// Handle WinExplorerViewContextButtonCustomize event
    /// </summary>
    public void HandleContextButtonCustomize(WinExplorerViewContextButtonCustomizeEventArgs e)
    {
        try
        {
            _logger.Debug("Handling context button customize" + e.Item?.Name);

            if (_gridView == null)
                return;

            if (e.Item.Name != CONTEXT_BUTTON_FAVORITE)
                return;

            var product = _gridView.GetRow(e.RowHandle) as ProductNew;
            if (product == null)
                return;

            ((CheckContextButton)e.Item).Checked = product.IsFavorite;
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling context button customize", ex);
        }
    }

    /// <summary>
    /// Handle selection changed event
    /// </summary>
    public (int SelectedCount, string DisplayText) HandleSelectionChanged(SelectionChangedEventArgs e, IGridManager gridManager)
    {
        try
        {
            _logger.Debug("Handling selection changed event");

            // The manager is told about the selection before the display text is read, so the text
            // reflects the new selection.
            var selectedProducts = gridManager.GetSelectedProducts();
            gridManager.OnSelectionChanged(selectedProducts);

            var displayText = gridManager.GetSelectionCountDisplayText();

            return (selectedProducts.Count, displayText);
        }
        catch (Exception ex)
        {
            _logger.Error("Error handling selection changed event", ex);
            // On failure the count is zero and the text shows an error instead of a count.
            return (0, "Error updating selection");
        }
    }
}

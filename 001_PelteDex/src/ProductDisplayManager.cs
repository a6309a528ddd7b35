/*
 * Draws product items in a DevExpress WinExplorer grid view and keeps product flags and toolbar
 * buttons in step with the user's actions. During custom drawing, RenderProductItem reads the
 * UpdateAvailable and State flags. The update and discontinuation methods set those same flags, so
 * changes show on the next repaint. Buttons and the context menu come from the caller through the
 * setter methods and stay null until set, so the button and menu methods do nothing before then.
 * Fonts are created and disposed here, and the display and state methods catch and log exceptions
 * instead of throwing.
 */
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.WinExplorer;
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;
using TelnoBex.Classes;

/// <summary>
/// Manages how products are displayed in the product browser
/// </summary>
internal sealed class ProductDisplayManager : IProductDisplayManager, IDisposable
{
    private readonly ILogger _logger;

    // UI Components references
    private BarButtonItem _btnLoad;
    /// <summary>
    /// Each button reference is null-checked wherever it is used, so any button may be passed as
    /// null to SetActionButtons.
    /// </summary>
    private BarButtonItem _btnReload;
    private BarButtonItem _btnUnload;
    private BarButtonItem _btnExplode;
    private BarButtonItem _btnUpdate;

    // Display properties
    private Font _productLabelFont;
    /// <summary>
    /// Caches item fonts keyed by size and style, so repeated draws reuse one Font instance per
    /// combination instead of creating one per item.
    /// </summary>
    private readonly ConcurrentDictionary<Tuple<float, FontStyle>, Font> _itemTextFonts = new ConcurrentDictionary<Tuple<float, FontStyle>, Font>();
    private Color _updateIndicatorColor = Color.Yellow;

    // Search highlighting
    private string[] _searchHighlightTerms;

    // Context menu
    private PopupMenu _productContextMenu;

    // Update indicator image
    private Image _updateIndicatorImage;

    internal ProductDisplayManager(ILogger logger)
    {
        // Every method logs without a null check, so a missing logger is rejected here rather than
        // failing later inside a draw call.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        // This font is owned by the manager: SetLabelFont replaces and disposes it, and Dispose
        // releases it.
        _productLabelFont = FontHelper.CreateFont("Tahoma", 8.25f, FontStyle.Regular);

        // The indicator image is loaded once here and shared by drawing and GetProductStatusIcon.
        LoadResources();
    }

    /// <summary>
    /// Renders a product item in the grid with proper styling and indicators
    /// </summary>
    public void RenderProductItem(WinExplorerViewCustomDrawItemEventArgs e, ProductNew product)
    {
        try
        {
            // The null check sits inside the try, so a warning is logged and drawing is skipped
            // without raising an exception to the grid.
            if (product == null || e == null)
            {
                _logger.Warning("Cannot render product item: product or event args is null");
                return;
            }

            _logger.Debug("Rendering product item: " + product.Name);

            // The default item painting runs first, and the calls below paint over it.
            e.Draw();

            if (product.UpdateAvailable)
            {
                // Draws the image, check box and text again and puts the update badge in the
                // image's bottom-left corner.
                this.DrawProduct(product, e, this._updateIndicatorImage);
            }
            
            if (!product.State) 
            {
                // The coral fill covers the whole item, so the item parts are redrawn on top of it
                // to stay visible.
                e.Cache.FillRectangle(Brushes.LightCoral, e.Bounds);
                
                this.DrawProduct(product, e, null);
            }
            
            // Swaps in a cached font of the same size and style, so the text appearance keeps the
            // same metrics and only the family changes.
            e.AppearanceText.Font = GetItemTextFont(e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
        }
        catch (Exception ex)
        {
            _logger.Error("Error rendering product item: " + product?.Name, ex);
        }
    }

    /// <summary>
    /// One Tahoma font per size and style, created on first use and disposed with the manager.
    /// </summary>
    private Font GetItemTextFont(float size, FontStyle style)
    {
        // Example: (8.25, Bold) creates a font on the first call and returns that same instance
        // afterwards, while (8.25, Regular) is a separate key and a separate font.
        return _itemTextFonts.GetOrAdd(Tuple.Create(size, style), key => FontHelper.CreateFont("Tahoma", key.Item1, key.Item2));
    }

    private void DrawProduct(ProductNew product, WinExplorerViewCustomDrawItemEventArgs e, Image image)
    {
        e.DrawItemImage();
        e.DrawItemCheckBox();
        e.DrawItemText();
        if (image != null)
        {
            // Anchors the badge to the image area's bottom edge: with a bottom of 120 and a
            // 16-pixel-high image, it is drawn at y 104.
            var point = new Point(e.ImageBounds.Left, e.ImageBounds.Bottom - image.Height);
            e.Cache.DrawImage(image, point);
        }
    }

    /// <summary>
    /// Updates the state of action buttons based on selection
    /// </summary>
    public void UpdateActionButtonState(int selectedCount, bool hasUpdates)
    {
        try
        {
            _logger.Debug($"Updating action button state: selectedCount={selectedCount}, hasUpdates={hasUpdates}");

            // Example: 3 selected with updates enables Load, Unload and Update and disables Reload
            // and Explode. A negative count also falls through to the final branch.
            if (selectedCount == 0)
            {
                // Disable all action buttons when nothing is selected
                if (_btnLoad != null) _btnLoad.Enabled = false;
                if (_btnReload != null) _btnReload.Enabled = false;
                if (_btnUnload != null) _btnUnload.Enabled = false;
                if (this._btnExplode != null) this._btnExplode.Enabled = false;
                if (_btnUpdate != null) _btnUpdate.Enabled = false;
            }
            else if (selectedCount == 1)
            {
                // Enable buttons when a single item is selected
                if (_btnLoad != null) _btnLoad.Enabled = true;
                if (_btnReload != null) _btnReload.Enabled = true;
                if (_btnUnload != null) _btnUnload.Enabled = true;
                if (_btnUpdate != null) _btnUpdate.Enabled = true;
                // Explode is available only when there are no pending updates, for single and
                // multiple selection alike.
                if (this._btnExplode != null) this._btnExplode.Enabled = !hasUpdates;
            }
            else
            {
                // Reload is only available for a single selection
                if (_btnLoad != null) _btnLoad.Enabled = true;
                if (_btnReload != null) _btnReload.Enabled = false;
                if (_btnUnload != null) _btnUnload.Enabled = true;
                if (_btnUpdate != null) _btnUpdate.Enabled = true;
                if (this._btnExplode != null) this._btnExplode.Enabled = !hasUpdates;
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error updating action button state", ex);
        }
    }

    /// <summary>
    /// Handles product selection changes
    /// </summary>
    public void OnProductSelectionChanged(ProductNew product, bool isSelected)
    {
        try
        {
            _logger.Debug($"Product selection changed: {product?.Name} = {isSelected}");

            if (product != null)
            {
                // A null product is ignored after the debug log, with no error raised.
                product.Selected = isSelected;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error handling selection change for product: {product?.Name}", ex);
        }
    }

    /// <summary>
    /// Handles product favorite status changes
    /// </summary>
    public void OnFavoriteStatusChanged(ProductNew product, bool isFavorite)
    {
        try
        {
            _logger.Debug($"Product favorite status changed: {product?.Name} = {isFavorite}");

            if (product != null)
            {
                // The flag is only set on the product, and nothing is redrawn here.
                product.IsFavorite = isFavorite;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error handling favorite change for product: {product?.Name}", ex);
        }
    }

    /// <summary>
    /// Updates product update available indicator
    /// </summary>
    public void UpdateProductUpdateIndicator(ProductNew product, bool hasUpdate)
    {
        try
        {
            if (product != null)
            {
                // RenderProductItem and GetProductStatusIcon read this flag, so the badge shows on
                // the next repaint.
                product.UpdateAvailable = hasUpdate;

                _logger.Debug($"Updated product update indicator: {product.Name} = {hasUpdate}");
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error updating update indicator for product: {product?.Name}", ex);
        }
    }

    /// <summary>
    /// Updates product discontinuation status
    /// </summary>
    public void UpdateProductDiscontinuationStatus(ProductNew product, bool isDiscontinued)
    {
        try
        {
            if (product != null)
            {
                // State holds the opposite of discontinued, and a false State makes
                // RenderProductItem fill the item in light coral.
                product.State = !isDiscontinued;

                _logger.Debug($"Updated product discontinuation status: {product.Name} = {isDiscontinued}");
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error updating discontinuation status for product: {product?.Name}", ex);
        }
    }

    /// <summary>
    /// Handles product image loaded event
    /// </summary>
    public void OnProductImageLoaded(ProductNew product, string imagePath)
    {
        try
        {
            // An empty or null path leaves the product's current ImageToShow unchanged.
            if (product != null && !string.IsNullOrEmpty(imagePath))
            {
                product.ImageToShow = imagePath;

                _logger.Debug($"Product image loaded: {product.Name} -> {imagePath}");
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Error handling image loaded for product: {product?.Name}", ex);
        }
    }

    /// <summary>
    /// Gets status icon image for product
    /// </summary>
    public Image GetProductStatusIcon(ProductNew product)
    {
        Image result;
        try
        {
            if (product == null) return null;

            // Returns the same badge image that RenderProductItem overlays, or null if the
            // resource failed to load.
            return product.UpdateAvailable ? this._updateIndicatorImage : null;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error getting status icon for product: {product?.Name}", ex);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Shows context menu for product at specified location
    /// </summary>
    public void ShowProductContextMenu(ProductNew product, Point location)
    {
        try
        {
            _logger.Debug($"Showing product context menu for: {product?.Name} at {location}");

            // Before SetContextMenu is called, the request is logged and then ignored.
            if (product == null || _productContextMenu == null)
            {
                // No product or context menu not available, no menu to show
                return;
            }

            _productContextMenu.ShowPopup(location);
        }
        catch (Exception ex)
        {
            _logger.Error($"Error showing context menu for product: {product?.Name}", ex);
        }
    }

    /// <summary>
    /// Updates display theme and colors
    /// </summary>
    public void UpdateDisplayTheme(string themeName)
    {
        try
        {
            _logger.Debug($"Updating display theme: {themeName}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error updating display theme: {themeName}", ex);
        }
    }

    /// <summary>
    /// Highlights search results in product name
    /// </summary>
    public void HighlightSearchResults(ProductNew product, string[] searchTerms)
    {
        try
        {
            // Stores the array reference, and passing null has the same effect as
            // ClearSearchHighlights.
            _searchHighlightTerms = searchTerms;

            // Null terms are logged as an empty list, so string.Join never gets a null array.
            _logger.Debug($"Highlighting search results for product name: {string.Join(", ", searchTerms ?? new string[0])}");
        }
        catch (Exception ex)
        {
            _logger.Error("Error highlighting search results", ex);
        }
    }

    /// <summary>
    /// Clears search highlighting
    /// </summary>
    public void ClearSearchHighlights()
    {
        try
        {
            _searchHighlightTerms = null;

            _logger.Debug("Clearing search highlights");
        }
        catch (Exception ex)
        {
            _logger.Error("Error clearing search highlights", ex);
        }
    }

    /// <summary>
    /// Loads required resources (images, etc.)
    /// </summary>
    private void LoadResources()
    {
        try
        {
            // If loading fails, the image stays null. DrawProduct then skips the overlay, and
            // GetProductStatusIcon returns null.
            this._updateIndicatorImage = PelteDex.Properties.Resources.info_16x16;
        }
        catch (Exception ex)
        {
            _logger.Error("Error loading product display resources", ex);
            _updateIndicatorImage = null;
        }
    }

    // ===============================================
    // Public Setter Methods for UI Components
    // ===============================================

    /// <summary>
    /// Sets action button references.
    /// </summary>
    public void SetActionButtons(BarButtonItem btnLoad, BarButtonItem btnReload, BarButtonItem btnUnload, BarButtonItem btnExplode, BarButtonItem btnUpdate)
    {
        this._btnLoad = btnLoad;
        this._btnReload = btnReload;
        this._btnUnload = btnUnload;
        this._btnExplode = btnExplode;
        this._btnUpdate = btnUpdate;
        _logger.Debug("UI components set in ProductDisplayManager");
    }

    /// <summary>
    /// Sets context menu reference.
    /// </summary>
    public void SetContextMenu(PopupMenu popup)
    {
        _productContextMenu = popup;

        _logger.Debug("Context menu set in ProductDisplayManager");
    }

    /// <summary>
    /// Sets the product label font.
    /// </summary>
    public void SetLabelFont(Font font)
    {
        if(font != null)
        {
            _productLabelFont?.Dispose();
            // Stores a copy, so the caller can dispose its own font, and disposes the previous
            // font first so it is not leaked.
            _productLabelFont = new Font(font, font.Style);
            _logger.Debug($"Display font set: {font.Name} {font.Size}pt");
        }
    }

    /// <summary>
    /// Sets the highlight color.
    /// </summary>
    public void SetHighlightColor(Color color)
    {
        _updateIndicatorColor = color;
        _logger.Debug($"Update indicator color set: {color}");
    }

    /// <summary>
    /// Disposes resources
    /// </summary>
    public void Dispose()
    {
        try
        {
            // Only the fonts are owned and disposed; buttons, menu and badge image are released by
            // reference without being disposed, since they belong to the caller or the resources.
            _productLabelFont?.Dispose();
            _productLabelFont = null;
            // Each cached font is disposed and the cache is emptied, so a later GetItemTextFont
            // call would create fresh fonts instead of returning disposed ones.
            foreach (Font itemFont in _itemTextFonts.Values)
            {
                itemFont.Dispose();
            }
            _itemTextFonts.Clear();
            _btnLoad = null;
            _btnReload = null;
            _btnUnload = null;
            _btnExplode = null;
            _btnUpdate = null;
            _productContextMenu = null;
            _searchHighlightTerms = null;
            _updateIndicatorImage = null;

            _logger.Debug("ProductDisplayManager disposed");
        }
        catch (Exception ex)
        {
            _logger.Error("Error disposing ProductDisplayManager", ex);
        }
    }
}

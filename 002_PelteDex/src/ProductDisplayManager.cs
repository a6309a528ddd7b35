/// <summary>
/// Draws product tiles in a DevExpress WinExplorer grid view and keeps product action buttons, a
/// popup menu and item fonts in step with product state. After construction, host code passes in
/// the bar buttons and popup menu through the Assign methods. Until then, button updates and menu
/// display skip the missing items. Setter methods write flags such as UpdateAvailable and State
/// onto the product, and RenderProductItem reads those two flags back while drawing. Most public
/// methods catch and log exceptions instead of passing them to the caller.
/// </summary>
internal sealed class ProductDisplayManager : PelteDex.RenraBex.RenraBex.Interfaces.Managers.IProductDisplayManager, System.IDisposable {
    private readonly PelteDex.RenraBex.RenraBex.Core.Utils.ILogger _logger;
    /// <summary>
    /// Created in the constructor and replaced by ApplyDisplayFont, which disposes the previous
    /// instance first.
    /// </summary>
    private System.Drawing.Font _displayFont;
    private DevExpress.XtraBars.BarButtonItem _favoritesButton;
    private DevExpress.XtraBars.BarButtonItem _detailsButton;
    private DevExpress.XtraBars.BarButtonItem _sampleButton;
    private DevExpress.XtraBars.BarButtonItem _quoteButton;
    private DevExpress.XtraBars.BarButtonItem _notifyButton;
    private System.Drawing.Color _highlightColor = System.Drawing.Color.Yellow;
    /// <summary>
    /// Holds the array from the last HighlightSearchResults call, or null once
    /// ClearSearchHighlights or Dispose runs.
    /// </summary>
    private string[] _searchTerms;
    private DevExpress.XtraBars.PopupMenu _contextMenu;
    /// <summary>
    /// Set by LoadPropertyIcon and stays null if loading the resource throws; rendering and
    /// GetProductStatusIcon both handle null.
    /// </summary>
    private System.Drawing.Image _statusIcon;
    /// <summary>
    /// Caches item text fonts keyed by size and style. For example, (9f, Bold) is built on first
    /// use and reused afterwards. This instance owns every font in the cache and disposes them in
    /// Dispose.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<System.Tuple<float, System.Drawing.FontStyle>, System.Drawing.Font> _itemTextFonts = new System.Collections.Generic.Dictionary<System.Tuple<float, System.Drawing.FontStyle>, System.Drawing.Font>();
    internal ProductDisplayManager(PelteDex.RenraBex.RenraBex.Core.Utils.ILogger logger) {
        // Every method logs through _logger without a null check, so a null logger is rejected
        // here.
        _logger = logger ?? throw new System.ArgumentNullException(nameof(logger));
        _displayFont = FontHelper.CreateFont("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular);
        // Runs after _logger is assigned because its catch block logs through it.
        LoadPropertyIcon();
    }
    public void RenderProductItem(DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewCustomDrawItemEventArgs e, TelnoBex.Classes.ProductNew product) {
        try {
            if (product == null || e == null) {
                _logger.Warning("RenderProductItem: Invalid parameters");
                return;
            }
            _logger.Debug(StringTable.bwk(-1962544615) + product.Name);
            // Paints the default item first, and the branches below paint over it.
            e.Draw();
            if (product.UpdateAvailable) {
                System.Drawing.Image icon = _statusIcon;
                e.DrawItemImage();
                e.DrawItemCheckBox();
                e.DrawItemText();
                if (icon != null) {
                    // Places the icon at the lower-left corner of the image area. For example,
                    // with image Left=10, Bottom=58 and a 16-pixel-high icon, it is drawn at (10,
                    // 42).
                    System.Drawing.Point point = new System.Drawing.Point(e.ImageBounds.Left, e.ImageBounds.Bottom - icon.Height);
                    e.Cache.DrawImage(icon, point);
                }
            }
            if (!product.State) {
                // The fill covers everything drawn so far in the item bounds, so image, checkbox
                // and text are redrawn on top. When both flags hold, this also covers the status
                // icon drawn above.
                e.Cache.FillRectangle(System.Drawing.Brushes.LightCoral, e.Bounds);
                e.DrawItemImage();
                e.DrawItemCheckBox();
                e.DrawItemText();
            }
            // This runs after this item's text has been drawn. It swaps in a cached font of the
            // same size and style, so repeated draws reuse one Font object instead of creating one
            // each time.
            e.AppearanceText.Font = GetItemTextFont(e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
        } catch (System.Exception ex) {
            _logger.Error("Error rendering product item: " + product?.Name, ex);
        }
    }
    /// <summary>
    /// Action 0 disables all five buttons and ignores enabled. Action 1 enables favorites, details,
    /// sample and notify. Any other value does the same except that details is disabled. For every
    /// action except 0, quote is the inverse of enabled. For example, action=2 with enabled=true
    /// gives favorites, sample and notify enabled, and details and quote disabled. Each button is
    /// null-checked because AssignActionButtons may not have run or may have been given nulls.
    /// </summary>
    public void UpdateActionButtonState(int action, bool enabled) {
        try {
            _logger.Debug($"UpdateActionButtonState: action={action}, enabled={enabled}");
            if (action == 0) {
                if (_favoritesButton != null) {
                    _favoritesButton.Enabled = false;
                }
                if (_detailsButton != null) {
                    _detailsButton.Enabled = false;
                }
                if (_sampleButton != null) {
                    _sampleButton.Enabled = false;
                }
                if (_quoteButton != null) {
                    _quoteButton.Enabled = false;
                }
                if (_notifyButton != null) {
                    _notifyButton.Enabled = false;
                }
            } else if (action == 1) {
                if (_favoritesButton != null) {
                    _favoritesButton.Enabled = true;
                }
                if (_detailsButton != null) {
                    _detailsButton.Enabled = true;
                }
                if (_sampleButton != null) {
                    _sampleButton.Enabled = true;
                }
                if (_notifyButton != null) {
                    _notifyButton.Enabled = true;
                }
                if (_quoteButton != null) {
                    _quoteButton.Enabled = !enabled;
                }
            } else {
                if (_favoritesButton != null) {
                    _favoritesButton.Enabled = true;
                }
                if (_detailsButton != null) {
                    _detailsButton.Enabled = false;
                }
                if (_sampleButton != null) {
                    _sampleButton.Enabled = true;
                }
                if (_notifyButton != null) {
                    _notifyButton.Enabled = true;
                }
                if (_quoteButton != null) {
                    _quoteButton.Enabled = !enabled;
                }
            }
        } catch (System.Exception ex) {
            _logger.Error("Error updating action button state", ex);
        }
    }
    public void OnProductSelectionChanged(TelnoBex.Classes.ProductNew product, bool isSelected) {
        try {
            _logger.Debug($"OnProductSelectionChanged: {product?.Name}, selected={isSelected}");
            // A null product is logged and otherwise ignored.
            if (product != null) {
                product.Selected = isSelected;
            }
        } catch (System.Exception ex) {
            _logger.Error("Error handling product selection change: " + product?.Name, ex);
        }
    }
    public void OnFavoriteStatusChanged(TelnoBex.Classes.ProductNew product, bool isFavorite) {
        try {
            _logger.Debug($"OnFavoriteStatusChanged: {product?.Name}, favorite={isFavorite}");
            if (product != null) {
                product.IsFavorite = isFavorite;
            }
        } catch (System.Exception ex) {
            _logger.Error("Error handling favorite status change: " + product?.Name, ex);
        }
    }
    /// <summary>
    /// Only sets the flag. The tile shows the change the next time RenderProductItem runs for it.
    /// </summary>
    public void UpdateProductUpdateIndicator(TelnoBex.Classes.ProductNew product, bool hasUpdate) {
        try {
            if (product != null) {
                product.UpdateAvailable = hasUpdate;
                _logger.Debug($"Updated update indicator for {product.Name}: {hasUpdate}");
            }
        } catch (System.Exception ex) {
            _logger.Error("Error updating product update indicator: " + product?.Name, ex);
        }
    }
    public void UpdateProductDiscontinuationStatus(TelnoBex.Classes.ProductNew product, bool isDiscontinued) {
        try {
            if (product != null) {
                // State stores the inverse of isDiscontinued. Rendering reads !State as the
                // discontinued condition.
                product.State = !isDiscontinued;
                _logger.Debug($"Updated discontinuation status for {product.Name}: {isDiscontinued}");
            }
        } catch (System.Exception ex) {
            _logger.Error("Error updating product discontinuation status: " + product?.Name, ex);
        }
    }
    public void OnProductImageLoaded(TelnoBex.Classes.ProductNew product, string imagePath) {
        try {
            // A null or empty path leaves the existing ImageToShow unchanged.
            if (product != null && !string.IsNullOrEmpty(imagePath)) {
                product.ImageToShow = imagePath;
                _logger.Debug("Image loaded for " + product.Name + ": " + imagePath);
            }
        } catch (System.Exception ex) {
            _logger.Error("Error handling product image load: " + product?.Name, ex);
        }
    }
    public System.Drawing.Image GetProductStatusIcon(TelnoBex.Classes.ProductNew product) {
        try {
            if (product == null) {
                return null;
            }
            // Returns the shared icon instance held in _statusIcon. The result is null when there
            // is no pending update or when the icon failed to load.
            return product.UpdateAvailable ? _statusIcon : null;
        } catch (System.Exception ex) {
            _logger.Error("Error getting product status icon: " + product?.Name, ex);
            return null;
        }
    }
    public void ShowProductContextMenu(TelnoBex.Classes.ProductNew product, System.Drawing.Point location) {
        try {
            _logger.Debug($"ShowProductContextMenu: {product?.Name}, location={location}");
            // The product only gates the call and is not passed to the menu. The menu is shown
            // only once AssignContextMenu has supplied it.
            if (product == null || _contextMenu == null) {
                return;
            }
            _contextMenu.ShowPopup(location);
        } catch (System.Exception ex) {
            _logger.Error("Error showing product context menu: " + product?.Name, ex);
        }
    }
    public void UpdateDisplayTheme(string themeId) {
        try {
            _logger.Debug("UpdateDisplayTheme: " + themeId);
        } catch (System.Exception ex) {
            _logger.Error("Error updating display theme: " + themeId, ex);
        }
    }
    public void HighlightSearchResults(TelnoBex.Classes.ProductNew product, string[] searchTerms) {
        try {
            // The array reference is stored as given, including null. A null value is logged as an
            // empty list.
            _searchTerms = searchTerms;
            _logger.Debug("HighlightSearchResults: " + string.Join(StringTable.bwk(-1962640706), searchTerms ?? new string[0]));
        } catch (System.Exception ex) {
            _logger.Error("Error highlighting search results", ex);
        }
    }
    public void ClearSearchHighlights() {
        try {
            _searchTerms = null;
            _logger.Debug("Clearing search highlights");
        } catch (System.Exception ex) {
            _logger.Error("Error clearing search highlights", ex);
        }
    }
    /// <summary>
    /// Tuple keys compare by value, so a later request with the same size and style returns the
    /// same instance. Callers must not dispose the returned font because the cache still holds it.
    /// </summary>
    private System.Drawing.Font GetItemTextFont(float size, System.Drawing.FontStyle style) {
        System.Tuple<float, System.Drawing.FontStyle> key = System.Tuple.Create(size, style);
        System.Drawing.Font font;
        if (!_itemTextFonts.TryGetValue(key, out font)) {
            font = FontHelper.CreateFont("Segoe UI", size, style);
            _itemTextFonts[key] = font;
        }
        return font;
    }
    private void LoadPropertyIcon() {
        try {
            // If reading the resource throws, the catch leaves the icon null and drawing simply
            // omits it.
            _statusIcon = PelteDex.Properties.Resources.info_16x16;
        } catch (System.Exception ex) {
            _logger.Error("Error loading property icon", ex);
            _statusIcon = null;
        }
    }
    /// <summary>
    /// Any argument may be null. This class neither creates nor disposes these buttons.
    /// </summary>
    public void AssignActionButtons(DevExpress.XtraBars.BarButtonItem favorites, DevExpress.XtraBars.BarButtonItem details, DevExpress.XtraBars.BarButtonItem sample, DevExpress.XtraBars.BarButtonItem quote, DevExpress.XtraBars.BarButtonItem notify) {
        _favoritesButton = favorites;
        _detailsButton = details;
        _sampleButton = sample;
        _quoteButton = quote;
        _notifyButton = notify;
        _logger.Debug("SetActionButtons: Action buttons configured");
    }
    public void AssignContextMenu(DevExpress.XtraBars.PopupMenu contextMenu) {
        _contextMenu = contextMenu;
        _logger.Debug("SetContextMenu: Context menu configured");
    }
    public void ApplyDisplayFont(System.Drawing.Font font) {
        if (font != null) {
            _displayFont?.Dispose();
            // Stores a copy so the caller keeps ownership of the font it passed in. A null font is
            // ignored, and the current font is kept.
            _displayFont = new System.Drawing.Font(font, font.Style);
            _logger.Debug($"SetFont: {font.Name}, {font.Size}pt");
        }
    }
    public void ApplyHighlightColor(System.Drawing.Color color) {
        _highlightColor = color;
        _logger.Debug($"SetHighlightColor: {color}");
    }
    /// <summary>
    /// Only the fonts are disposed here. Buttons, menu and icon references are just dropped, because
    /// they are not created by this class.
    /// </summary>
    public void Dispose() {
        try {
            _displayFont?.Dispose();
            _displayFont = null;
            // Fonts given to item appearances by GetItemTextFont are disposed here, so the view
            // should stop drawing through this instance first.
            foreach (System.Drawing.Font itemFont in _itemTextFonts.Values) {
                itemFont.Dispose();
            }
            // Clearing the cache after disposal means a later GetItemTextFont call builds new
            // fonts instead of returning disposed ones.
            _itemTextFonts.Clear();
            _favoritesButton = null;
            _detailsButton = null;
            _sampleButton = null;
            _quoteButton = null;
            _notifyButton = null;
            _contextMenu = null;
            _searchTerms = null;
            _statusIcon = null;
            _logger.Debug("ProductDisplayManager: Disposed");
        } catch (System.Exception ex) {
            _logger.Error("Error disposing ProductDisplayManager", ex);
        }
    }
}

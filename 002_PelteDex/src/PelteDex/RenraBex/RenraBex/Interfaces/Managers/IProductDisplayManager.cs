using System.Drawing;
using System.IO;
using Autodesk.Revit.DB;
using DevExpress.Utils;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.WinExplorer;
using TelnoBex.Classes;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;


namespace PelteDex.RenraBex.RenraBex.Interfaces.Managers
{
    /// <summary>
    /// Interface for managing product display and visualization in the grid
    /// </summary>
    public interface IProductDisplayManager
    {
        /// <summary>
        /// Updates the display of a specific product item in the grid
        /// </summary>
        /// <param name="e">Custom draw event arguments</param>
        /// <param name="product">Product to render</param>
        void RenderProductItem(WinExplorerViewCustomDrawItemEventArgs e, ProductNew product);

        /// <summary>
        /// Updates the action button state based on selection and mode
        /// </summary>
        /// <param name="selectionCount">Number of selected items</param>
        /// <param name="isOfflineMode">Whether in offline mode</param>
        void UpdateActionButtonState(int selectionCount, bool isOfflineMode);

        /// <summary>
        /// Handles product selection changes
        /// </summary>
        /// <param name="product">Product that was selected/deselected</param>
        /// <param name="isSelected">Whether product is now selected</param>
        void OnProductSelectionChanged(ProductNew product, bool isSelected);

        /// <summary>
        /// Handles favorite status changes
        /// </summary>
        /// <param name="product">Product that changed</param>
        /// <param name="isFavorite">New favorite status</param>
        void OnFavoriteStatusChanged(ProductNew product, bool isFavorite);

        /// <summary>
        /// Updates visual indicators for product update availability
        /// </summary>
        /// <param name="product">Product to update</param>
        /// <param name="hasUpdate">Whether update is available</param>
        void UpdateProductUpdateIndicator(ProductNew product, bool hasUpdate);

        /// <summary>
        /// Updates visual indicators for product discontinuation status
        /// </summary>
        /// <param name="product">Product to update</param>
        /// <param name="isDiscontinued">Whether product is discontinued</param>
        void UpdateProductDiscontinuationStatus(ProductNew product, bool isDiscontinued);

        /// <summary>
        /// Handles product image loading completion
        /// </summary>
        /// <param name="product">Product that loaded</param>
        /// <param name="imagePath">Path to loaded image</param>
        void OnProductImageLoaded(ProductNew product, string imagePath);
 
        /// <summary>
        /// Gets appropriate status icon for product
        /// </summary>
        /// <param name="product">Product to get icon for</param>
        /// <returns>Status icon image</returns>
        Image GetProductStatusIcon(ProductNew product);

        /// <summary>
        /// Shows context menu for product items
        /// </summary>
        /// <param name="product">Product context</param>
        /// <param name="location">Context menu location</param>
        void ShowProductContextMenu(ProductNew product, System.Drawing.Point location);

        /// <summary>
        /// Updates display theme colors
        /// </summary>
        /// <param name="themeName">Name of theme to apply</param>
        void UpdateDisplayTheme(string themeName);

        /// <summary>
        /// Highlights search terms in product display
        /// </summary>
        /// <param name="product">Product to update</param>
        /// <param name="searchTerms">Terms to highlight</param>
        void HighlightSearchResults(ProductNew product, string[] searchTerms);

        /// <summary>
        /// Clears search highlighting
        /// </summary>
        void ClearSearchHighlights();
    }
}

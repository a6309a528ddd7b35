using System;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for drawing services, providing methods for rendering UI elements
    /// </summary>
    public interface IDrawingService
    {
        /// <summary>
        /// Draws a grid item with the product information
        /// </summary>
        /// <param name="e">Custom draw event arguments</param>
        /// <param name="product">The product information to render</param>
        /// <param name="fontName">Name of the font to use for text rendering</param>
        void DrawGridItem(WinExplorerViewCustomDrawItemEventArgs e, ProductNew product, string fontName);

        /// <summary>
        /// Draws the update available indicator for products that have updates
        /// </summary>
        /// <param name="e">Custom draw event arguments</param>
        /// <param name="infoIcon">The information icon image</param>
        void DrawUpdateAvailableIndicator(WinExplorerViewCustomDrawItemEventArgs e, Image infoIcon);

        /// <summary>
        /// Draws discontinuation and new product indicators
        /// </summary>
        /// <param name="e">Custom draw event arguments</param>
        void DrawProductStateIndicator(WinExplorerViewCustomDrawItemEventArgs e);

        /// <summary>
        /// Applies custom font to a WinExplorer column
        /// </summary>
        /// <param name="e">Custom draw event arguments</param>
        /// <param name="fontName">Name of the font to apply</param>
        void ApplyCustomFont(WinExplorerViewCustomDrawItemEventArgs e, String fontName);
    }
}

/*
 * Declares the custom-draw steps for a WinExplorer grid item; ProductDrawingService applies the
 * font, draws the default item, then adds the indicators.
 */
namespace PelteDex.RenraBex.RenraBex.Interfaces.Services;

using System.Drawing;

using DevExpress.XtraGrid.Views.WinExplorer;



// Interface for drawing-related operations
public interface IDrawingService
{
  void DrawGridItem(WinExplorerViewCustomDrawItemEventArgs e, TelnoBex.Classes.ProductNew product, string customFont);



  void DrawUpdateAvailableIndicator(WinExplorerViewCustomDrawItemEventArgs e, Image infoIcon);



  /// <summary>
  /// ProductDrawingService fills the item bounds first, then redraws image, checkbox and text on
  /// top.
  /// </summary>
  void DrawProductStateIndicator(WinExplorerViewCustomDrawItemEventArgs e);



  void ApplyCustomFont(WinExplorerViewCustomDrawItemEventArgs e, string fontName);
}
// public interface IDrawingService

using System;
using System.Drawing;

using DevExpress.XtraGrid.Views.WinExplorer;

using PelteDex.Properties;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;

using TelnoBex.Classes;

using PelteDex.RenraBex.RenraBex.Core.Utils;



/// <summary>
/// Draws WinExplorer product tiles: the default tile, an info icon when an update is available, and
/// a coral background for inactive products. Each method catches and logs its own exceptions, so a
/// drawing error never leaves the paint handler.
/// </summary>
internal sealed class ProductDrawingService : IDrawingService
{
  private readonly ILogger Logger;
  private readonly WinExplorerView _gridView;



  internal ProductDrawingService(ILogger logger, WinExplorerView gridView)
  {
    this.Logger = logger ?? throw new ArgumentNullException(nameof(logger));
    this._gridView = gridView ?? throw new ArgumentNullException(nameof(gridView));
  }



  public void DrawGridItem(WinExplorerViewCustomDrawItemEventArgs e, ProductNew product, string customFont)
  {
    try
    {
      this.Logger.Debug("\nResource Gui: " + product?.Name);

      // Apply the custom font first, so the text drawn below uses it
      this.ApplyCustomFont(e, customFont);

      // Draw the item with the default settings
      e.Draw();

      // The default tile is drawn before this check, so a null product still shows a plain tile.
      if (product == null) return;

      // draw the info icon at the bottom left corner of the image area.
      if (product != null && product.UpdateAvailable)
      {
        Bitmap infoIcon = Resources.info_16x16;
        this.DrawUpdateAvailableIndicator(e, infoIcon);
      }

      // draw the product state indicator
      if (product != null && product.State == false)
      {
        // This runs after the update icon. Its fill covers the whole tile bounds, including the
        // area where that icon was drawn.
        this.DrawProductStateIndicator(e);
      }
    }
    catch (Exception ex)
    {
      this.Logger.Error("An error occurred in GridView_CustomDrawItem", ex);
    }
  }
  // public void DrawGridItem(WinExplorerViewCustomDrawItemEventArgs e, ProductNew product, string customFont)



  public void DrawUpdateAvailableIndicator(WinExplorerViewCustomDrawItemEventArgs e, Image infoIcon)
  {
    Rectangle itemBounds;
    try
    {
      this.Logger.Debug("DrawUpdateAvailableIndicator");
      e.DrawItemImage();
      e.DrawItemCheckBox();
      e.DrawItemText();

      itemBounds = e.ImageBounds;
      // Bottom-left of the image area. For example, image bottom 120 with a 16 px icon places the
      // icon's top at y = 104.
      Point iconPosition = new(itemBounds.Left, itemBounds.Bottom - infoIcon.Height);
      e.Cache.DrawImage(infoIcon, iconPosition);
    }
    catch (Exception ex)
    {
      this.Logger.Error("", ex);
    }
  }
  // public void DrawUpdateAvailableIndicator(WinExplorerViewCustomDrawItemEventArgs e, Image infoIcon)



  public void DrawProductStateIndicator(WinExplorerViewCustomDrawItemEventArgs e)
  {
    try
    {
      this.Logger.Debug("DrawProductStateIndicator");

      // The background is filled first and the content is then redrawn on top, so the image and
      // text stay visible over the colour.
      e.Cache.FillRectangle(Brushes.LightCoral, e.Bounds);

      e.DrawItemImage();
      e.DrawItemCheckBox();
      e.DrawItemText();
    }
    catch (Exception ex)
    {
      this.Logger.Error("", ex);
    }
  }
  // public void DrawProductStateIndicator(WinExplorerViewCustomDrawItemEventArgs e)



  public void ApplyCustomFont(WinExplorerViewCustomDrawItemEventArgs e, string fontName)
  {
    try
    {
      this.Logger.Debug("ApplyCustomFont: " + fontName);
      // Only the family changes; the current size and style are kept.
      e.AppearanceText.Font = new Font(fontName, e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
    }
    catch (Exception ex)
    {
      this.Logger.Error("", ex);
    }
  }
  // public void ApplyCustomFont(WinExplorerViewCustomDrawItemEventArgs e, string fontName)

}
// internal sealed class ProductDrawingService : IDrawingService

// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewCustomDrawItemEventArgs: lets a handler draw one item, in whole (Draw) or in parts.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public class WinExplorerViewCustomDrawItemEventArgs : EventArgs
    {
        private readonly WinExplorerView view;

        public WinExplorerViewCustomDrawItemEventArgs(WinExplorerView view, int rowHandle, Graphics graphics, Rectangle bounds, bool selected)
        {
            this.view = view;
            Graphics = graphics;
            Bounds = bounds;
            Cache = new GraphicsCache(graphics);
            ItemInfo = new WinExplorerItemViewInfo(view, rowHandle, bounds, selected);
        }

        public WinExplorerItemViewInfo ItemInfo { get; }
        public Graphics Graphics { get; }
        public GraphicsCache Cache { get; }
        public Rectangle Bounds { get; }
        public int RowHandle => ItemInfo.Row.RowHandle;
        public bool Handled { get; set; }
        public AppearanceObject AppearanceText { get; } = new AppearanceObject();
        public Rectangle ImageBounds => view.ImageBounds(RowHandle, Bounds);
        public Rectangle CheckBoxBounds => view.CheckBoxBounds(Bounds);

        /// <summary>Draws the whole item as the view would, and marks the event handled.</summary>
        public void Draw()
        {
            view.DrawItemBackground(Graphics, RowHandle, Bounds, ItemInfo.IsSelected);
            DrawItemImage();
            DrawItemCheckBox();
            DrawItemText();
            Handled = true;
        }

        public void DrawItemImage() => view.DrawItemImage(Graphics, RowHandle, Bounds);
        public void DrawItemCheckBox() => view.DrawItemCheckBox(Graphics, RowHandle, Bounds);
        public void DrawItemText() => view.DrawItemText(Graphics, RowHandle, Bounds, ItemInfo.IsSelected, AppearanceText);
    }
}

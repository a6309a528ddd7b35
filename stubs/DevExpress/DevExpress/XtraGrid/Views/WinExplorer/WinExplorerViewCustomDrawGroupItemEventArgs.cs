// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewCustomDrawGroupItemEventArgs: lets a handler draw one group caption, in whole or in parts.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public class WinExplorerViewCustomDrawGroupItemEventArgs : EventArgs
    {
        private readonly WinExplorerView view;

        public WinExplorerViewCustomDrawGroupItemEventArgs(WinExplorerView view, int rowHandle, string text, bool expanded, Graphics graphics, Rectangle bounds)
        {
            this.view = view;
            RowHandle = rowHandle; Text = text; Expanded = expanded; Graphics = graphics; Bounds = bounds;
            Cache = new GraphicsCache(graphics);
        }

        public int RowHandle { get; }
        public string Text { get; set; }
        public bool Expanded { get; }
        public Graphics Graphics { get; }
        public GraphicsCache Cache { get; }
        public Rectangle Bounds { get; }
        public bool Handled { get; set; }
        public AppearanceObject AppearanceText { get; } = new AppearanceObject();

        public void Draw() { DrawGroupBackground(); DrawGroupCaptionButton(); DrawGroupCaption(); DrawGroupCaptionLine(); Handled = true; }
        public void DrawGroupBackground() => Graphics.FillRectangle(System.Drawing.SystemBrushes.Window, Bounds);
        public void DrawGroupCaption() => view.DrawGroupCaption(Graphics, Text, Bounds, AppearanceText);
        public void DrawGroupCaptionButton() => view.DrawGroupCaptionButton(Graphics, Expanded, Bounds);
        public void DrawGroupCaptionLine() => view.DrawGroupCaptionLine(Graphics, Bounds);
    }
}

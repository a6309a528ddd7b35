// Stand-in for DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs: lets a handler change the appearance of (or draw) one element of a view.
using System;
using System.Drawing;
using DevExpress.Utils;
namespace DevExpress.XtraGrid.Views.Base
{
    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance)
        { Graphics = graphics; Bounds = bounds; Appearance = appearance ?? new AppearanceObject(); }
        public Graphics Graphics { get; }
        public GraphicsCache Cache => new GraphicsCache(Graphics);
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }
}

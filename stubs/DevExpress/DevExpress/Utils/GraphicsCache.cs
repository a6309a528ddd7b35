// Stand-in for DevExpress.Utils.GraphicsCache: drawing helpers over a Graphics.
using System.Drawing;

namespace DevExpress.Utils
{
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; }
        public void DrawImage(Image image, Point location) => Graphics.DrawImage(image, location);
        public void DrawImage(Image image, Rectangle bounds) => Graphics.DrawImage(image, bounds);
        public void FillRectangle(Brush brush, Rectangle bounds) => Graphics.FillRectangle(brush, bounds);
        public void FillRectangle(Color color, Rectangle bounds) { using (var b = new SolidBrush(color)) Graphics.FillRectangle(b, bounds); }
        public void DrawRectangle(Pen pen, Rectangle bounds) => Graphics.DrawRectangle(pen, bounds);
        public void DrawString(string text, Font font, Brush brush, Rectangle bounds) => Graphics.DrawString(text, font, brush, bounds);
        public Brush GetSolidBrush(Color color) => new SolidBrush(color);
    }
}

// Stand-in for DevExpress.XtraEditors.CustomDrawButtonEventArgs: lets a handler draw an editor button.
using System.Drawing;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors
{
    public class CustomDrawButtonEventArgs : System.EventArgs
    {
        public CustomDrawButtonEventArgs(EditorButton button, Graphics graphics, Rectangle bounds) { Button = button; Graphics = graphics; Bounds = bounds; }
        public EditorButton Button { get; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public bool Handled { get; set; }
    }
}

// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeImagesEventArgs: lets a handler draw or pick a node'\''s images.
using System;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;
namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeImagesEventArgs : NodeEventArgs
    {
        public CustomDrawNodeImagesEventArgs(TreeListNode node, Graphics graphics, Rectangle bounds) : base(node)
        {
            Graphics = graphics; Bounds = bounds;
            SelectImageIndex = node.Focused ? node.SelectImageIndex : node.ImageIndex;
            StateImageIndex = node.StateImageIndex;
        }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public int SelectImageIndex { get; set; }
        public int StateImageIndex { get; set; }
        public bool Handled { get; set; }
    }
}

// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeEventArgs<T>: custom draw of an element of one node.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeEventArgs<TObjectArgs> : EventArgs
    {
        public CustomDrawNodeEventArgs(Graphics graphics, TreeListNode node, Rectangle bounds, AppearanceObject appearance, TObjectArgs objectArgs)
        { Graphics = graphics; Node = node; Bounds = bounds; Appearance = appearance; ObjectArgs = objectArgs; }
        public Graphics Graphics { get; }
        public TreeListNode Node { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public TObjectArgs ObjectArgs { get; }
        public bool Handled { get; set; }
    }
}

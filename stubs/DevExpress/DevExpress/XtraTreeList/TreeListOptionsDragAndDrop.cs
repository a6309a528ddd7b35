// Stand-in for DevExpress.XtraTreeList.TreeListOptionsDragAndDrop: drag-and-drop settings of a TreeList.
using System;
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsDragAndDrop
    {
        public DragNodesMode DragNodesMode { get; set; }
        public DropNodesMode DropNodesMode { get; set; }
    }
}

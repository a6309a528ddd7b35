// Stand-in for DevExpress.XtraTreeList.DragDrop.DragInsertPosition (where dragged nodes are dropped); callers only import the namespace.
namespace DevExpress.XtraTreeList.DragDrop
{
    public enum DragInsertPosition { None, AsChild, Before, After }
}

// Stand-in for DevExpress.XtraTreeList.DragNodesMode.
using System;
namespace DevExpress.XtraTreeList
{
    public enum DragNodesMode { None, Single, Multiple }
}

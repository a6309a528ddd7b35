// Stand-in for DevExpress.XtraTreeList.DropNodesMode.
using System;
namespace DevExpress.XtraTreeList
{
    public enum DropNodesMode { Default, Standard, Advanced }
}

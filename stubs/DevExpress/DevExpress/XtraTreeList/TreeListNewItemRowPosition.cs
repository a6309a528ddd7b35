// Stand-in for DevExpress.XtraTreeList.TreeListNewItemRowPosition.
using System;
namespace DevExpress.XtraTreeList
{
    public enum TreeListNewItemRowPosition { None, Top, Bottom }
}

// Stand-in for DevExpress.XtraTreeList.FocusedNodeChangedEventHandler.
using System;
namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
}

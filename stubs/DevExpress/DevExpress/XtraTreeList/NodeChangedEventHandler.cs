// Stand-in for DevExpress.XtraTreeList.NodeChangedEventHandler.
using System;
namespace DevExpress.XtraTreeList
{
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
}

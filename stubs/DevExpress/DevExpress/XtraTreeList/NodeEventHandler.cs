// Stand-in for DevExpress.XtraTreeList.NodeEventHandler.
using System;
namespace DevExpress.XtraTreeList
{
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
}

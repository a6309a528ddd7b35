// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler.
using System;
namespace DevExpress.XtraTreeList
{
    public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);
}

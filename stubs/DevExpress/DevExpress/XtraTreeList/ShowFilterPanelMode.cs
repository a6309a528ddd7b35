// Stand-in for DevExpress.XtraTreeList.ShowFilterPanelMode.
using System;
namespace DevExpress.XtraTreeList
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
}

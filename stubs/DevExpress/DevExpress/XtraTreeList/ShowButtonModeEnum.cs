// Stand-in for DevExpress.XtraTreeList.ShowButtonModeEnum: when cell editor buttons show.
using System;
namespace DevExpress.XtraTreeList
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
}

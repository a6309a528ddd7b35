// Stand-in for DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo: the layout of a view (its bounds).
using System.Drawing;
namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        public Rectangle Bounds { get; set; }
    }
}

// Stand-in for DevExpress.Utils.ToolTipSeparatorItem.
namespace DevExpress.Utils
{
    public class ToolTipSeparatorItem : BaseToolTipItem
    {
    }
}

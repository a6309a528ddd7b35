// Stand-in for DevExpress.Utils.BaseToolTipItem (an item of a SuperToolTip).
namespace DevExpress.Utils
{
    public abstract class BaseToolTipItem
    {
        public virtual string GetText() => string.Empty;
    }
}

// Stand-in for DevExpress.Utils.ToolTipItemCollection: The items of a SuperToolTip.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Utils
{
    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public ToolTipItem Add(string text) { var i = new ToolTipItem { Text = text }; Add(i); return i; }
        public ToolTipTitleItem AddTitle(string text) { var i = new ToolTipTitleItem { Text = text }; Add(i); return i; }
        public ToolTipSeparatorItem AddSeparator() { var i = new ToolTipSeparatorItem(); Add(i); return i; }
    }
}

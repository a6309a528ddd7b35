// Stand-in for DevExpress.Utils.SuperToolTip: a list of title/text items; shown as plain tool-tip text.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Utils
{
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean AllowHtmlTextDefault { get; set; }
        public int MaxWidth { get; set; }
        public bool FixedTooltipWidth { get; set; }
        public bool IsEmpty => Items.Count == 0;

        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (args == null) return;
            if (!string.IsNullOrEmpty(args.Title.Text)) Items.Add(args.Title);
            if (!string.IsNullOrEmpty(args.Contents.Text)) Items.Add(args.Contents);
        }

        /// <summary>Joined text of the items, one a line (what the WinForms tool tip shows).</summary>
        public override string ToString() => string.Join("\n", Items.Select(i => i.GetText()).Where(t => !string.IsNullOrEmpty(t)));
    }

    /// <summary>The items of a SuperToolTip.</summary>
    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public ToolTipItem Add(string text) { var i = new ToolTipItem { Text = text }; Add(i); return i; }
        public ToolTipTitleItem AddTitle(string text) { var i = new ToolTipTitleItem { Text = text }; Add(i); return i; }
        public ToolTipSeparatorItem AddSeparator() { var i = new ToolTipSeparatorItem(); Add(i); return i; }
    }

    /// <summary>Title and contents used by SuperToolTip.Setup.</summary>
    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
    }
}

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
}

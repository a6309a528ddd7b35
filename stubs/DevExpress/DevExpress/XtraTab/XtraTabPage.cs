// Stand-in for DevExpress.XtraTab.XtraTabPage: a page (panel of controls) of an XtraTabControl.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : Panel
    {
        private bool pageVisible = true;

        public XtraTabPage() { }

        public bool PageVisible { get => pageVisible; set { pageVisible = value; TabControl?.Invalidate(); } }
        public bool PageEnabled { get; set; } = true;
        public string Tooltip { get; set; }
        public XtraTabControl TabControl { get; internal set; }
        public override string Text { get => base.Text; set { base.Text = value; TabControl?.Invalidate(); } }
    }
}

// Stand-in for DevExpress.XtraBars.Ribbon.RibbonForm: an XtraForm (a WinForms Form) that can show a RibbonControl and a RibbonStatusBar.
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : XtraForm
    {
        private RibbonControl ribbon;
        private RibbonStatusBar statusBar;

        public RibbonControl Ribbon
        {
            get => ribbon;
            set { ribbon = value; if (value != null && !Controls.Contains(value)) Controls.Add(value); }
        }

        public RibbonStatusBar StatusBar
        {
            get => statusBar;
            set { statusBar = value; if (value != null && !Controls.Contains(value)) Controls.Add(value); }
        }

        public RibbonVisibility RibbonVisibility { get; set; } = RibbonVisibility.Auto;
    }
}

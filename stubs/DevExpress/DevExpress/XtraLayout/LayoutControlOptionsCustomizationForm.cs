// Stand-in for DevExpress.XtraLayout.LayoutControlOptionsCustomizationForm: settings of the layout customization window.
using System.Drawing;

namespace DevExpress.XtraLayout
{
    public class LayoutControlOptionsCustomizationForm
    {
        public Rectangle? DesignTimeCustomizationFormPositionAndSize { get; set; }
        public bool ShowPropertyGrid { get; set; }
    }
}

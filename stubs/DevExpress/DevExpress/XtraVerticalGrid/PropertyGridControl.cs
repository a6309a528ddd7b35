// Stand-in for DevExpress.XtraVerticalGrid.PropertyGridControl: a WinForms PropertyGrid editing SelectedObject's properties.
// (Created by dxa: no helper owns XtraVerticalGrid.)
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyGridControl : PropertyGrid
    {
        public PropertyGridControl()
        {
            HelpVisible = false;
        }
    }
}

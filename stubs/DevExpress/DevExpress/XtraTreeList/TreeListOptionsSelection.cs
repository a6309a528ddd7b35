// Stand-in for DevExpress.XtraTreeList.TreeListOptionsSelection: selection settings of a TreeList.
using System;
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }
}

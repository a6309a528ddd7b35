// Stand-in for DevExpress.XtraTreeList.TreeListOptionsCustomization: what a user may change in a TreeList.
using System;
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }
}

// Stand-in for DevExpress.XtraTreeList.TreeListOptionsFind: the find panel settings of a TreeList.
using System;
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsFind
    {
        public bool AlwaysVisible { get; set; }
        public bool AllowFindPanel { get; set; } = true;
    }
}

// Stand-in for DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs: custom draw of one cell of a node; a handler may change CellText or the appearance.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeCellEventArgs : CustomDrawNodeEventArgs<StyleObjectInfoArgs>
    {
        public CustomDrawNodeCellEventArgs(Graphics graphics, TreeListNode node, TreeListColumn column, Rectangle bounds, AppearanceObject appearance, object cellValue, string cellText)
            : base(graphics, node, bounds, appearance, new StyleObjectInfoArgs(bounds, appearance)) { Column = column; CellValue = cellValue; CellText = cellText; }
        public TreeListColumn Column { get; }
        public object CellValue { get; }
        public string CellText { get; set; }
    }
}

// Stand-in for DevExpress.XtraTreeList.TreeListCustomColumnDataEventArgs: asks the value of an unbound column's cell for a node's row.
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeListCustomColumnDataEventArgs : EventArgs
    {
        public TreeListCustomColumnDataEventArgs(TreeListColumn column, TreeListNode node, object row, object value, bool isGetData)
        {
            Column = column; Node = node; Row = row; Value = value; IsGetData = isGetData;
        }

        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public object Row { get; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
        public object Value { get; set; }
    }
}

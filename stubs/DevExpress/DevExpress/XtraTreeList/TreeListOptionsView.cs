// Stand-in for DevExpress.XtraTreeList.TreeListOptionsView: display settings of a TreeList.
using System;
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsView
    {
        public bool ShowCheckBoxes { get; set; }
        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; } = DefaultNodeCheckBoxStyle.Default;
        public NodeCheckBoxStyle RootCheckBoxStyle { get; set; } = NodeCheckBoxStyle.Default;
        public bool ShowRoot { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public TreeListNewItemRowPosition NewItemRowPosition { get; set; }
    }
}

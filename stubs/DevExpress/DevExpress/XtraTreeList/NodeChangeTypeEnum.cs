// Stand-in for DevExpress.XtraTreeList.NodeChangeTypeEnum: what changed in a tree list node.
using System;
namespace DevExpress.XtraTreeList
{
    public enum NodeChangeTypeEnum { Expanded, HasChildren, ImageIndex, SelectImageIndex, StateImageIndex, CheckedState, Tag, Add, Remove, User1, User2, User3 }
}

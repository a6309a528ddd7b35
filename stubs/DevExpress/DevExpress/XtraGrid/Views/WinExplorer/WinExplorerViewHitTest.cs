// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewHitTest: the parts of a WinExplorerView a point can lie on.
namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public enum WinExplorerViewHitTest { None, Item, SelectedItem, ItemCheck, CheckButton, ItemImage, ItemText, ItemDescription, GroupCaption, GroupCaptionButton, ContextButton, CheckBox = ItemCheck }
}

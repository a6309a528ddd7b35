// Stand-in for DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle.
namespace DevExpress.Utils.CommonDialogs
{
    public enum FolderBrowserDialogStyle { Default, Compact, Wide, SystemDefault }
}

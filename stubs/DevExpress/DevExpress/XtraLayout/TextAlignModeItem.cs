// Stand-in for DevExpress.XtraLayout.TextAlignModeItem: how a layout item's caption width is chosen.
namespace DevExpress.XtraLayout
{
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }
}

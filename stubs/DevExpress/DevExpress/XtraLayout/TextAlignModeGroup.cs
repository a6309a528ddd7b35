// Stand-in for DevExpress.XtraLayout.TextAlignModeGroup: how a layout group aligns its items' captions.
namespace DevExpress.XtraLayout
{
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }
}

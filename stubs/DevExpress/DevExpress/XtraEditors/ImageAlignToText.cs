// Stand-in for DevExpress.XtraEditors.ImageAlignToText.
namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText
    {
        None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom,
        TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight
    }
}

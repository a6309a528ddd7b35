// Stand-in for DevExpress.XtraBars.BarItemPaintStyle.
namespace DevExpress.XtraBars
{
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
}

// Stand-in for DevExpress.Utils.Svg.CommonSvgImages (catalog of built-in SVG images; callers import it statically and use none).
namespace DevExpress.Utils.Svg
{
    public static class CommonSvgImages
    {
    }
}

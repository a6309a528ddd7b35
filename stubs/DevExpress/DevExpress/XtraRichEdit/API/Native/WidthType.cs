// Stand-in for DevExpress.XtraRichEdit.API.Native.WidthType: how a table cell's preferred width is given.
namespace DevExpress.XtraRichEdit.API.Native
{
    public enum WidthType { None = 0, Auto = 1, FiftiethsOfPercent = 2, Fixed = 3 }
}

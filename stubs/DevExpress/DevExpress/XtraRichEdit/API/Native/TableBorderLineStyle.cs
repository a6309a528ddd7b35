// Stand-in for DevExpress.XtraRichEdit.API.Native.TableBorderLineStyle: the line of a table border.
namespace DevExpress.XtraRichEdit.API.Native
{
    public enum TableBorderLineStyle { None = 0, Single = 1, Thick = 2, Double = 3, Dotted = 4, Dashed = 5 }
}

// Stand-in for DevExpress.XtraRichEdit.API.Native.TableBorder: one border line of a table (style).
using System.Drawing;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableBorder
    {
        internal TableBorder() { }

        public TableBorderLineStyle LineStyle { get; set; }
        public Color LineColor { get; set; } = Color.Black;
    }
}

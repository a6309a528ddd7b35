// Stand-in for DevExpress.XtraRichEdit.API.Native.TableBorders: the inner border lines of a table (style).
namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableBorders
    {
        internal TableBorders() { }

        public TableBorder InsideHorizontalBorder { get; } = new TableBorder();
        public TableBorder InsideVerticalBorder { get; } = new TableBorder();
    }
}

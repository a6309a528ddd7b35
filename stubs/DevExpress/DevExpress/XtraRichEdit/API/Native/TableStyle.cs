// Stand-in for DevExpress.XtraRichEdit.API.Native.TableStyle: a named table style (borders, cell shading, conditional parts).
using System.Drawing;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableStyle
    {
        internal TableStyle() { }

        public string Name { get; set; } = string.Empty;
        public TableBorders TableBorders { get; } = new TableBorders();
        public Color CellBackgroundColor { get; set; } = Color.Empty;
        public TableConditionalStyleProperties ConditionalStyleProperties { get; } = new TableConditionalStyleProperties();
        /// <summary>A style read from the document's template (written back as it was), not one made through CreateNew.</summary>
        internal bool FromTemplate { get; set; }
    }
}

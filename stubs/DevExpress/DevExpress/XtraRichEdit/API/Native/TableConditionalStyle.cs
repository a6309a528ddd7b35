// Stand-in for DevExpress.XtraRichEdit.API.Native.TableConditionalStyle: the formatting a table style gives one part of a table.
using System.Drawing;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableConditionalStyle
    {
        internal TableConditionalStyle(ConditionalTableStyleFormattingTypes type) { ConditionType = type; }

        internal ConditionalTableStyleFormattingTypes ConditionType { get; }
        public Color CellBackgroundColor { get; set; } = Color.Empty;
    }
}
